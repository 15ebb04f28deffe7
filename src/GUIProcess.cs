/*
 * Runs the in-game side window, which shows the stage number, the remaining count of three gimmick
 * types, and a clear message. Each frame it copies counts from StageMain.Gim_num entries 1 to 3
 * into slots 0 to 2. It then shows up to three icons per slot and rewrites the rich-text labels
 * with their key hints. It turns on the clear message once StageMain.ifClear is set. Pointer enter
 * and exit swap the window's tint.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class GUIProcess : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{

	public GameObject WindowObj;
	Image img;

	Vector3 Mouse_pos;

	public GameObject StageMNG;
	StageMain S_Main;

	public GameObject StageMsg;

	public GameObject ClearMsg;

	public GameObject[] Gim_text = new GameObject[3];
	int[] GIM_num = new int[3];
    int[] GIM_Oldnum = new int[3];

	public GameObject[] Gim_img_1 = new GameObject[3];
	public GameObject[] Gim_img_2 = new GameObject[3];
	public GameObject[] Gim_img_3 = new GameObject[3];
	/// <summary>
	/// One row per gimmick type and one column per icon, filled from the three inspector arrays in
	/// Start.
	/// </summary>
	GameObject[,] Gim_imgs = new GameObject[3,3];



	// Use this for initialization
	void Start ()
    {
		S_Main = StageMNG.GetComponent<StageMain>();
		img = WindowObj.GetComponent<Image>();
		img.color = Constant.GUI.COL_DEFAULT;

		for (int i = 0; i < 3; i++)
        {
			GIM_num[i] = 0;
			GIM_Oldnum[i] = 0;
		}

		for (int i = 0; i < 3; i++)
        {
			Gim_imgs[0,i] = Gim_img_1[i];
			Gim_imgs[1, i] = Gim_img_2[i];
			Gim_imgs[2, i] = Gim_img_3[i];
		}

		for (int i = 0; i < 3; i++)
        {
			for (int j = 0; j < 3; j++) 
			{
				// Icons start hidden until Update reads the counts.
				Gim_imgs[i, j].GetComponent<Image>().enabled = false;
			}
		}

		ClearMsg.GetComponent<Image>().enabled = false;
		ClearMsg.GetComponent<ParticleSystem>().Pause();

		// Shows the build index as the stage number, so build index 3 reads "Stage 3".
		StageMsg.GetComponent<Text>().text = ("Stage " + SceneManager.GetActiveScene().buildIndex);


    }


	// Update is called once per frame
	void Update ()
    {
		Mouse_pos = Input.mousePosition;
		Mouse_pos = Camera.main.ScreenToWorldPoint(Mouse_pos);
		Mouse_pos.z = 0;



		GIM_Oldnum = GIM_num;
		// Entry 0 of StageMain.Gim_num is not shown; entries 1, 2 and 3 feed the block, sphere and
		// accel slots.
		GIM_num[0] = S_Main.Gim_num[1];
		GIM_num[1] = S_Main.Gim_num[2];
		GIM_num[2] = S_Main.Gim_num[3];

		for (int i = 0; i < 3; i++)
        {
			if (GIM_Oldnum[i] != GIM_num[i])
			{
				continue;
			}
			// The count sets the icons: 2 shows icons 0 and 1, and any count of 3 or more shows
			// all three.
			for (int j = 0; j < 3; j++)
            {
				Gim_imgs[i, j].GetComponent<Image>().enabled = false;
			}
			if (GIM_num[i] > 0)
            {
				Gim_imgs[i, 0].GetComponent<Image>().enabled = true;
			}
			if (GIM_num[i] > 1)
            {
				Gim_imgs[i, 1].GetComponent<Image>().enabled = true;
			}
			if (GIM_num[i] > 2)
            {
				Gim_imgs[i, 2].GetComponent<Image>().enabled = true;
			}

        }

		// Unity rich text shows the key hint in yellow, the label at size 24, and the count at
		// size 40 in pale violet.
		Gim_text[0].GetComponent<Text>().text = "<color=yellow>[Q]</color>" +
												"<size=24>ブロック</size>" +
												"<size=40><color=#ddaaffff>" +
												GIM_num[0] +
												"</color></size>";
		Gim_text[1].GetComponent<Text>().text = "<color=yellow>[W]</color>" +
												"<size=24>スフィア</size>" +
												"<size=40><color=#ddaaffff>" +
												GIM_num[1] +
												"</color></size>";
		Gim_text[2].GetComponent<Text>().text = "<color=yellow>[E]</color>" +
												"<size=24>アクセル</size>" +
												"<size=40><color=#ddaaffff>" +
												GIM_num[2] +
												"</color></size>";

		// Once ifClear is set, the message stays enabled and Play is called on every frame.
		if (S_Main.ifClear)
        {
			ClearMsg.GetComponent<Image>().enabled = true;
			ClearMsg.GetComponent<ParticleSystem>().Play();
		}
	}



	// ポインタが当たったらコール
	public void OnPointerEnter(PointerEventData eventData)
    {
		img.color = Constant.GUI.COL_MOUSEOVER;
	}

	
	
	// ポインタが離れたらコール
	public void OnPointerExit(PointerEventData eventData)
    {
		img.color = Constant.GUI.COL_DEFAULT;
	}
	
}
