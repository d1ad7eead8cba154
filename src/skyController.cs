/*
 * Keeps the object scaled to 50 on every axis and, each frame, at height 130 and 150 units ahead
 * of the character's z, with x fixed at 0.
 */
using System;
[Serializable]
public class skyController : global::UnityEngine.MonoBehaviour
{
    private float size;
    private float yOffset;
    private float followDistance;
    private float zDepth;
    public virtual void  Awake()
    {
        transform.localScale = new global::UnityEngine.Vector3(size, size, size);
    }

    public virtual void  Update()
    {
        zDepth = characterController.characterPos.z + followDistance;
        transform.position = new global::UnityEngine.Vector3(0, yOffset, zDepth);
    }

    public skyController()
    {
        size = 50f;
        yOffset = 130;
        followDistance = 150;
    }
}
