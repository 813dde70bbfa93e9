/*
 * Every five seconds from Start, rolls new block spread values and a ground mode, then pushes the
 * spread to the RepositionCube of each Ground-tagged block. RepositionCube reads ballAsGround when
 * placing blocks in scene 7.
 */
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

public class RandomizadorSurvival : MonoBehaviour {


    GameObject[] box;
    public bool ballAsGround;

    // Use this for initialization
    void Start () {
        // Found once at Start, so blocks tagged Ground later get no updates.
        box = GameObject.FindGameObjectsWithTag("Ground");
        InvokeRepeating("novaDificuldade", 0f ,5f);
    }
    void novaDificuldade()
    {
        // Integer Random.Range excludes its max, so x spread is 4 to 23, y spread is 0 to 4, and
        // ballMode is 0 or 1 with even odds.
        int randomXdimension = UnityEngine.Random.Range(4, 24);
        int randomYdimension = UnityEngine.Random.Range(0, 5);
        int ballMode = UnityEngine.Random.Range(0, 2);

        if (ballMode == 0)
        {
            ballAsGround = true;
        }
        else
        {
            ballAsGround = false;
        }

        for (int i = 0; i < box.Length; i++)
        {
            box[i].GetComponent<RepositionCube>().reloadLevelSettings(randomXdimension, randomYdimension);

        }

    }
    // Update is called once per frame
    void Update () {
	
	}

   
}
