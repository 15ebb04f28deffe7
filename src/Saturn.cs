/*
 * Plays the assigned particle effect each time a 2D collision with this object begins.
 */
using UnityEngine;

public class Saturn : MonoBehaviour
{
    
    public ParticleSystem Part;

    void OnCollisionEnter2D(Collision2D obj)
    {
        Part.Play();
    }
}
