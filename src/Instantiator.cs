/*
 * On start, deletes the five saved score keys when the Version key is absent and then sets that
 * key, so the wipe runs once. It also spawns the ads prefab unless an object tagged Ads exists.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using System;
public class Instantiator : MonoBehaviour {

	public GameObject adsGO;

	// Use this for initialization
	void Start () {
		if (!PlayerPrefs.HasKey ("Version")) {
			deleteOldRecords ();
			PlayerPrefs.SetInt("Version" , 1);
		}


		if (GameObject.FindGameObjectWithTag ("Ads") == null) {
			Instantiate (adsGO , Vector3.zero , transform.rotation);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void deleteOldRecords()
	{
		PlayerPrefs.DeleteKey ("Easy"); 
		PlayerPrefs.DeleteKey ("Medium"); 
		PlayerPrefs.DeleteKey ("Hard"); 
		PlayerPrefs.DeleteKey ("Insane"); 
		PlayerPrefs.DeleteKey ("Survival");
	}
}
