/*
 * Holds the sound-effect sources. StageMain plays their clips with PlayOneShot.
 */
using UnityEngine;

public class SEMain : MonoBehaviour {

	public AudioSource SE_Select;
	public AudioSource SE_Rotate;
	public AudioSource SE_Put;
	public AudioSource SE_Goal;
	public AudioSource SE_Cancel;
	public AudioSource SE_Button;
	public AudioSource SE_Clear;

	// Use this for initialization
	void Start () {
		
	}
}
