/*
 * Spawns and recycles the traffic, coin sets, boosters and obstacles ahead of the player's car
 * along the z axis. Start launches repeating timers: vehicles and coins while the player moves
 * faster than 30, boosters every 5 seconds under the same speed check, and obstacles every 10
 * seconds. The float offsetvalue is a shared spawn cursor: the initial spawn sets it, and each new
 * vehicle or obstacle pushes it forward. The vehicle, coin-set and booster lists double as pools,
 * so later calls move and reactivate existing objects instead of creating new ones.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class AIvehilcecontrol : MonoBehaviour {
	public List<GameObject> Allvehilces;
	public List<GameObject> Coinsets;
	public List<GameObject> Boosters;
	public List<GameObject> Poolvehicles;
	/// <summary>
	/// History of the prefab numbers GetNumber has drawn; its length decides how the next number is
	/// chosen.
	/// </summary>
	public List<int> Vehicleindex;
	public List<Rigidbody> Allvehiclesrigidbodies;

	public GameObject Playerobj;
	Rigidbody Playerrigidbody;
	public static AIvehilcecontrol Obj;
	public static bool Istwoway;
	public float	Playerposx=4;
	/// <summary>
	/// In two-way mode vehicles snap to one of these five lanes instead of taking a random x within
	/// ±Playerposx.
	/// </summary>
	float[] playerposxrandomvalues={-4,-2,0,2,4};
	public GameObject ObstacleParent,MainEnemyParent,BasicEnemyParent;
	public float	AIgeneratetime = 1;
	public int InitialPlayersCount=10;
	Vector3 pos;
	float prevrandomposx;
	/// <summary>
	/// Z of the next vehicle or obstacle; with the player at z 0 and 10 initial vehicles it starts
	/// at 700, then grows by 100 per vehicle and 50 per obstacle.
	/// </summary>
	public float offsetvalue;
	float randomgap=40;
	Vector3 coinpos;
	Vector3 currentcoinpos;
	Vector3 Boosterpos;
	Vector3 Currentboosterpos; 
	float reducetimenow=0.15f;
	bool Stopcreatingcoins=false;
	bool Stopcreatingboosters=false;
	bool Createsidebyside=true;
	/// <summary>
	/// The first booster goes 800 ahead; each call then draws the lead for the next one.
	/// </summary>
	float Boosteraddeddistance=800;
	int number;
	Vector3 ObstaclePos;
	int ObstacleType;
	void Awake()
	{
		Obj = this;
		Istwoway = Menupage.Checkistwoway;
	}
	void Start()
	{
		AIgeneratetime = 1;
		if(Istwoway){
			AIgeneratetime = 0.8f;
		}

		if (Gamecontrol.Obj) {
			Playerobj =Gamecontrol.Obj.gameObject;
		}
		// Without Gamecontrol.Obj the inspector-assigned Playerobj is used; the rigidbody must
		// exist before the repeating checks first read it one second later.
		Playerrigidbody = Playerobj.GetComponent<Rigidbody>();
		Debug.Log ("AIVehicleControl PlayerRigidbody="+Playerrigidbody);
		// The interval is captured here, so a later change to AIgeneratetime only takes effect
		// when Moretraffic restarts this invoke.
		InvokeRepeating ("CheckPlayerspeed", 1, AIgeneratetime);

		InvokeRepeating ("CheckBoosters", 1, 5);
		CreateInitialAIplayers ();
		InvokeRepeating ("AddObstacle", 3, 10);
		// These two-way values are set after the invokes start; randomgap is not read by the shown
		// spawn paths, and reducetimenow is the step each Space press takes off AIgeneratetime.
		if (Istwoway) {
			randomgap = 50;
			reducetimenow = 0.05f;
		}
	}


	void CreateDummyAIplayers()
	{
		for(int i=0;i<InitialPlayersCount;i++)
		{
			// Dummies sit 70 apart, starting 270 ahead of the player (i=0 at +270, i=9 at +900).
			pos.z = Playerobj.transform.position.z+(70*(i+1))+200;
			if (!Istwoway) {
				pos.x = Random.Range (-Playerposx, Playerposx);						
			} 
			else {
				pos.x=playerposxrandomvalues[Random.Range(0,playerposxrandomvalues.Length)];
			}


			GameObject newAIplayer = Instantiate(Resources.Load ("Prefabs/DummyVehicle"),pos,Quaternion.identity)as GameObject;
			Allvehilces.Add (newAIplayer);
			Allvehiclesrigidbodies.Add (newAIplayer.transform.GetChild(0).GetComponent<Rigidbody>());

		}
		offsetvalue=Playerobj.transform.position.z + 500+200;
	}
	void CheckPlayerspeed()
	{
		if (Playerrigidbody != null) {
			// Below a speed of 30 this tick spawns neither a vehicle nor coins.
			if (Playerrigidbody.velocity.magnitude > 30) {
				CreatePlayernow ();
				Createcoins ();
			}
		}
	}	
	void CheckBoosters()
	{
		if (Playerrigidbody.velocity.magnitude > 30) {
			CreateBoosters ();
		}
	}

	void Update()
	{
		if (Input.GetKeyDown (KeyCode.Space)) {
			Moretraffic ();
		}
	}
	/// <summary>
	/// Shortens the spawn interval by reducetimenow and restarts the spawn invoke so it takes
	/// effect; clamps keep the interval between 0.45 and 1 second.
	/// </summary>
	void Moretraffic()
	{
		randomgap=Mathf.Clamp (randomgap,15,50);
		// Example: from 1 in steps of 0.15 the interval becomes 0.85, 0.7, 0.55, then 0.45, where
		// the clamp holds it; two-way mode starts at 0.8 and steps by 0.05.
		AIgeneratetime=Mathf.Clamp (AIgeneratetime-reducetimenow,0.45f,1);
		CancelInvoke ("CheckPlayerspeed");
		InvokeRepeating ("CheckPlayerspeed", 1, AIgeneratetime);
	}
	void CreateInitialAIplayers()
	{
		for(int i=0;i<InitialPlayersCount;i++)
		{
			// Every coroutine waits the same 0.15 s, so the initial vehicles appear together, each
			// in its own z slot.
			StartCoroutine (Delaycreate(i));
		}
		// Places the cursor at the last slot: with 10 vehicles the slots end at player z + 700,
		// which this also gives.
		offsetvalue=Playerobj.transform.position.z + 50*InitialPlayersCount+200;
	}
	IEnumerator Delaycreate(int indexvalue)
	{
		yield return new WaitForSeconds (0.15f);
		// Slot i is 50*(i+1)+200 ahead of the player, so slot 0 is 250 ahead and slot 9 is 700
		// ahead.
		pos.z = Playerobj.transform.position.z+(50*(indexvalue+1))+200;
		if (!Istwoway) {
			pos.x = Random.Range (-Playerposx, Playerposx);						
		} 
		else {
			pos.x=playerposxrandomvalues[Random.Range(0,playerposxrandomvalues.Length)];
		}


		GameObject newAIplayer = Instantiate(Resources.Load ("Prefabs/Vehicle"+GetNumber()),pos,Quaternion.identity)as GameObject;
		Allvehilces.Add (newAIplayer);
		Allvehiclesrigidbodies.Add (newAIplayer.transform.GetChild(0).GetComponent<Rigidbody>());

		// Each new vehicle gets a hidden health bar parented 10 units above its body, and its
		// MovingAICar keeps a reference to the handler.
		GameObject HealthObj=Instantiate(Resources.Load ("PlayerHealth"),Vector3.zero,Quaternion.identity)as GameObject;
		HealthObj.transform.SetParent (newAIplayer.GetComponentInChildren<MovingAICar> ().Bodyobj.transform);
		newAIplayer.GetComponentInChildren<MovingAICar> ().PlayerHealthRef = HealthObj.GetComponent<PlayerHealthHandler> ();

		HealthObj.transform.localPosition=new Vector3(0,10,0);
		HealthObj.SetActive (false);
       // In two-way mode a vehicle on the left half is flagged Istwoway; a vehicle with a ramp
       // object has the flag cleared instead and moves to an x in [0, Playerposx].
       if (Istwoway && pos.x < 0) {
			if (newAIplayer.transform.GetChild (0).GetComponent <MovingAICar> ()) {
				newAIplayer.transform.GetChild (0).GetComponent <MovingAICar> ().Istwoway = true;
			}
			if (newAIplayer.transform.GetChild (0).GetComponent <MovingAICar> ().Rampobj != null) {
				newAIplayer.transform.GetChild (0).GetComponent <MovingAICar> ().Istwoway = false;
				pos.x = Random.Range (0,Playerposx);
				newAIplayer.transform.position = pos;
			}
		}
	}
	void Makesidebysidefalse()
	{
		Createsidebyside=true;
	}
	void CreatePlayernow()
	{
		// The cursor advances whether the vehicle comes from the pool or is newly instantiated.
		offsetvalue = offsetvalue + 100;
		pos.z =offsetvalue ;
		if (!Istwoway) {
			pos.x = Random.Range (-Playerposx, Playerposx);						
		} else {
			pos.x=playerposxrandomvalues[Random.Range(0,playerposxrandomvalues.Length)];
		}


		pos.y = 0;
		// Pooled vehicles are reused only while more than 20 wait; the first inactive one is
		// placed, activated and removed from the list, and the method returns.
		if (Poolvehicles.Count > 20) {
			for (int i = 0; i < Poolvehicles.Count; i++) {
				if (Poolvehicles [i].activeSelf == false) {
					if (Istwoway && pos.x < 0) {
						if (Poolvehicles [i].GetComponent <MovingAICar> ()) {
							Poolvehicles [i].GetComponent <MovingAICar> ().Istwoway = true;
							Debug.Log ("-------------- DefaultposY="+Poolvehicles [i].GetComponent <MovingAICar> ().defaultPosY);
							pos.y = Poolvehicles [i].GetComponent <MovingAICar> ().defaultPosY;
						}
						if (Poolvehicles [i].GetComponent <MovingAICar> ().Rampobj != null) {
							Poolvehicles [i].GetComponent <MovingAICar> ().Istwoway = false;
							pos.x = Random.Range (0,Playerposx);
						}
					}
					// The final height is the pooled car's defaultPosY if it has a MovingAICar,
					// otherwise its current y.
					pos.y = Poolvehicles [i].transform.position.y;
					if (Poolvehicles [i].GetComponent <MovingAICar> ()) {
						pos.y = Poolvehicles [i].GetComponent <MovingAICar> ().defaultPosY;
					}
					Poolvehicles [i].transform.position = pos;
					Poolvehicles [i].SetActive (true);
					Poolvehicles.RemoveAt (i);

					return;
				}
			}
		}
	


		// No pooled vehicle was reused, so a new prefab gets the same health-bar and two-way setup
		// as in Delaycreate.
		GameObject newAIplayer = Instantiate(Resources.Load ("Prefabs/Vehicle"+GetNumber()),pos,Quaternion.identity)as GameObject;
		Allvehilces.Add (newAIplayer);
		Allvehiclesrigidbodies.Add (newAIplayer.transform.GetChild(0).GetComponent<Rigidbody>());
		GameObject HealthObj=Instantiate(Resources.Load ("PlayerHealth"),Vector3.zero,Quaternion.identity)as GameObject;
		HealthObj.transform.SetParent (newAIplayer.GetComponentInChildren<MovingAICar> ().Bodyobj.transform);
		newAIplayer.GetComponentInChildren<MovingAICar> ().PlayerHealthRef = HealthObj.GetComponent<PlayerHealthHandler> ();

		HealthObj.transform.localPosition=new Vector3(0,10,0);
		HealthObj.SetActive (false);
		if (Istwoway && pos.x < 0) {
			if (newAIplayer.transform.GetChild (0).GetComponent <MovingAICar> ()) {
				newAIplayer.transform.GetChild (0).GetComponent <MovingAICar> ().Istwoway = true;
			}
			if (newAIplayer.transform.GetChild (0).GetComponent <MovingAICar> ().Rampobj != null) {
				newAIplayer.transform.GetChild (0).GetComponent <MovingAICar> ().Istwoway = false;
				pos.x = Random.Range (0,Playerposx);
				newAIplayer.transform.position = pos;
			}
		}
	}
	void Createcoins()
	{
		coinpos.z=Playerobj.transform.position.z+250;
		coinpos.x = Random.Range (-Playerposx, Playerposx);	
		if(!Stopcreatingcoins){
			GameObject coinsetObj =Instantiate(Resources.Load ("Coinset"),coinpos,Quaternion.identity) as GameObject;
			Coinsets.Add (coinsetObj);
			// Creation stops once the fifth set is added; after that, sets are only recycled.
			if (Coinsets.Count > 4) {
				Stopcreatingcoins = true;
			}
		}
		else if (Coinsets.Count > 0) {
			// Recycles the first set more than 50 behind the player by moving it to coinpos and
			// re-randomising its coins; if no set is that far back, nothing is placed.
			for(int i=0;i<Coinsets.Count;i++)
			{
				currentcoinpos = Coinsets [i].transform.position;
				if (currentcoinpos.z < Playerobj.transform.position.z-50) {
					Coinsets [i].transform.position = coinpos;
					Coinsets[i].GetComponent <Coinset>().Resetelements();
					break;
				}
			}
		}
	}

	void CreateBoosters()
	{
		Boosterpos.z=Playerobj.transform.position.z+Boosteraddeddistance;	
		// Integer Random.Range gives 1000 to 1499 for the next call.
		Boosteraddeddistance=Random.Range(1000,1500);
		Boosterpos.x=Random.Range(-Playerposx,Playerposx);	
		Boosterpos.y = 1;
		if(!Stopcreatingboosters){
			GameObject boosterObj =Instantiate(Resources.Load ("Booster"),Boosterpos,Quaternion.identity) as GameObject;
			Boosters.Add (boosterObj);
			if (Boosters.Count > 4) {
				Stopcreatingboosters = true;
			}
		}
		else if (Boosters.Count > 0) {
			// Once five boosters exist, the first one Checkbooster has deactivated is moved and
			// reactivated, which reruns its OnEnable setup.
			for(int i=0;i<Boosters.Count;i++)
			{
				if (Boosters [i].activeSelf == false) {
					Boosters[i].transform.position=Boosterpos;
					Boosters[i].SetActive(true);

					break;
				}
			}
		}
	}


	/// <summary>
	/// Returns a prefab number from 1 to 10 and records it. With 1 to 10 entries recorded, a draw
	/// equal to any earlier entry is replaced by one new draw, which is kept without a further
	/// check; past 10 entries every draw is kept.
	/// </summary>
	int GetNumber()
	{
		if (Vehicleindex.Count > 10) {
			number = Random.Range (1, 11);
			Vehicleindex.Add (number);
		} else if (Vehicleindex.Count > 0) {
			number = Random.Range (1, 11);
			for (int i = 0; i < Vehicleindex.Count; i++) {
				if (Vehicleindex [i] == number) {
					number = Random.Range (1, 11);
					break;
				}
			}
			Vehicleindex.Add (number);
		} else {
			number = Random.Range (1, 11);
			Vehicleindex.Add (number);
		}
		return number;
	}
	public void MuteallvehiclesSound()
	{
		// Spawned vehicles carry MovingAICar on their first child, but pooled entries carry it on
		// themselves, hence the two lookups.
		for (int i = 0; i < Allvehilces.Count; i++) {
			Allvehilces [i].transform.GetChild (0).GetComponent<MovingAICar> ().Muteallsounds ();
		}
		for (int i = 0; i < Poolvehicles.Count; i++) {
			Poolvehicles [i].GetComponent<MovingAICar> ().Muteallsounds ();		
		}
	}
	void AddObstacle()
	{
		// Each obstacle goes 50 past the cursor at x 0, cycling types 1 to 8: the first call uses
		// 1, and the ninth wraps back to 1.
		offsetvalue = offsetvalue + 50;
		ObstaclePos = Vector3.zero;
		ObstaclePos.z = offsetvalue;
		ObstacleType++;
		if (ObstacleType > 8) {
			ObstacleType = 1;
		}
		GameObject newOBs = Instantiate(Resources.Load ("ObstacleType"+ObstacleType),ObstaclePos,Quaternion.identity)as GameObject;
		newOBs.transform.SetParent (ObstacleParent.transform);
	}

}
