/*
 * Draws lightning bolts, each made of a core line and a glow line from two LineRenderers, with
 * jagged paths regenerated on every redraw. Storm holds a set of bolts that share endpoints and
 * pushes each setting to all of them. playStorm redraws them on a timer through a coroutine hosted
 * on a MonoBehaviour found in the scene. stopStorm halts that coroutine and hides the bolts, and
 * restartStorm undoes both.
 */
using System;
using System.Collections;
using UnityEngine;

public class Storm
{
	public bool isBeingUsed = false;

	private Lightning[] lightnings;
	private int nrLightnings;
	private int updatesSecond;

	private Coroutine mCoroutine;

	public Storm(Vector3 start, Vector3 end , int nrOfLightnings , int NumberOfPoints)
	{
		lightnings = new Lightning[nrOfLightnings];
		nrLightnings = nrOfLightnings;
		initializeLightnings (start, end, NumberOfPoints);
	}

	void initializeLightnings(Vector3 start, Vector3 end, int NumberOfPoints)
	{
		for (int i = 0; i < nrLightnings; i++) 
		{
			lightnings [i] = new Lightning (start, end , NumberOfPoints);
		}
	}

	public void playStorm(int updatesPerSecond)
	{
		updatesSecond = updatesPerSecond;
		// Storm is a plain class and cannot run coroutines itself, so it borrows a MonoBehaviour
		// found in the scene to host them.
		mCoroutine = UnityEngine.Object.FindObjectOfType<MonoBehaviour>().StartCoroutine(showStorm());
	}

	IEnumerator showStorm()
	{
		for (int i = 0; i < nrLightnings; i++) {
			lightnings [i].PlayLightning ();
		}

		// For example, 20 updates per second waits 0.05 s between redraws.
		float secondsWeHaveToWait = 1f / updatesSecond;

		yield return new WaitForSeconds (secondsWeHaveToWait);

		// Each pass starts the next pass as a new coroutine and stores it, so mCoroutine refers to
		// the latest pass, which is the one stopStorm halts.
		mCoroutine = UnityEngine.Object.FindObjectOfType<MonoBehaviour> ().StartCoroutine (showStorm ());
	}

	/// <summary>
	/// Redraws once with no timer, for callers that set the pace themselves.
	/// </summary>
	public void showStormManual()
	{
		for (int i = 0; i < nrLightnings; i++) {
			lightnings [i].PlayLightning ();
		}
	}

	public void setRayWidth(float width) //SETER
	{
		for (int i = 0; i < nrLightnings; i++) {
			lightnings [i].width = width;
		}
	}

	public void setStormStartPosition(Vector3 InicialPosition) //SETER
	{
		for (int i = 0; i < nrLightnings; i++) {
			lightnings [i].inicialPosition = InicialPosition;
		}
	}

	public void setStormFinalPosition(Vector3 FinalPosition) //SETER
	{
		for (int i = 0; i < nrLightnings; i++) {
			lightnings [i].finalPosition = FinalPosition;
		}
	}

	public void setStormPosition(Vector3 InicialPosition , Vector3 FinalPosition) //SETER(2)
	{
		for (int i = 0; i < nrLightnings; i++) {
			lightnings [i].inicialPosition = InicialPosition;
			lightnings [i].finalPosition = FinalPosition;
		}
	}

	public void setChaosFactor(float ChaosFactor) //SETER
	{
		for (int i = 0; i < nrLightnings; i++) {
			lightnings [i].chaosFactor = ChaosFactor;
		}
	}

	public void setGlowWidth(float GlowWidth) //SETER
	{
		for (int i = 0; i < nrLightnings; i++) {
			lightnings [i].glowWidth = GlowWidth;
		}
	}

	public void setNumberOfPoints(int NumberOfPoints) //SETER
	{
		for (int i = 0; i < nrLightnings; i++) {
			lightnings [i].nrOfPoints = NumberOfPoints;
		}
	}

	public void setNumberOfSubPoints(int NumberOfRamifications) //NAO USAR
	{
		Debug.LogWarning ("This still doesnt work !");
		for (int i = 0; i < nrLightnings; i++) {
			lightnings [i].nrOfSubPoints = NumberOfRamifications;
		}
	}

	public void setColor(Color color) //SETER
	{
		for (int i = 0; i < nrLightnings; i++) {
			lightnings [i].chosenColor = color;
		}
	}

	public void stopStorm()
	{
		UnityEngine.Object.FindObjectOfType<MonoBehaviour> ().StopCoroutine (mCoroutine);
		for (int i = 0; i < nrLightnings; i++) {
			// Deactivating the objects keeps the bolts in place for restartStorm to switch back
			// on.
			lightnings [i].thisRay.SetActive (false);
			lightnings [i].thisRayGlow.SetActive (false);
		}
	}

	public void setFinalWidth(float finalWidth) //SETER
	{
		for (int i = 0; i < nrLightnings; i++) {
			lightnings [i].finalWidth = finalWidth;
		}
	}

	public void setFinalGlowWidth(float finalGlowWidth) //SETER
	{
		for (int i = 0; i < nrLightnings; i++) {
			lightnings [i].finalGlowWidth = finalGlowWidth;
		}
	}

	public void restartStorm()
	{
		mCoroutine = UnityEngine.Object.FindObjectOfType<MonoBehaviour>().StartCoroutine(showStorm());
		for (int i = 0; i < nrLightnings; i++) {
			lightnings [i].thisRay.SetActive (true);
			lightnings [i].thisRayGlow.SetActive (true);
		}
	}
	



	public class Lightning
	{
		public Vector3 inicialPosition;
		public Vector3 finalPosition;

		public int nrOfPoints;
		public int nrOfSubPoints;
		int nrOfSubLightnings; //nao usado ainda

		public float width;
		public float glowWidth;
		public float finalGlowWidth;
		public float finalWidth;

		

		public float chaosFactor;

		public Color chosenColor;

		LineRenderer newLR;
		LineRenderer glowLR;

		public GameObject thisRay;
		public GameObject thisRayGlow;

		Vector3[] positions;

		public Lightning(Vector3 start, Vector3 end , int numberOfPoints)
		{
			inicialPosition = start;
			finalPosition = end;
			nrOfPoints = numberOfPoints;
			nrOfSubPoints = 100;
			chosenColor = new Color (0.3f, 0.3f, 1f);
			width = 0.1f; 
			glowWidth = 0.6f;
			finalWidth = 0f;
			finalGlowWidth = 0f;
			chaosFactor = 0.3f;

			// Each bolt gets two new scene objects, one for each LineRenderer, which stopStorm and
			// restartStorm toggle.
			thisRay = new GameObject ();
			thisRayGlow = new GameObject ();
			newLR = thisRay.AddComponent<LineRenderer>();
			newLR.useWorldSpace = true;
			// Each bolt makes its two materials once; every redraw reuses them.
			newLR.material = new Material (Shader.Find("Mobile/Particles/Additive"));

			glowLR = thisRayGlow.AddComponent<LineRenderer>();
			glowLR.useWorldSpace = true;
			glowLR.material = new Material (Shader.Find("Mobile/Particles/Additive"));
		}

		public void PlayLightning()
		{
			setUpLineRenderer ();
		

			// The array is rebuilt on each call so a changed nrOfPoints takes effect. Only the
			// inner points are randomised, and the two endpoints stay fixed.
			positions = new Vector3[nrOfPoints];

			positions[0] = inicialPosition;


			// With two points the bolt is a straight segment from start to end.
			if (nrOfPoints > 2) {
				for (int i = 1; i < nrOfPoints - 1; i++) {
					// Each point steps from the previous, already jittered point toward
					// finalPosition. It then gets up to chaosFactor of random offset on each axis,
					// so the path wanders but keeps heading to the end.
					Vector3 positionWhereThisPointShouldBe = calculateWhereThisPointShouldBe (positions [i - 1] , i - 1);

					positions [i] = new Vector3 (UnityEngine.Random.Range (-chaosFactor, chaosFactor) + positionWhereThisPointShouldBe.x, 
						UnityEngine.Random.Range (-chaosFactor, chaosFactor) + positionWhereThisPointShouldBe.y, 
						UnityEngine.Random.Range (-chaosFactor, chaosFactor) + positionWhereThisPointShouldBe.z);
				}
			}

			positions [nrOfPoints - 1] = finalPosition;
			newLR.SetPositions (positions);
			newLR.SetWidth (width , finalWidth);

			glowLR.SetWidth (glowWidth , finalGlowWidth);

			glowLR.SetPositions (positions);
		}

		int calculateLenghtInPointsOfSubstorm(int counter)
		{
			return nrOfPoints - (counter - 1) - 1;
		}

		Vector3 calculateSubStormLenght(int counter)
		{
			return positions [counter] - positions [counter - 1] + positions [counter];
		}

		void setUpLineRenderer()
		{
			

			newLR.SetVertexCount (nrOfPoints);
			newLR.SetWidth (width , finalWidth);
			newLR.sortingOrder = 0;
			newLR.SetColors (chosenColor, chosenColor);

			//glow
			glowLR.SetVertexCount (nrOfPoints);
			// PlayLightning sets widths again after this call, so the glow starts at glowWidth and
			// ends at finalGlowWidth, not at the values set here.
			glowLR.SetWidth (width + glowWidth, finalWidth);
			glowLR.sortingOrder = 0;
			// The glow texture is loaded again on every redraw, and its wrap mode is set to
			// Repeat.
			glowLR.material.SetTexture ("_MainTex", (Texture)Resources.Load ("Storm/glow"));
			glowLR.material.mainTexture.wrapMode = TextureWrapMode.Repeat;
			glowLR.SetColors (chosenColor, chosenColor);
		}

		Vector3 calculateWhereThisPointShouldBe(Vector3 lastPosition , int pointsElapsed)
		{
			// Example: nrOfPoints 5, pointsElapsed 0, a start at (0,0,0) and an end at (4,0,0)
			// give a divisor of 5 and a point at (0.8,0,0). Without jitter the steps are 0.8, 0.8
			// and 0.8, and the final point closes the 1.6 that remains.
			int lenghtInPointsFromLastPositionToFinal = nrOfPoints - pointsElapsed;

			Vector3 lenghtFromLastPositionToFinal = finalPosition - lastPosition;

			lenghtFromLastPositionToFinal = new Vector3 (lenghtFromLastPositionToFinal.x / lenghtInPointsFromLastPositionToFinal ,
				lenghtFromLastPositionToFinal.y / lenghtInPointsFromLastPositionToFinal, 
				lenghtFromLastPositionToFinal.z / lenghtInPointsFromLastPositionToFinal);

			lenghtFromLastPositionToFinal += lastPosition;

			return lenghtFromLastPositionToFinal;
		}



	}
}
