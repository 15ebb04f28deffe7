/*
 * Spins a swirl sprite and pushes bodies inside its trigger around its center.
 */
using UnityEngine;

public class Galaxy : MonoBehaviour
{

    public float speed;



    void Update()
    {

        Vector3 rot = transform.rotation.eulerAngles;

        rot.z += speed * Time.deltaTime * 50;
        transform.rotation = Quaternion.Euler(rot);
    }




    void OnTriggerStay2D(Collider2D obj)
    {
        Vector2 span = transform.position - obj.gameObject.transform.position;
        Vector3 span_3d = new Vector3(span.x, span.y, 0);
        // Rotating the vector to the center by -90 degrees gives a tangent. A body right of center
        // has span (-1, 0) and is pushed toward (0, 1), counterclockwise for positive speed.
        span_3d = Quaternion.Euler(0, 0, -90) * span_3d;
        span.x = span_3d.x;
        span.y = span_3d.y;
        // Force is 100 times speed, whatever the distance from the center.
        span = span.normalized * 100 * speed;
        obj.gameObject.GetComponent<Rigidbody2D>().AddForce(span);
    }
}
