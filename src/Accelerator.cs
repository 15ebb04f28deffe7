/*
 * Pushes any 2D body staying inside this trigger along the object's facing direction.
 */
using UnityEngine;

public class Accelerator : MonoBehaviour
{

    public float power;


    void OnTriggerStay2D(Collider2D obj)
    {
		Vector3 rotation = transform.eulerAngles;
		float rot = rotation.z * Mathf.Deg2Rad;
		// Force is power*100 split by the z angle: at 90 degrees and power 2, span becomes (0,
		// 200).
		Vector2 span = new Vector2(power*100f, power*100f);
		span.x *= Mathf.Cos(rot);
		span.y *= Mathf.Sin(rot);
        obj.GetComponent<Rigidbody2D>().AddForce(span);

    }
}
