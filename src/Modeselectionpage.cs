/*
 * Mode selection page, reached through the static Obj published in Awake. Opening it clears every
 * Menupage origin flag and shows saved cash. Its buttons set the mode flags for endless,
 * multiplayer, challenges or day/night, then animate this page out and open the next page half a
 * second later.
 */
using UnityEngine;
using UnityEngine.UI;

public class Modeselectionpage : MonoBehaviour
 {
	public static Modeselectionpage Obj;

	public Animator	Setanim;
	public	Text	Availablecahtext;

void	Awake() 
{	
	Obj	= this;
	gameObject.SetActive(false);
}

public void Modeselectionup()
{
	gameObject.SetActive(true);
	Setanim.SetTrigger("Setin");
	Menupage.IsFromChallengespage	=	false;
	Menupage.IsFromDayNightmodepage	=	false;
	Menupage.Missionmode	=	false;
	Menupage.IsMultiplayer	=	false;
	Menupage.IsFromModeSelectionPage	=	false;
	
	CheckCashfunc();
}



public	void	ModeselectionDown()
{
	Setanim.SetTrigger("Setout");
	Closepopup();
}

public	void	ShowDayNightmodeselection()
{
	Daynightmodeselection.Obj.Invoke("Daynightpopup",0.5f);
	
	
	ModeselectionDown();
}

public	void	EndLessClick()
{
	
	// Endless always starts by day and one-way. The origin flag makes Menupage.Start return to
	// this page after the menu scene reloads.
	Menupage.IsFromModeSelectionPage	=	true;
	Menupage.Nightmode	=	false;
	Menupage.Checkistwoway	=	false;

Showupgradenow();
	ModeselectionDown();

}

public	void	ShowChallengeselection()
{
	Missionselectionpage.Obj.Invoke("Missionselectionup",0.5f);
	
	
	ModeselectionDown();
}



public	void	Showupgradenow()
{
	ModeselectionDown();
	
	Upgradepage.Obj.Invoke("Upgradeup",0.5f);
}

public	void	ShowStorenow()
{
	Menupage.IsFromModeSelectionPage	=	true;
	ModeselectionDown();
	Storepage.Obj.Invoke("Storeup",0.5f);
}

 //multiplayer mode btn
public void Multiplayerbuttonclick()
{
	Menupage.Checkistwoway =false;
	Menupage.Nightmode	=	false;

	// Integer Random.Range excludes its maximum. So 1 to 99 gives night for values 41 to 99, which
	// is 59 of 99 values, and 1 to 9 gives two-way for 5 to 9, which is 5 of 9.
	int	_randomval = Random.Range(1,100);
	int	_randomtwoway = Random.Range(1,10);

	if	(	_randomval > 40	)
	{
		Menupage.Nightmode	=	true;
	}

	if	( 	_randomtwoway > 4	)
	{
		Menupage.Checkistwoway	=	true;
	}

	
	Menupage.IsMultiplayer = true;
	Upgradepage.Obj.Invoke("Upgradeup",0.5f);
	ModeselectionDown();
}

public	void	ShowMenunow()
{
	ModeselectionDown();
	Menupage.Obj.Invoke("Menupageup",0.5f);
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

	void	CheckCashfunc()
	{
		Availablecahtext.text =	CheckCash().ToString();
	}

	public static int	CheckCash()
	{
		return	PlayerPrefs.GetInt(Upgradepage.Totalcash);
	}
}
