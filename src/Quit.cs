using UnityEngine;
using UnityEngine.UI;
using System.Diagnostics;

public class Quit : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Kills the process on the first frame this component runs.
        Process.GetCurrentProcess().Kill();
    }
}
