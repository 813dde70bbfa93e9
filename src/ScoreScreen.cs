/*
 * Tracks the run's score and ends the run. While the player is alive and no lower than -10, OnGUI
 * recomputes the score from forward distance plus bonusScore, which PlayerControlls raises. A fall
 * below -10, or a killMe call, stops scoring and shows a final-score prefab and a new-best or
 * game-over canvas. Two seconds later it saves the best for the mode in PlayerPrefs and loads
 * another scene. The mode comes from the build index: 3 to 7 map to Easy, Medium, Hard, Insane and
 * Survival, and 1 writes TUTORIALDONE.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System;
using Random = UnityEngine.Random;


public class ScoreScreen : MonoBehaviour {
    /// <summary>
    /// Starts at 1, which alone adds 10 to the shown score.
    /// </summary>
    public int bonusScore=1;
    /// <summary>
    /// Last computed score; it is frozen once isAlive is false and is passed to justLost.
    /// </summary>
    float scoreYeah=1;
    Transform player;
    int scoreToInt;
    /// <summary>
    /// Cleared by killMe; PlayerControlls reads it to stop air-time bonuses.
    /// </summary>
    public bool isAlive = true;
    bool newHighScore = false;
    // Use this for initialization
    void Start () {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        isAlive = true;
        newHighScore = false;

    }
    /// <summary>
    /// OnEnable runs before Start on first activation, so both reset the same state; re-enabling
    /// the object revives the run.
    /// </summary>
    void OnEnable()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        isAlive = true;
        newHighScore = false;
    }
   

    void OnGUI()
    {
        if (player.transform.position.y >= -10f && isAlive)
        {
            // Score = (distance ahead / 10 + bonusScore) * 10: 50 units ahead with bonusScore 3
            // gives (5 + 3) * 10 = 80.
            scoreYeah = (player.transform.position.z - transform.position.z)/10;
            scoreYeah += bonusScore;
            scoreYeah *= 10;
            GUI.contentColor = Color.green;
            GUI.Label(new Rect(10, 10, 100, 20), (Mathf.Round(scoreYeah)).ToString());
        }

        else if (isAlive) {
            // killMe clears isAlive, so a fall triggers this only once.
            killMe();
        }

        // After death the frozen score stays on screen.
        if (!isAlive)
        {
            GUI.contentColor = Color.green;
            GUI.Label(new Rect(10, 10, 100, 20), (Mathf.Round(scoreYeah)).ToString());
        }

    }

    /// <summary>
    /// Public so PlayerControlls can end the run after prolonged contact.
    /// </summary>
    public void killMe()
    {

        isAlive = false;
        StartCoroutine(justLost(scoreYeah));
    }

    /// <summary>
    /// For each mode the stored best is replaced only when it is missing or strictly lower, so a
    /// tie keeps the old value. Build indices other than 1 and 3 to 7 do nothing, and no scene
    /// loads.
    /// </summary>
    void defeated(float finalScore)
    {
        if(SceneManager.GetActiveScene().buildIndex == 1)
        {
            // Index 1 stores 0 under TUTORIALDONE and loads scene 0 instead of recording a score.
            PlayerPrefs.SetInt("TUTORIALDONE", 0);
            PlayerPrefs.Save();

            SceneManager.LoadScene(0);

         }
         if(SceneManager.GetActiveScene().buildIndex == 3)
        {
            if(!PlayerPrefs.HasKey("Easy"))
            {
                PlayerPrefs.SetInt("Easy", Mathf.RoundToInt(finalScore));
            }
            else if(PlayerPrefs.GetInt("Easy") < Mathf.RoundToInt(finalScore))
            {
                PlayerPrefs.SetInt("Easy", Mathf.RoundToInt(finalScore));
            }

            PlayerPrefs.Save();

            SceneManager.LoadScene(2);

        }
        if (SceneManager.GetActiveScene().buildIndex == 4)
        {
            if (!PlayerPrefs.HasKey("Medium"))
            {
                PlayerPrefs.SetInt("Medium", Mathf.RoundToInt(finalScore));
            }
            else if (PlayerPrefs.GetInt("Medium") < Mathf.RoundToInt(finalScore))
            {
                PlayerPrefs.SetInt("Medium", Mathf.RoundToInt(finalScore));
            }


            PlayerPrefs.Save();

            SceneManager.LoadScene(2);

        }
        if (SceneManager.GetActiveScene().buildIndex == 5)
        {
            if (!PlayerPrefs.HasKey("Hard"))
            {
                PlayerPrefs.SetInt("Hard", Mathf.RoundToInt(finalScore));
            }
            else if (PlayerPrefs.GetInt("Hard") < Mathf.RoundToInt(finalScore))
            {
                PlayerPrefs.SetInt("Hard", Mathf.RoundToInt(finalScore));
            }


            PlayerPrefs.Save();

            SceneManager.LoadScene(2);

        }
        if (SceneManager.GetActiveScene().buildIndex == 6)
        {
            if (!PlayerPrefs.HasKey("Insane"))
            {
                PlayerPrefs.SetInt("Insane", Mathf.RoundToInt(finalScore));
            }
            else if (PlayerPrefs.GetInt("Insane") < Mathf.RoundToInt(finalScore))
            {
                PlayerPrefs.SetInt("Insane", Mathf.RoundToInt(finalScore));
            }


            PlayerPrefs.Save();

            SceneManager.LoadScene(2);

        }
        if (SceneManager.GetActiveScene().buildIndex == 7)
        {
            if (!PlayerPrefs.HasKey("Survival"))
            {
                PlayerPrefs.SetInt("Survival", Mathf.RoundToInt(finalScore));
            }
            else if (PlayerPrefs.GetInt("Survival") < Mathf.RoundToInt(finalScore))
            {
                PlayerPrefs.SetInt("Survival", Mathf.RoundToInt(finalScore));
            }


            PlayerPrefs.Save();

            // Survival also posts to the leaderboard when the user is signed in; the callback
            // ignores whether that succeeded.
            if (UnityEngine.Social.localUser.authenticated)
            {
                UnityEngine.Social.ReportScore(Mathf.RoundToInt(finalScore), BlockResources.leaderboard_survivors_hall_of_fame, success => {
                    return;
                });
            }

            SceneManager.LoadScene(2);

        }
    }

    IEnumerator justLost(float finalScore)
    {
        GameObject finalScoreEnd = Instantiate(Resources.Load("FinalScore", typeof(GameObject))) as GameObject;
        finalScoreEnd.GetComponentInChildren<UnityEngine.UI.Text>().text = Mathf.RoundToInt(finalScore) + string.Empty;
        // Checked before defeated writes the new best; after that the stored value would equal the
        // score and never count as new.
        if (isNewHighScore(Mathf.RoundToInt(finalScore)))
        {
            Instantiate(Resources.Load("NewHighScoreText", typeof(Canvas)));
        }
        else
            Instantiate(Resources.Load("GameOverText", typeof(Canvas)));

        // Leaves the result on screen for two seconds before the scene changes.
        yield return new WaitForSeconds(2);
        defeated(finalScore);
    }

    /// <summary>
    /// Mirrors the comparisons in defeated; index 1 and any index outside 3 to 7 return false.
    /// </summary>
    bool isNewHighScore(int finalScore)
    {
        if (SceneManager.GetActiveScene().buildIndex == 3)
        {
            if (!PlayerPrefs.HasKey("Easy"))
            {
                return true;
            }
            else if (PlayerPrefs.GetInt("Easy") < finalScore)
            {
                return true;
            }
        }
        if (SceneManager.GetActiveScene().buildIndex == 4)
        {
            if (!PlayerPrefs.HasKey("Medium"))
            {
                return true;
            }
            else if (PlayerPrefs.GetInt("Medium") < finalScore)
            {
                return true;
            }
        }
        if (SceneManager.GetActiveScene().buildIndex == 5)
        {
            if (!PlayerPrefs.HasKey("Hard"))
            {
                return true;
            }
            else if (PlayerPrefs.GetInt("Hard") < finalScore)
            {
                return true;
            }
        }
        if (SceneManager.GetActiveScene().buildIndex == 6)
        {
            if (!PlayerPrefs.HasKey("Insane"))
            {
                return true;
            }
            else if (PlayerPrefs.GetInt("Insane") < finalScore)
            {
                return true;
            }
        }
        if (SceneManager.GetActiveScene().buildIndex == 7)
        {
            if (!PlayerPrefs.HasKey("Survival"))
            {
                return true;
            }
            else if (PlayerPrefs.GetInt("Survival") < finalScore)
            {
                return true;
            }
        }
        return false;
    }


    // Update is called once per frame
    void Update () {
   	
	}
}
