/*
 * Pulls any body inside its trigger toward the center.
 */
using UnityEngine;

public class Gravity : MonoBehaviour
{
    public float power;

    void OnTriggerStay2D(Collider2D obj)
    {
        Vector2 span = transform.position - obj.gameObject.transform.position;

        float len = span.magnitude;
        // Strength is 800 * power divided by distance, so at distance 4 and power 1 the force is
        // 200.
        span = span.normalized * (1 / len) * 800 * power;

        obj.gameObject.GetComponent<Rigidbody2D>().AddForce(span);
    }
}
