/*
 * Moves balls that enter this trigger to the paired exit object, leaving their velocity unchanged.
 */
using UnityEngine;

public class Hole_In : MonoBehaviour
{

    public GameObject hole_Out;

    // Use this for initialization
    void Start()
    {
        // If no exit is assigned, the entrance removes itself at start.
        if (!hole_Out)
        {
            Destroy(gameObject);
        }
    }



    void OnTriggerEnter2D(Collider2D obj)
    {
        if (obj.gameObject.tag != "Ball") return;
        obj.transform.position = hole_Out.transform.position;

    }
}
