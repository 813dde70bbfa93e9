/*
 * Settings-screen handlers. Start labels three buttons from PlayerPrefs flags, and each handler
 * flips its flag and relabels its button. Only the presence of a key carries a setting here, and
 * the stored value 0 is not read.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class ChangeControlls : MonoBehaviour {



	Text changeMode;
	// Use this for initialization
	void Start () {

		changeMode = GameObject.Find ("controlBtn").GetComponentInChildren<Text> ();

		// The key being present selects the TOUCH label and absent selects TILT, and
		// changeTheControlls keeps the same mapping.
		if(PlayerPrefs.HasKey("changeTheControlls"))
		{
			changeMode.text = "TOUCH";
		}
		else
		{
			changeMode.text = "TILT";
		}

		Text music = GameObject.Find ("muteOrPlay").GetComponentInChildren<Text> ();
		// A present musicOn key means the music is stopped, so the button offers PLAY.
		if (PlayerPrefs.HasKey ("musicOn")) {
			music.text = "PLAY";
		}
		else 
		{
			music.text = "MUTE";
		}
		Text fx = GameObject.Find ("muteOrPlayFX").GetComponentInChildren<Text> ();
		if (PlayerPrefs.HasKey ("soundFx")) {
			fx.text = "PLAY";
		}
		else 
		{
			fx.text = "MUTE";
		}
	}

	public void changeTheControlls()
	{
		if(PlayerPrefs.HasKey("changeTheControlls"))
		{
			PlayerPrefs.DeleteKey("changeTheControlls");
			changeMode.text = "TILT";

		}
		else
		{
			PlayerPrefs.SetInt("changeTheControlls", 0);
			changeMode.text = "TOUCH";
		}
	}

	// Update is called once per frame
	void Update () {

	}





public void musicControl()
{
	// turnSoundOnOff adds or deletes musicOn before it is read below, so the label shows the state
	// after the toggle.
	GameObject.FindGameObjectWithTag ("BackMusic").GetComponent<BackGroundMusic> ().turnSoundOnOff ();
	Text music = GameObject.Find ("muteOrPlay").GetComponentInChildren<Text> ();
	if (PlayerPrefs.HasKey ("musicOn")) {
		music.text = "PLAY";
	}
	else 
	{
		music.text = "MUTE";
	}
}

public void fxControl()
{
	Text fx = GameObject.Find ("muteOrPlayFX").GetComponentInChildren<Text> ();
	// Here the label follows the old state: a present key gives MUTE and is then deleted, which
	// matches Start, where an absent soundFx key also shows MUTE.
	if (PlayerPrefs.HasKey ("soundFx")) {
		fx.text = "MUTE";
		PlayerPrefs.DeleteKey ("soundFx");
	}
	else 
	{
		fx.text = "PLAY";
		PlayerPrefs.SetInt ("soundFx", 0);
	}
}
}
