using UnityEngine;
using GooglePlayGames;
using UnityEngine.UI;


/// <summary>
/// Activates Play Games and signs in at start; on success it posts a fixed score of 100.
/// </summary>
public class loginHandlerGPservices : MonoBehaviour {

	// Use this for initialization
    void Start () {
		PlayGamesPlatform.Activate();

        Social.localUser.Authenticate((bool success) => {
            if(success)
            {
                UnityEngine.Social.ReportScore(Mathf.RoundToInt(100), "LEADERBOARD_ID_PLACEHOLDER", success2 => {
                   return;
                });
            }
        });

    }
}
