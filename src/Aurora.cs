/*
 * Turns off gravity for balls while they are inside this trigger and restores it when they leave.
 */
using UnityEngine;

public class Aurora : MonoBehaviour
{
    public GameObject BallPrefab;
    private float InitialGravityScale;


    // Use this for initialization
    void Start()
    {
        // The restore value comes from the ball prefab, so every ball that leaves gets the
        // prefab's gravity scale, not a value saved for that ball.
        InitialGravityScale = BallPrefab.GetComponent<Rigidbody2D>().gravityScale;
    }



    void OnTriggerEnter2D(Collider2D obj)
    {
        if (obj.gameObject.tag == "Ball")
        {
            obj.GetComponent<Rigidbody2D>().gravityScale = 0;
        }
    }



    void OnTriggerExit2D(Collider2D obj)
    {
        if (obj.gameObject.tag == "Ball")
        {
            obj.GetComponent<Rigidbody2D>().gravityScale = InitialGravityScale;
        }
    }
}
