/*
 * Drives the bouncing ball each frame: it keeps pushing the ball forward, steers it from touch or
 * tilt input, and times each airborne stretch into an on-screen label. Hitting a block resets
 * vertical speed to a fixed bounce, adds hit and air-time bonuses to ScoreScreen.bonusScore, and
 * hands a score label to one of eight screen-anchored slots that LateUpdate glides into place.
 * Storm effects come from a pool that is released and refilled every frame, one per finger. The
 * collision callbacks and addWhileInTheAir share scoreText: Exit drops it, the air phase spawns a
 * fresh one, and Enter turns it into a plain number.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PlayerControlls : MonoBehaviour {

    Rigidbody RB;
    int steerStrenght = 200;
    int jumpStrenght = 8;
    /// <summary>
    /// Forward force added each frame while forward speed is 10 or less; it is not scaled by
    /// deltaTime.
    /// </summary>
    float ballAddSpeed = 100;
    float rayLenght = 0.5f;
    RaycastHit bateu;
    ScoreScreen scoreScreen;
    /// <summary>
    /// Set on leaving a collision and cleared on entering one; while it is set and the run is
    /// alive, timeInTheAir grows each frame.
    /// </summary>
    bool isAirTime;
    float timeInTheAir;
    GameObject scoreText;
    /// <summary>
    /// Seconds of unbroken contact, reset on exit; more than 1.5 ends the run.
    /// </summary>
    float timeColliding;
    PlaySound soundFx;
    /// <summary>
    /// Pool of finger trail effects, grown only when every entry is in use.
    /// </summary>
    List<Storm> StormList;
    List<scoreDisplayManager> scoreList;
    /// <summary>
    /// Parking spot far off-screen for released storms.
    /// </summary>
    Vector3 disabledPos;

    void Start() {
        disabledPos = new Vector3(-100, -100, -100);
        RB = GetComponent<Rigidbody>();
        soundFx = GetComponent<PlaySound>();
        scoreScreen = FindObjectOfType(typeof(ScoreScreen)) as ScoreScreen;
        // The first label is parked far off-screen, so the first collision has a label to turn
        // into a number and destroy.
        scoreText = Instantiate(Resources.Load("scoreText", typeof(GameObject)), new Vector3(-1000, -1000, -1000), Quaternion.identity) as GameObject;
        StormList = new List<Storm>();
        scoreList = new List<scoreDisplayManager>();
        scoreListSetPositions();
        
    }

    /// <summary>
    /// Builds eight viewport anchors: three down the left edge, three down the right and two along
    /// the top. Only x and y are read later; depth comes from each slot's randomPosition.
    /// </summary>
    void scoreListSetPositions()
    {
        Vector3 position = new Vector3(0.1f, 0.2f, 1);
        scoreDisplayManager toAdd = new scoreDisplayManager(position, false);
        scoreList.Add(toAdd);

        position = new Vector3(0.1f, 0.5f, 1);
        toAdd = new scoreDisplayManager(position, false);
        scoreList.Add(toAdd);

        position = new Vector3(0.1f, 0.8f, 1);
        toAdd = new scoreDisplayManager(position, false);
        scoreList.Add(toAdd);

        position = new Vector3(0.9f, 0.2f, 1);
        toAdd = new scoreDisplayManager(position, false);
        scoreList.Add(toAdd);

        position = new Vector3(0.9f, 0.5f, 1);
        toAdd = new scoreDisplayManager(position, false);
        scoreList.Add(toAdd);
        
        position = new Vector3(0.9f, 0.8f, 1);
        toAdd = new scoreDisplayManager(position, false);
        scoreList.Add(toAdd);

        position = new Vector3(0.33f, 0.9f, 1);
        toAdd = new scoreDisplayManager(position, false);
        scoreList.Add(toAdd);

        position = new Vector3(0.66f, 0.9f, 1);
        toAdd = new scoreDisplayManager(position, false);
        scoreList.Add(toAdd);
    }

   Storm createNewStorm()
    {
        Storm stormCreated = new Storm(disabledPos, disabledPos, 3, 15);
        StormList.Add(stormCreated);
        return stormCreated;
    }

   /// <summary>
   /// Releases every storm in use and shows it at the parked position. This runs before each
   /// effects pass, so the pool only grows to the most fingers seen at once.
   /// </summary>
   void resetAllStorms()
    {
        foreach(Storm storm in StormList)
        {
            if (storm.isBeingUsed)
            {
                storm.isBeingUsed = false;
                storm.setStormPosition(disabledPos, disabledPos);
                storm.showStormManual();
            }
        }   
    }

    /// <summary>
    /// Returns the first free storm in list order, otherwise a new one, so callers never get null.
    /// </summary>
    Storm findAvailableStorm()
    {
        foreach (Storm storm in StormList)
        {
            if (!storm.isBeingUsed)
            {
                return storm;
            }
        }
        return createNewStorm();
    }

    /// <summary>
    /// Reports grounded when more than two colliders overlap a sphere of radius 0.16 at the ball's
    /// position.
    /// </summary>
    bool grounded()
    {
        Collider[] hitColliders = Physics.OverlapSphere(transform.position, 0.16f);
        if (hitColliders.Length > 2)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    void pcControlls()
    {
        if (Input.GetKey(KeyCode.A))
        {
            RB.AddForce(new Vector3(-steerStrenght * Time.deltaTime, 0, 0));
        }
        if (Input.GetKey(KeyCode.D))
        {
            RB.AddForce(new Vector3(steerStrenght * Time.deltaTime, 0, 0));
        }
    }

    void keepFwMomentum()
    {
        // Pushing stops once z velocity exceeds 10 and resumes as soon as it falls back to 10 or
        // below.
        if (RB.velocity.z <= 10)
            RB.AddForce(0, 0, ballAddSpeed);
    }
    void addWhileInTheAir()
    {
        // Runs only between leaving one collision and touching the next, and only while
        // ScoreScreen reports the run alive.
        if (isAirTime && scoreScreen.isAlive)
        {
            timeInTheAir += Time.deltaTime;
            // Adds elapsed time, then compounds it by 2 * deltaTime, so longer flights grow
            // faster: 1.0 with deltaTime 0.02 becomes 1.02 * 1.04 = 1.0608, shown as 11.
            timeInTheAir = timeInTheAir * (1 + (Time.deltaTime * 2));
            // OnCollisionExit nulls the label, so the first airborne frame spawns a new one 4 to 7
            // units up and -5 to 3 units sideways (integer Random.Range excludes the max).
            if (scoreText == null)
            {
                scoreText = Instantiate(Resources.Load("scoreText", typeof(GameObject)), transform.position + new Vector3(UnityEngine.Random.Range(-5, 4), UnityEngine.Random.Range(4, 8), 0), Quaternion.identity) as GameObject;
                
            }
            
            scoreText.gameObject.GetComponentInChildren<UnityEngine.UI.Text>().text = "AIR TIME\n" + Mathf.RoundToInt(timeInTheAir * 10);

            // Past a shown value of 26 the offset uses 1, so the label drops back to 3 up and 2
            // back: at 2.5 it targets 5 up and 5 back, at 2.7 it targets 3 up and 2 back.
            float miniTimeInAir = timeInTheAir;
            if (timeInTheAir * 10 > 26)
                miniTimeInAir = 1;
            // Lerping by 0.1 each frame covers a tenth of the remaining gap, so the label trails
            // the ball.
            scoreText.transform.position = Vector3.Lerp(scoreText.transform.position, transform.position + new Vector3(0, 2 + (Mathf.RoundToInt(miniTimeInAir * 1.2f)), -Mathf.RoundToInt(miniTimeInAir * 2)), 0.1f);
        }
    }
    void tiltControlls()
    {
        // Tilt along x scales the steer force; at an acceleration of 1 it is ten times the
        // keyboard rate.
        RB.AddForce(Input.acceleration.x * steerStrenght * Time.deltaTime * 10, 0, 0);
    }

    void oldTouchControlls()
    {
        for (var i = 0; i < Input.touchCount; ++i)
        {
            // Screen.width / 2 is integer division; a touch exactly on that line passes both tests
            // and the two forces cancel.
            if (Input.GetTouch(0).position.x <= (Screen.width / 2))
            {
                RB.AddForce(new Vector3(-steerStrenght * Time.deltaTime * 2, 0, 0));
            }

            if (Input.GetTouch(0).position.x >= (Screen.width / 2))
            {
                RB.AddForce(new Vector3(steerStrenght * Time.deltaTime * 2, 0, 0));
            }
        }
    }

    void checkActiveControlls()
    {
        // Only the key's presence matters: with no changeTheControlls entry, touch steering runs;
        // with any stored value, tilt steering runs.
        if(!PlayerPrefs.HasKey("changeTheControlls"))
        {
            androidTouchNewControlls();
        }
        else
        tiltControlls();
    }

    void mouseTouchControlls()
    {
        mouseVisualEffects();
        mouseActualControlls();
    }
    void mouseActualControlls()
    {
        if (Input.GetMouseButton(0))
        {

            // mousePosition.z is zero, so the pointer is projected 2 units in front of the camera,
            // and the force is proportional to its x distance from the ball.
            float tempFinger = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z + 2)).x;
            float temPlayer = transform.position.x;
            // Example: pointer at x 3 and ball at x 1 give steerDir 2, so at deltaTime 0.016 the
            // force is 2 * 0.016 * 200 = 6.4 to the right.
            float steerDir = tempFinger - temPlayer;

            RB.AddForce(steerDir * Time.deltaTime * steerStrenght, 0, 0);
            
        }
    }
    void mouseVisualEffects()
    {
        resetAllStorms();
            if (Input.GetMouseButton(0))
            {
                Storm usedStorm = findAvailableStorm();
                usedStorm.isBeingUsed = true;
                // Each storm stretches from the finger's point, 2 units past the near clip plane,
                // to the ball.
                usedStorm.setStormPosition(Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, (Camera.main.nearClipPlane + 2))), transform.position);
                usedStorm.showStormManual();
            }
    }
    void visualEffects()
    {
        resetAllStorms();
        // One storm per active touch; findAvailableStorm grows the pool when there are more
        // touches than free storms.
        foreach (Touch touch in Input.touches)
        {
            Storm usedStorm = findAvailableStorm();
            usedStorm.isBeingUsed = true;
            usedStorm.setStormPosition(Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, (Camera.main.nearClipPlane + 2))), transform.position);
            usedStorm.showStormManual();
        }
    }

    void androidTouchNewControlls()
    {
        visualEffects();
        androidActualControlls();
    }
    void androidActualControlls()
    {
        // Each touch adds its own pull toward its x position, so two fingers on opposite sides of
        // the ball partly cancel.
        foreach (Touch touch in Input.touches)
        {
            float tempFinger = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, (Camera.main.nearClipPlane + 2))).x;
            float temPlayer = transform.position.x;
            float steerDir = tempFinger - temPlayer;

            RB.AddForce(steerDir * Time.deltaTime * steerStrenght, 0, 0);
        }
    }
    void pcInputControlls()
    {
        pcControlls();
        mouseTouchControlls();
    }

    void androidControlls()
    {
        checkActiveControlls();
    }
    void Update() {
            keepFwMomentum();
            addWhileInTheAir();
        androidControlls();
    }

    /// <summary>
    /// LateUpdate places the labels after every Update of the frame has run.
    /// </summary>
    void LateUpdate()
    {
        updateScorePositions();
    }

    void updateScorePositions()
    {
        foreach(scoreDisplayManager sc  in scoreList)
        {
            if(sc.scoreGO != null)
            {
                // d is how far the label is from its slot anchor: within 2 units it snaps onto its
                // jittered target, otherwise it moves 30% of the remaining way each frame.
                float d = (sc.scoreGO.transform.position - Camera.main.ViewportToWorldPoint(new Vector3(sc.Position.x, sc.Position.y, (Camera.main.nearClipPlane + sc.randomPosition.z)))).magnitude;
                if (d < 2)
                {
                    sc.scoreGO.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(sc.randomPosition.x, sc.randomPosition.y, (sc.randomPosition.z)));
                }
                else
                {
                    
                    sc.scoreGO.transform.position = Vector3.Lerp(sc.scoreGO.transform.position, Camera.main.ViewportToWorldPoint(new Vector3(sc.randomPosition.x, sc.randomPosition.y, (sc.randomPosition.z ))), 0.3f);
                }
            }
        }
    }
    /// <summary>
    /// Unity's == null is true for destroyed objects, so a destroyed label frees its slot. When all
    /// eight slots are taken, slot 0's label is destroyed and slot 0 is reused.
    /// </summary>
    scoreDisplayManager findEmptyScoreDisplayer()
    {
        foreach(scoreDisplayManager s in scoreList)
        {
            if(s.scoreGO == null)
            {
                return s;
            }
        }
        Destroy(scoreList[0].scoreGO);
        return scoreList[0];
    }

    /// <summary>
    /// Every object the ball can hit must carry RepositionCube, because its countHits is read
    /// without a null check.
    /// </summary>
    void OnCollisionEnter(Collision bateuNisto) {
        soundFx.playFxSound();
        soundFx.changeItsColor(bateuNisto.collider);
        // The airborne label becomes a bare number and is destroyed two seconds later, and a new
        // label is spawned at the impact for the hit score.
        if (scoreText != null)
        {
            scoreText.gameObject.GetComponentInChildren<UnityEngine.UI.Text>().text = string.Empty+Mathf.RoundToInt(timeInTheAir*10);
        }
        Destroy(scoreText, 2);
        scoreText = Instantiate(Resources.Load("scoreText", typeof(GameObject)), transform.position + new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(1f, 2.3f), -2), Quaternion.identity) as GameObject;
        scoreText.transform.Rotate(Vector3.zero);
        isAirTime = false;
        // Vertical speed is zeroed and then set to jumpStrenght, so every bounce leaves at 8
        // upward whatever the impact speed.
        RB.velocity = Vector3.Scale(new Vector3(1, 0, 1), RB.velocity);
        RB.velocity += new Vector3(0, jumpStrenght, 0);

        // The bonus uses the count before the increment and the label uses it after: a fresh cube
        // at countHits 1 adds 2 to bonusScore, moves to 2, and the label reads 40.
        scoreScreen.bonusScore += (bateuNisto.gameObject.GetComponent<RepositionCube>().countHits *2);

        bateuNisto.gameObject.GetComponent<RepositionCube>().countHits++;

            scoreText.gameObject.GetComponentInChildren<UnityEngine.UI.Text>().text = string.Empty+(bateuNisto.gameObject.GetComponent<RepositionCube>().countHits * 2 * 10);
        scoreDisplayManager slot = findEmptyScoreDisplayer();
        slot.scoreGO = scoreText;
        slot.scoreGO.transform.Rotate(20.0f, 0, 0);
        slot.randomPosition.x = slot.Position.x + UnityEngine.Random.Range(-0.05f, 0.05f);
        slot.randomPosition.y = slot.Position.y + UnityEngine.Random.Range(-0.05f, 0.05f);
        // Depth shrinks with the label's value through integer division: 40 gives 5.2 - 2 = 3.2,
        // so bigger scores sit closer to the camera.
        slot.randomPosition.z = 5.2f - ((int.Parse(slot.scoreGO.GetComponentInChildren<UnityEngine.UI.Text>().text)) / 20);

        if (scoreScreen.isAlive)
        {
            // timeInTheAir still holds the flight that just ended, because only OnCollisionExit
            // resets it; a 2.4 flight adds 2.
            scoreScreen.bonusScore += (Mathf.RoundToInt(timeInTheAir));
        }
    }

    /// <summary>
    /// Keeps restoring the bounce velocity while contact lasts; contact unbroken for more than 1.5
    /// seconds calls killMe.
    /// </summary>
    void OnCollisionStay() {
        RB.velocity = Vector3.Scale(new Vector3(1, 0, 1), RB.velocity);
        RB.velocity += new Vector3(0, jumpStrenght, 0);
        timeColliding += Time.deltaTime;

        if (timeColliding > 1.5f)
        {
            scoreScreen.killMe();
        }
    }
    /// <summary>
    /// Releasing scoreText lets the air phase spawn its own label, while this one stays five more
    /// seconds in its slot.
    /// </summary>
    void OnCollisionExit() {
        Destroy(scoreText, 5);
        scoreText = null;
        isAirTime = true;
        timeInTheAir = 0;
        timeColliding = 0;
    }
}
