/*
 * Creates a save-data object from the prefab only when none tagged Data exists, then removes
 * itself.
 */
using UnityEngine;

public class DataMNG : MonoBehaviour {

	public GameObject SaveData;

	// Use this for initialization
	void Start () {
		if(GameObject.FindGameObjectWithTag("Data")==null){
			Instantiate(SaveData, transform.position, Quaternion.identity);
		}
		
		Destroy(this.gameObject);
	}
}
