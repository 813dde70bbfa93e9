using UnityEngine;
using UnityEngine.UI;

public class Quit : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Quits the game on the first frame this component runs.
        Application.Quit();
    }
}
