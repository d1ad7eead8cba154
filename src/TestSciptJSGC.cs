/*
 * Declares a serializable component with no fields, methods or behaviour of its own.
 */
using UnityEngine;

[System.Serializable]
public class TestSciptJSGC : MonoBehaviour
{
} // class TestSciptJSGC
