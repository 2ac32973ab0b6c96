/*
 * Drives one AI-controlled vehicle that runs along world z alongside the player vehicle, which it
 * finds through AIvehilcecontrol.Obj.Playerobj. LateUpdate sets a target speed from the z gap to
 * the player. FixedUpdate runs a timed fire cycle, raycasts ahead for blockers and steers sideways
 * around them, keeps x within [-5, 5] and writes the rigidbody's forward velocity. Damage through
 * DecreasePlayerHealth ends in CrashVehicle, which plays pooled blast effects, slows global time,
 * throws the body with forces and disables the object after 5 seconds. OnEnable rearms a disabled
 * vehicle. The static flags are shared by every instance, so one vehicle's Startnow or booster
 * state reaches all of them.
 */
using System;
using System.Collections;
using UnityEngine;

public class AIcontrol : MonoBehaviour
{
	public enum Controltype
	{
		Keys,
		Mobile
	}

	public Animator Playeranim;

	public float Health = 100f;

	public float speed = 50f;

	public float Maxspeed = 50f;

	public float Handlerotationlimit = 15f;

	/// <summary>
	/// Set to -1 or 1 at random in CrashVehicle and passed to Forceapply as Dirnew, where its sign
	/// picks the side the body is thrown to.
	/// </summary>
	public int Crashdirection = -1;

	private float Rotationvalue = 5f;

	/// <summary>
	/// Runs from -1 (full left) to 1 (full right). Each physics step moves x by Steerinput * 0.15,
	/// so full lock shifts 0.15 units per step. It returns to 0 whenever nothing blocks the path
	/// ahead.
	/// </summary>
	public float Steerinput;

	/// <summary>
	/// These fields are static, so every AI vehicle reads and writes the same values. FixedUpdate
	/// on any vehicle clears Leftlean and Rightlean, and Boosterclicked turns boosting on for all
	/// vehicles at once.
	/// </summary>
	public static bool Leftlean = false;

	public static bool Rightlean;

	public static bool Accel;

	public static bool Deaccel;

	public static bool Boosterclicked;

	public Controltype _Controltype;

	public GameObject[] Coineffect;

	public GameObject Nitroeffect;

	public AudioSource Bikesound;

	public AudioSource Nitrosound;

	public AudioSource Crashsound;

	public AudioSource Playervoicesource;

	public AudioClip[] Crashsounds;

	public AudioClip[] Playervoiceclips;

	/// <summary>
	/// While true, LateUpdate and FixedUpdate return at once for every instance. Any Start sets it,
	/// and any Startnow clears it.
	/// </summary>
	public static bool Intronow;

	public static int Collectedcoins;

	/// <summary>
	/// Holds (z - Initialpos) / 4 and is overwritten in each FixedUpdate by whichever vehicle runs
	/// last. For example, 200 units travelled gives 50.
	/// </summary>
	public static float Travelleddistance;

	public Rigidbody _Bikerigidbody;

	public bool IsBooster;

	private UIcontrol _UIcontrolobj;

	public GameObject Fpsviewobj;

	public GameObject Playerobj;

	public GameObject Playerhands;

	public GameObject Chasisobj;

	public GameObject Shieldobj;

	public GameObject Carbody;

	public Transform Rearwheel;

	public Transform Bikebodyobj;

	public Transform Handleobject;

	public Vector3 Fpsviewpos;

	/// <summary>
	/// Drains at 10 per second while boosting and is shown as Boostercount / 100, so 100 fills the
	/// bar and lasts 10 seconds.
	/// </summary>
	public float Boostercount;

	private float Boostermaxspeed;

	public Light Sportlightobj;

	public GameObject RaycastForward;

	public GameObject RaycastLeft;

	public GameObject RaycastRight;

	/// <summary>
	/// These vectors are used as ray directions: mostly forward, with 1 unit of sideways slant per
	/// 50 forward.
	/// </summary>
	private Vector3 RayRightHitDirection = new Vector3(1, 0, 50);

	private Vector3 RayLeftHitDirection = new Vector3(-1, 0, 50);

	private Vector3 RayCenterHitDirection = new Vector3(0, 2, 0);

	/// <summary>
	/// These vectors are used as origin offsets, giving two forward rays parallel to the centre
	/// ray, 1 unit to each side.
	/// </summary>
	private Vector3 RayRightHitDirection2 = new Vector3(1, 0, 0);

	private Vector3 RayLeftHitDirection2 = new Vector3(-1, 0, 0);

	private float Initialpos;

	/// <summary>
	/// Despite the name, this is this vehicle's own health. DecreasePlayerHealth lowers it,
	/// PlayerHealthRef shows it, and Makecrashfalse resets it to 100.
	/// </summary>
	public float PlayerHealth;

	public PlayerHealthHandler PlayerHealthRef;

	public bool IsCrashed;

	private int CarBlastEffectIndex;

	/// <summary>
	/// Seconds since the last Fire or Stop toggle. Awake starts it at 2 against a waitTimeToFire of
	/// 3, so the first burst can begin about 1 second after the fire conditions hold.
	/// </summary>
	private float TimeToSpawn;

	public float FireTime;

	public float waitTimeToFire;

	public AIFireController AIFireControlRef;

	public float maxDistanceToShoot = 40f;

	private bool isFiring;

	public AIvehilcecontrol _AIvehicleref;

	private int DefaultSpeed;

	public GameObject PlayerHealthObj;

	public GameObject TargetAimObj;

	public GameObject EnemyIdentifyObj;

	public bool IsBasicEnemy;

	/// <summary>
	/// Positive when this vehicle is ahead of the player in z and negative when it is behind.
	/// </summary>
	public float distanceToPlayer;

	private Vector3 pos;

	private Vector3 Wheelrot;

	private float Lastxpos;

	private bool Onlyonce;

	private Vector3 MainPlayerPos;

	private Vector3 thisPlayerPos;

	public bool CheckLeftandRight;

	public bool TakeLeftlean;

	public bool TakeRightlean;

	public bool Reachedboundaries;

	private bool Checkedges;

	private Vector3 carbodyeuler;

	private Vector3 CurrentPos;

	private Vector3 CurrentPosNew;

	private bool CheckedDirection;

	private bool PrevRightDirection;

	private int checkRandomDirection;

	public bool IsHitWithOther;

	public GameObject HittedObj;

	/// <summary>
	/// Shared by IsHitAI and the side probes. FixedUpdate reads the tag left by the last IsHitAI
	/// call, and the probes then overwrite it.
	/// </summary>
	private RaycastHit hit;

	private Vector3 Forcedir;

	private Vector3 Handlerot;

	/// <summary>
	/// While true, collisions other than AI or Base cost no Health. Disableshieldnow clears it.
	/// </summary>
	private bool Dontcrashnow;

	/// <summary>
	/// While true, FixedUpdate stops writing velocity, so physics carries the body until it touches
	/// a Base collider.
	/// </summary>
	public bool IsInAir;

	private int value;

	private int count;

	void Awake()
	{
		// The fire cycle shoots for FireTime (2 s) and then idles for waitTimeToFire (3 s).
		waitTimeToFire = 3f;
		FireTime = 2f;
		TimeToSpawn = 2f;
		maxDistanceToShoot = 40f;
	}

	void Start()
	{
		// The int overload of Random.Range excludes the upper bound, so this gives 50–54.
		DefaultSpeed = UnityEngine.Random.Range(50, 55);
		speed = DefaultSpeed;
		// Random.Range picks an int from 5 to 14, so Maxspeed is 50–140 in steps of 10. A Maxspeed
		// below DefaultSpeed (e.g. 50 against 53) caps speed in FixedUpdate.
		Maxspeed = UnityEngine.Random.Range(5, 15) * 10f;
		Nitroeffect.SetActive(false);
		Intronow = true;
		pos = transform.position;
		transform.position = pos;
		// Basic enemies start driving after 0.1 s, and other enemies after 5 s.
		if (!IsBasicEnemy)
		{
			Invoke("Startnow", 5f);
		}
		else
		{
			Invoke("Startnow", 0.1f);
		}
		// Sets the boosted cap 20 above the normal one, e.g. 80 becomes 100.
		Boostermaxspeed = Maxspeed + 20f;
		Sportlightobj.gameObject.SetActive(false);
		if (Menupage.Nightmode)
		{
			Sportlightobj.gameObject.SetActive(true);
		}
		_Bikerigidbody = GetComponent<Rigidbody>();
		// With Y position and all rotation frozen, the body only slides in x and z. Lateral motion
		// comes from position writes in FixedUpdate.
		_Bikerigidbody.constraints = (RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionY);
		Accel = true;
		Initialpos = transform.position.z;
		Sportlightobj.intensity = 0.1f;
		// LateUpdate and FixedUpdate read _AIvehicleref.Playerobj every frame, so this reference
		// must be set before Intronow clears.
		_AIvehicleref = AIvehilcecontrol.Obj;
		SetEnemyMark();
	}

	public void SetEnemyMark()
	{
		if (!IsBasicEnemy && EnemyIdentifyObj != null)
		{
			EnemyIdentifyObj.SetActive(true);
		}
		else if (EnemyIdentifyObj != null)
		{
			EnemyIdentifyObj.SetActive(false);
		}
	}

	/// <summary>
	/// Runs when the object is reactivated after Makecrashfalse and restores the constraints that
	/// Forceapply released. On the first activation it runs before Start, so _Bikerigidbody must
	/// already be assigned.
	/// </summary>
	private void OnEnable()
	{
		_Bikerigidbody.constraints = (RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionY);
		IsCrashed = false;
		_Bikerigidbody.angularDrag = 0;
		CancelInvoke("Enablebooster");
		Invoke("Startnow", 5f);
		transform.localEulerAngles = Vector3.zero;
	}

	void Startnow()
	{
		Bikesound.Play();
		// Intronow is static, so this releases the update loops of every AI vehicle, not just this
		// one.
		Intronow = false;
		_Bikerigidbody.constraints = (RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionY);
		PlayplayerRandomvoicenow(0, 2);
	}

	void LateUpdate()
	{
		// Speed is only steered while driving. A crashed vehicle keeps whatever motion Forceapply
		// gave it.
		if (Gamecontrol.Gamestopnow || Intronow || IsCrashed)
		{
			return;
		}
		MainPlayerPos = _AIvehicleref.Playerobj.transform.position;
		thisPlayerPos = transform.position;
		if (IsBasicEnemy)
		{
			// The first matching branch wins. Example: player 20 units ahead, so speed jumps to at
			// least 40 and then climbs 3/s up to DefaultSpeed. Or: AI 30 ahead at speed 20, so it
			// rises 5/s to 40. Or: AI 100 ahead, so the <90 branch fails and speed falls 10/s to a
			// floor of 5.
			distanceToPlayer = thisPlayerPos.z - MainPlayerPos.z;
			if (MainPlayerPos.z > thisPlayerPos.z)
			{
				if (speed < 40f)
				{
					speed = 40f;
				}
				speed += 3f * Time.deltaTime;
				if (speed > DefaultSpeed)
				{
					speed = DefaultSpeed;
				}
			}
			else if (distanceToPlayer < 40f && speed < 40f)
			{
				speed += 5f * Time.deltaTime;
				if (speed > 40f)
				{
					speed = 40f;
				}
			}
			else if ((distanceToPlayer < 90f) && speed < 35f)
			{
				speed += 5f * Time.deltaTime;
				if (speed > 35f)
				{
					speed = 35f;
				}
			}
			else if ((distanceToPlayer > 50f) && speed > 5f)
			{
				speed -= 10f * Time.deltaTime;
				if (speed < 5f)
				{
					speed = 5f;
				}
			}
			else if (speed > DefaultSpeed)
			{
				// Above the default it drifts down 2/s with no floor, so it creeps back toward
				// DefaultSpeed over several frames.
				speed -= 2f * Time.deltaTime;
			}
		}
		else
		{
			// Same ladder as the basic enemy, but a far lead slows it at 5/s to a floor of 10
			// instead of 10/s to 5.
			distanceToPlayer = thisPlayerPos.z - MainPlayerPos.z;
			if (MainPlayerPos.z > thisPlayerPos.z)
			{
				if (speed < 40f)
				{
					speed = 40f;
				}
				speed += 3f * Time.deltaTime;
				if (speed > DefaultSpeed)
				{
					speed = DefaultSpeed;
				}
			}
			else if (distanceToPlayer < 40f && speed < 40f)
			{
				speed += 5f * Time.deltaTime;
				if (speed > 40f)
				{
					speed = 40f;
				}
			}
			else if ((distanceToPlayer < 90f) && speed < 35f)
			{
				speed += 5f * Time.deltaTime;
				if (speed > 35f)
				{
					speed = 35f;
				}
			}
			else if ((distanceToPlayer > 50f) && speed > 10f)
			{
				speed -= 5f * Time.deltaTime;
				if (speed < 10f)
				{
					speed = 10f;
				}
			}
			else if (speed > DefaultSpeed)
			{
				speed -= 2f * Time.deltaTime;
			}
		}
	}

	/// <summary>
	/// Casts five rays of length 50 from height 1: straight ahead, slanted slightly right and left,
	/// and parallel rays offset 1 unit to each side. The || stops at the first hit, so hit holds
	/// that ray's result.
	/// </summary>
	bool IsHitAI()
	{
		CurrentPos = transform.position;
		CurrentPos.y = 1.0f;
		if (Physics.Raycast(CurrentPos, new Vector3(0, 0f, 50f), out hit, 50) || Physics.Raycast(CurrentPos, RayRightHitDirection, out hit, 50) || Physics.Raycast(CurrentPos, RayLeftHitDirection, out hit, 50) || Physics.Raycast(CurrentPos + RayRightHitDirection2, new Vector3(0, 0f, 50f), out hit, 50) || Physics.Raycast(CurrentPos + RayLeftHitDirection2, new Vector3(0, 0f, 50f), out hit, 50))
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	void OnDrawGizmos()
	{
		CurrentPosNew = transform.position;
		CurrentPosNew.y = 1f;
		Gizmos.color = new Color(1, 0, 0, 0.5f);
		Gizmos.DrawLine(CurrentPosNew, CurrentPosNew + new Vector3(10f, 0, 0));
		Gizmos.DrawLine(CurrentPosNew, CurrentPosNew + new Vector3(-10f, 0, 0));
		Gizmos.DrawLine(CurrentPosNew, CurrentPosNew + new Vector3(0, 0f, 50f));
		Gizmos.DrawLine(CurrentPosNew, CurrentPosNew + new Vector3(1f, 0, 50f));
		Gizmos.DrawLine(CurrentPosNew, CurrentPosNew + new Vector3(-1f, 0, 50f));
		Gizmos.DrawLine(CurrentPosNew + RayRightHitDirection2, CurrentPosNew + RayRightHitDirection2 + new Vector3(0, 0f, 50f));
		Gizmos.DrawLine(CurrentPosNew + RayLeftHitDirection2, CurrentPosNew + RayLeftHitDirection2 + new Vector3(-1, 0, 50f));
	}

	void FixedUpdate()
	{
		if (IsCrashed)
		{
			return;
		}
		if (Gamecontrol.Gamestopnow || Intronow)
		{
			return;
		}
		if (Gamecontrol.Obj != null && !Gamecontrol.Intronow)
		{
			if (AIFireControlRef != null)
			{
				// Starts a burst after waitTimeToFire of idling when this vehicle is less than
				// maxDistanceToShoot ahead. The extra z test also rules out vehicles more than 5
				// units behind the player, since those have a negative distanceToPlayer that
				// passes the first check.
				if (isFiring == false && TimeToSpawn >= waitTimeToFire && distanceToPlayer < maxDistanceToShoot && transform.position.z > _AIvehicleref.Playerobj.transform.position.z - 5)
				{
					isFiring = true;
					AIFireControlRef.Fire();
					TimeToSpawn = 0;
				}
				else if (isFiring == true && TimeToSpawn >= FireTime)
				{
					isFiring = false;
					AIFireControlRef.Stop();
					TimeToSpawn = 0;
				}
				// Inside FixedUpdate, Time.deltaTime is the fixed step, so this counts simulated
				// seconds.
				TimeToSpawn += Time.deltaTime;
			}
		}
		pos = transform.position;
		if (IsHitAI())
		{
			// Only these tags count as blockers. Any other hit resets steering exactly as when
			// nothing is hit.
			if (hit.transform.CompareTag("AI") || hit.transform.CompareTag("ObstacleHint") || hit.transform.CompareTag("Scoretrigger") || hit.transform.CompareTag("barricade") || hit.transform.CompareTag("barrel"))
			{
				IsHitWithOther = true;
				HittedObj = hit.transform.gameObject;
				CheckLeftandRight = true;
			}
			else
			{
				CheckLeftandRight = false;
				Rightlean = Leftlean = false;
				TakeLeftlean = TakeRightlean = false;
				Checkedges = false;
				Steerinput = 0;
				CheckedDirection = false;
			}
		}
		else
		{
			IsHitWithOther = false;
			HittedObj = null;
			CheckLeftandRight = false;
			Rightlean = Leftlean = false;
			TakeLeftlean = TakeRightlean = false;
			Checkedges = false;
			Steerinput = 0;
			CheckedDirection = false;
		}
		if (CheckLeftandRight)
		{
			if (IsHitAI())
			{
				// A side is chosen once per blocking episode. Which side is tried first is random,
				// and each side is probed 3 units along transform.right. If both sides are
				// blocked, nothing is set and the choice is retried next step.
				if (!CheckedDirection)
				{
					checkRandomDirection = UnityEngine.Random.Range(0, 2);
					if (checkRandomDirection == 0)
					{
						if (!Physics.Raycast(transform.position, transform.right, out hit, 3f))
						{
							TakeRightlean = true;
							CheckedDirection = true;
						}
						else if (!Physics.Raycast(transform.position, transform.right * -1, out hit, 3))
						{
							TakeLeftlean = true;
							CheckedDirection = true;
						}
					}
					else if (checkRandomDirection == 1)
					{
						if (!Physics.Raycast(transform.position, transform.right * -1, out hit, 3f))
						{
							TakeLeftlean = true;
							CheckedDirection = true;
						}
						else if (!Physics.Raycast(transform.position, transform.right, out hit, 3))
						{
							TakeRightlean = true;
							CheckedDirection = true;
						}
					}
				}

			}
		}

		if (TakeLeftlean)
		{
			// Ramps 0.05 per step, so full lock takes 20 steps, 0.4 s at a 0.02 s step.
			Steerinput -= 0.05f;
			Steerinput = Mathf.Clamp(Steerinput, -1f, 1f);
		}
		if (TakeRightlean)
		{
			Steerinput += 0.05f;
			Steerinput = Mathf.Clamp(Steerinput, -1f, 1f);
		}
		pos.x += Steerinput * 0.15f;
		// Keeps the vehicle within 5 units of the road centre. Steering against the edge only
		// holds it there.
		pos.x = Mathf.Clamp(pos.x, -5f, 5f);
		pos.y = 0;
		carbodyeuler = Carbody.transform.eulerAngles;
		carbodyeuler.z = Steerinput * -Rotationvalue;

		if (pos.x <= -5)
		{
			Reachedboundaries = true;
		}
		else if (pos.x >= 5)
		{
			Reachedboundaries = true;
		}
		else
		{
			Reachedboundaries = false;
		}
		if (!Reachedboundaries)
		{
			// At the edge the chassis yaw eases back to 0 instead of Steerinput * 10 degrees. A
			// factor of 25 * deltaTime is 0.5 per step at 0.02 s.
			Chasisobj.transform.rotation = Quaternion.Lerp(Chasisobj.transform.rotation, Quaternion.Euler(0, Steerinput * 10, 0), 25 * Time.deltaTime);
		}
		else
		{
			Chasisobj.transform.rotation = Quaternion.Lerp(Chasisobj.transform.rotation, Quaternion.Euler(0, Steerinput * 0, 0), 25 * Time.deltaTime);
		}
		if (!Boosterclicked)
		{
			// Skipped while boosting, so boost speed may exceed Maxspeed.
			speed = Mathf.Clamp(speed, 5f, Maxspeed);
		}
		Forcedir = Vector3.forward * speed;
		// Keeps the current vertical velocity so only the forward component is overridden.
		Forcedir.y = _Bikerigidbody.velocity.y;

		if (!IsInAir)
		{
			_Bikerigidbody.velocity = Forcedir;
		}

		// Applies the steered x. Its z comes from the start of the step, before this step's
		// velocity moves the body.
		transform.position = pos;
		Travelleddistance = (pos.z - Initialpos) / 4;
		if (Boosterclicked && Boostercount > 0)
		{
			Boostercount -= Time.deltaTime * 10;
			_UIcontrolobj.Boosterfillimg.fillAmount = Boostercount / 100;
			if (!IsBooster)
			{
				IsBooster = true;
				Nitroeffect.SetActive(true);
				PlayplayerRandomvoicenow(3, 5);
				// The boost is 20 above the current speed, clamped to [Maxspeed, Maxspeed + 20].
				// For example, speed 60 with Maxspeed 70 gives 80.
				Boostermaxspeed = speed + 20;
				Boostermaxspeed = Mathf.Clamp(Boostermaxspeed, Maxspeed, Maxspeed + 20);
			}
			speed = Boostermaxspeed;
		}
		else if (IsBooster)
		{
			Nitroeffect.SetActive(false);
			IsBooster = false;
		}
	}

	void Checkcoineffect()
	{
		// Enables the first inactive pooled effect. If all are active, nothing plays.
		for (int i = 0; i < Coineffect.Length; i++)
		{
			if (!Coineffect[i].activeSelf)
			{
				Coineffect[i].SetActive(true);
				break;
			}
		}
	}

	void OnCollisionEnter(Collision col)
	{
		if (col.transform.CompareTag("AI"))
		{
			// The guard keeps repeated AI contacts from stacking Accelerateagain calls. Deaccel is
			// static and shared.
			if (!Deaccel)
			{
				Deaccel = true;
				Invoke("Accelerateagain", 2f);
			}
			PlayplayerRandomvoicenow(8, 11);
		}
		else if (col.transform != null && !col.transform.CompareTag("Base"))
		{
			if (!IsBooster && !Dontcrashnow)
			{
				// Health here is separate from the PlayerHealth used by the crash logic.
				Health -= 10;
			}
		}
		if (col.transform.CompareTag("Base"))
		{
			if (IsInAir)
			{
				IsInAir = false;
			}
		}
		if (col.transform.CompareTag("barricade"))
		{
			Debug.Log("---- AI Collided with Explode obstacle");
			// Assumes the object has an ExplodeObstacleHandler, which runs the coroutine.
			col.gameObject.GetComponent<ExplodeObstacleHandler>().StartCoroutine(col.gameObject.GetComponent<ExplodeObstacleHandler>().disableCollider());
		}
		if (col.transform.CompareTag("barrel"))
		{
			Debug.Log("---- Player Collided with Explode obstacle");
			Rigidbody rigidbody = col.gameObject.GetComponent<Rigidbody>();
			rigidbody.useGravity = true;

			// The explosion origin is 3 units below the contact and 3 units toward the road
			// centre. For a contact at x = -2, the origin is at x = 1, which pushes the barrel
			// outward and up. Scaling by mass makes the push the same for any barrel mass.
			if (col.contacts[0].point.x < 0)
			{
				rigidbody.AddExplosionForce(rigidbody.mass * 500, col.contacts[0].point - new Vector3(-3f, 3f, 0.0f), 50);
			}
			else
			{
				rigidbody.AddExplosionForce(rigidbody.mass * 500, col.contacts[0].point - new Vector3(3f, 3f, 0.0f), 50);
			}
		}
	}

	void Accelerateagain()
	{
		Accel = true;
		Deaccel = false;
	}

	void Downforce()
	{
		Debug.Log("Exist in downforce....");
		_Bikerigidbody.AddForce(_Bikerigidbody.mass * 50 * Vector3.up * -1, ForceMode.Impulse);
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.transform.CompareTag("Multiplayercheckpoint"))
		{
			if (UIcontrol.Obj)
			{
				UIcontrol.Obj.Playerpostion++;
				// When the shared counter reaches 1, this is the first arrival it counted. That
				// marks the challenge failed and shows the finished screen 2 s later.
				if (UIcontrol.Obj.Playerpostion == 1)
				{
					UIcontrol.Obj.Challengefailed = true;
					UIcontrol.Obj.Invoke("ShowmultiplayerLevelfinished", 2f);
				}
			}
		}
	}

	public void Enablebooster()
	{
		speed = Boostermaxspeed;
		Maxspeed = Boostermaxspeed;
		Boosterclicked = true;
		Nitroeffect.SetActive(true);
		// Cancelling first means a repeat call restarts the 4-second window instead of queuing a
		// second reset.
		CancelInvoke("Resetbooster");
		Invoke("Resetbooster", 4f);
	}

	public void Resetbooster()
	{
		speed = 40;
		// Returns to the pre-boost cap only while Boostermaxspeed still equals that cap + 20. A
		// boost started in FixedUpdate may have rewritten Boostermaxspeed.
		Maxspeed = Boostermaxspeed - 20;
		Boosterclicked = false;
		Nitroeffect.SetActive(false);
	}

	void Disableshieldnow()
	{
		Shieldobj.SetActive(false);
		Dontcrashnow = false;
	}

	void PlayplayerRandomvoicenow(int minindex, int maxindex)
	{
	}

	void PlayplayerSolovoicenow(int Index)
	{
	}

	public void DecreasePlayerHealth(bool IsFromPlayerBullet = false)
	{
		// Basic enemies lose 10 per hit, so 10 hits empty 100. Other enemies lose 2 per hit, which
		// takes 50 hits. A hit can push the value below 0, e.g. 5 - 10 = -5.
		if (IsBasicEnemy)
		{
			if (PlayerHealth > 0)
			{
				PlayerHealth -= 10f;
			}
		}
		else
		{
			if (PlayerHealth > 0)
			{
				PlayerHealth -= 2f;
			}
		}
		// The IsCrashed test means a kill is counted and CrashVehicle runs at most once per life.
		if (PlayerHealth <= 0 && !IsCrashed)
		{
			if (IsFromPlayerBullet && IsBasicEnemy)
			{
				UIcontrol.Obj.TotalBasicEnemiesKilled++;
				UIcontrol.Obj.SetKilledCount();
			}
			else if (IsFromPlayerBullet && !IsBasicEnemy)
			{
				UIcontrol.Obj.TotalMainEnemiesKilled++;
				UIcontrol.Obj.SetKilledCount();
			}
			CrashVehicle();
		}
		SetPlayerHealth();
	}

	public void DecreasePlayerHealth(float value, bool IsFromPlayerBullet = false)
	{
		if (IsBasicEnemy)
		{
			if (PlayerHealth > 0)
			{
				// The damage is scaled by value. For example, value 2.5 on a main enemy removes 5.
				PlayerHealth -= (10f * value);
			}
		}
		else
		{
			if (PlayerHealth > 0)
			{
				PlayerHealth -= (2f * value);
			}
		}
		if (PlayerHealth <= 0 && !IsCrashed)
		{
			if (IsFromPlayerBullet && IsBasicEnemy)
			{
				UIcontrol.Obj.TotalBasicEnemiesKilled++;
				UIcontrol.Obj.SetKilledCount();
			}
			else if (IsFromPlayerBullet && !IsBasicEnemy)
			{
				UIcontrol.Obj.TotalMainEnemiesKilled++;
				UIcontrol.Obj.SetKilledCount();
			}
			CrashVehicle();
		}
		SetPlayerHealth();
	}

	public void SetPlayerHealth()
	{
		// The cast truncates, so 37.9 shows as 37.
		PlayerHealthRef.SetHealthBar((int)PlayerHealth);
	}
	/// <summary>
	/// Removes itself from the AI list, stops firing and picks a random side to tumble;
	/// SetDefaultTime restores normal time after the slow-motion, and the object is recycled after
	/// 5 seconds.
	/// </summary>
	public void CrashVehicle()
	{
		Debug.LogWarning("--------------- crash Vehicle");
		GameManager.Instance.AIList.Remove(gameObject);
		int randomIndex = UnityEngine.Random.Range(0, 2);
		if (randomIndex == 0)
		{
			Crashdirection = -1;
		}
		else
		{
			Crashdirection = 1;
		}
		isFiring = false;
		if (AIFireControlRef != null)
		{
			AIFireControlRef.Stop();
		}
		TimeToSpawn = 0;
		// Makes both update loops return early, so speed, steering and firing stop while the body
		// tumbles.
		IsCrashed = true;
		// Invoke counts scaled time. The first 0.3 s pass at normal rate, and the remaining 1.2 s
		// run at scale 0.3, about 4 s of real time.
		Invoke("SetDefaultTime", 1.5f);
		StartCoroutine(Forceapply(0, Crashdirection));
		Invoke("Makecrashfalse", 5f);
	}

	void SetDefaultTime()
	{
		Time.timeScale = 1;
	}

	public IEnumerator Forceapply(float Direction, float Dirnew)
	{
		Debug.LogWarning("--------------- crash Vehicle index=" + GameManager.Instance.CarBlastIndex);
		// The pool is used round-robin and advances before use. With 3 effects the index goes 2,
		// 0, 1.
		GameManager.Instance.CarBlastIndex++;
		if (GameManager.Instance.CarBlastIndex >= GameManager.Instance.CarBlastEffect.Length)
		{
			GameManager.Instance.CarBlastIndex = 0;
		}

		CarBlastEffectIndex = GameManager.Instance.CarBlastIndex;

		// Parenting makes the effect follow the tumbling body.
		GameManager.Instance.CarBlastEffect[GameManager.Instance.CarBlastIndex].transform.SetParent(_Bikerigidbody.transform);
		GameManager.Instance.CarBlastEffect[GameManager.Instance.CarBlastIndex].transform.position = gameObject.transform.position + new Vector3(0f, 2, 0);
		// Toggling off and on restarts the effect even if it was still playing.
		GameManager.Instance.CarBlastEffect[GameManager.Instance.CarBlastIndex].SetActive(false);
		GameManager.Instance.CarBlastEffect[GameManager.Instance.CarBlastIndex].SetActive(true);
		yield return new WaitForSeconds(0.3f);
		// The global slow-motion affects the whole game until SetDefaultTime resets it.
		Time.timeScale = 0.3f;
		GameManager.Instance.Blasteffect.transform.position = gameObject.transform.position + new Vector3(0f, 1.1f, 0);
		GameManager.Instance.Blasteffect.SetActive(false);
		GameManager.Instance.Blasteffect.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		// Releasing every constraint lets the forces spin and lift the body.
		_Bikerigidbody.constraints = RigidbodyConstraints.None;
		// The origin sits 3 below, 0.4 behind and 0.5 to the side opposite Dirnew. With Dirnew = 1
		// it lies to the left, so the body flies up and right, matching the sideways force below.
		_Bikerigidbody.AddExplosionForce(_Bikerigidbody.mass * 500, transform.position - new Vector3(Dirnew * 0.5f, 3f, 0.4f), 50);
		_Bikerigidbody.AddForce(_Bikerigidbody.mass * 500 * _Bikerigidbody.transform.forward);
		if (Dirnew == 1)
		{
			_Bikerigidbody.AddForce(_Bikerigidbody.mass * 300 * _Bikerigidbody.transform.right);
		}
		else
		{
			_Bikerigidbody.AddForce(_Bikerigidbody.mass * -300 * _Bikerigidbody.transform.right);
		}
		yield return new WaitForSeconds(5f);
		_Bikerigidbody.velocity.Normalize();
		_Bikerigidbody.velocity = Vector3.zero;
	}

	public void Makecrashfalse()
	{
		CancelInvoke("checkPlayerDistance");
		GetComponent<Rigidbody>().isKinematic = false;
		// Detached before the vehicle is disabled so the pooled effect stays outside this
		// hierarchy and can be reused by later crashes.
		GameManager.Instance.CarBlastEffect[CarBlastEffectIndex].transform.SetParent(null);

		GameManager.Instance.CarBlastEffect[CarBlastEffectIndex].SetActive(false);
		// Resets health so the vehicle starts full when OnEnable rearms it.
		PlayerHealth = 100;
		SetPlayerHealth();
		gameObject.SetActive(false);
	}
}
