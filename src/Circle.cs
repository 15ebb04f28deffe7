/*
 * A ring that boosts a ball passing through it and makes that ball able to score. Entering starts
 * a countdown that drives a tint and swaps the ball's sprite through Ball.TurnSprite. The first
 * pass also removes the waiting particle effect.
 */
using UnityEngine;

public class Circle : MonoBehaviour
{
    public float PassCircle;
    public GameObject WaitParticle;
	bool WaitPStoped;

    SpriteRenderer SpRender;
    ParticleSystem Part;



    // Use this for initialization
	void Start ()
    {
        SpRender = GetComponent<SpriteRenderer>();
        Part = GetComponent<ParticleSystem>();
        PassCircle = -1;
        WaitPStoped = false;
    }



    // Update is called once per frame
	void Update ()
    {
        // PassCircle starts at -1 and counts down only while it is non-negative, so it stops soon
        // after dropping below zero.
        if (PassCircle >= 0)
        {
            PassCircle -= Time.deltaTime;
        }

        // The red channel follows the countdown. It is full at the moment of passing and falls to
        // zero over FLO_THROUGHTIME seconds, leaving a cyan tint.
        Color col = new Color(PassCircle/Constant.CIRCLE.FLO_THROUGHTIME, 1, 1, 1);
        SpRender.color = col;
    }



    void OnTriggerEnter2D(Collider2D obj)
    {
        if (obj.gameObject.tag == "Ball")
        {
            Vector2 BallSpeed = obj.gameObject.GetComponent<Rigidbody2D>().velocity;
            BallSpeed.Normalize();
            PassCircle = Constant.CIRCLE.FLO_THROUGHTIME;
            // Adds a force of 1000 along the ball's direction of travel. A ball with zero velocity
            // normalizes to zero and gets no push.
            obj.gameObject.GetComponent<Rigidbody2D>().AddForce(BallSpeed*1000);
            obj.gameObject.GetComponent<Ball>().TurnSprite();

            Part.Play();
			// WaitPStoped makes the Destroy happen only on the first pass.
			if(!WaitPStoped) {
				Destroy(WaitParticle);
				WaitPStoped = true;
			}
            obj.GetComponent<ParticleSystem>().Play();
        }
    }
}
