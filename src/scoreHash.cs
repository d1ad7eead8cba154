/*
 * Looks up a string in a static table by integer index.
 */
using System;
using UnityEngine;

[Serializable]
public class scoreHash : MonoBehaviour
{
    [NonSerialized]
    public static string[] scoreHashTable = {

    }; //store the pipe hashes here

    public static string getApiSecret(int pipeVal)
    {
        // An out-of-range pipeVal throws IndexOutOfRangeException.
        return scoreHashTable[pipeVal];
    }
}
