/*
 * Moves a block ahead of the player whenever anything collides with it, so the ball bounces from
 * block to block. The new spot is near the player's rounded x, at the spawner's rounded z, with a
 * height that is absolute or relative to the player depending on the scene and the survival mode.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Vector3 = UnityEngine.Vector3;

public class RepositionCube : MonoBehaviour {
    Transform Spawner;
    Transform Player;
    /// <summary>
    /// With these defaults the x offset is 0 or 1 and the height offset is 0 until
    /// reloadLevelSettings changes them.
    /// </summary>
    int xDimension = 2;
    int yDimension ;
    PlaySound soundFx;
    /// <summary>
    /// PlayerControlls raises this on every hit and reads it for bonus and label values.
    /// </summary>
    public int countHits = 1;

    public void reloadLevelSettings(int xSettings, int ySettings)
    {
        xDimension = xSettings;
        yDimension = ySettings;
    }

    // Use this for initialization
    void Start () {
        Spawner = GameObject.FindGameObjectWithTag("Spawner").GetComponent<Transform>();
        Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
    }

    void OnCollisionEnter(Collision colisao) {
        placeCube();
    }

    void placeCube()
    {
        // Scene 7 asks the object tagged SurvivalRandomizador whether heights are absolute; scenes
        // 1, 3 and 4 always use absolute heights, and other scenes follow the player's height.
        if (SceneManager.GetActiveScene().buildIndex != 7)
        {
            if (SceneManager.GetActiveScene().buildIndex == 3 || SceneManager.GetActiveScene().buildIndex == 1 || SceneManager.GetActiveScene().buildIndex == 4)
            {
                // Integer Random.Range excludes its max: xDimension 10 gives x offsets -8 to 9,
                // and yDimension 3 gives heights -3 to 2.
                transform.position = new Vector3(Mathf.Round(Player.position.x) + UnityEngine.Random.Range(-1 * xDimension + 2, xDimension), UnityEngine.Random.Range(-yDimension, yDimension), Mathf.Round(Spawner.position.z));
            }
            else
            transform.position = new Vector3(Mathf.Round(Player.position.x) + UnityEngine.Random.Range(-1 * xDimension + 2, xDimension), Mathf.Round(Player.position.y) + UnityEngine.Random.Range(-yDimension, yDimension), Mathf.Round(Spawner.position.z));
        }
        else
        {
            if(GameObject.FindGameObjectWithTag("SurvivalRandomizador").GetComponent<RandomizadorSurvival>().ballAsGround)
            {
                transform.position = new Vector3(Mathf.Round(Player.position.x) + UnityEngine.Random.Range(-1 * xDimension + 2, xDimension), UnityEngine.Random.Range(-yDimension, yDimension), Mathf.Round(Spawner.position.z));
            }
            else
            transform.position = new Vector3(Mathf.Round(Player.position.x) + UnityEngine.Random.Range(-1 * xDimension + 2, xDimension), Mathf.Round(Player.position.y) + UnityEngine.Random.Range(-yDimension, yDimension), Mathf.Round(Spawner.position.z));
        }
    }

}
