/*
 * Runs one row of coins that AIvehilcecontrol places and later recycles through Resetelements.
 * Each reset shows a random number of coins and restarts a 2-second distance check. Once the set
 * has been more than 100 ahead, the magnet can pull its coins, and when it falls 50 behind, its
 * animators and physics stop.
 */
using UnityEngine;
public class Coinset : MonoBehaviour {
	public GameObject[] Allcoins;
	public Animator[] Allanimators;
	GameObject Playerobj;

	public Rigidbody _Coinsetrigidbody;

	bool Movenow;
	Gamecontrol _gamecontrolref;
	public Coinpool _Coinpoolref;
	Vector3 pos,currentpos,Playerpos;
	public float Scalefactor=1;
	void Start()
	{
		if (Gamecontrol.Obj) {
			Playerobj=Gamecontrol.Obj.gameObject;
			_gamecontrolref=Gamecontrol.Obj;
		}
		if (Coinpool.Obj) {
			_Coinpoolref = Coinpool.Obj;
		}
	}
	void LateUpdate()
	{
		if (Gamecontrol.Gamestopnow) {
			_Coinsetrigidbody.isKinematic = true;
			return;
		}else {
			_Coinsetrigidbody.isKinematic = false;
		}
		if ( Movenow && Gamecontrol.Magnetpower) {
			for (int i = 0; i < Allcoins.Length; i++) {
				if(Allcoins[i].activeSelf){
					Playerpos=Playerobj.transform.position;
					pos = Allcoins [i].transform.position;
					// With magnet power, each visible coin 20 to 30 ahead is hidden, counted by
					// Gamecontrol and replaced by a pooled coin that flies to the player.
					if(pos.z>Playerpos.z+20 && pos.z<Playerpos.z+30){
						_Coinpoolref.Enablecoinnow (Allcoins [i].transform.position);
						Allcoins[i].SetActive(false);
						_gamecontrolref.CheckCoincollectfunc ();
					}
				}
			}
 		}
	}

	void OnEnable()
	{
		Resetelements ();	
	}
	public void Resetelements()
	{
		for (int i = 0; i < Allcoins.Length; i++) {
			Allcoins [i].transform.localScale=Vector3.zero;
			Allcoins [i].SetActive (false);		
		}
 		// The bound is redrawn on each pass from [2, Length), so the loop ends at the first i not
 		// below a new draw; the first two coins always show when there are more than two.
 		for (int i = 0; i < Random.Range (2, Allcoins.Length); i++) {
			Allcoins [i].transform.localScale=Vector3.one*Scalefactor;
			Allanimators [i].enabled = true;
			Allanimators [i].Rebind ();
			Allcoins [i].SetActive (true);		
		}
		Movenow = false;
		_Coinsetrigidbody.isKinematic = false;
		InvokeRepeating ("CheckPlayerDistance",1,2);
	}
	public void Disableanimators()
	{
		for (int i = 0; i < Allanimators.Length; i++) {
			Allanimators [i].enabled = false;
		}
		_Coinsetrigidbody.isKinematic = true;
		Movenow = false;
	}
	void CheckPlayerDistance()
	{
		currentpos = transform.position;
		Playerpos = Playerobj.transform.position;
		if(currentpos.z<Playerpos.z-50){
 			CancelInvoke("CheckPlayerDistance");
			Disableanimators();
		}
		if(currentpos.z>Playerpos.z+100){
			Movenow=true;
		}
	}

}
