/*
 * Fills five labels with the best scores ScoreScreen saved for Easy, Medium, Hard, Insane and
 * Survival. A mode with no saved key keeps the text its label already had.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class scoreshowoff : MonoBehaviour
{
    public GameObject easy;
    public GameObject medium;
    public GameObject hard;
    public GameObject insane;
    public GameObject survival;

    // Use this for initialization
    void Start()
    {
        // Each referenced object needs a Text component of its own, and the keys must match those
        // written in ScoreScreen.defeated.
        if(PlayerPrefs.HasKey("Easy"))
        {
            easy.gameObject.GetComponent<Text>().text = PlayerPrefs.GetInt("Easy").ToString();
        }
        if(PlayerPrefs.HasKey("Medium"))
        {
            medium.gameObject.GetComponent<Text>().text = PlayerPrefs.GetInt("Medium").ToString();
        }
        if(PlayerPrefs.HasKey("Hard"))
        {
            hard.gameObject.GetComponent<Text>().text = PlayerPrefs.GetInt("Hard").ToString();
        }
        if(PlayerPrefs.HasKey("Insane"))
        {
            insane.gameObject.GetComponent<Text>().text = PlayerPrefs.GetInt("Insane").ToString();
        }
        if(PlayerPrefs.HasKey("Survival"))
        {
            survival.gameObject.GetComponent<Text>().text = PlayerPrefs.GetInt("Survival").ToString();
        }

    }

    // Update is called once per frame
    void Update()
    {

    }
}
