using UnityEngine;


public class LevelInitializer : MonoBehaviour {

	public int DistanciasLaterais;
	public int DistanciasAltura;

	GameObject[] objetos;

	/// <summary>
	/// Pushes this level's spacing to every "Ground" tile each time this is enabled; every tile
	/// needs a RepositionCube.
	/// </summary>
	void OnEnable ()
	{
		objetos = GameObject.FindGameObjectsWithTag ("Ground");
		for (int i = 0; i < objetos.Length; i++) {

			objetos [i].GetComponent<RepositionCube> ().reloadLevelSettings (DistanciasLaterais, DistanciasAltura);

		}
	}
	// Use this for initialization
	void Start () {

	

	}

	// Update is called once per frame
	void Update () {

	}
}
