using UnityEngine;
using GooglePlayGames;
using UnityEngine.UI;


/// <summary>
/// Activates Play Games and signs in at start; on success it posts the saved survival best, if there is one.
/// </summary>
public class loginHandlerGPservices : MonoBehaviour {

	// Use this for initialization
    void Start () {
		PlayGamesPlatform.Activate();

        Social.localUser.Authenticate((bool success) => {
            if(success && PlayerPrefs.HasKey("Survival"))
            {
                UnityEngine.Social.ReportScore(PlayerPrefs.GetInt("Survival"), BlockResources.leaderboard_survivors_hall_of_fame, success2 => {
                   return;
                });
            }
        });

    }
}
