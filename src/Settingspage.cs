/*
 * Settings popup that mutes or unmutes all audio through AudioListener.volume and the static
 * IsMute flag, and shows one of two sound objects to match. It registers itself in the static Obj
 * and hides on Awake. Closing fades through Menupage and deactivates the popup a second later.
 */
using UnityEngine;

public class Settingspage : MonoBehaviour {

	public static Settingspage Obj=null;

	public Animator Setanim;
	public static bool IsMute;
	public GameObject Soundon;    
	public GameObject Soundoff;

	void Awake () {
        Obj = this;
        gameObject.SetActive(false);
	}	

    void Start () {
		
	}

	public void Soundonfunc(){
		IsMute=false;
		CheckSoundStatus();
		AudioListener.volume=1f;
	}
	public void Soundofffunc(){
		IsMute = true;
		AudioListener.volume=0f;
		CheckSoundStatus();
	}

	/// <summary>
	/// Both objects are hidden first so exactly one ends up active: Soundon while muted, Soundoff
	/// otherwise.
	/// </summary>
	void CheckSoundStatus(){
		Soundoff.SetActive (false);
		Soundon.SetActive (false);
		if (IsMute) {
			Soundon.SetActive (true);
		} else {			
			Soundoff.SetActive (true);
		}	
	}

	public void Settingsup()
    {
        gameObject.SetActive(true);
        Setanim.SetTrigger("Setin");
		CheckSoundStatus ();
    }
    public void SettingsDown()
    {
        Setanim.SetTrigger("Setout");
        Closepopup();
    }
    public void ShowMenunow()
    {
        SettingsDown();
        Menupage.Obj.Invoke("Menupageup", 0.5f);
    }
    public void Closepopup()
    {
        Menupage.Showfadeobj();
        Invoke("Disablenow", 1);
    }
    void Disablenow()
    {
        gameObject.SetActive(false);
    }

}
