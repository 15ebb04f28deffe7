/*
 * Lets the player move, rotate and delete a gimmick placed in the stage. Nothing runs until Set
 * supplies the stage manager, camera and sound objects and marks the gimmick Installed. A left or
 * right press over the gimmick starts a drag: it tints the gimmick, disables its collider and sets
 * StageMain.inProcess so no other gimmick can be grabbed. Update then handles rotation and
 * double-right-click deletion. It drops the gimmick and clears inProcess once both buttons are
 * released.
 */
using UnityEngine;

public class GimmicProcess : MonoBehaviour {

    GameObject StageMNG;
    GameObject camObj;

    public bool Installed;

    int gimType;
    bool inDraging;
    bool inAngling;
    int DoubleClickCount;

    public bool InitialSetting;


    Vector3 Mouse_pos;
    Vector3 Mouse_clickPos;

    GameObject SoundObj;
    SEMain SoundMain;



    // Use this for initialization
    void Start ()
    {
        Installed = false;
        inAngling = false;
        DoubleClickCount = 0;
        if (InitialSetting)
        {
            GetComponent<SpriteRenderer>().color = Constant.GIM.COL_INITIAL_SETTING;
        }
    }
	


	// Update is called once per frame
	void Update ()
    {
        if (Installed == false) return;

        // The first right press sets the counter to 1. It then advances each frame, held or not, and
        // resets past 11, so only a second press within that window deletes.
        if (DoubleClickCount > Constant.GIM.INT_DELETE_GIM_TIME) DoubleClickCount = 0;
        if (DoubleClickCount > 0) DoubleClickCount++;

        if (inDraging)
        {
            Mouse_pos = Input.mousePosition;
            Mouse_pos = Camera.main.ScreenToWorldPoint(Mouse_pos);
            Mouse_pos.z = 0;


            // A right press picks the rotation pivot: the cursor itself when the left button is
            // held, otherwise the gimmick's own position.
            if (Input.GetMouseButtonDown(1))
            {
                if (Input.GetMouseButton(0))
                {
                    Mouse_clickPos = Mouse_pos;
                }
                else
                {
                    Mouse_clickPos = transform.position;
                }

                if (DoubleClickCount == 0)
                {
                    DoubleClickCount = 1;
                }
                else
                {
                    // A second press within the window returns one unit of this type to
                    // StageMain's stock and removes the gimmick.
                    StageMNG.GetComponent<StageMain>().AddGimmicNum(gimType, 1);
                    Destroy(gameObject);
                    AudioClip SE_DEL = SoundMain.SE_Cancel.clip;
                    SoundMain.SE_Cancel.PlayOneShot(SE_DEL);
                }
            }

            if (Input.GetMouseButton(1))
            {

                // With only the right button held, the gimmick turns at once. With both buttons
                // held, the cursor must first move more than FLO_START_ANGLING from the pivot.
                if (Vector3.Magnitude(Mouse_pos-Mouse_clickPos) > Constant.GIM.FLO_START_ANGLING
                    || !Input.GetMouseButton(0))
                {
                    inAngling = true;
                    if (Input.GetMouseButtonDown(1))
                    {
                        AudioClip SE_ROT = SoundMain.SE_Rotate.clip;
                        SoundMain.SE_Rotate.PlayOneShot(SE_ROT);
                    }
                }

                if (inAngling)
                {
                    // Points the gimmick's x axis at the cursor: a cursor 5 units straight above
                    // the pivot gives atan2(5, 0) = 90 degrees.
                    float angle = Mathf.Atan2(Mouse_pos.y - Mouse_clickPos.y,
                                              Mouse_pos.x - Mouse_clickPos.x);
                    angle = angle * Mathf.Rad2Deg;
                    transform.rotation = Quaternion.Euler(0, 0, angle);
                }
            }

            // The drop happens only once both buttons are up. It restores the normal tint and
            // collider, releases StageMain's lock and plays the put sound.
            if (!Input.GetMouseButton(0) && !Input.GetMouseButton(1))
            {
                GetComponent<SpriteRenderer>().color = Constant.GIM.COL_DEFAULT;
                GetComponent<Collider2D>().enabled = true;
                inDraging = false;
                StageMNG.GetComponent<StageMain>().inProcess = false;
                AudioClip SE_PUT = SoundMain.SE_Put.clip;
                SoundMain.SE_Put.PlayOneShot(SE_PUT);
            }
            
        }

        // This check sits outside the drag branch, so rotation mode ends whenever the right button
        // is released.
        if(Input.GetMouseButtonUp(1))
        {
            inAngling = false;
        }
    }





    // プロパティの代入
    public void Set(int type, GameObject SMNG, GameObject CAM, GameObject SE)
    {
        // Until this runs, Installed is false and every handler returns early.
        SoundObj = SE;
        SoundMain = SoundObj.GetComponent<SEMain>();
        gimType = type;
        StageMNG = SMNG;
        camObj = CAM;
        Installed = true;
    }




    void OnMouseOver()
    {
        if (Installed == false) return;

        if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
        {
			// Ignores the press while another gimmick is being handled or while
			// StageMain.Gim_Selects is nonzero.
			if (StageMNG.GetComponent<StageMain>().inProcess) return;
			if (StageMNG.GetComponent<StageMain>().Gim_Selects != 0) return;

            if (Input.GetMouseButtonDown(0))
            {
                AudioClip SE_SEL = SoundMain.SE_Select.clip;
                SoundMain.SE_Select.PlayOneShot(SE_SEL);
            }
            else
            {
                AudioClip SE_ROT = SoundMain.SE_Rotate.clip;
                SoundMain.SE_Rotate.PlayOneShot(SE_ROT);
            }


            // Clears the camera controller's Mouse_Fixing flag when a drag begins.
            camObj.GetComponent<MainCameraController>().Mouse_Fixing = false;

			GetComponent<SpriteRenderer>().color = Constant.GIM.COL_PUTTING;
            GetComponent<Collider2D>().enabled = false;
            StageMNG.GetComponent<StageMain>().inProcess = true;
            inDraging = true;
        }
		
		// The hover tint is set only when not dragging, so it never replaces the translucent drag
		// tint.
		if (inDraging == false) 
		{
			GetComponent<SpriteRenderer>().color = Constant.GIM.COL_OVER;
		}
    }

	

	void OnMouseExit() 
	{
        if (Installed == false) return;
        if (inDraging == false)
		{
			GetComponent<SpriteRenderer>().color = Constant.GIM.COL_DEFAULT;
		}
	}
	
	void OnMouseDrag()
    {
        // Movement is skipped while the right button is held, so rotating does not also move the
        // gimmick.
        if (Input.GetMouseButton(1)) return;
        if (Installed == false) return;
        transform.position = StageMNG.GetComponent<StageMain>().GetMousePos();
    }
}
