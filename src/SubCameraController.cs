using UnityEngine;

/// <summary>
/// Enables the sub camera only while the main camera is zoomed in past its maximum size and no
/// fade-out is running.
/// </summary>
public class SubCameraController : MonoBehaviour {

	public GameObject MainCamObj;

	private float inShowSize;

	private Camera MainCam;
	private Camera SubCam;

	public GameObject FadeObj;
	private Fade Fade_cs;

	// Use this for initialization
	void Start () {
		this.Fade_cs = this.FadeObj.GetComponent<Fade>();
		this.MainCam = MainCamObj.GetComponent<Camera>();
		this.SubCam = GetComponent<Camera>();
		this.inShowSize = MainCamObj.GetComponent<MainCameraController>().ClipMaxSize;
	}
	
	// Update is called once per frame
	void Update () {

		if(this.MainCam.orthographicSize < this.inShowSize){
			this.SubCam.enabled = true;
		}else{
			this.SubCam.enabled = false;
		}
		// Checked last so a fade-out overrides the zoom test.
		if(this.Fade_cs.GetFadingOut()){
			this.SubCam.enabled = false;
		}
	}
}
