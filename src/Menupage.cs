/*
 * Main menu page, which also holds the static flags other pages use to carry the chosen mode and
 * the page the player came from. Awake publishes Obj and loads saved data through
 * Upgradepage.Initializedata. Each page closes the same way: it triggers Setout, shows the shared
 * fade object and deactivates one second later, while the next page is opened half a second after
 * the call.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menupage : MonoBehaviour 
{

	public static Menupage Obj	=	null;

	public Animator Setanim;
	
	
	public GameObject Fadeobj;

	public	static	bool	Isstarted;
	public	GameObject	AudiosourceMenu;
	public static	bool	Checkistwoway,Missionmode,Nightmode,IsMultiplayer,IsFromChallengespage,IsFromDayNightmodepage,IsFromModeSelectionPage;

	public	Image Bgimage;
	public	Sprite Fullimg,Blurimg;
	
	public	GameObject Loadingset;

void	Awake() 
{
	Obj	= this;
	Upgradepage.Initializedata();
}

void	Start ()
{
	// Isstarted is static, so it survives scene reloads, and only the first Start in a session
	// shows the menu and turns on tilt.
	if(	!Isstarted	)
	{
		Menupageup();
		UIcontrol.IsTilt	=	true;
		Isstarted	=	true;
	}
	else
	{
		// On later loads the background is blurred and each set origin flag reopens its page. The
		// checks are independent, so more than one can fire.
		Bgimage.sprite = Blurimg;

		if ( IsFromChallengespage )
		{
			ShowChallengespage();
		}
		if ( IsFromDayNightmodepage )
		{
			ShowDayNightmodepage();
		}
		if ( IsMultiplayer )
		{
			ShowUpgradenow();
		}
		if(IsFromModeSelectionPage)
			{
			ShowModesNow();
			}
	}


		if (AudiosourceMenu.GetComponent<AudioSource>()) {
			AudiosourceMenu.GetComponent<AudioSource>().Play ();
		}

		Loadingset.SetActive(false);
	
if(AdManager.instance)
		AdManager.instance.RunActions(AdManager.PageType.Menu,1,0);
}

public	void	Menupageup()
{
	gameObject.SetActive(true);
	Setanim.SetTrigger("Setin");
	// Like the modes page, the main menu clears every origin flag, so Freeride after a challenge
	// starts plain.
	IsFromChallengespage	=	false;
	IsFromDayNightmodepage	=	false;
	Missionmode	=	false;
	IsMultiplayer	=	false;
	IsFromModeSelectionPage	=	false;
}

public	void	MenupageDown()
{
	Setanim.SetTrigger("Setout");
	Closepopup();
}

public	void	ShowModesNow()
{
	Bgimage.sprite = Blurimg;
	Modeselectionpage.Obj.Invoke("Modeselectionup",0.5f);
	MenupageDown();
}

public	void	ShowChallengespage()
{
	Missionselectionpage.Obj.Invoke("Missionselectionup",0.5f);
	MenupageDown();
}

public	void	ShowDayNightmodepage()
{
	Daynightmodeselection.Obj.Invoke("Daynightpopup",0.5f);
	MenupageDown();
}
public	void	ShowUpgradenow()
{
	Upgradepage.Obj.Invoke("Upgradeup",0.5f);
	MenupageDown();
}

public	void	ShowSettingsnow()
{
	MenupageDown();
	Settingspage.Obj.Invoke("Settingsup",0.5f);
}


public	void	Closepopup()
{
	Showfadeobj();
	Invoke("Disablenow",1);
}

void	Disablenow()
{
	gameObject.SetActive(false);
}

/// <summary>
/// This goes through the static Obj, so a Menupage Awake must already have run.
/// </summary>
public	static void	Showfadeobj()
{
	Obj.Fadeobj.SetActive(true);
}

  	public void Showachievements()
{
	AdManager.instance.ShowAchievements ();
}
 
 	public void Showleaderboard()
{
	AdManager.instance.ShowLeaderBoards ();
}
}
