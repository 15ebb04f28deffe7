/*
 * Destroys any ball that stays inside this trigger.
 */
using UnityEngine;

public class Vanish : MonoBehaviour
{

    void OnTriggerStay2D(Collider2D obj)
    {
        if (obj.gameObject.tag == "Ball")
        {
            Destroy(obj.gameObject);
        }
    }
}
