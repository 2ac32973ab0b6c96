/*
 * Challenge list page. It opens one slot for each challenge the saved Totalchallengesunlocked
 * counter covers, scrolls to that progress out of 15 and shows saved cash. Clicking an unlocked
 * challenge sets Menupage's mission flags and moves on to the upgrade page. Clicking a locked one
 * asks AdManager to buy item 2.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Missionselectionpage : MonoBehaviour
 {
	public static Missionselectionpage Obj;

	public Animator	Setanim;
	public GameObject Levelscontainer;
	public GameObject Unlockallchallenges;
	public List<GameObject>	Totallocks;
	public Scrollbar	_scrollrectref;
	public List<GameObject> LvlTitles;
	public	List<Text>	LvlTargets;

public	Text	Availablecahtext;

void	Awake() 
{
	Obj	= this;
	gameObject.SetActive(false);
}

public void Missionselectionup()
{
	gameObject.SetActive(true);
	Setanim.SetTrigger("Setin");

	CheckAllLevels();
	
	// Progress as a fraction of 15 challenges, so 6 unlocked gives 0.4.
	_scrollrectref.value = PlayerPrefs.GetInt(Upgradepage.Totalchallengesunlocked)/15f;
	CheckCashfunc();

		if	(	AdManager.instance	)
		AdManager.instance	.RunActions(AdManager.PageType.LvlSelection,UIcontrol.Missionnumber,0);
}

public void CheckAllLevels()
{
	for (int i = 0; i < Totallocks.Count; i++)
	{
		// Slot i is open when i is below the count, so a count of 3 opens slots 0, 1 and 2. Locks
		// are only ever turned off here, and LvlTitles needs at least as many entries as
		// Totallocks.
		if (i < PlayerPrefs.GetInt(Upgradepage.Totalchallengesunlocked))
		{
			Totallocks[i].SetActive(false);
			LvlTitles[i].SetActive(true);
		}
		else
		LvlTitles[i].SetActive(false);
	}
}
public	void	MissionselectionDown()
{
	Setanim.SetTrigger("Setout");
	Closepopup();
}

public	void	Challengeclicked(int	Number)
{
	if (Number < PlayerPrefs.GetInt(Upgradepage.Totalchallengesunlocked))
	{
		Menupage.Missionmode = true;
		UIcontrol.Missionnumber = Number;
		Menupage.IsFromChallengespage	=	true;
		ShowUpgradepage();
		
			// These are set after ShowUpgradepage, which only schedules Upgradeup half a second
			// later, so the upgrade page still sees them.
			Menupage.Checkistwoway = false;
			Menupage.Nightmode = false;
	
		}
			else
		{
		AdManager.instance.BuyItem (2, true, null);
		}
}

public	void	ShowStorenow()
{
	Menupage.IsFromChallengespage	=	true;
	MissionselectionDown();
	Storepage.Obj.Invoke("Storeup",0.5f);
}

public	void	ShowUpgradepage()
{
	MissionselectionDown();
	Upgradepage.Obj.Invoke("Upgradeup",0.5f);
}

public	void	ShowMenunow()
{
	MissionselectionDown();
	Menupage.Obj.Invoke("Menupageup",0.5f);
}

public	void	Showmodenow()
{
	MissionselectionDown();
	Modeselectionpage.Obj.Invoke("Modeselectionup",0.5f);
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
