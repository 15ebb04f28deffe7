/*
 * A goal that fills a gauge as scoring balls arrive and clears the stage once the gauge stays
 * above the goal line long enough. Point ranges from 0 to 10, decays every frame and sets the
 * gauge's width. Balls that may score add to it, and every ball that touches the goal is
 * destroyed. In stages with CircleObj set, three particle effects play only while
 * StageMain.CanGoal() is true.
 */
using UnityEngine;


public class Goal : MonoBehaviour {

	public GameObject StageMNG;
    public GameObject Gage;
    public GameObject Part_goal;
    public float Point;
	bool Ongoing;
	float ClearTime;
	bool ClearFrag;

    SpriteRenderer img;
    Color col;

    bool IfCircle;
    bool CanGoal;
    bool OldCanGoal;

    public GameObject PartObj_DotL;
    ParticleSystem Part_DotL;
    public GameObject PartObj_DotR;
    ParticleSystem Part_DotR;
    public GameObject PartObj_Arrow;
    ParticleSystem Part_Arrow;

    public GameObject SoundObj;
    SEMain SoundMain;



    // Use this for initialization
    void Start ()
    {

        SoundMain = SoundObj.GetComponent<SEMain>();

        IfCircle = GameObject.FindGameObjectWithTag("StageMain").GetComponent<StageMain>().CircleObj;

        if (IfCircle)
        {
            CanGoal = false;
            OldCanGoal = false;

            Part_DotL = PartObj_DotL.GetComponent<ParticleSystem>();
            Part_DotL.Pause();
            Part_DotR = PartObj_DotR.GetComponent<ParticleSystem>();
            Part_DotR.Pause();
            Part_Arrow = PartObj_Arrow.GetComponent<ParticleSystem>();
            Part_Arrow.Pause();
        }

        col = new Color(1f, 1f, 1f, 1f);
        img = GetComponent<SpriteRenderer>();
        img.color = col;
        Point = 0f;
        Ongoing = false;
        ClearFrag = false;
        ClearTime = 0;
    }
	



	// Update is called once per frame
	void Update ()
    {
        if (IfCircle)
        {
            // Particles switch only when the result changes, not on every frame.
            OldCanGoal = CanGoal;
            CanGoal = StageMNG.GetComponent<StageMain>().CanGoal();

            if (CanGoal != OldCanGoal)
            {
                if (CanGoal)
                {
                    Part_DotL.Play();
                    Part_DotR.Play();
                    Part_Arrow.Play();
                }
                else
                {
                    Part_DotL.Pause();
                    Part_DotR.Pause();
                    Part_Arrow.Pause();
                }
            }
        }

        // Point decays 3.6 per second and is then clamped to 0..10, so a full gauge drains in
        // under three seconds with no balls.
        Point -= 3.6f * Time.deltaTime;
		if (Point < 0f)
        {
			Point = 0f;
		}
		else if(Point > 10f)
        {
			Point = 10f;
		}

		Ongoing = false;
		if (Point > Constant.GOAL.FLO_GOALLINE)
        {
			Ongoing = true;
		}

		if (Ongoing)
        {
			Color col = new Color(1f, 1f, 1f, 1f);
			Gage.GetComponent<SpriteRenderer>().color = col;
			// ClearTime counts rendered frames above the line, and any frame below resets it. 97
			// frames in a row, about 1.6 seconds at 60 fps, trigger StageClear once.
			ClearTime += 1;
		}
		else
        {
			Color col = new Color(0.92f, 1f, 0.1f, 1f);
			Gage.GetComponent<SpriteRenderer>().color = col;
			ClearTime = 0;
		}
		if (!ClearFrag && ClearTime > 96)
        {
			ClearFrag = true;
            StageMNG.GetComponent<StageMain>().StageClear();
        }

		// Width scales with Point, so a Point of 7.5 gives three quarters of full length.
		Vector3 obj_scale = new Vector3(Point/10, 1, 1);
        Gage.transform.localScale = obj_scale;
    }
	


	void OnTriggerStay2D(Collider2D obj)
    {
        if (obj.gameObject.tag != "Ball") return;
        if (obj.GetComponent<Ball>().GetCanGoal())
        {
            // The gain shrinks as the gauge fills. From 0, a ball adds 1.25 and then 3/1.25 = 2.4,
            // reaching 3.65. From 5 it reaches 6.25 + 0.48 = 6.73.
            Point += 1.25f;
            Point += 3f / Point;

            GameObject tmp_Part = Instantiate(Part_goal,
                                       obj.transform.position,
                                       transform.rotation);
            Destroy(tmp_Part, 2.0f);

            AudioClip SE_GOAL = SoundMain.SE_Goal.clip;
            SoundMain.SE_Goal.PlayOneShot(SE_GOAL);
        }
        // Balls that cannot score are removed here too, without adding points.
        Destroy(obj.gameObject, 0);
    }
}
