/*
 * Moves and zooms an orthographic camera. The left or middle mouse button drags the view and the
 * scroll wheel zooms. The target position Pos is clamped to a rectangle that widens as the view
 * zooms in. The real position then eases toward that target.
 */
using UnityEngine;

public class MainCameraController : MonoBehaviour {

	private Camera cam;
	private Vector3 Pos;
	private Vector3 DelayPos;
	private float CameraSize;
	public float ClipMinSize,ClipMaxSize;
	public Vector2 ClipRect;
	private Vector3 Mouse_pos,Mouse_Clickpos;
	public bool Mouse_Fixing;

	// Use this for initialization
	void Start () {
		Vector3 pos=new Vector3(5.0f,-1.5f,10.0f);
		this.transform.position=pos;
		this.Mouse_pos=Vector3.zero;
		this.Mouse_Clickpos=Vector3.zero;

		this.Pos=this.DelayPos=this.transform.position;
		
		this.cam=GetComponent<Camera>();
		// The camera starts fully zoomed out, at ClipMaxSize.
		this.CameraSize=this.ClipMaxSize;
		cam.orthographicSize=this.CameraSize;

		this.Mouse_Fixing=true;
	}
	
	// Update is called once per frame
	void Update () {

		// The size is read back from the camera each frame, so changes made to orthographicSize
		// elsewhere are kept.
		this.CameraSize=this.cam.orthographicSize;

		this.Mouse_pos=Input.mousePosition;
		this.Mouse_pos=Camera.main.ScreenToWorldPoint(this.Mouse_pos);
		this.Mouse_pos.z=0.0f;
		if(Input.GetMouseButtonUp(0) || (!Input.GetMouseButton(0) && Input.GetMouseButtonUp(1))){
			this.Mouse_Fixing=true;
		}
		// Mouse_Fixing is public and nothing here sets it false; when it is false, this frame
		// leaves the camera as it is.
		if(!this.Mouse_Fixing){
			return;
		}
		if(Input.GetMouseButton(0) || Input.GetMouseButton(2)){
			if(Input.GetMouseButtonDown(0)||Input.GetMouseButtonDown(2)){
				this.Mouse_Clickpos=this.Mouse_pos;
			}
			// Each held frame adds the gap between the press point and the cursor's current world
			// point. For example, a press at world x 3 with the cursor now at 2 moves Pos.x by +1.
			this.Pos+=this.Mouse_Clickpos-this.Mouse_pos;
		}

		float a;
		if(Input.GetAxis("Mouse ScrollWheel")!=0.0f){
			float bsize=this.CameraSize;
			// Scrolling up zooms in: an axis value of 0.1 lowers the size by 1.1 before the clamp.
			this.CameraSize-=Input.GetAxis("Mouse ScrollWheel")*11.0f;
			this.CameraSize=Mathf.Clamp(this.CameraSize,this.ClipMinSize,this.ClipMaxSize);
			this.cam.orthographicSize=this.CameraSize;
			// The position only shifts toward the cursor when the clamp actually let the size
			// change.
			if(bsize!=this.CameraSize){
				this.Mouse_pos-=this.Pos;
				this.Mouse_pos.z=0.0f;
				// The offset is normalised on the next line, so only its direction survives; the
				// step toward the cursor is one world unit either way, none with the cursor on the target.
				this.Mouse_pos*=(bsize-this.CameraSize)*0.064f;
				this.Mouse_pos=Vector3.Normalize(this.Mouse_pos);
				this.Pos+=this.Mouse_pos;

			}
		}

		// The margin grows as the view zooms in. With ClipMaxSize 10 and a size of 5, a = (2 - 1)
		// * 15 = 15. At full zoom-out it is 0.
		a = (1.0f/ (this.CameraSize/this.ClipMaxSize) -1.0f)*15.0f;

		this.Pos.x=Mathf.Clamp(this.Pos.x,-this.ClipRect.x-a,this.ClipRect.x+a);
		this.Pos.y=Mathf.Clamp(this.Pos.y,-this.ClipRect.y-a,this.ClipRect.y+a);

		// The camera covers 70% of the remaining gap to Pos each frame. The z value is forced to
		// -10 whatever Pos.z holds.
		this.DelayPos=this.Pos*0.7f+this.DelayPos*0.3f;
		this.DelayPos.z=-10.0f;

		this.transform.position=this.DelayPos;
	}
}
