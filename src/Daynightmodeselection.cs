/*
 * A popup, reached through the static Obj set in Awake, where the player picks day or night and
 * one-way or two-way play. The choice goes into Menupage's static flags. The upgrade page then
 * opens half a second later, while this popup animates out and deactivates after one second.
 */
using UnityEngine;

public class Daynightmodeselection : MonoBehaviour 
{
	public static Daynightmodeselection Obj;

	public Animator	Setanim;

	public GameObject Daymodeoneway,Daymodetwoway,Nightmodeoneway,Nightmodetwoway;

void	Awake() 
{
		Obj	= this;
		gameObject.SetActive(false);
}

public	void	Daynightpopup()
{
	gameObject.SetActive(true);
	Setanim.SetTrigger("Setin");

	Daymodeoneway.SetActive(true);
	Daymodetwoway.SetActive(true);
	Nightmodeoneway.SetActive(true);
	Nightmodetwoway.SetActive(true);


}


public	void	DaynightpopDown()
{
	Setanim.SetTrigger("Setout");
	Closepopup();
}

public	void	Daymodeselected()
{
	
}


public	void	Nightmodeselected()
{
	
}


public	void	Onewayclicked(bool	status)
{
	Menupage.Nightmode	=	status;
	Menupage.Checkistwoway	=	false;

	Showupgradenow();
}

public	void	Twowayclicked(bool	status)
{
	Menupage.Nightmode	=	status;
	Menupage.Checkistwoway	=	true;
	
	Showupgradenow();
}

public	void	Showmodespage()
{
	DaynightpopDown();
	Modeselectionpage.Obj.Invoke("Modeselectionup",0.5f);
}

public	void	Showupgradenow()
{
	// This origin flag makes Menupage.Start reopen this popup when the menu scene loads again.
	Menupage.IsFromDayNightmodepage	=	true;
	
	DaynightpopDown();
	
	Upgradepage.Obj.Invoke("Upgradeup",0.5f);
}

public	void	Closepopup()
{
	Menupage.Showfadeobj();
	Invoke("Disablenow",1);
}

void	Disablenow()
{
	gameObject.SetActive(false);
}

}
