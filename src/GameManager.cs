/*
 * Runs a play session. Awake spawns the chosen car prefab and then restores values saved by a
 * respawn. Each frame, Update adds score over time, tracks the opposite-lane timer and speed
 * input, and checks health. Once health reaches zero it starts the death sequence: slow-motion
 * ragdoll, then either a revive countdown or the ending that returns to the menu. Respawn writes
 * coins, score and bonus charge to PlayerPrefs with a respawn flag and reloads the scene, and the
 * next Awake reads them back once. Other scripts read pause, gameTime and playerTransform through
 * the static instance set in Awake.
 */
using UnityEngine;
using System.Collections;

public class GameManager : SingletonBehaviour<GameManager>
{
    public CarBehaviour playerCarBehaviour;
    public Transform playerTransform;
    public float speed;
    public float playerHP;
    public float speedMultiplier = 1;
    public GameObject[] carPrefabs;
    public bool pause;
    /// <summary>
    /// The value is kept on BonusManager, so reads and writes here pass straight through to it.
    /// </summary>
    public int livesCount
    {
        get { return BonusManager.instance.livesNumber; }
        set { BonusManager.instance.livesNumber = value; }
    }
    public int coins;
    public int nitroCount;
    public int nukeCount;


    float fScore;
	/// <summary>
	/// Score is stored as a float so that fractional per-tick gains add up; the public value is
	/// rounded, so 12.4 reads as 12.
	/// </summary>
	public int score
	{
		get { return Mathf.RoundToInt(fScore); }
	}
    public bool respawnReady;
    public int carIndex;
    public bool shield;
    public bool nitroboost;
    public bool doublescore;




    public void AddScore(float qty)
    {
        fScore += qty;
    }
    public void Respawn()
    {
        // The values must be written before the reload, because this object's fields start over
        // when the scene loads.
        saveValuesForRespawn();
        Application.LoadLevel(Application.loadedLevelName);

    }
    void saveValuesForRespawn()
    {
        PlayerPrefs.SetInt("coins", coins);
        PlayerPrefs.SetInt("score", score);
        PlayerPrefs.SetInt("respawn", 1);
        PlayerPrefs.SetFloat("charge", BonusManager.instance.bonusPowerCharge);
    }
    void getValuesForRespawn()
    {
        // This runs only after Respawn set the flag. Clearing the flag keeps a later normal load
        // from adding the same coins and score again.
        if (PlayerPrefs.GetInt("respawn") == 1)
        {
            coins += PlayerPrefs.GetInt("coins");
            fScore += PlayerPrefs.GetInt("score");
            PlayerPrefs.SetInt("respawn", 0);
            BonusManager.instance.bonusPowerCharge = PlayerPrefs.GetFloat("charge");
            StartCoroutine(Respawn_());
        }
    }
    /// <summary>
    /// Turns the player collider back on, then toggles every mesh renderer under the player 12
    /// times, 0.1 s apart; an even count leaves each one as it started.
    /// </summary>
    IEnumerator Respawn_()
    {
        playerTransform.collider.enabled = true;
        for (int i = 0; i < 12; i++)
        {
            yield return new WaitForSeconds(0.1f);
            foreach (MeshRenderer mr in playerTransform.GetComponentsInChildren<MeshRenderer>())
            {
                mr.enabled = !mr.enabled;
            }
            foreach (SkinnedMeshRenderer smr in playerTransform.GetComponentsInChildren<SkinnedMeshRenderer>())
            {
                smr.enabled = !smr.enabled;

            }
        }
    }
    void Awake()
    {
        instance = this;
        carIndex = PlayerPrefs.GetInt("car", 0);


        // The car index stored in PlayerPrefs selects the prefab, which is placed 4950 units back
        // along z.
        GameObject playerCar = Instantiate(carPrefabs[carIndex], Vector3.back * 4950, Quaternion.identity) as GameObject;
        playerCar.name = "player";
        playerCarBehaviour = playerCar.GetComponent<CarBehaviour>();
        playerTransform = playerCarBehaviour.transform;

        StraightEndlessCamera.instance.target = playerCar.rigidbody;

        // Higher indices start faster and with more health: index 2 adds 2 to speed and sets
        // playerHP to (2+2)*0.2 = 0.8.
        speed += carIndex;
        playerHP = ((carIndex+2) * 0.2f);
        copCrashLabel = GameObject.Find("copCrashLabel").GetComponent<UILabel>();
        copCrashLabel.gameObject.SetActive(false);
        // This has to run after the player car exists, because Respawn_ uses playerTransform.
        getValuesForRespawn();

    }
    void Start()
    {
        StraightEndlessCamera.instance.target = playerCarBehaviour.rigidbody;
        gameEnded = false;
        int i = PlayerPrefs.GetInt("car", 0);
        // This sets how fast gasPressed changes speedMultiplier. For car 2 with a stored c_ub2 of
        // 4 it gives 1 + 1.0 + 0.3 = 2.3.
        speedChangeResponsiveness += PlayerPrefs.GetInt("car", 0) * 0.5f + PlayerPrefs.GetInt("c_ub" + i.ToString(), 0) * 0.075f;
        bonesCounter.bonesScore = 0;
    }
    void invokeEnd()
    {
        // Waits one second for each injury recorded on the ragdoll before starting the end
        // sequence.
        StartCoroutine(End(ragdolldude.instance.injuriesList.Count * 1f));

    }
    void drawBones()
    {
        bonesCounter.drawBones();
    }
    bool ragdollShown = false;

    void showRagdollDude()
    {
        if (!ragdollShown)
        {
            // Time runs at 5 %, and the fixed step becomes 0.1 × 0.05 = 0.005 s so physics stays
            // smooth; the old step goes to setDudesCamera to be restored.
            Time.timeScale = 0.05f;
            float oldSpeed = Time.fixedDeltaTime;
            Time.fixedDeltaTime = 0.1f * Time.timeScale;
           GameObject g = CarBehaviour.instance.transform.FindChild("GOAT").gameObject;


            // Puts the figure 1 unit ahead of the car and 0.5 above it before the impulse throws
            // it forward and to the left.
            g.transform.position = playerTransform.position + playerTransform.forward * 1 + playerTransform.up * 0.5f;
            ragdolldude.injurePlayerInCrash();
            ragdolldude.instance.EnableRagdoll();
            StartCoroutine(setDudesCamera(0, g, oldSpeed));
            StartCoroutine(crashGlass(0.02f));
            float throwForce = 250;
            float rollForce = 500.5f;
            g.transform.FindChild("GOAT_").rigidbody.AddRelativeForce((Vector3.forward * throwForce) + (-Vector3.right * rollForce), ForceMode.Impulse);
            SingletonBehaviour<SoundManager>.instance.playCry();
        }

    }
    IEnumerator crashGlass(float t)
    {
        yield return new WaitForSeconds(t);
        CarBehaviour.instance.crashGlass();
    }
    IEnumerator setDudesCamera(float t, GameObject cop, float oldSpeed)
    {

        yield return new WaitForSeconds(t);
        // Moves from the 0.05 slow motion to 0.4 and puts back the fixed step saved in
        // showRagdollDude.
        Time.timeScale = 0.4f;
        Time.fixedDeltaTime = oldSpeed;
        cop.GetComponent<ragdolldude>().setDudesCamera();
        foreach (Camera c in Camera.allCameras)
        {
            if (c.name == "CrashCamera")
            {
                c.GetComponent<CameraOrbit>().distance = 4;
            }
        }
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            showRagdollDude();
        }

        // Turning the component off stops Update, so this branch runs once; Invokes and coroutines
        // already started still run.
        if (playerHP <= 0)
        {
            enabled = false;

            // With revives left, PreEnd offers one. Otherwise the bones tally appears after 3 s
            // and the end sequence starts after 6 s.
            if (BonusManager.getRevives() > 0)
            {
                StartCoroutine(PreEnd(1));
            }
            else
            {
                Invoke("invokeEnd", 6);
                Invoke("drawBones", 3);
            }
            SingletonBehaviour<SoundManager>.instance.PlayDeathSound();
            Invoke("showRagdollDude", 0.2f);
            
        }

        // Time spent where XTrack is under 16 builds oppositeLaneDuration, and leaving resets it.
        // oppositeLane becomes true after 0.5 s, and the per-tick score doubles after 1 s.
        if (StraightEndlessGenerator.XTrack(playerTransform.position.x) < 16)
        {
            oppositeLaneDuration += Time.deltaTime;
        }
        else
        {
            oppositeLaneDuration = 0;
        }
        // Score is added at most once every 0.25 s, as speedMultiplier² × car multiplier³ × 0.5.
        // With values 2 and 1 that is 2 per tick, or 4 after a second in the opposite lane.
        if (!pause && lastScoreAddTimestamp + 0.25f < Time.time)
        {
            fScore += speedMultiplier * speedMultiplier * playerCarBehaviour.speedMultipler * playerCarBehaviour.speedMultipler * playerCarBehaviour.speedMultipler * 0.5f * (oppositeLaneDuration > 1 ? 2 : 1);
            lastScoreAddTimestamp = Time.time;
        }
        if (!pause)
            gameTime += Time.deltaTime;
        gasPressed();

        // The R key erases all PlayerPrefs and reloads the current scene.
        if (Input.GetKeyDown(KeyCode.R))
        {
            PlayerPrefs.DeleteAll();
            Application.LoadLevel(Application.loadedLevel);
        }
    }

    IEnumerator PreEnd(float t)
    {
        yield return new WaitForSeconds(t);
        respawnReady = true;
        // Counts 3, 2, 1, 0 and stops early once livesCount is 0. Waiting timeScale scaled seconds
        // comes to about one real second per step.
        for (int i = 3; i >= 0; i--)
        {
            if (livesCount == 0)
                break;
            SingletonBehaviour<HUD>.instance.reviveButton.SetActive(true);
            SingletonBehaviour<HUD>.instance.reviveText.text = i.ToString();
            yield return new WaitForSeconds(1 * Time.timeScale);
        }
        SingletonBehaviour<HUD>.instance.reviveButton.SetActive(false);
        Invoke("invokeEnd", 3);
        Invoke("drawBones", 0);
    }
    IEnumerator End(float t)
    {
        yield return new WaitForSeconds(t);

        // This local speed hides the field. The camera moves forward for 40 fixed steps, starting
        // at 0.09 and slowing by 4 % each step.
        float speed = 0.09f;
        for (int i = 0; i < 40; i++)
        {
            StraightEndlessCamera.instance.enabled = false;
            StraightEndlessCamera.instance.transform.position += Vector3.forward * speed;
            speed *= 0.96f;
            yield return new WaitForFixedUpdate();
        }
        GoToMenu();
    }

    public void GoToMenu()
    {
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02f;
        pause = true;
        respawnReady = true;
        // Totals include bonesCounter.bonesScore. hsc keeps the larger of its stored value and
        // this run, while tsc and tg add this run to earlier ones.
        int hsc = PlayerPrefs.GetInt("hsc", 0);
        if (hsc < score + bonesCounter.bonesScore)
            PlayerPrefs.SetInt("hsc", score + bonesCounter.bonesScore);
        PlayerPrefs.SetInt("tsc", PlayerPrefs.GetInt("tsc", 0) + score + bonesCounter.bonesScore);
        PlayerPrefs.SetInt("lsc", score + bonesCounter.bonesScore);
        PlayerPrefs.SetInt("lg", coins);
        PlayerPrefs.SetInt("tg", PlayerPrefs.GetInt("tg", 0) + coins);
        gameEnded = true;
        ragdolldude.instance = null;
        PluginControler.instance.showInterstiral();
        Application.LoadLevel("main menu");
    }
    float lastDamageTimestamp;
    public void DamagePlayer(float amount, bool includeResistance)
    {
        // Hits less than 0.15 s after the last accepted one are ignored. The shield halves damage,
        // and health is clamped to 0..1, so 0.3 with the shield takes 0.15.
        if (lastDamageTimestamp < Time.time - 0.15f)
        {
            playerHP = Mathf.Clamp01(playerHP - Mathf.Abs(amount / (shield?2:1)));
            if (playerHP > 0)
                SingletonBehaviour<SoundManager>.instance.PlayHitSound();
            lastDamageTimestamp = Time.time;
        }
        else
        {
            Debug.Log(lastDamageTimestamp.ToString() + " > " + (Time.time - 0.05f).ToString());
        }
    }
    
    void FixedUpdate()
    {
        // Speed grows by acceleration every fixed step, so 50 steps at the default 0.01 add 0.5.
        speed += acceleration;
    }

    public void showCrashCopsLabel(int booms)
    {
        copCrashLabel.gameObject.SetActive(true);
            // The label shows booms × 5, while the score gain is booms × 2; 3 crashes show +15 and
            // add 6.
            copCrashLabel.text = "Goat Crash + " +  booms * 5;
       
        // Cancelling first restarts the 2 s hide timer with each new crash.
        CancelInvoke("hideCrashCopsLabel");
        Invoke("hideCrashCopsLabel", 2);
        AddScore(booms*2);
    }

    void hideCrashCopsLabel()
    {
        copCrashLabel.gameObject.SetActive(false);
    }

    void setCameraThingy()
    {
        camera.GetComponent<CameraThingy>().orbitActive = true;
    }


    public bool oppositeLane { get { return oppositeLaneDuration > 0.5f; } }
    float oppositeLaneDuration;
    public static bool gameEnded;
    public static Vector3 crashPosition;
    public static UILabel copCrashLabel;

    public static GameManager instance;

    float lastScoreAddTimestamp;
    public float gameTime;

    public float acceleration = 0.01f;
    float speedChangeResponsiveness = 1;
    public bool gassIsPressed;
    public bool brakeIsPressed;
    public bool isNitroActive;

    /// <summary>
    /// Nitro raises speedMultiplier by 2 per second up to 3 and ignores gas and brake. Otherwise
    /// gas raises it by 1 per second and caps it at 2, so a value above 2 left from nitro snaps to
    /// 2. Brake lowers it to no less than 0.1. Every rate is scaled by speedChangeResponsiveness.
    /// </summary>
    public void gasPressed()
    {
        if (isNitroActive)
        {
            speedMultiplier += 2 * Time.deltaTime * speedChangeResponsiveness;
            if (speedMultiplier > 3)
                instance.speedMultiplier = 3;
        }
        else
        {
            if (gassIsPressed)
            {
                speedMultiplier += 1 * Time.deltaTime * speedChangeResponsiveness;
                if (speedMultiplier > 2)
                    instance.speedMultiplier = 2;

            }
            if (brakeIsPressed)
            {
                speedMultiplier -= 1 * Time.deltaTime * speedChangeResponsiveness;
                if (speedMultiplier < 0.1f)
                    instance.speedMultiplier = 0.1f;
            }
        }

    }
    /// <summary>
    /// Nitro lasts 6 s; stopNitro then turns off the turbo sound and the sirens.
    /// </summary>
    public void startNitro()
    {
        isNitroActive = true;
        Invoke("stopNitro", 6);
        SingletonBehaviour<SoundManager>.instance.TurboSound(0.5f);
        turnLights();
    }
    void stopNitro()
    {
        isNitroActive = false;
        SingletonBehaviour<SoundManager>.instance.TurboSound(0);
        offLights();
    }
    void turnLights()
    {
        // Looks up every Siren in the scene at the time of the call.
        foreach (Siren siren in FindObjectsOfType(typeof(Siren)))
            siren.start();
    }
    void offLights()
    {
        foreach (Siren siren in FindObjectsOfType(typeof(Siren)))
            siren.stop();
    }
}
