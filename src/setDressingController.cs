/*
 * Streams a fixed ring of scenery pieces along z ahead of the character. setupSetDressing clones
 * the prefab numToBuild times, and resetAllParts lays the pieces end to end from z 0. While
 * gameplay is active, Update moves the piece farthest behind to the front once the character has
 * passed into the second piece.
 */
using System;
[Serializable]
public class setDressingController : global::UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Grown one slot per clone in setupSetDressing; it must be filled before gameplay starts,
    /// since replaceOldestPart indexes into it.
    /// </summary>
    [NonSerialized]
    public static global::UnityEngine.GameObject[] setDressingParts = new global::UnityEngine.GameObject[]{};
    [NonSerialized]
    public static int numToBuild = 4;
    [NonSerialized]
    public static int pipeLength = 5;
    [NonSerialized]
    public static float terrainLength = 125;
    [NonSerialized]
    public static float rotationY = 270;
    public global::UnityEngine.GameObject _setDressingPrefab;
    [NonSerialized]
    public static global::UnityEngine.GameObject setDressingPrefab;
    public global::UnityEngine.GameObject _setDressingParent;
    [NonSerialized]
    public static global::UnityEngine.GameObject setDressingParent;
    [NonSerialized]
    public static int currentPart;
    [NonSerialized]
    public static int numPartsPlaced;
    public virtual void  Awake()
    {
        setDressingPrefab = _setDressingPrefab;
        setDressingParent = _setDressingParent;
    }

    public virtual void  Update()
    {
        if (coreController.gameplayActive)
        {
            // The threshold is the start of the second-oldest placed piece. After a reset with 4
            // pieces of 125, it is 4*125 - 3*125 = 125. Once the character reaches z 125, piece 0
            // moves to z 500 and the threshold becomes 250. At most one piece moves per frame.
            float lastSetDressingPos = numPartsPlaced * terrainLength - terrainLength * (setDressingParts.Length - 1);
            if (characterController.characterPos.z >= lastSetDressingPos)
                replaceOldestPart();
        }
    }

    public static void  setupSetDressing()
    {
        for (int i = 0;i < numToBuild;i++)
        {
            global::UnityEngine.GameObject part = (global::UnityEngine.GameObject) global::UnityEngine.MonoBehaviour.Instantiate(setDressingPrefab, new global::UnityEngine.Vector3(0, 0, 0), global::UnityEngine.Quaternion.identity);
            global::System.Array.Resize(ref setDressingParts, setDressingParts.Length + 1);
            setDressingParts[setDressingParts.Length - 1] = part;
            part.transform.parent = setDressingParent.transform;
            global::UnityEngine.Quaternion localRot = part.transform.localRotation;
            global::UnityEngine.Vector3 localEuler = localRot.eulerAngles;
            // Only the Y euler angle is overwritten (to rotationY); the prefab's other local
            // angles are kept.
            localEuler.y = rotationY;
            localRot.eulerAngles = localEuler;
            part.transform.localRotation = localRot;
        }
        // The prefab is destroyed after cloning, so the pieces can only be built once.
        global::UnityEngine.MonoBehaviour.Destroy(setDressingPrefab);
        resetAllParts();
    }

    public static void  resetAllParts()
    {
        int sdOffset = 0;
        foreach (global::UnityEngine.GameObject part in setDressingParts)
        {
            float sdPos = sdOffset * terrainLength;
            part.transform.localPosition = new global::UnityEngine.Vector3(0, -coreController.groundOffset, sdPos);
            sdOffset++;
        }
        // currentPart points at the rearmost piece, the next to recycle; numPartsPlaced counts
        // placements, so numPartsPlaced * terrainLength is the next free slot.
        currentPart = 0;
        numPartsPlaced = setDressingParts.Length;
    }

    public static void  replaceOldestPart()
    {
        global::UnityEngine.GameObject oldestPart = setDressingParts[currentPart];
        float sdPos = numPartsPlaced * terrainLength;
        oldestPart.transform.localPosition = new global::UnityEngine.Vector3(0, -coreController.groundOffset, sdPos);
        currentPart++;
        numPartsPlaced++;
        // Wraps the index so pieces are recycled in the order they were laid out.
        if (currentPart == setDressingParts.Length)
            currentPart = 0;
    }
}
