/*
 * Spawns balls from a spinning emitter at a steady rate, parents each one to BallParent and plays
 * a particle burst on every spawn. In stages where StageMain has CircleObj set, the emitter sprite
 * and its particles are tinted cyan.
 */
using UnityEngine;

public class BallCreater : MonoBehaviour
{

    public GameObject BallParent;
    public GameObject BallPrefab;
    ParticleSystem Part;
    float frame;
    float ang_speed;


    // Use this for initialization
    void Start()
    {
        Part = GetComponent<ParticleSystem>();

        GameObject stageMain = GameObject.FindGameObjectWithTag("StageMain");
        if (stageMain.GetComponent<StageMain>().CircleObj)
        {
            Color col = new Color(0.1f, 0.85f, 1f, 1f);
            GetComponent<SpriteRenderer>().color = col;
            Part.startColor = col;
        }

        frame = 0;
        ang_speed = 0;
    }





    // Update is called once per frame
    void Update()
    {
        // frame counts in sixtieths of a second regardless of frame rate.
        frame += 60 * Time.deltaTime;

		// Spin speeds up by 0.03 per rendered frame until it reaches about 1.8, which is roughly
		// 108 degrees per second.
		if (ang_speed < 1.8f)
        {
            ang_speed += 0.03f;
        }


        Vector3 rot = transform.rotation.eulerAngles;
        rot.z -= ang_speed * Time.deltaTime * 60;
        transform.rotation = Quaternion.Euler(rot);

		// A ball spawns once frame passes 20, about every third of a second. Subtracting 20
		// instead of zeroing keeps the leftover.
		if ((int)frame > 20)
        {
            frame -= 20;
            GameObject obj = Instantiate(
                                       BallPrefab,
                                       transform.position,
                                       transform.rotation);
            if (obj)
            {
                obj.transform.parent = BallParent.transform;
                // The new ball copies the emitter's rotation, but this push is along world x, not
                // along that rotation.
                Vector2 speed = new Vector2(1.0f, 0.0f);
                obj.GetComponent<Rigidbody2D>().AddForce(speed);
                Part.Play();
            }
        }
    }
}
