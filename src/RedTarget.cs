using UnityEngine;

/// <summary>
/// Scales the marker with the main camera's zoom so it keeps a steady size on screen.
/// </summary>
public class RedTarget : MonoBehaviour {

	public GameObject MainCamObj;
	private Camera MainCam;

	// Use this for initialization
	void Start () {
		this.MainCam=this.MainCamObj.GetComponent<Camera>();
	}
	
	// Update is called once per frame
	void Update () {

		Vector2 scale = new Vector2(1.0f,1.0f);
		// Example: orthographic size 10 gives a scale of 33.
		scale *= this.MainCam.orthographicSize * Constant.CAMERA.FLO_REDTARGET_SCALING;

		transform.localScale = scale;
	}
}
