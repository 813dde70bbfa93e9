using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Keeps a single music object across scenes; the "musicOn" key being present means music is off.
/// </summary>
public class BackGroundMusic :  MonoBehaviour{
	GameObject[] musicObjects;
	// Use this for initialization
	void Start () {
		musicObjects = GameObject.FindGameObjectsWithTag ("BackMusic");

		if (musicObjects.Length > 1) {
			// The object kept from an earlier scene has started already, so this one is the new copy.
			Destroy (gameObject);
			return;
		}

		DontDestroyOnLoad (this);


		refreshMe ();

	}
	
	// Update is called once per frame
	void Update () {
	
	}
		

	void refreshMe()
		{
			if (!PlayerPrefs.HasKey("musicOn"))
				{
					if (GameObject.FindGameObjectWithTag ("BackMusic").GetComponent<AudioSource> ().isPlaying == false)
						{
							GameObject.FindGameObjectWithTag ("BackMusic").GetComponent<AudioSource> ().Play ();
						}
				}
			else 
				{
					GameObject.FindGameObjectWithTag ("BackMusic").GetComponent<AudioSource> ().Stop ();
				}
		}
		
	public void turnSoundOnOff()
	{
		// Toggles by adding or removing the key; its stored value is never read.
		if (PlayerPrefs.HasKey("musicOn")) {
			PlayerPrefs.DeleteKey("musicOn");
		}
		else 
		{
			PlayerPrefs.SetInt ("musicOn", 0);
		}
		refreshMe();
	}
}
