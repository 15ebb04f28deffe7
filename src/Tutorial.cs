/*
 * Steps through tutorial hints with Story. Step 0 waits for Q. Step 1 shows Msg[0] and keeps
 * Msg[1] at the clamped cursor until a right press. Step 2 waits for the right release. Step 3
 * ends the sequence.
 */
using UnityEngine;
using Constant;

public class Tutorial : MonoBehaviour {

	private Vector3 Mouse_pos;
	private int Story;
	public GameObject[] Msg = new GameObject[4];

	// Use this for initialization
	void Start () {
		Story = 0;
		// Only Msg[0] starts visible.
		for(int i=Story+1;i<4;i++){
			Msg[i].GetComponent<MeshRenderer>().enabled=false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		Mouse_pos=Input.mousePosition;
		Mouse_pos=Camera.main.ScreenToWorldPoint(Mouse_pos);
		Mouse_pos.z=0.0f;

		bool NextStep=false;

		switch (Story) {
		case 0:
			if(Input.GetKeyDown(KeyCode.Q)){
				NextStep=true;
			}
			break;

		case 1:
			Msg[0].GetComponent<MeshRenderer>().enabled=true;

			Msg[0].GetComponent<TextMesh>().text = "カーソルを動かそう";

			if(Input.GetMouseButtonDown(1)){
				NextStep=true;
			}
			Vector2 pos;
			pos=Mouse_pos;
			// Keeps the following message within ±16 in x and ±20 in y.
			pos.x=Mathf.Clamp(pos.x,-16.0f,16.0f);
			pos.y=Mathf.Clamp(pos.y,-20.0f,20.0f);
			Msg[1].transform.position=pos;
			break;

		case 2:
			Msg[1].GetComponent<MeshRenderer>().enabled=true;
			Msg[0].GetComponent<MeshRenderer>().enabled=false;
			if(Input.GetMouseButtonUp(1)){
				NextStep=true;
			}
			break;

		default:
			Msg[1].GetComponent<MeshRenderer>().enabled=false;
			break;
		}
		if(NextStep){
			// Hides the current message and shows the next. The cases then override this: step 1
			// shows Msg[0] again, and step 2 shows Msg[1]. Story stops at 3 because the default
			// case never advances.
			this.Msg[Story].GetComponent<MeshRenderer>().enabled=false;
			Story++;
			this.Msg[Story].GetComponent<MeshRenderer>().enabled=true;
		}
	}
}
