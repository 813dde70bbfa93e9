/*
 * Plays one of three clips at random when sound effects are enabled, and retextures a hit cube by
 * the hit count its RepositionCube holds. The soundFx flag is read only in Start, so a later
 * toggle affects only instances that start afterward.
 */
using UnityEngine;
using UnityEngine.SceneManagement;



public class PlaySound : MonoBehaviour {

	AudioSource Som;

	public AudioClip som1;
	public AudioClip som2;
	public AudioClip som3;

	private bool shouldPlaySoundFx;

	string texturePath = "Textures/";
	// Use this for initialization
	void Start () {
		if (!PlayerPrefs.HasKey ("soundFx")) {
			// Som is fetched only when effects are on, and playFxSound checks the same flag, so
			// Som is never used while unset.
			Som = GetComponent<AudioSource> ();
			shouldPlaySoundFx = true;
		}
		else
		{
			shouldPlaySoundFx = false;
		}
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void playFxSound()
	{
		if (shouldPlaySoundFx == true) {
			// The integer overload of Range excludes its upper bound, so index is 0, 1 or 2, and
			// default handles 2.
			int index = UnityEngine.Random.Range (0, 3);
			switch (index) {
			case 0:
				{
					Som.PlayOneShot (som1);
					break;
				}
			case 1:
				{
					Som.PlayOneShot (som2);
					break;
				}
			default:
				{
					Som.PlayOneShot (som3);
					break;
				}
			}
		}
	}

	public void changeItsColor(Collider bateu)
	{
		Renderer rend = bateu.GetComponentInParent<Renderer> ();
		// Counts 1 to 5 each get their own texture and any count above 5 gets grey; a count of 0
		// or below leaves the texture as it was.
		if (bateu.gameObject.GetComponentInParent<RepositionCube> ().countHits == 1) {
			rend.material.mainTexture = (Texture)Resources.Load(texturePath + "yellow", typeof(Texture));
		}
		if (bateu.gameObject.GetComponentInParent<RepositionCube> ().countHits == 2) {
			rend.material.mainTexture = (Texture)Resources.Load(texturePath + "green", typeof(Texture));
		}
		if (bateu.gameObject.GetComponentInParent<RepositionCube> ().countHits == 3) {
			rend.material.mainTexture = (Texture)Resources.Load(texturePath + "lightBlue", typeof(Texture));
		}
		if (bateu.gameObject.GetComponentInParent<RepositionCube> ().countHits == 4) {
			rend.material.mainTexture = (Texture)Resources.Load(texturePath + "Blue", typeof(Texture));
		}
		if (bateu.gameObject.GetComponentInParent<RepositionCube> ().countHits == 5) {
			rend.material.mainTexture = (Texture)Resources.Load(texturePath + "Pink", typeof(Texture));
		}
		if (bateu.gameObject.GetComponentInParent<RepositionCube> ().countHits > 5) {
			rend.material.mainTexture = (Texture)Resources.Load(texturePath + "Grey", typeof(Texture));


		}
	}

	void OnTriggerExit(Collider bateu)
	{


	}

}
