/*
 * Runs one stage each frame. It records the stage as last played, and after a clear it counts up
 * and fades to the next scene. It doubles game speed while Space is held, and handles placing
 * gimmicks. Q, W and E select a type and spawn a faded preview at the cursor with its collider
 * off. A right drag turns the preview and the cursor moves it. Releasing the right button, or a
 * left click, places it, passes it to GimmicProcess.Set and uses up one of that type's stock. The
 * Gimmic and Gim_Selects fields carry the preview and its type across frames.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Constant;

public class StageMain : MonoBehaviour {

	/// <summary>
	/// Equals 4, so index 0 (EG_NONE) is never a selectable type; 1 to 3 are Block, Ball and Acc.
	/// </summary>
	public const int Gim_Types = (int)GIMS.EG_MAX;

	public GameObject SpPrefab;
	public int GameTime;
	public bool ifClear;
	/// <summary>
	/// Counts in units of 1/60 second of scaled game time.
	/// </summary>
	private float ClearTime;

	public List<GameObject> Gim_List = new List<GameObject>();
	public GameObject[] Gim_Prefab = new GameObject[Gim_Types];
	public GameObject Gim_Parent;
	/// <summary>
	/// Stock left per type: lowered on each placement, raised by AddGimmicNum.
	/// </summary>
	public int[] Gim_num = new int[Gim_Types];
	public int Gim_Selects;
	/// <summary>
	/// Rotation only begins once a right drag has moved far enough, and this flag stays set until
	/// the next preview spawns.
	/// </summary>
	bool Gim_PutAngling;
	private GameObject Gimmic;
	Collider2D collid;

	public GameObject CircleObj;
	bool ExistCircle;

	private Vector3 Mouse_pos,Mouse_clickPos;

	public GameObject camObj;
	private MainCameraController MainCam;
	public GameObject SoundObj;
	private SEMain SoundMain;

	public bool inProcess;	//ドラッグ中かどうか(ステージ移動阻止用)

	// Use this for initialization
	void Start () {
		this.MainCam = camObj.GetComponent<MainCameraController>();
		this.SoundMain = SoundObj.GetComponent<SEMain>();

		this.ExistCircle = false;
		if(CircleObj){
			this.ExistCircle = true;
		}

		this.Mouse_pos=Vector3.zero;
		this.Mouse_clickPos=Vector3.zero;
		GameTime=0;
		this.ifClear=false;
		ClearTime=0.0f;
		Gimmic=null;
		Gim_Selects=0;
		this.inProcess=false;
	}
	
	// Update is called once per frame
	void Update () {
		// Counts frames, not seconds.
		GameTime++;

		//セーブデータステージ
		GameObject dataobj = GameObject.FindGameObjectWithTag("Data");
		if(dataobj!=null){
			Data data = dataobj.GetComponent<Data>();
			// Written every frame; Title picks its starting button group from this value.
			data.lastPlayStage = SceneManager.GetActiveScene().buildIndex;
		}

		//ホールドしてない時は移動阻止×
		if(!Input.GetMouseButton(0) && !Input.GetMouseButton(1)){
			this.inProcess = false;
		}

		//StageClear経過
		if(this.ifClear){
			// At 60 fps this adds 1 per frame, or 2.5 per frame while Space sets the time scale to
			// 2.5.
			ClearTime+=Time.deltaTime*60.0f;
		}

		//クリア時のシーン移動
		if(this.ClearTime>=Constant.GUI.FLO_CLEARTIME){
			Scene s_buffer = SceneManager.GetActiveScene();
			// For example, build index 30 gives 31, which is over 30, so play returns to scene 0.
			if(s_buffer.buildIndex + 1 <= Constant.ALL.INT_STAGES){
				GameObject.FindGameObjectWithTag("Fade").GetComponent<Fade>().TransitionScene(SceneManager.GetActiveScene().buildIndex+1);
			}
			else{
				GameObject.FindGameObjectWithTag("Fade").GetComponent<Fade>().TransitionScene(0);
			}
		}

		//時間操作
		Time.timeScale=1.0f;
		if(Input.GetKey(KeyCode.Space)){
			Time.timeScale=2.5f;
		}

		Mouse_pos=Input.mousePosition;
		Mouse_pos=Camera.main.ScreenToWorldPoint(this.Mouse_pos);
		this.Mouse_pos.z=0.0f;

		// The keys are checked in order, so if several are pressed in the same frame, the later
		// key wins (E over W over Q).
		int Operation = 0;	//1->Block,2->Ball,3->Acc
		if(Input.GetKeyDown(KeyCode.Q)){
			Operation = 1;
		}
		if(Input.GetKeyDown(KeyCode.W)){
			Operation = 2;
		}
		if(Input.GetKeyDown(KeyCode.E)){
			Operation = 3;
		}

		// A key for a type with no stock is ignored. Pressing the key of the type already selected
		// cancels: the preview is destroyed and Operation becomes 0, which clears Gim_Selects.
		if(Operation!=0 && Gim_num[Operation]>0){
			if(Gim_Selects!=0 && Gim_Selects == Operation){
				if(Gimmic){
					Destroy(Gimmic);

					AudioClip se_clip = SoundMain.SE_Cancel.clip;
					SoundMain.SE_Cancel.PlayOneShot(se_clip);
				}
				Operation=0;
			}
			Gim_Selects = Operation;
		}

		//Gim_Selects 1->Block,2->Ball,3->Acc
		if(Operation != 0 && Gim_Selects!=0){
			//古いギミックの削除
			if(Gimmic){
				Destroy(Gimmic);
			}

			if(Gim_num[Gim_Selects]>0){
				Vector3 minipos = this.Mouse_pos;
				minipos.z = 2.0f;
				Gimmic = Instantiate(Gim_Prefab[Gim_Selects],minipos,transform.rotation);
				Gimmic.GetComponent<SpriteRenderer>().color = GIM.COL_PUTTING;
				Gim_PutAngling=false;
				// Prefers a box collider and falls back to a circle collider. The collider is
				// disabled so the preview can't collide before it is placed.
				collid = Gimmic.GetComponent<BoxCollider2D>();
				if(collid==null){
					collid = Gimmic.GetComponent<CircleCollider2D>();
				}

				AudioClip se_clip = SoundMain.SE_Select.clip;
				SoundMain.SE_Select.PlayOneShot(se_clip);

				collid.enabled = false;

			}else{
				Gim_Selects=0;
			}
		}

		if(Gimmic!=null){
			//回転
			if(Input.GetMouseButtonDown(1)){
				// The press point becomes the pivot the rotation aims from.
				Mouse_clickPos=this.Mouse_pos;

				AudioClip se_clip = SoundMain.SE_Rotate.clip;
				SoundMain.SE_Rotate.PlayOneShot(se_clip);
			}
			if(Input.GetMouseButton(1)){
				if(Vector3.Magnitude(this.Mouse_pos-this.Mouse_clickPos)>GIM.FLO_START_ANGLING){
					Gim_PutAngling=true;
				}
				if(Gim_PutAngling){
					// Rotation points from the click point toward the cursor.
					float ang=Mathf.Atan2(this.Mouse_pos.y-this.Mouse_clickPos.y,this.Mouse_pos.x-this.Mouse_clickPos.x);
					ang*=Mathf.Rad2Deg;
					Gimmic.transform.rotation = Quaternion.Euler(0.0f,0.0f,ang);
				}
			}
			else{	//ドラッグ
				// With the right button up, the preview follows the cursor.
				this.Gimmic.transform.position = Mouse_pos;
			}

			//置ける範囲にクリップさせる
			Vector2 clip;
			clip=this.Gimmic.transform.position;
			// x stays within the camera's ClipRect plus FLO_ADD_LIMIT; y gets a further 8 units
			// each way.
			clip.x=Mathf.Clamp(clip.x,-this.MainCam.ClipRect.x - GIM.FLO_ADD_LIMIT,
				this.MainCam.ClipRect.x + GIM.FLO_ADD_LIMIT);
			clip.y=Mathf.Clamp(clip.y,
				-(this.MainCam.ClipRect.y + GIM.FLO_ADD_LIMIT + 8.0f),this.MainCam.ClipRect.y + GIM.FLO_ADD_LIMIT + 8.0f);
			this.Gimmic.transform.position = clip;

			//クリック離したら設置
			if(Input.GetMouseButtonUp(1) || (!Input.GetMouseButton(1) && Input.GetMouseButtonDown(0))){
				Gimmic.GetComponent<SpriteRenderer>().color=GIM.COL_DEFAULT;
				collid.enabled = true;
				Mouse_clickPos.z = 0.0f;
				// After a right-drag rotation, the object goes back to the pivot it was aimed
				// from; a left-click placement keeps its current spot.
				if(!Input.GetMouseButtonDown(0)){
					Gimmic.transform.position=Mouse_clickPos;
				}
				Gimmic.transform.parent = this.Gim_Parent.transform;
				Gimmic.GetComponent<GimmicProcess>().Set(Gim_Selects,this.gameObject,camObj,SoundObj);

				//置く前に補正
				clip=this.Gimmic.transform.position;
				clip.x=Mathf.Clamp(clip.x,-this.MainCam.ClipRect.x - GIM.FLO_ADD_LIMIT,
					this.MainCam.ClipRect.x + GIM.FLO_ADD_LIMIT);
				clip.y=Mathf.Clamp(clip.y,
					-(this.MainCam.ClipRect.y + GIM.FLO_ADD_LIMIT + 8.0f),
					this.MainCam.ClipRect.y + GIM.FLO_ADD_LIMIT + 8.0f);
				this.Gimmic.transform.position = clip;

				AudioClip se_clip = SoundMain.SE_Put.clip;
				SoundMain.SE_Put.PlayOneShot(se_clip);

				Gim_List.Add(Gimmic);

				// Clearing the selection and the preview means nothing more happens until another
				// Q, W or E.
				Gim_num[Gim_Selects]--;

				Gim_Selects=0;
				Gimmic = null;
			}
		}
	}

	//共通処理
	public void NextScene(){
		// Always returns to build index 0.
		GameObject.FindGameObjectWithTag("Fade").GetComponent<Fade>().TransitionScene(0);

		AudioClip se_clip = SoundMain.SE_Button.clip;
		SoundMain.SE_Button.PlayOneShot(se_clip);
	}

	public void ReloadScene(){
		GameObject.FindGameObjectWithTag("Fade").GetComponent<Fade>().TransitionScene(SceneManager.GetActiveScene().buildIndex);

		AudioClip se_clip = SoundMain.SE_Button.clip;
		SoundMain.SE_Button.PlayOneShot(se_clip);
	}

	public void StageClear(){
		// Starts the ClearTime count that Update turns into a scene change.
		this.ifClear = true;
		GameObject d = GameObject.FindGameObjectWithTag("Data");
		if(d!=null){
			Data data = d.GetComponent<Data>();
			data.StageClear(SceneManager.GetActiveScene().buildIndex);
		}

		AudioClip se_clip = SoundMain.SE_Clear.clip;
		SoundMain.SE_Clear.PlayOneShot(se_clip);
	}

	public void AddGimmicNum(int type,int amount){
		// type indexes Gim_num, so it must be between 0 and 3.
		Gim_num[type] += amount;
	}

	public Vector3 GetMousePos(){
		// The world cursor position from the last Update, with z set to 0.
		return Mouse_pos;
	}

	public bool CanGoal(){
		// Goal is refused only when a circle is assigned and its PassCircle is negative.
		if(ExistCircle && CircleObj.GetComponent<Circle>().PassCircle < 0.0f){
			return false;
		}
		return true;
	}
}
