/*
 * Cuts the velocity of any colliding body to 60 percent and plays a particle effect.
 */
using UnityEngine;

public class DarkSaturn : MonoBehaviour
{
    public ParticleSystem Part;


    void OnCollisionEnter2D(Collision2D obj)
    {
        obj.gameObject.GetComponent<Rigidbody2D>().velocity *= 0.6f;
        Part.Play();

    }
}
