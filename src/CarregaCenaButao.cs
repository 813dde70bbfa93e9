/*
 * Button handlers for the menu: loading the scene set in NivelACarregar, opening the Google Play
 * leaderboard with sign-in first when needed, and toggling background music while keeping the mute
 * button's sprite in line with the musicOn preference.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using GooglePlayGames;

public class CarregaCenaButao : MonoBehaviour {


	public int NivelACarregar;

	public void carregaCena(int x)
	{
		SceneManager.LoadScene (NivelACarregar);
	}

	public void callLeaderboard()
	{
		if (Social.localUser.authenticated == true) {

			PlayGamesPlatform.Instance.ShowLeaderboardUI (BlockResources.leaderboard_survivors_hall_of_fame);

		} else {
			// If sign-in fails the callback does nothing, so no board opens.
			Social.localUser.Authenticate ((bool success) => {
				if (success == true) {
					// After sign-in the saved survival best, if there is one, is posted; the board
					// opens whether or not posting succeeds.
					if (PlayerPrefs.HasKey ("Survival")) {
						Social.ReportScore (PlayerPrefs.GetInt ("Survival"), BlockResources.leaderboard_survivors_hall_of_fame, (bool sucess) => {
							PlayGamesPlatform.Instance.ShowLeaderboardUI (BlockResources.leaderboard_survivors_hall_of_fame);
						});
					} 
					else 
					{
						PlayGamesPlatform.Instance.ShowLeaderboardUI (BlockResources.leaderboard_survivors_hall_of_fame);
					}
				}
			});
		}
	}

	 

	public void Start()
	{
		// Only the instance on the object named Button (9) sets a sprite, so other buttons using
		// this script skip it.
		if (this.name == "Button (9)") {

			Button button = GameObject.Find ("Button (9)").GetComponent<Button> ();

			if (PlayerPrefs.HasKey ("musicOn")) {
				button.image.sprite = Resources.Load<Sprite> ("SoundOn2");
			}
			else 
			{
				button.image.sprite = Resources.Load<Sprite> ("SoundOff2");
			}
		}
	}


	public void startOrStopMusic()
	{
		// The toggle runs first so the check below reads the new state; a present musicOn key
		// means music is stopped, so SoundOn2 is shown to offer turning it back on.
		GameObject.FindGameObjectWithTag ("BackMusic").GetComponent<BackGroundMusic> ().turnSoundOnOff ();

		Button button = GameObject.Find ("Button (9)").GetComponent<Button> ();

		if (PlayerPrefs.HasKey ("musicOn")) {
			button.image.sprite = Resources.Load<Sprite> ("SoundOn2");
		} else {
			button.image.sprite = Resources.Load<Sprite> ("SoundOff2");
		}
	}


}
