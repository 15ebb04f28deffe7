/*
 * Runs the title screen. On the first visit in a run, a click starts a 200-frame countdown. During
 * it the flashing start button blinks out, the header fades and the background scrolls. At the end
 * the stage-select group fades in. The static Scroll_end then skips that intro on later loads.
 * Cleared stages get a different button sprite. Two button groups cross-fade when SetButtonGroup
 * is called, and a group only takes clicks once it is fully shown.
 */
using UnityEngine;
using UnityEngine.UI;
using Constant;

public class Title : MonoBehaviour {

	private const int SC_TIME = 200;

	public GameObject BackGround;
	Vector2 BG_Pos;
	int Scroll_time;
	/// <summary>
	/// Static, so it keeps its value when this scene loads again.
	/// </summary>
	static bool Scroll_end;
	public GameObject Image_S;
	public GameObject[] ButtonGroup = new GameObject[2];
	public GameObject Button_S;
	public GameObject[] Button_C = new GameObject[ALL.INT_STAGES];
	int Flash_time;
	int B_GroupFadingTime;
	public GameObject Arrow_R;
	public GameObject Arrow_L;
	public GameObject Image_C;
	public Sprite ClearedImage;
	int SelectButtonGroup;

	public AudioSource SE_StartButton;

	// Use this for initialization
	void Start () {

		GameObject Data_o = GameObject.FindGameObjectWithTag("Data");

		this.BG_Pos = this.BackGround.transform.position;

		Scroll_time=-1;
		Flash_time=0;
		B_GroupFadingTime = 0;

		//SelectButtonGroupの決定
		if(Data_o.GetComponent<Data>().lastPlayStage <= 15){
			SelectButtonGroup = 0;
		}else{
			SelectButtonGroup = 1;
		}

		Time.timeScale=1.0f;

		ButtonGroup[1].transform.position = this.transform.position;

		//BGM消し
		GameObject bgm = GameObject.FindGameObjectWithTag("BGMMain");
		if(bgm){
			Destroy(bgm);
		}

		//画像非表示
		if(!Scroll_end){
			Color c;
			c=new Color(0.0f,0.0f,0.0f,0.0f);
			this.Image_C.GetComponent<Image>().color = c;
			ButtonGroup[0].GetComponent<CanvasGroup>().alpha=0.0f;
			ButtonGroup[1].GetComponent<CanvasGroup>().alpha=0.0f;
		}else{
			Color a;
			a=new Color(0.0f,0.0f,0.0f,0.0f);
			this.Image_S.GetComponent<Image>().color = a;
			this.Button_S.GetComponent<Image>().color = a;
			if(this.SelectButtonGroup==0){
				ButtonGroup[1].GetComponent<CanvasGroup>().alpha=0.0f;
			}else{
				ButtonGroup[0].GetComponent<CanvasGroup>().alpha=0.0f;
			}
		}

		//クリア情報を適用
		bool[] clear = Data_o.GetComponent<Data>().GetStageClearData();
		// Assumes the clear array holds at least INT_STAGES entries, one per button.
		for(int s=0; s<ALL.INT_STAGES; s++){
			if(clear[s]){
				this.Button_C[s].GetComponent<Image>().sprite = this.ClearedImage;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		Flash_time++;

		//ボタングループの切り替え
		if(this.B_GroupFadingTime>0){
			this.B_GroupFadingTime--;
			// With a fade time of 80, the first 40 frames lower the other group
			// (SelectButtonGroup^1) by 0.025 each, 1.0 in all. The last 40 raise the chosen group
			// by the same amount.
			if(this.B_GroupFadingTime > TITLE.INT_BUTTONGROUP_FADETIME/2 ){
				this.ButtonGroup[this.SelectButtonGroup^1].GetComponent<CanvasGroup>().alpha -= 0.025f;
			}else{
				this.ButtonGroup[this.SelectButtonGroup].GetComponent<CanvasGroup>().alpha += 0.025f;
			}
		}

		for(int k=0;k<2;k++){
			// Clicks are taken only at alpha 0.99 or more, so a group that is fading can't be
			// pressed.
			if(ButtonGroup[k].GetComponent<CanvasGroup>().blocksRaycasts){
				if(ButtonGroup[k].GetComponent<CanvasGroup>().alpha <0.99f){
					ButtonGroup[k].GetComponent<CanvasGroup>().blocksRaycasts = false;
				}
			}else{
				if(ButtonGroup[k].GetComponent<CanvasGroup>().alpha >=0.99f){
					ButtonGroup[k].GetComponent<CanvasGroup>().blocksRaycasts = true;
				}
			}
		}

		//開始ボタン
		if(Input.GetMouseButtonDown(0) && !Scroll_end && Scroll_time <= 0){
			Scroll_time = SC_TIME;

			AudioClip se = this.SE_StartButton.clip;
			this.SE_StartButton.PlayOneShot(se);
		}

		//点滅部
		if(!Scroll_end && Scroll_time<0){
			// Alpha swings between 0.3 and 1.3 as sin runs from -1 to 1.
			Color Flashcol = new Color( 1.0f, 1.0f, 1.0f, Mathf.Sin(Flash_time/25.0f)/2.0f+0.8f);
			Button_S.GetComponent<Image>().color = Flashcol;
		}

		//スクロール
		if(!Scroll_end && Scroll_time>=0){
			Scroll_time--;

			//点滅決定した後の最後の点滅
			if(Scroll_time >= SC_TIME - 50){
				float a = Scroll_time - (SC_TIME - 50);
				Color col = new Color( 1.0f, 1.0f, 1.0f , a/50.0f );
				if(Scroll_time/4%2==0){
					col = new Color( 1.0f, 1.0f, 1.0f , 0.0f );
				}
				Button_S.GetComponent<Image>().color = col;
			}
			//先頭矢印
			if(Scroll_time >= SC_TIME*0.5f){
				// Fades the header from 0.99 at frame 199 to 0 at frame 100.
				Color Scrollcol = new Color( 1.0f, 1.0f, 1.0f , (Scroll_time-(SC_TIME*0.5f))/(SC_TIME*0.5f) );
				Image_S.GetComponent<Image>().color = Scrollcol;
			}
			//背景
			if(Scroll_time < SC_TIME*0.75f){
				// Moves the background each frame by -0.15 times a cosine. At Scroll_time 80 the
				// cosine is 1, so it moves down 0.15.
				this.BG_Pos.y += -0.15f * Mathf.Cos((Scroll_time-(SC_TIME*0.4f))/50.0f);
				this.BackGround.transform.position = BG_Pos;
			}
			//画像
			if(Scroll_time <= 40.0f){
				// Over the last 40 frames, the image and the chosen group go from transparent to
				// opaque at Scroll_time 0.
				float g = Scroll_time/40.0f;
				Color c_col = new Color( 1.0f, 1.0f, 1.0f , 1.0f - g );
				this.Image_C.GetComponent<Image>().color = c_col;
				this.ButtonGroup[this.SelectButtonGroup].GetComponent<CanvasGroup>().alpha = c_col.a;
			}

			if(Scroll_time==0){
				Scroll_end=true;
			}
		}

		//セーブデータ削除
		else if(Input.GetKey(KeyCode.I)&&Input.GetKey(KeyCode.O)&&Input.GetKey(KeyCode.P)){
			PlayerPrefs.DeleteAll();
			GameObject.FindGameObjectWithTag("Fade").GetComponent<Fade>().TransitionScene(0);
			GameObject.FindGameObjectWithTag("Data").GetComponent<Data>().DeleteAll();
		}
	}

	//ボタンを押したとき
	public void SelectButton(int stage){
		// Stage buttons do nothing until the intro has finished.
		if(!Scroll_end){
			return;
		}

		GameObject.FindGameObjectWithTag("Fade").GetComponent<Fade>().TransitionScene(stage);

		AudioClip se = this.SE_StartButton.clip;
		this.SE_StartButton.PlayOneShot(se);
	}

	public void SetButtonGroup(int button_group){
		this.SelectButtonGroup = button_group;
		// Starts the 80-frame cross-fade run in Update.
		this.B_GroupFadingTime = TITLE.INT_BUTTONGROUP_FADETIME;

		AudioClip se = this.SE_StartButton.clip;
		this.SE_StartButton.PlayOneShot(se);
	}
}
