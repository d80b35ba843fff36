/*
 * Forwards each trigger entry's collider up the hierarchy as RecieveTriggerMessager.
 */
using UnityEngine;

public class FighterOnTrigger : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        SendMessageUpwards("RecieveTriggerMessager", other);
    }
}
