/*
 * Relays the character's entry into this trigger to the owning `pipeController`, matching the
 * collider by a name containing "characterGeometry".
 */
using UnityEngine;

[System.Serializable]
public class pipeTriggerController : MonoBehaviour
{
    public GameObject parentObject;

    private pipeController parentController;

    public virtual void Awake()
    {
        parentController = parentObject.GetComponent<pipeController>();
    }

    public virtual void Update()
    {
        
    }
    
    public virtual void OnTriggerEnter(Collider trigger)
    {
        if (trigger.name.Contains("characterGeometry"))
        {
            parentController.inTriggered();
        }
    }
}
