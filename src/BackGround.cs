/*
 * Moves the background with the camera at a fraction of its motion and slowly rotates an earth
 * object.
 */
using UnityEngine;

public class BackGround : MonoBehaviour
{
    public GameObject earth;
    Vector3 earth_rot;
    public GameObject mainCam;
    Vector3 pos;


    // Use this for initialization
	void Start ()
    {
        earth_rot = earth.transform.rotation.eulerAngles;


        pos = mainCam.transform.position;
        // The z of 10 set here stays fixed, because Update only rewrites x and y.
        pos.z = 10;
        transform.position = pos;
    }
	


	// Update is called once per frame
	void Update ()
    {
        // Turns the earth 1.5 degrees per second in the negative z direction, independent of frame
        // rate.
        earth_rot.z += -1.5f * Time.deltaTime;
        earth.transform.rotation = Quaternion.Euler(earth_rot);


        Vector2 cp = mainCam.transform.position;

        pos.x = cp.x * Constant.BG.FLO_BACK_SPEED;
        pos.y = cp.y * Constant.BG.FLO_BACK_SPEED;
        transform.position = pos;

    }
}
