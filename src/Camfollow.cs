/*
 * Drives the chase camera: an intro flight along an iTween path, then following the player at a
 * view-dependent height and distance. LateUpdate stops while crashed, aims toward Lookobj during
 * the intro, and otherwise places the rig and eases the inner camera's local z. Each Camview
 * method sets pitch, field of view and parenting; Checkcamveiew steps between them. A forward
 * raycast also tells Loopcontrol when to add track.
 */
using UnityEngine;
public class Camfollow : MonoBehaviour {
	public GameObject Player;
	public Animator Cameranim;
 	public static Camfollow Obj;
	public Camera _Camobj;
	public GameObject Boostereffect;
	public Transform Lookobj;
	public Transform[] Intropoints;
 	public bool IsTestingAI;
	Gamecontrol Gamecontrolref;
	Vector3 pos;
	float dist;
	public int Currentwaypoint;
	Vector3 dir;
	Vector3 Newdir;
	bool Lookcarnowvar;
	RaycastHit hit;
	void Awake()
	{
		Obj = this;
 	}	
	void Start(){
		Debug.Log ("------- Camfollow Start");
		if (Gamecontrol.Obj) {
			Player = Gamecontrol.Obj.gameObject;
			Gamecontrolref=Gamecontrol.Obj;
		}
 		if (IsTestingAI) {
			Invoke ("AssignAITOPlayer", 5);
		}
		Camviewvalue = 1;
		Camview1 ();
		Boostereffect.SetActive (false);
        // The 4.5-second path overlaps the Lookcarnow call at 4 s, which switches the intro
        // rotation from facing Lookobj to a fixed 12° pitch.
        iTween.MoveTo (gameObject, iTween.Hash ("Path", iTweenPath.GetPath ("Path"), "time", 4.5f, "easetype", "Linear"));
		Lookcarnowvar = false;
		Invoke ("Lookcarnow", 4);
	}
 	void AssignAITOPlayer()
	{
		Debug.Log ("---- Assigning AI To Player");
		Player =FindObjectOfType<AIcontrol>().gameObject;
	}
	void Lookcarnow()
	{
		Lookcarnowvar = true;
	}
	public float Height = 2f;
	public float Distance = 5f;
	public int Camviewvalue=1;
	void LateUpdate()
	{
		if (Gamecontrolref.IsCrashed) {
			return;
		}
		if (Gamecontrol.Intronow) {
			dir = Lookobj.transform.position-transform.position;
			Newdir = Quaternion.LookRotation (dir).eulerAngles;
			if (!Lookcarnowvar) {
				transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.Euler (Newdir), 3 * Time.deltaTime);			
			} else {
				transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.Euler (new Vector3(12,0,0)), 3 * Time.deltaTime);			
			}
			return;
		}

 		// The rig sits Height above and Distance behind the player, with x pinned to 0; view 3
 		// leaves its position alone because the rig is parented to Fpsviewobj.
 		pos = Player.transform.position;
		pos.y = pos.y + Height;
		pos.z = pos.z - Distance;
		if (Camviewvalue != 1) {
			pos.x = 0;
		} else {
			pos.x = 0;
		}
		if(Camviewvalue!=3)
			transform.position = pos;
		// A 50-unit forward ray that hits an Attachtrack marker asks Loopcontrol for more track
		// and hides the marker so it fires only once.
		if (Physics.Raycast (transform.position, Vector3.forward, out hit, 50)) {
			if (hit.transform.tag == "Attachtrack") {
 				Loopcontrol.Obj.Addtracknow ();
				hit.transform.gameObject.SetActive (false);
			}
		}
		Campos = _Camobj.transform.localPosition;
		// The inner camera eases toward local z = -offsetzvalue; view 3 sets it directly.
		Campos.z=offsetzvalue*-1;
		if (Camviewvalue == 3) {
			offsetzvalue=0;
			_Camobj.transform.localPosition = Campos;
		}
		else{
 			_Camobj.transform.localPosition = Vector3.Lerp (_Camobj.transform.localPosition, Campos, 2 * Time.deltaTime);		
		}
	}


 	Vector3 Campos;
 	public float offsetzvalue;
 	float xrot = 12;
	int Fieldofview=48;
	void Camview1()
	{
		xrot = 12;
		Height = 6f;
		Distance = 12f;
		Fieldofview = 45;
 		_Camobj.fieldOfView = Fieldofview;
			// Zeroing rotation before applying the pitch clears any yaw or roll left from view 3,
			// and unparenting returns the rig to world space.
			transform.eulerAngles = Vector3.zero;
			rot = transform.eulerAngles;
			rot.x = xrot;
			transform.eulerAngles = rot;
			transform.parent = null;
		if (!IsTestingAI) {
			Gamecontrolref.Handsobj.SetActive (false);
		}
	}
	void Camview2()
	{
		xrot = 22;
		Height = 7f;
		Distance = 14f;
		Fieldofview = 40;
		_Camobj.fieldOfView = Fieldofview;
			transform.eulerAngles = Vector3.zero;
			rot = transform.eulerAngles;
			rot.x = xrot;
			transform.eulerAngles = rot;
			transform.parent = null;
		if (!IsTestingAI) {
			Gamecontrolref.Handsobj.SetActive (false);
		}
		if (UIcontrol.Obj.Camerahelpobj.activeSelf) {
			UIcontrol.Obj.Camerahelpobj.SetActive (false);
			// Leaving view 1 hides the camera hint and stores the Camhelp key in PlayerPrefs.
			if (!PlayerPrefs.HasKey ("Camhelp")) {
				PlayerPrefs.SetString ("Camhelp", "true");
			}
		}
	}
	Vector3 rot;

	void Camview3()
	{
		xrot = 4.5f;
		Fieldofview = 40;
		_Camobj.fieldOfView = Fieldofview;
			rot.x = xrot;
			transform.eulerAngles = rot;
		transform.parent = Gamecontrolref.Fpsviewobj.transform;
		transform.localPosition = Vector3.zero;
		transform.localEulerAngles = Vector3.zero;
		if (!IsTestingAI) {
			Gamecontrolref.Handsobj.SetActive (true);
		}
		if (UIcontrol.Obj.Camerahelpobj.activeSelf) {
			UIcontrol.Obj.Camerahelpobj.SetActive (false);
			if (!PlayerPrefs.HasKey ("Camhelp")) {
				PlayerPrefs.SetString ("Camhelp", "true");
			}
		}
	}
	public void Checkcamveiew()
	{
		// Values below 2 step up, and anything else resets to 1, so repeated calls alternate
		// between views 1 and 2.
		if (Camviewvalue<2) {
			Camviewvalue++;
		}else {
			Camviewvalue = 1;
		}
		if (Camviewvalue == 1) {
			Camview1 ();
		}else if (Camviewvalue == 2) {
			Camview2 ();
		}else{
			Camview3 ();
		}
	}
}
