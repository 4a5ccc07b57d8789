/*
 * Activates the assigned object when any collider enters; nothing here deactivates it.
 */
using UnityEngine;

public class SetActiveOnTrigger : MonoBehaviour
{
    [SerializeField] private GameObject activeObject;

    private void OnTriggerEnter(Collider other)
    {
        activeObject.SetActive(true);
    }
}
