/*
 * Each physics step moves this object part of the way toward the object named Body plus the three
 * offsets, so it trails that object rather than snapping to it.
 */
using UnityEngine;

public class AccompanyPlayer : MonoBehaviour {

	GameObject alvo;
	public float distanciaX;
	public float distanciaY;
	public float distanciaZ;
	public float drag = 0.4f;

	// Use this for initialization
	void Start () {
		alvo = GameObject.Find ("Body");
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	void FixedUpdate()
	{
		if (alvo != null) {
			// Lerp with drag 0.4 covers 40% of the remaining gap per step, so a gap of 10 units
			// becomes 6.
			this.transform.position = Vector3.Lerp (this.transform.position, new Vector3 (alvo.transform.position.x + distanciaX, alvo.transform.position.y + distanciaY, alvo.transform.position.z + distanciaZ), drag);
		}
	}

}
