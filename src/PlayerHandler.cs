/*
 * Tracks the player vehicle's energy, health and coin total during a run and ends the run on empty
 * energy, lost health, hazard triggers or traffic crashes. Awake caches the player object and
 * rigidbody, seeds energy and health, and starts the battery-warning and HUD-refresh coroutines;
 * in highway mode it also sets up near-miss audio and the traffic raycast layer. While the game
 * manager reports in-game, Update drains energy each frame and, on the highway, probes both sides
 * for passing traffic. Trigger and collision handlers add coins, score and time or remove health.
 * GameOver runs once, guarded by the gameover flag, and banks coins in PlayerPrefs, freezes time
 * and mutes audio.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PlayerHandler : MonoBehaviour
{
	/// <summary>
	/// Member names are compared as strings with collider tags in OnTriggerEnter, so each name must
	/// match a tag exactly; renaming a member stops that pickup from being detected.
	/// </summary>
	public enum collectableAttributes{Battery, TwentyFiveCoins, FiftyCoins, HundredCoins, FiveHundredCoins}
	/// <summary>
	/// Matched against tags the same way; smaller rings pay more: 75, 150 and 250 coins.
	/// </summary>
	public enum ringAttributes{RingBigPassCollider, RingMediumPassCollider, RingSmallPassCollider}
	
	const string magicBoxTag = "MagicBox";
	const string deadZoneTag = "DeadZone";
	const string waterTag = "Water";

	private GameObject player;
	private Rigidbody playerRigid;
	private RCCCarControllerV2 playerCarController;
	private float speed;
	public int totalCoins;
	public float totalEnergy;
	public float totalHP;
	/// <summary>
	/// Shown on the over-speed bar and added to both totalCoins and the saved coin total in
	/// GameOver.
	/// </summary>
	public float overSpeedCoins = 0;
	public bool gameover;
	public GameObject takenPointsLabel;
	public PlayerHealth playerHP;
	private GameObject introCam;
	private int luckyNumber;
	public LayerMask trafficCarsLayer;
	/// <summary>
	/// Name of the traffic car the left-side probe last touched; non-null means a car is being
	/// tracked, so the first frame without a hit can count as a near miss.
	/// </summary>
	public string currentTrafficCarNameLeft;
	public string currentTrafficCarNameRight;
	public int nearMisses = 0;
	public int combo = 0;
	/// <summary>
	/// Reset to zero on every near miss.
	/// </summary>
	public float comboTime;
	private AudioSource nearMissAudio;
	public AudioClip[] nearMissClips;

	private GameObject canvas;
	
    // Use this for initialization
    void Awake()
	{
		// Loaded once and used as the prefab for both pickup labels and near-miss labels.
		takenPointsLabel = Resources.Load("Taken Points", typeof(GameObject)) as GameObject;
		
		player = GameObject.FindGameObjectWithTag("Player");
		playerRigid = player.GetComponent<Rigidbody>();
		
		// Whether a "GameManagers" object exists decides if the energy maximum comes from
		// GameManager or defaults to 100; EnergyConsumption repeats the same check for its clamp.
		if(GameObject.Find("GameManagers"))
		{
		    totalEnergy = BMBSingleton<GameManager>.I.totalEnergy;
		}
		else
		{
		    totalEnergy = 100;
		}
		
		playerHP = gameObject.GetComponent<PlayerHealth>();
		// totalHP mirrors PlayerHealth.currentHealth and is refreshed only when an impact deals
		// damage.
		totalHP = playerHP.currentHealth;
		
		if(GameObject.Find("Intro Camera"))
		{
			introCam = GameObject.Find("Intro Camera");
		}
		
		// Started by name so they can later be stopped by name, as CheckBattery does to itself.
		StartCoroutine("CheckBattery");
		StartCoroutine("DelayedDisplay");
		
		Light[] gameObjectLight = GetComponentsInChildren<Light>();
		foreach(Light lights in gameObjectLight)
		{
			lights.flare = null;
		}

		// Near-miss audio, clips, canvas and traffic layer are set up only for highway mode;
		// CheckNearMiss runs only in that mode and relies on them.
		if (SceneVehicleSpawner.Instance._gameType == SceneVehicleSpawner.GameType.highwayMode)
		{
			HighwayInit();
		}
    }

	void HighwayInit()
	{
		playerCarController = player.GetComponent<RCCCarControllerV2> ();
		CreateNearMissSoundEffect ();
		// Clip references are copied one by one into a new array of the same length.
		nearMissClips = new AudioClip[HighwayHandler.Instance.nearMissClips.Length];

		for (int i = 0; i < nearMissClips.Length ; i++) 
		{
			nearMissClips[i] = HighwayHandler.Instance.nearMissClips[i];
		}

		// The CanvasElements object's position is where near-miss labels spawn.
		var canv = GameObject.FindObjectOfType<CanvasElements> ();
		canvas = canv.gameObject;
		trafficCarsLayer = HighwayHandler.Instance.trafficCarsLayer;
	}
	// Update is called once per frame
	void Update()
	{
		// Energy drain and near-miss probing both stop once gameover is set or the game manager
		// leaves inGame.
		if(!gameover && BMBSingleton<GameManager>.I.inGame)
		{
			EnergyConsumption();
			if (SceneVehicleSpawner.Instance._gameType == SceneVehicleSpawner.GameType.highwayMode)
			{
				CheckNearMiss();
			}
		}
    }
	
	/// <summary>
	/// Refreshes the HUD about every 0.14 s. The bars map 0–100 onto 0–1 through a clamping Lerp
	/// (totalHP 60 gives 0.6; anything above 100 gives 1). Speed is velocity times 3, so 20 m/s
	/// reads as 60 and shows the over-speed bar. On every tick at or below 50, while the bar exists
	/// and the game isn't over, overSpeedCoins is added to totalCoins.
	/// </summary>
	IEnumerator DelayedDisplay()
	{
		while(true)
		{
		    // Once gameover is set, the coroutine asks to stop itself by name.
		    if(gameover){StopCoroutine("DelayedDisplay");}
			yield return new WaitForSeconds(0.14f);
			if(MenuHandlerGameplay.Instance.totalHPBar)
			{
			    MenuHandlerGameplay.Instance.totalHPBar.value = Mathf.Lerp(0,1, (totalHP / 100));
			}
			
			if(MenuHandlerGameplay.Instance.totalEnergyBar)
			{
			    MenuHandlerGameplay.Instance.totalEnergyBar.value = Mathf.Lerp(0,1, (totalEnergy / 100));
			}
			
			speed = playerRigid.velocity.magnitude * 3;
			
			if(MenuHandlerGameplay.Instance.overSpeedBar && speed > 50)
			{
			    if(MenuHandlerGameplay.Instance.overSpeedBar.GetComponentInChildren<Text>())
			    {
			       MenuHandlerGameplay.Instance.overSpeedBar.GetComponentInChildren<Text>().text = overSpeedCoins.ToString("0");
		        }
		       if(MenuHandlerGameplay.Instance.overSpeedBar.isActiveAndEnabled)
		       {
			       MenuHandlerGameplay.Instance.overSpeedBar.SetBool("BarEnabled", true);
		       }
		    }
		    else
		    {
			    if(MenuHandlerGameplay.Instance.overSpeedBar)
			{
				if(!gameover){totalCoins+= (int)overSpeedCoins;}
			       if(MenuHandlerGameplay.Instance.overSpeedBar.isActiveAndEnabled)
			       {
				       MenuHandlerGameplay.Instance.overSpeedBar.SetBool("BarEnabled", false);
			       }
			    }
		    }
		}
	}

	/// <summary>
	/// Drains energy, keeps it between 0 and the maximum, and ends the run at zero. In arena mode
	/// it calls GameManager.EndGame; otherwise it starts GameOver, which ignores repeat calls on
	/// later frames.
	/// </summary>
	void EnergyConsumption()
	{
		if(totalEnergy > 5f)
		{
			// The drain scales with speed: at 24 m/s it is 24/12 = 2 energy per second.
			totalEnergy -= Time.deltaTime * (playerRigid.velocity.magnitude / 12f);
		}
		else
		{
			// At or below 5 the drain is a fixed 0.4 per second, so the last 5 points last 12.5
			// seconds.
			totalEnergy -= Time.deltaTime / 2.5f;
		}
		
		if(GameObject.Find("GameManagers"))
		{
	         // This clamp also caps the +35 from a battery pickup on the next frame.
	         totalEnergy = Mathf.Clamp(totalEnergy, 0f,  BMBSingleton<GameManager>.I.totalEnergy);
		}
		else
		{
			totalEnergy = Mathf.Clamp(totalEnergy, 0f, 100);
		}
		
		if(totalEnergy <= 0)
		{
			gameObject.SendMessage("DisableController");

			if (SceneVehicleSpawner.Instance._gameType == SceneVehicleSpawner.GameType.arenaMode && BMBSingleton<GameManager>.I.inGame)
			{
                BMBSingleton<GameManager>.I.EndGame("Fail");
            }
            else
            {
				StartCoroutine("GameOver", false);
            }
			
		}
	}
	
	/// <summary>
	/// Ignored once the run is over or not in-game. collectCoins and collectRings are true only
	/// when a GameManagers object exists and the level's win condition asks for them. Each tag is
	/// tested in turn, so at most one branch matches a given collider.
	/// </summary>
	void OnTriggerEnter(Collider col)
	{
		if(gameover||!BMBSingleton<GameManager>.I.inGame){return;}
		
		bool collectCoins = false;
		bool collectRings = false;
			
		if(GameObject.Find("GameManagers"))
		{
			if(BMBSingleton<GameManager>.I.collectCoinsForWin){collectCoins = true;}
			if(BMBSingleton<GameManager>.I.passRingsForWin){collectRings = true;}
		}
		
		if(col.transform.tag == collectableAttributes.Battery.ToString())
		{
			totalEnergy += 35f;
			col.transform.gameObject.SetActive(false);
			SoundEffects(MenuHandlerGameplay.Instance.batterySFX);

            // SoundEffects names its temporary object after the clip, so finding an object with
            // the low-battery clip's name means the warning is still playing; destroying it
            // silences the warning, and the engine sound is restarted.
            GameObject LBsound = GameObject.Find(MenuHandlerGameplay.Instance.lowBatterySFX.name);
            if(LBsound)
            {
                player.GetComponent<RCCCarControllerV2>().StartEngineSound();
                Destroy(LBsound);
			}	
            player.SendMessage("DisableLowBattery", SendMessageOptions.DontRequireReceiver);
			// CheckBattery stops itself after warning, so it is restarted here to watch for the
			// next low charge.
			StartCoroutine("CheckBattery");
		}
		
		if(col.transform.tag == collectableAttributes.TwentyFiveCoins.ToString())
		{
            totalCoins += 25;
			col.transform.gameObject.SetActive(false);
			SoundEffects(MenuHandlerGameplay.Instance.coinsSFX);

            // Time bonus by level name: 20 s on Level 1, 15 s on Level 2, 10 s on Level 3 and none
            // on other levels. Unlike the larger pickups, this one shows no label and adds no
            // score.
            if (BMBSingleton<SimulatorManager>.I.currentLevelName == "Level 1")
            {
                BMBSingleton<TimeManager>.I.AddTime(20f);
            }

            else if (BMBSingleton<SimulatorManager>.I.currentLevelName == "Level 2")
                {
                    BMBSingleton<TimeManager>.I.AddTime(15f);
                }

            else if (BMBSingleton<SimulatorManager>.I.currentLevelName == "Level 3")
                {
                    BMBSingleton<TimeManager>.I.AddTime(10f);
            }
                
			// Counts toward the coin goal only when the level is won by collecting coins.
			if(collectCoins)
			{
				BMBSingleton<GameManager>.I.DeductCoins();
			}
		}
		
		if(col.transform.tag == collectableAttributes.FiftyCoins.ToString())
		{
           totalCoins += 50;
		   col.transform.gameObject.SetActive(false);
		   SoundEffects(MenuHandlerGameplay.Instance.coinsSFX);
		   TakenPointsLabel(50);
			
			if(collectCoins)
			{
				BMBSingleton<GameManager>.I.AddScore(50);
				BMBSingleton<GameManager>.I.DeductCoins();
			}
		}
		
		if(col.transform.tag == collectableAttributes.HundredCoins.ToString())
		{
            totalCoins += 100;
			col.transform.gameObject.SetActive(false);
			SoundEffects(MenuHandlerGameplay.Instance.coinsSFX);
			TakenPointsLabel(100);
  
			if(collectCoins)
			{
				BMBSingleton<GameManager>.I.AddScore(100);
				BMBSingleton<GameManager>.I.DeductCoins();
			}
		}
		
		if(col.transform.tag == collectableAttributes.FiveHundredCoins.ToString())
		{
            totalCoins += 500;
			col.transform.gameObject.SetActive(false);
			SoundEffects(MenuHandlerGameplay.Instance.coinsSFX);
			TakenPointsLabel(500);
			
			if(collectCoins)
			{
				BMBSingleton<GameManager>.I.AddScore(500);
				BMBSingleton<GameManager>.I.DeductCoins();
			}
		}

		if(col.transform.tag == ringAttributes.RingBigPassCollider.ToString())
		{
			totalCoins += 75;
			col.transform.gameObject.SetActive(false);
			SoundEffects(MenuHandlerGameplay.Instance.coinsSFX);
			TakenPointsLabel(75);
			
			// Counts toward the ring goal only when the level is won by passing rings.
			if(collectRings)
			{
				BMBSingleton<GameManager>.I.AddScore(75);
				BMBSingleton<GameManager>.I.DeductRings();
			}
		}
		
		if(col.transform.tag == ringAttributes.RingMediumPassCollider.ToString())
		{
					
			Debug.Log("ring medium...");
           totalCoins += 150;
			col.transform.gameObject.SetActive(false);
			SoundEffects(MenuHandlerGameplay.Instance.coinsSFX);
			TakenPointsLabel(150);
			
			if(collectRings)
			{
				BMBSingleton<GameManager>.I.AddScore(150);
				BMBSingleton<GameManager>.I.DeductRings();
			}
		}
		
		if(col.transform.tag == ringAttributes.RingSmallPassCollider.ToString())
		{
           totalCoins += 250;
		   col.transform.gameObject.SetActive(false);
		   SoundEffects(MenuHandlerGameplay.Instance.coinsSFX);
		   TakenPointsLabel(250);
			
			if(collectRings)
			{
				BMBSingleton<GameManager>.I.AddScore(250);
				BMBSingleton<GameManager>.I.DeductRings();
			}
		}
		
		// Water ends the run through GameManager.EndGame rather than GameOver.
		if(col.gameObject.tag == waterTag)
		{
			BMBSingleton<GameManager>.I.EndGame("Fail");
		}

		if(col.transform.tag == magicBoxTag)
		{
			// The int overload of Random.Range excludes its maximum, so the value is 0–99. The
			// bands give a 40% chance of 1000, 30% of 2500, 15% of 5000, 7% of 7500, 5% of 10000
			// and 3% of 20000.
			luckyNumber = Random.Range(0,100);
			
			if(luckyNumber >= 0 && luckyNumber < 40)
			{
				totalCoins += 1000;
			}
			
			if(luckyNumber >= 40 && luckyNumber < 70)
			{
				totalCoins += 2500;
			}
			
			if(luckyNumber >= 70 && luckyNumber < 85)
			{
				totalCoins += 5000;
			}
			
			if(luckyNumber >= 85 && luckyNumber < 92)
			{
				totalCoins += 7500;
			}
			
			if(luckyNumber >= 92 && luckyNumber < 97)
			{
				totalCoins += 10000;
			}
			
			if(luckyNumber >= 97 && luckyNumber <= 100)
			{
				totalCoins += 20000;
			}
			
			SoundEffects(MenuHandlerGameplay.Instance.coinsSFX);
			// The box is shown the running coin total, not only the prize.
			col.GetComponent<MagicBox>().DisplayScore(totalCoins);
			col.gameObject.SetActive(false);
			// A magic box ends the run as a win, so no game-over canvas appears.
			StartCoroutine("GameOver", true);
			}
			
		if(col.transform.tag == deadZoneTag)
		{
			StartCoroutine("GameOver", false);
			}
	}
	
	/// <summary>
	/// Relative speed is compared squared against maxImpactSpeed; a threshold of 100 means 10 m/s.
	/// A hit exactly at the threshold passes this check but fails every later "greater than" test,
	/// so it has no effect.
	/// </summary>
	void OnCollisionEnter(Collision col)
	{
        if (col.relativeVelocity.sqrMagnitude < BMBSingleton<GameManager>.I.maxImpactSpeed){
			     return;}
		
		// Floor and border contacts never cost health or trigger explosions.
		if(col.gameObject.tag == "MapFloor" || col.gameObject.tag == "MapBorder"){return;}
		
		// EXPLOSIONS
		if(GameObject.Find("GameManagers") && BMBSingleton<GameManager>.I.useExplosions && (col.gameObject.name != "ColliderSledge"))
		{
			if(col.relativeVelocity.sqrMagnitude > BMBSingleton<GameManager>.I.maxImpactSpeed)
			{
			    Instantiate(BMBSingleton<GameManager>.I.detonationPrefab, 
				BMBSingleton<GameManager>.I.getCurrentPlayerTransformPosition(BMBSingleton<GameManager>.I.playerObject),
				BMBSingleton<GameManager>.I.getCurrentPlayerTransformRotation(BMBSingleton<GameManager>.I.playerObject));
				BMBSingleton<GameManager>.I.EndGame("Fail");
			}
    	}

		// Also runs after the explosion branch, so an exploding hit still costs score and health.
		if (col.relativeVelocity.sqrMagnitude > BMBSingleton<GameManager>.I.maxImpactSpeed)
		{
			BMBSingleton<GameManager>.I.currentLevelScore -= BMBSingleton<GameManager>.I.impactPenalty;
			playerHP.currentHealth -= playerHP.damagePerHit;
			totalHP = playerHP.currentHealth;
			
			if (playerHP.currentHealth <= 0 && BMBSingleton<GameManager>.I.inGame )
			{
				// inGame is cleared before EndGame, so later hits skip this branch.
				BMBSingleton<GameManager>.I.inGame = false;
				BMBSingleton<GameManager>.I.EndGame("Fail");
			}
		}

		if (SceneVehicleSpawner.Instance._gameType != SceneVehicleSpawner.GameType.highwayMode)	{
			return;
		}

		// Only impacts above the threshold reach this check, so gentle contact with traffic does
		// not end a highway run.
		if (col.transform.gameObject.layer == LayerMask.NameToLayer("TrafficCar")) 
		{
			StartCoroutine("GameOver", false); 
			gameObject.SendMessage("Crashed");
		}
	}
	
	/// <summary>
	/// Polls every frame until energy falls below 5, then sends the warning, plays the low-battery
	/// clip and stops itself; a battery pickup restarts it.
	/// </summary>
	IEnumerator CheckBattery()
	{
		while(true)
		{
			if(totalEnergy < 5f)
			{
				gameObject.SendMessage("EnableLowBattery", SendMessageOptions.DontRequireReceiver);
				SoundEffects(MenuHandlerGameplay.Instance.lowBatterySFX);
			    StopCoroutine("CheckBattery");
			}
			
			yield return null;
			
		}
	}
	
	/// <summary>
	/// Plays a clip as 2D sound on a temporary child object named after the clip and destroys it
	/// after the clip's length. The low-battery lookup in OnTriggerEnter depends on that name.
	/// </summary>
	void SoundEffects(AudioClip sfxClip)
	{
		GameObject audioBox = new GameObject(sfxClip.name);
		audioBox.AddComponent<AudioSource>();
		audioBox.transform.parent = transform;
		audioBox.transform.localPosition = Vector3.zero;
		audioBox.GetComponent<AudioSource>().spatialBlend = 0;
		audioBox.GetComponent<AudioSource>().volume = 0.25f;
		audioBox.GetComponent<AudioSource>().clip = sfxClip;
		audioBox.GetComponent<AudioSource>().Play();
		Destroy(audioBox, sfxClip.length);
	}

	void TakenPointsLabel(int points)
	{
		// The label is spawned at the gameplay canvas position, parented to it, and given the
		// point count as text.
		GameObject instantiateTakenPointsLabel = (GameObject)Instantiate (takenPointsLabel, MenuHandlerGameplay.Instance.gameplayCanvas.transform.position, Quaternion.identity);
		instantiateTakenPointsLabel.transform.SetParent(MenuHandlerGameplay.Instance.gameplayCanvas.transform);
		instantiateTakenPointsLabel.GetComponentInChildren<Text> ().text = points.ToString();
	}

	/// <summary>
	/// On each side, a ray angled 15° (length 1.5) and a straight sideways ray (length 1) look for
	/// traffic. While either hits, the car's name is stored. On the first frame with no hit, a
	/// stored name plus controller speed above 50 counts as a near miss. The name is cleared either
	/// way, so a single pass counts only once.
	/// </summary>
	void CheckNearMiss()
	{
		Debug.DrawRay (transform.position, Quaternion.AngleAxis(15f, transform.forward) * -transform.right * 1.5f, Color.white);
		Debug.DrawRay (transform.position, Quaternion.AngleAxis(-15f, transform.forward) * transform.right * 1.5f, Color.white);
		Debug.DrawRay (transform.position, -transform.right * 1f, Color.white);
		Debug.DrawRay (transform.position, transform.right * 1f, Color.white);

		RaycastHit hit;

		// Because of short-circuit evaluation, the straight ray is cast only when the angled ray
		// misses, and hit holds whichever ray struck.
		if (Physics.Raycast (player.transform.position, Quaternion.AngleAxis(15f, transform.forward) * -transform.right, out hit, 1.5f, trafficCarsLayer) ||
			Physics.Raycast (player.transform.position, -transform.right, out hit, 1f, trafficCarsLayer))
		{
			currentTrafficCarNameLeft = hit.transform.name;
		}
		else
		{
			if (currentTrafficCarNameLeft != null && playerCarController.speed > 50f)
			{
				nearMisses++;
				combo++;
				comboTime = 0f;
				NearMissSoundEffect ();
				NearMissPoints ();

				currentTrafficCarNameLeft = null;
			}

			else
			{
				currentTrafficCarNameLeft = null;
			}
		}

		if (Physics.Raycast (player.transform.position, Quaternion.AngleAxis(-15f, transform.forward) * transform.right, out hit, 1.5f, trafficCarsLayer) ||
			Physics.Raycast (player.transform.position, transform.right, out hit, 1f, trafficCarsLayer)) 
		{
			currentTrafficCarNameRight = hit.transform.name;
		}


		else
		{
			if (currentTrafficCarNameRight != null && playerCarController.speed > 50f)
			{
				nearMisses++;
				combo++;
				comboTime = 0f;
				NearMissSoundEffect ();
				NearMissPoints ();

				currentTrafficCarNameRight = null;
			}

			else
			{
				currentTrafficCarNameRight = null;
			}
		}


    }

	/// <summary>
	/// Creates one persistent 2D audio source under this object; each near miss reuses it.
	/// </summary>
	void CreateNearMissSoundEffect()
	{
		GameObject NearMiss = new GameObject ("NearMissSound");
		NearMiss.AddComponent<AudioSource> ();
		NearMiss.transform.position = transform.position;
		NearMiss.transform.rotation = transform.rotation;
		NearMiss.transform.parent = transform;
		NearMiss.GetComponent<AudioSource> ().minDistance = 10;
		NearMiss.GetComponent<AudioSource> ().volume = 0.25f;
		NearMiss.GetComponent<AudioSource> ().spatialBlend = 0;
		nearMissAudio = NearMiss.GetComponent<AudioSource> ();
	}

	void NearMissSoundEffect()
	{
		// The int range excludes its maximum, so any clip can be picked; the pitch varies between
		// 0.85 and 1.
		nearMissAudio.clip = nearMissClips [Random.Range (0, nearMissClips.Length)];
		nearMissAudio.pitch = Random.Range (0.85f, 1);
		nearMissAudio.Play ();
	}

	/// <summary>
	/// Every near miss is worth a flat 100 coins. The label spawns at the CanvasElements position
	/// but is parented to the gameplay canvas.
	/// </summary>
	void NearMissPoints()
	{
		GameObject instantiateNearMissLabel = (GameObject)Instantiate (takenPointsLabel, canvas.transform.position, Quaternion.identity);
		instantiateNearMissLabel.transform.SetParent(MenuHandlerGameplay.Instance.gameplayCanvas.transform);
		instantiateNearMissLabel.GetComponentInChildren<Text> ().text = "100";
		totalCoins += 100;
	}

	/// <summary>
	/// Runs once per life of the flag. Saved coins are read and audio sources are listed before the
	/// first wait. For example, saved 1200 plus totalCoins 300 plus overSpeedCoins 0 is stored as
	/// 1500. Audio sources created after that list stay enabled.
	/// </summary>
	IEnumerator GameOver(bool win)
	{
		if(gameover){yield break;}
		gameover = true;
		
		int currentCoins = PlayerPrefs.GetInt("PlayerCoins");
		AudioSource[] allSources = FindObjectsOfType<AudioSource>();
        yield return new WaitForSeconds(0.25f);
		MenuHandlerGameplay.Instance.gameplayCanvas.SetActive(false);
		PlayerPrefs.SetInt("PlayerCoins", (int)(currentCoins + totalCoins + overSpeedCoins));
		player.SendMessage("DisableController");
	    
		if(introCam)
		{
			introCam.GetComponent<Animator>().enabled = true;
	    	introCam.GetComponent<Animator>().Play("Anim_Camera_Arena_Coins");
		}
	
        yield return new WaitForSeconds(3);

		if(!win)
		{
			MenuHandlerGameplay.Instance.gameoverCanvas.SetActive(true);
			if(MenuHandlerGameplay.Instance.gameoverCanvas.GetComponentInChildren<DisplayTotal>())
			{
				MenuHandlerGameplay.Instance.gameoverCanvas.GetComponentInChildren<DisplayTotal>().Display((int)(totalCoins + overSpeedCoins));
			}
			
		}
		
		// WaitForSeconds uses scaled time, so freezing time has to come after both waits.
		Time.timeScale = 0f;
		foreach(AudioSource aS in  allSources)
		{
			if(aS && aS.GetComponent<Soundtracks>() == null)
			{
				aS.enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Needs an intro camera and a MagicBox in the scene. It keeps the rigidbody kinematic during
	/// the 3.5 s win camera animation.
	/// </summary>
	public IEnumerator GameWin()
	{
		MagicBox magicBox = (MagicBox)FindObjectOfType(typeof(MagicBox));
		introCam.SetActive(true);
		magicBox.gameObject.SendMessage("AnimateBox");
		playerRigid.isKinematic = true;
		introCam.GetComponent<Animator>().enabled = true;
	    introCam.GetComponent<Animator>().Play("Anim_Camera_Arena_Win");
		yield return new WaitForSeconds(3.5f);
		playerRigid.isKinematic = false;
		gameObject.SetActive(false);
		gameObject.SetActive(true);
		introCam.SetActive(false);
		yield return null;
	}
}
