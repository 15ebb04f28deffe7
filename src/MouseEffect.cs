using UnityEngine;

/// <summary>
/// Keeps this object on the cursor in world space, at z 0.
/// </summary>
public class MouseEffect : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
		Vector3 mouse = Input.mousePosition;
		mouse = Camera.main.ScreenToWorldPoint(mouse);
		mouse.z = 0.0f;
		transform.position = mouse;
	}
}
