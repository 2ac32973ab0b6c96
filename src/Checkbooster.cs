/*
 * Controls a pooled booster or magnet pickup: each activation randomly picks which one it shows
 * and sets the tag to match, then checks the player's distance every 2 seconds, pushing forward
 * while far ahead and deactivating once 50 behind.
 */
using UnityEngine;
public class Checkbooster : MonoBehaviour {
	public Rigidbody _Currentboosterrigidbody;
	bool Movenow;
	public GameObject Boosterobj,Magnetobj;
	GameObject Playerobj;
	Vector3 currentpos,Playerpos;
	void Start()
	{
		if (Gamecontrol.Obj) {
			Playerobj=Gamecontrol.Obj.gameObject;
		}
	}
	void OnEnable()
	{
		Movenow = false;
		InvokeRepeating ("CheckPlayerDistance",1,2);
		// Integer Random.Range(1,10) returns 1 to 9, so 1 to 4 (a 4-in-9 chance) gives a booster.
		if (Random.Range (1, 10) < 5) {
			Magnetobj.SetActive (false);
			Boosterobj.SetActive (true);
			transform.tag = "Booster";
		} else {
			Magnetobj.SetActive (true);
			Boosterobj.SetActive (false);
			transform.tag = "Magnet";
		}
	}
	void LateUpdate()
	{
		if (Gamecontrol.Gamestopnow) {
			_Currentboosterrigidbody.isKinematic = true;
			return;
		} else {
			_Currentboosterrigidbody.isKinematic = false;
		}
		if (Movenow) {
			_Currentboosterrigidbody.velocity = Vector3.forward * 25;
		}
	}
	void CheckPlayerDistance()
	{
		currentpos = transform.position;
		Playerpos = Playerobj.transform.position;
		if(currentpos.z<Playerpos.z-50){
			CancelInvoke("CheckPlayerDistance");
			gameObject.SetActive(false);
		}
		if(currentpos.z>Playerpos.z+50){
			Movenow=true;
		}
	}
}
