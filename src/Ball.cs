/*
 * Drives a ball's spin, its shrinking lifetime, and whether it may score. In stages where
 * StageMain has CircleObj set, a ball starts with the Star1 sprite and cannot score. It can score
 * once TurnSprite is called, which Circle does when the ball passes through it. Goal reads the
 * flag through GetCanGoal.
 */
using UnityEngine;


public class Ball : MonoBehaviour
{

    float frame;
    public Sprite Star0;
    public Sprite Star1;
    Rigidbody2D rig2D;
    Vector3 rot;
    float rot_multyply;
    Vector3 scale;
    bool CanGoal;


    // Use this for initialization
    void Start ()
    {
        rig2D = GetComponent<Rigidbody2D>();

        CanGoal = true;

        GameObject stageMain = GameObject.FindGameObjectWithTag("StageMain");
        if (stageMain.GetComponent<StageMain>().CircleObj)
        {
            GetComponent<SpriteRenderer>().sprite = Star1;
            CanGoal = false;
        }

        rot = Vector3.zero;
        // A random start angle and a per-ball factor in [-1, 1] make balls spin both ways at
        // different rates.
        rot.z = Random.Range(0f, Mathf.PI * 2);
        rot_multyply = Random.Range(-1f, 1f);
        scale = transform.localScale;
    }


    // Update is called once per frame
    void Update()
    {
        // Spin grows with the ball's speed, so a ball at rest stops turning.
        rot.z += Constant.BALL.FLO_ROT_SPEED * rig2D.velocity.magnitude * rot_multyply;
        transform.rotation = Quaternion.Euler(rot);
    }


    void FixedUpdate()
    {
        // frame counts physics steps, so the lifetime is measured in fixed-update ticks.
        frame++;
        if((int)frame >= Constant.BALL.INT_LIFETIME)
        {
            Destroy(gameObject);
        }
        else
        {
            // Scale falls from about 1.1 times the original toward 0.1 just before destruction,
            // passing 0.6 halfway through.
            float sc = 1 - frame / Constant.BALL.INT_LIFETIME + .1f;
            transform.localScale = scale * sc;
        }
    }


    public void TurnSprite()
    {
        GetComponent<SpriteRenderer>().sprite = Star0;
        CanGoal = true;
    }

    public bool GetCanGoal()
    {
        return CanGoal;
    }
}
