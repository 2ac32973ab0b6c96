/*
 * Drives the player car: touch, tilt or keyboard input arrives through static flags, and each
 * physics step turns it into a speed, a sideways position clamped to ±5 and a forward rigidbody
 * velocity, and drains the booster meter. Collisions and triggers change health, the booster
 * meter, coins, overtakes and mission counters. When PlayerHealth reaches zero, CrashVehicle sets
 * IsCrashed, which halts both update loops, and runs the explosion coroutine. Two seconds later,
 * Makecrashfalse stops the game and asks the UI for the resume page. Resumegamenow respawns the
 * car at the crash point with a three-second shield. Start holds the car still for a five-second
 * intro until Startnow releases it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Random = UnityEngine.Random;

public class Gamecontrol : MonoBehaviour
{
    public enum Controltype {
		Keys,
		Mobile}
	;

    /// <summary>
    /// Steering in the range -1 to 1; negative steers and rolls the car one way, positive the
    /// other.
    /// </summary>
    public static float Steerinput;
    /// <summary>
    /// These input flags are static, so other code can set them; Awake and Resumegamenow clear them
    /// so no press carries over.
    /// </summary>
    public static bool Leftlean;
    public static bool Rightlean;
    public static bool Accel;
    public static bool Deaccel;
    public static bool Boosterclicked;
    public static bool Magnetpower;
    public Controltype _Controltype;
    public GameObject[] Coineffect;
    public static Gamecontrol Obj;
    public GameObject Nitroeffect;
    public GameObject Magneteffect;
    public AudioSource Bikesound;
    public AudioSource Nitrosound;
    public AudioSource Crashsound;
    public AudioSource Playervoicesource;
    public AudioSource Landsoundsource;
    public AudioClip[] Crashsounds;
    public AudioClip[] Playervoiceclips;
    public AudioClip[] Carlandclips;
    public static bool Gamestopnow;
    /// <summary>
    /// While true, LateUpdate and FixedUpdate skip all driving; Startnow clears it five seconds
    /// after Start.
    /// </summary>
    public static bool Intronow = true;
    public static int Collectedcoins;
    public static float Travelleddistance;
    public GameObject Carbody;
    public GameObject Handsobj;
    public Rigidbody _Bikerigidbody;
    public bool IsBooster;
    private UIcontrol _UIcontrolobj;
    public GameObject Fpsviewobj;
    public GameObject Chasisobj;
    public GameObject Shieldobj;
    public Vector3 Fpsviewpos;
    public Camfollow _camfollowobj;
    /// <summary>
    /// Booster meter from 0 to 100; the UI fill is Boostercount / 100, so 30 shows as 0.3. It
    /// drains 10 per second in use, so a full meter lasts 10 s.
    /// </summary>
    public float Boostercount;
    private float Boostermaxspeed;
    public Light Sportlightobj;
    /// <summary>
    /// Z position at Start; Travelleddistance is (z - initialpos) / 4, so 400 units driven reads as
    /// 100.
    /// </summary>
    private float initialpos;
    public bool Missionfinished;
    public Transform[] Allwheels;
    public Transform[] Allwheelparticles;
    public Animator Carjumpanim;
    public float Health = 100f;
    public float speed = 50f;
    public float Maxspeed = 50f;
    public float PlayerHealth;
    public PlayerHealthHandler PlayerHealthRef;
    public bool IsCrashed;
    /// <summary>
    /// Remembers which pooled blast effect Forceapply used, so that Makecrashfalse detaches and
    /// hides the same one.
    /// </summary>
    private int CarBlastEffectIndex;
    public float Handlerotationlimit = 15f;
    private Vector3 pos;
    private Vector3 Wheelrot;
    /// <summary>
    /// Position captured at the moment of a crash; Resumegamenow puts the car back here.
    /// </summary>
    private Vector3 PlayerFinalPos;
    public int Crashdirection = -1;
    private float Lastxpos;
    /// <summary>
    /// Makes the slow-down voice play once per braking, re-armed whenever Accel is held.
    /// </summary>
    private bool Onlyonce;
    public bool Reachedboundarieds;
    /// <summary>
    /// Roll factor: body z-roll is Steerinput * -Rotationvalue * 2, so full right steer gives -4°
    /// normally and -10° in camera view 2.
    /// </summary>
    private int Rotationvalue = 2;
    private Vector3 carbodyeuler;
    private RaycastHit hit;
    private Vector3 Forcedir;
    private Vector3 Handlerot;
    /// <summary>
    /// Shield flag; while set, OnCollisionEnter ignores every collision.
    /// </summary>
    public bool Dontcrashnow;
    /// <summary>
    /// Cleared only by landing on a "Base" collider; while true, wheels stop spinning, body tilt
    /// freezes and speed is held at 60 or more.
    /// </summary>
    private bool IsInAir;
    public GameObject PlayerHealthObj;
    public PlayerTurretController PlayerTurretControllerRef;
    private int Overtakescore;
    private int Overtakecount;

    /// <summary>
    /// Static fields outlive a scene reload in Unity, so the input flags are reset here before
    /// anything reads them.
    /// </summary>
    private void Awake()
	{
		Boosterclicked = false;
		Deaccel = false;
        Accel = false;
        Rightlean = false;
        Leftlean = false;
    }

	private void Start()
	{
		Debug.Log("------- GameControl Start");

        IsCrashed = false;
		Missionfinished = false;
		Dontcrashnow = false;
		speed = 40;
		_Controltype = Controltype.Mobile;
		Nitroeffect.SetActive(false);
		Magneteffect.SetActive(false);
		Intronow = true;
		// Startnow runs after five seconds and ends the intro.
		Invoke("Startnow", 5f);
		if (UIcontrol.Obj) {
			_UIcontrolobj = UIcontrol.Obj;
		}
		if (Camfollow.Obj) {
			_camfollowobj = Camfollow.Obj;
		}
		// Starting booster target of Maxspeed + 20 (70 with the default 50); FixedUpdate
		// recomputes it each time the booster is engaged.
		Boostermaxspeed = Maxspeed + 20;
		Sportlightobj.gameObject.SetActive(false);
		if (Menupage.Nightmode) {
			Sportlightobj.gameObject.SetActive(true);
		}
		_Bikerigidbody = GetComponent<Rigidbody>();
		initialpos = transform.position.z;
        Handsobj.SetActive(false);
		Magnetpower = false;
		// During the intro, height and all rotation are frozen so the car cannot drop or tip
		// before Startnow.
		_Bikerigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
		transform.SetParent(AIvehilcecontrol.Obj.MainEnemyParent.transform);
	}

	public void Startnow()
	{
		Bikesound.Play();
		Intronow = false;

		PlayplayerRandomvoicenow(0, 2);
		// Releases the height lock but keeps rotation frozen, so the car can fall and land without
		// tipping.
		_Bikerigidbody.constraints = RigidbodyConstraints.FreezeRotation;
	}

	private void LateUpdate()
	{
		// The keyboard shortcuts below still work during the intro or a stop, but not after a
		// crash.
		if (IsCrashed) {
			return;
		}
		if (Input.GetKeyDown(KeyCode.LeftControl)) {
			Boostercount = 100f;
			Boostercount = Mathf.Clamp(Boostercount, 0f, 100f);
			_UIcontrolobj.Boosterfillimg.fillAmount = Boostercount / 100f;
		}
		if (Input.GetKeyDown(KeyCode.Q)) {
			Carjumpanim.SetTrigger("Leftdrift");
			for (int i = 0; i < Allwheelparticles.Length; i++) {
				Allwheelparticles[i].gameObject.SetActive(true);
			}
		}
		if (Input.GetKeyDown(KeyCode.E)) {
			Carjumpanim.SetTrigger("Rightdrift");
			for (int j = 0; j < Allwheelparticles.Length; j++) {
				Allwheelparticles[j].gameObject.SetActive(true);
			}
		}
		if (Input.GetKeyDown(KeyCode.F)) {
			EnableMagnet();
		}
		if (Gamestopnow || Intronow) {
			return;
		}
		_UIcontrolobj.Ingamedistancetravelled.text = Mathf.CeilToInt(Travelleddistance).ToString();
		_UIcontrolobj.Bikespeedtext.text = Mathf.CeilToInt(_Bikerigidbody.velocity.magnitude).ToString();
		// Visual-only wheel spin of 45° per rendered frame while on the ground.
		for (int k = 0; k < Allwheels.Length; k++) {
			if (!IsInAir) {
				Allwheels[k].Rotate(45f, 0f, 0f);
			}
		}
	}

	private void FixedUpdate()
	{
		if (IsCrashed) {
			return;
		}
		if (Gamestopnow || Intronow) {
			return;
		}
		if (_Controltype == Controltype.Keys) {
			Steerinput = Input.GetAxis("Horizontal");
		}
		if (_Controltype == Controltype.Mobile) {
			// Button steering changes Steerinput by 0.005 per physics step toward -1 or 1 while a
			// lean is held. With no lean held, it eases back toward 0 without passing it. At a
			// 0.02 s fixed step, going from 0 to full lock takes 200 steps, or 4 s.
			if (!UIcontrol.IsTilt) {
				if (Leftlean) {
					Steerinput -= 0.005f;
					Steerinput = Mathf.Clamp(Steerinput, -1f, 1f);
				} else if (Rightlean) {
					Steerinput += 0.005f;
					Steerinput = Mathf.Clamp(Steerinput, -1f, 1f);
				} else if (Steerinput > 0f) {
					Steerinput -= 0.005f;
					if (Steerinput < 0f) {
						Steerinput = 0f;
					}
				} else {
					Steerinput += 0.005f;
					if (Steerinput > 0f) {
						Steerinput = 0f;
					}
				}
			}
			if (UIcontrol.IsTilt) {
				// Tilt steering: the accelerometer x is scaled by 6, so a tilt of about 0.17
				// already gives full lock after clamping.
				Steerinput = Input.acceleration.x * 6f;
				Steerinput = Mathf.Clamp(Steerinput, -1f, 1f);
			}
		}
		// Accelerating adds 10 per second up to 40 and snaps any boosted speed straight back down
		// to 40. Without Accel, speed above 40 only decays by 5 per second.
		if (Accel) {
			speed += 10f * Time.deltaTime;
			if (speed > 40f) {
				speed = 40f;
			}
			Onlyonce = false;
			_camfollowobj.offsetzvalue = 0f;
		} else {
			if (speed > 40f) {
				speed -= 5f * Time.deltaTime;
			}
			_camfollowobj.offsetzvalue = 0f;
		}
		// Braking removes 20 per second down to a floor of 10; the voice fires once on reaching
		// the floor.
		if (Deaccel) {
			speed -= 20f * Time.deltaTime;
			if (speed <= 10f && !Onlyonce) {
				Onlyonce = true;
				PlayplayerSolovoicenow(2);
			}
			if (speed <= 10f) {
				speed = 10f;
			}
		}
		// Sideways movement is 0.1 units per physics step at full steer, written to the transform
		// rather than to the rigidbody.
		pos = transform.position;
		if (_camfollowobj.Camviewvalue == 2) {
			pos.x += Steerinput * 0.1f;
			Rotationvalue = 5;
		} else {
			pos.x += Steerinput * 0.1f;
			Rotationvalue = 2;
		}
		carbodyeuler = Carbody.transform.eulerAngles;
		carbodyeuler.z = Steerinput * -Rotationvalue * 2f;
		// Body roll and chassis yaw ease toward their targets at rate 5 per second. At a road edge
		// or at 5 or below, they ease back to level. This is skipped in camera view 3 and while
		// airborne.
		if (_camfollowobj.Camviewvalue != 3 && !IsInAir) {
			if (speed > 5f) {
				if (Reachedboundarieds) {
					carbodyeuler.z = 0f;
					Carbody.transform.rotation = Quaternion.Lerp(Carbody.transform.rotation, Quaternion.Euler(carbodyeuler), 5f * Time.deltaTime);
					Chasisobj.transform.rotation = Quaternion.Lerp(Chasisobj.transform.rotation, Quaternion.Euler(0f, Steerinput * 0f, 0f), 5f * Time.deltaTime);
				} else {
					Carbody.transform.rotation = Quaternion.Lerp(Carbody.transform.rotation, Quaternion.Euler(carbodyeuler), 5f * Time.deltaTime);
					Chasisobj.transform.rotation = Quaternion.Lerp(Chasisobj.transform.rotation, Quaternion.Euler(0f, Steerinput * 20f, 0f), 5f * Time.deltaTime);
				}
			} else {
				carbodyeuler.z = 0f;
				Carbody.transform.rotation = Quaternion.Lerp(Carbody.transform.rotation, Quaternion.Euler(carbodyeuler), 5f * Time.deltaTime); 
				Chasisobj.transform.rotation = Quaternion.Lerp(Chasisobj.transform.rotation, Quaternion.Euler(0f, Steerinput * 0f, 0f), 5f * Time.deltaTime);
			}
		}
		// Forward velocity is set directly from speed each step, while the current vertical
		// velocity is kept so gravity still acts.
		Forcedir = Vector3.forward * speed;
		Forcedir.y = _Bikerigidbody.velocity.y;
		if (!IsInAir) {
			_Bikerigidbody.velocity = Forcedir; 
		}
		if (IsInAir) {
			if (speed < 60f) {
				speed = 60f;
			}
			_Bikerigidbody.velocity = Forcedir;
		}
		
		// The lane is limited to x between -5 and 5; touching either edge sets Reachedboundarieds,
		// which flattens the body tilt on the next step.
		pos.x = Mathf.Clamp(pos.x, -5f, 5f);
		if (pos.x <= -5f) {
			Reachedboundarieds = true;
		} else if (pos.x >= 5f) {
			Reachedboundarieds = true;
		} else {
			Reachedboundarieds = false;
		}
		// At 5 or below, the sideways position is not written, so steering does not slide a
		// stopped car.
		if (speed > 5f) {
			transform.position = pos;
		} 
		Travelleddistance = (pos.z - initialpos) / 4f;
		// On the first step with the booster held and the meter above 0, the target becomes speed
		// + 20, clamped into [Maxspeed, Maxspeed + 20]. For example, at speed 40 with Maxspeed 50
		// it is 60. Speed is pinned there until the button is released or the meter empties.
		if (Boosterclicked && Boostercount > 0f) {
			Boostercount -= Time.deltaTime * 10f;
			_UIcontrolobj.Boosterfillimg.fillAmount = Boostercount / 100f;
			if (!IsBooster) {
				IsBooster = true;
				_camfollowobj.Boostereffect.SetActive(true);
				Nitroeffect.SetActive(true);
				PlayplayerRandomvoicenow(3, 5);
				Boostermaxspeed = speed + 20;
				Boostermaxspeed = Mathf.Clamp(Boostermaxspeed, Maxspeed, Maxspeed + 20f);
				if (!Nitrosound.isPlaying) {
					Nitrosound.Play();
				}
			}
			speed = Boostermaxspeed;
			if (_camfollowobj.Camviewvalue != 3) {
				_camfollowobj.offsetzvalue = 5f;
			}
		} else if (IsBooster) {
			_camfollowobj.Boostereffect.SetActive(false);
			Nitroeffect.SetActive(false);
			IsBooster = false;
			if (Nitrosound.isPlaying) {
				Nitrosound.Stop();
			}
		}
		if (Physics.Raycast(transform.position, transform.up * -1f, out hit, 2f)) {
			
		} else if (!IsInAir) {
			
		}
	}

	/// <summary>
	/// Shows the first inactive pooled coin effect; if all are active, nothing is shown.
	/// </summary>
	private void Checkcoineffect()
	{
		for (int i = 0; i < Coineffect.Length; i++) {
			if (!Coineffect[i].activeSelf) {
				Coineffect[i].SetActive(true);
				break;
			}
		}
	}

	private void MakePlayerStatic()
	{
	}

	private void OnCollisionEnter(Collision col)
	{
        if (Dontcrashnow) {
            return;
        }

        // Hitting an AI car deals 50 to it and 20 to the player, and an impulse of mass * 30 cuts
        // forward velocity by 30. The early return keeps the tag checks below from running for AI
        // hits.
        if (col.transform.CompareTag("AI")) {
            Crashsound.clip = Crashsounds[Random.Range(0, Crashsounds.Length)];
			Crashsound.Play();
            if (!Dontcrashnow)
            {
                Health -= 100f;
            }

            Camfollow.Obj.Cameranim.SetTrigger("Shakeslight");
            if (col.transform.GetComponent<MovingAICar>()) {
                col.transform.GetComponent<MovingAICar>().DecreasePlayerHealth(50, false);
            }
			_Bikerigidbody.AddForce(_Bikerigidbody.mass * 30f * Vector3.forward * -1f, ForceMode.Impulse);
            DecreasePlayerHealth(20);
            return;
		} 
		// Any other non-Base hit shakes the camera, unless boosting.
		if (col.transform != null && !col.transform.CompareTag("Base") && !IsBooster) {
            if (!Dontcrashnow)
            {
                Health -= 10f;
            }
            Camfollow.Obj.Cameranim.SetTrigger("Shakeslight");
		}
		if (col.transform.CompareTag("Base") && IsInAir) {
			IsInAir = false;
			Camfollow.Obj.Cameranim.SetTrigger("Shakenow");
			PlayCarlandsound();
		}
		// A barricade hides its first child and deals 100, enough to crash from full health.
		if (col.transform.CompareTag("barricade")) {
			Debug.Log("---- Player Collided with Explode obstacle");
			col.gameObject.transform.GetChild(0).gameObject.SetActive(false);

            DecreasePlayerHealth(100);
        }
		if (col.transform.CompareTag("barrel"))
		{
			Debug.Log("---- Player Collided with Explode obstacle");

			Rigidbody _rb = col.gameObject.GetComponent<Rigidbody>();
			_rb.useGravity = true;
			// The explosion centre is set 3 units below and to the side of the contact, on the far
			// side from where it hit. A contact at x < 0 pushes the barrel further left and up;
			// one at x ≥ 0 pushes it right and up.
			if (col.contacts[0].point.x < 0)
			{
				_rb.AddExplosionForce(_rb.mass * 500, col.contacts[0].point - new Vector3(-3.0f, 3.0f, 0.0f), 50);
			}
			else
			{
				_rb.AddExplosionForce(_rb.mass * 500, col.contacts[0].point - new Vector3(3.0f, 3.0f, 0.0f), 50);
			}
			
			// Barrels cost only one health point.
			DecreasePlayerHealth();
		}
	}

	private void Showcrashedpage()
	{
		_UIcontrolobj.Ingamecontrols.SetActive(false);
		_UIcontrolobj.Glasseffectimage.SetActive(true);
	}

	private void Shakecamnow()
	{
		Camfollow.Obj.Cameranim.SetTrigger("Shakenow");
		PlayCarlandsound();
	}

	/// <summary>
	/// Freezes the player's rigidbody and, one second later through Makeallplayersstatic, every AI
	/// rigidbody; Resumegamenow undoes both.
	/// </summary>
	public void Stopgamenow()
	{
		_Bikerigidbody.isKinematic = true;
		Gamestopnow = true;
        Magnetpower = false;
		Bikesound.Stop();
		Nitrosound.Stop();
		Nitroeffect.SetActive(false);
		Magneteffect.SetActive(false);
		Invoke("Makeallplayersstatic", 1f);
	}

	/// <summary>
	/// Pushes the car down with an impulse, shows a score of 8 to 10 (the integer Random.Range
	/// excludes its max) and adds 10 to the booster meter.
	/// </summary>
	private void Downforce()
	{
		Debug.Log("Exist in downforce....");
		_Bikerigidbody.AddForce(_Bikerigidbody.mass * 10f * Vector3.up * -1f, ForceMode.Impulse);
		UIcontrol.Obj.ShowScoretext(Random.Range(8, 11));
		Boostercount += 10f;
		Boostercount = Mathf.Clamp(Boostercount, 0f, 100f);
		_UIcontrolobj.Boosterfillimg.fillAmount = Boostercount / 100f;
	}

	private void Makeallplayersstatic()
	{
		for (int i = 0; i < AIvehilcecontrol.Obj.Allvehiclesrigidbodies.Count; i++) {
			AIvehilcecontrol.Obj.Allvehiclesrigidbodies[i].isKinematic = true;
		}
	}

	private void OnTriggerEnter(Collider col)
	{
		// An overtake trigger is hidden once passed, so it scores only once, and awards 3 to 9
		// points plus 10 booster.
		if (col.transform.CompareTag("Scoretrigger")) {
			col.gameObject.SetActive(false);
			Overtakescore = Random.Range(3, 10);
			UIcontrol.Obj.ShowScoretext(Overtakescore);
			Boostercount += 10f;
			Boostercount = Mathf.Clamp(Boostercount, 0f, 100f);
			_UIcontrolobj.Boosterfillimg.fillAmount = Boostercount / 100f;
			_UIcontrolobj.Overtakenvehiclecount++;
			if (Menupage.Missionmode && col.transform.name.Contains("Heavy") && _UIcontrolobj.Missiontype == 2) {
				_UIcontrolobj.OvertakeHeavyvehilcecount++;
			}
			// Overtakecount rises on every overtake; the voice plays on every tenth one scoring above 6.
			if (Overtakescore > 6 && Overtakecount % 10 == 0) {
				PlayplayerSolovoicenow(5);
			}
			Overtakecount++;
		}
		if (col.transform.CompareTag("Coin")) {
			col.transform.localScale = Vector3.zero;
			Checkcoineffect();
			CheckCoincollectfunc();
		}
		if (col.transform.CompareTag("Booster")) {
			Boostercount += 30f;
			Boostercount = Mathf.Clamp(Boostercount, 0f, 100f);
			_UIcontrolobj.Boosterfillimg.fillAmount = Boostercount / 100f;
			col.gameObject.SetActive(false);
			PlayplayerSolovoicenow(6);
		}
		if (col.transform.CompareTag("Dummycoin")) {
			col.gameObject.SetActive(false);
			Checkcoineffect();
		}
		// Each checkpoint raises the race position counter; the finished screen is scheduled once,
		// two seconds later, guarded by Missionfinished.
		if (col.transform.CompareTag("Multiplayercheckpoint")) {
			_UIcontrolobj.Playerpostion++;
			if (_UIcontrolobj.Playerpostion < 2) {
				_UIcontrolobj.Challengefailed = false;
			}
			if (!Missionfinished) {
				_UIcontrolobj.Invoke("ShowmultiplayerLevelfinished", 2f);
				Missionfinished = true;
			}
		}
		if (col.CompareTag("Booster"))
		{
			col.gameObject.SetActive(false);
		}
		if (col.CompareTag("Magnet"))
		{
			col.gameObject.SetActive(false);
			EnableMagnet();
		}
    }

    /// <summary>
    /// Counts every coin; mission progress is counted only in mission mode with a coin target, and
    /// a voice plays on every 20th coin.
    /// </summary>
    public void CheckCoincollectfunc() {
		Collectedcoins++;
        UIcontrol.Obj.Showcollectedcoins();
        if (_UIcontrolobj.Coinstarget > 0 && Menupage.Missionmode) {
			_UIcontrolobj.Collectedcoincount++;
        }
        if (Collectedcoins % 20 == 0) {
			PlayplayerSolovoicenow(6);
		}
	}

    public void EnableMagnet()
    {
        Magnetpower = true;
        // Cancelling first means a new magnet restarts the seven-second timer instead of being cut
        // short by an earlier one.
        CancelInvoke("ResetMagnet");
        Invoke("ResetMagnet", 7f);
        Magneteffect.SetActive(true);
    }

    public void ResetMagnet()
    {
        Magnetpower = false;
        Magneteffect.SetActive(false);
    }

	/// <summary>
	/// Undoes Stopgamenow and the crash. It restores full health, turns the shield on for three
	/// seconds, clears inputs, rotation and velocities, and places the car back at PlayerFinalPos.
	/// </summary>
	public void Resumegamenow()
	{
        Debug.Log("---- ResumeGameNow");
		for (int i = 0; i < AIvehilcecontrol.Obj.Allvehiclesrigidbodies.Count; i++) {
			AIvehilcecontrol.Obj.Allvehiclesrigidbodies[i].isKinematic = false;
		} 
		_UIcontrolobj.Ingamecontrols.SetActive(true);
		_UIcontrolobj.Glasseffectimage.SetActive(false);
		_Bikerigidbody.isKinematic = false;
		Gamestopnow = false;
		Bikesound.Play();
		Health = 100f;
        PlayerHealth = 100;
        SetPlayerHealth();
        IsCrashed = false;
		Shieldobj.SetActive(true);
		Dontcrashnow = true;
		Invoke("Disableshieldnow", 3);
		Boosterclicked = false;
		Deaccel = false;
		Accel = false;
		Rightlean = false;
		Leftlean = false;
		transform.rotation = Quaternion.identity;
		Chasisobj.transform.rotation = Quaternion.identity;
		Steerinput = 0f;
        Debug.Log("resumenow ismultiplayer=" + Menupage.IsMultiplayer);

        _Bikerigidbody.velocity = Vector3.zero;
		_Bikerigidbody.angularVelocity = Vector3.zero;
        // Only rotation is frozen again, as after Startnow, so the car cannot tip but can still
        // fall and land.
        _Bikerigidbody.constraints = RigidbodyConstraints.FreezeRotation;
        transform.position = PlayerFinalPos;
        gameObject.SetActive(true);
    }

	private void Disableshieldnow()
	{
		Shieldobj.SetActive(false);
		Dontcrashnow = false;
	}

	/// <summary>
	/// Random.Range with ints excludes maxindex, so (0, 2) picks clip 0 or 1. A clip already
	/// playing blocks the new one, so voices never overlap.
	/// </summary>
	private void PlayplayerRandomvoicenow(int minindex, int maxindex)
	{
		if (!Playervoicesource.isPlaying) {
			Playervoicesource.clip = Playervoiceclips[Random.Range(minindex, maxindex)];
			Playervoicesource.Play();
		}
	}

	private void PlayplayerSolovoicenow(int Index)
	{
		if (!Playervoicesource.isPlaying) {
			Playervoicesource.clip = Playervoiceclips[Index];
			Playervoicesource.Play();
		}
	}

	private void PlayCarlandsound()
	{
		if (!Landsoundsource.isPlaying) {
			Landsoundsource.clip = Carlandclips[Random.Range(0, Carlandclips.Length)];
			Landsoundsource.Play();
		}
	}

	public void DecreasePlayerHealth()
	{
		if (PlayerHealth > 0)
		{
			PlayerHealth -= 1;
        }
        if (PlayerHealth <= 0 && !IsCrashed) {
            CrashVehicle();
        }
        SetPlayerHealth();
    }

    /// <summary>
    /// Health is floored at 0; for example, 15 minus 20 becomes 0 and crashes the car. The
    /// IsCrashed check keeps a second hit from starting another crash.
    /// </summary>
    public void DecreasePlayerHealth(float value)
    {
        if (PlayerHealth > 0)
        {
            PlayerHealth -= value;
            if (PlayerHealth < 0)
            {
                PlayerHealth = 0;
            }
        }
        if (PlayerHealth <= 0 && !IsCrashed) {
            CrashVehicle();
        }
        SetPlayerHealth();
    }

    public void SetPlayerHealth() {
        // The cast truncates, so 99.5 displays as 99.
        PlayerHealthRef.SetHealthBar((int)PlayerHealth);
    }

    /// <summary>
    /// A random side, -1 or 1, decides the sideways shove. IsCrashed stops both update loops at
    /// once.
    /// </summary>
    public void CrashVehicle()
    {
        Debug.LogWarning("--------------- crash Vehicle");
        PlayerFinalPos = gameObject.transform.position;
        int _random = Random.Range(0, 2);
        if (_random == 0)
        {
            Crashdirection = -1;
        }
        else {
            Crashdirection = 1;
        }
        IsCrashed = true;
        StartCoroutine(Forceapply(0, Crashdirection));
        Invoke("Makecrashfalse", 2f);
    }

    public IEnumerator Forceapply(float Direction,float Dirnew)
    {
        Debug.LogWarning("--------------- crash Vehicle index=" + GameManager.Instance.CarBlastIndex);

        // Cycles through the blast effect pool; with 3 effects the index goes 1, 2, 0, 1. Turning
        // the effect off and on restarts it.
        GameManager.Instance.CarBlastIndex++;
        if (GameManager.Instance.CarBlastIndex >= GameManager.Instance.CarBlastEffect.Length)
        {
			GameManager.Instance.CarBlastIndex = 0;
		}
        CarBlastEffectIndex = GameManager.Instance.CarBlastIndex;
        GameManager.Instance.CarBlastEffect[GameManager.Instance.CarBlastIndex].transform.SetParent(_Bikerigidbody.transform);
        GameManager.Instance.CarBlastEffect[GameManager.Instance.CarBlastIndex].transform.position = gameObject.transform.position + new Vector3(0,2,0);
        GameManager.Instance.CarBlastEffect[GameManager.Instance.CarBlastIndex].SetActive(false);
        GameManager.Instance.CarBlastEffect[GameManager.Instance.CarBlastIndex].SetActive(true);
        yield return new WaitForSeconds(0.3f);
        GameManager.Instance.Blasteffect.transform.position = gameObject.transform.position + new Vector3(0, 1.1f, 0);
        GameManager.Instance.Blasteffect.SetActive(false);
        GameManager.Instance.Blasteffect.SetActive(true);
        yield return new WaitForSeconds(0.1f);
		// Rotation is unlocked only now, 0.4 s after the crash, so the explosion can flip the car.
		// The blast centre lies 3 units below, so the car is thrown upward.
		_Bikerigidbody.constraints = RigidbodyConstraints.None;
		_Bikerigidbody.AddExplosionForce(_Bikerigidbody.mass * 500, transform.position - new Vector3(Dirnew * 0.5f,3, 0.4f), 50);


		_Bikerigidbody.AddForce(_Bikerigidbody.mass * 500 * _Bikerigidbody.transform.forward);
        if(Dirnew == 1)
        _Bikerigidbody.AddForce(_Bikerigidbody.mass * 300 * _Bikerigidbody.transform.right);
        else
            _Bikerigidbody.AddForce(_Bikerigidbody.mass * -300 * _Bikerigidbody.transform.right);
        // Five seconds later the car's motion is cancelled.
        yield return new WaitForSeconds(5.0f);
        _Bikerigidbody.velocity.Normalize();
        _Bikerigidbody.velocity = Vector3.zero;
    }

    /// <summary>
    /// Runs two seconds after a crash. It frees the blast effect from the car and, if health is
    /// still zero and the game is not already stopped, stops the game and offers a resume.
    /// </summary>
    public void Makecrashfalse()
    {
        Debug.Log("--------- MakeCrashFalse");
        CancelInvoke("checkPlayerDistance");
        GameManager.Instance.CarBlastEffect[CarBlastEffectIndex].transform.SetParent(null);
        GameManager.Instance.CarBlastEffect[CarBlastEffectIndex].SetActive(false);
        if (PlayerHealth <= 0)
        {
            if (Gamestopnow)
            {
                return;
            }
            StopGameNShowResume();
        }
    }

    public void StopGameNShowResume()
    {
        Stopgamenow();
        Showcrashedpage();
        _UIcontrolobj.Invoke("Showresumepage", 2f);
        // The mission timer stops with the game; a revive restarts it, a Survive one at 60 s.
        _UIcontrolobj.CancelInvoke("Showmissiontimer");
        _UIcontrolobj.Timerstopped = _UIcontrolobj.Missiontype == 2;
    }

    /// <summary>
    /// Mission types 0 and 3 count basic enemy kills and type 1 counts main enemy kills. Reaching
    /// the target turns the shield on with no timer to remove it, and shows the finished screen
    /// only once.
    /// </summary>
    public void CheckMissionFinish()
    {
        Debug.Log("---------- CheckMissionFinish missionType=" + _UIcontrolobj.Missiontype);
        if (_UIcontrolobj.Missiontype == 0)
        {
            _UIcontrolobj.MissionBasicEnemyTxt.text = _UIcontrolobj.TotalBasicEnemiesKilled + "/" + _UIcontrolobj.BasicEnemyKillTarget;
            if (_UIcontrolobj.TotalBasicEnemiesKilled >= _UIcontrolobj.BasicEnemyKillTarget)
            {
                Dontcrashnow = true;
                Shieldobj.SetActive(true);
                if (!Missionfinished)
                {
                    _UIcontrolobj.Invoke("ShowmissionFinished", 0f);
                    Missionfinished = true;
                }
            }
        }
        else if (_UIcontrolobj.Missiontype == 1)
        {
            _UIcontrolobj.MissionMainEnemeyTxt.text = _UIcontrolobj.TotalMainEnemiesKilled + "/" + _UIcontrolobj.MainEnemyKillTarget;
            if (_UIcontrolobj.TotalMainEnemiesKilled >= _UIcontrolobj.MainEnemyKillTarget)
            {
                Dontcrashnow = true;
                Shieldobj.SetActive(true);
                if (!Missionfinished)
                {
                    _UIcontrolobj.Invoke("ShowmissionFinished", 0f);
                    Missionfinished = true;
                }
            }
		}
		else if (_UIcontrolobj.Missiontype == 3)
		{
            Debug.Log("------------ check mission basic in seconds");
            _UIcontrolobj.MissionBasicEnemyTxt.text = _UIcontrolobj.TotalBasicEnemiesKilled + "/" + _UIcontrolobj.BasicEnemyKillTarget;
            if (_UIcontrolobj.TotalBasicEnemiesKilled >= _UIcontrolobj.BasicEnemyKillTarget)
            {
                Dontcrashnow = true;
                Shieldobj.SetActive(true);
                if (!Missionfinished)
                {
                    _UIcontrolobj.Invoke("ShowmissionFinished", 0f);
                    Missionfinished = true;
                }
            }
        }
	}
}
