using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Car choice page that every mode opens before a race. It also holds the saved-data keys and the
/// cash helpers the other pages use.
/// </summary>
public class Upgradepage : MonoBehaviour
{
	public static Upgradepage Obj;

	public static string Totalcash = "Totalcash";
	public static string Totalchallengesunlocked = "Totalchallengesunlocked";
	public static string Bikesunlocked = "Bikesunlocked";
	public static string Username = "Username";
	public static string Selecteduserpicindex = "Selecteduserpicindex";

	/// <summary>
	/// Zero-based; Createplayer loads NewCar(Bikeindexvalue+1).
	/// </summary>
	public static int Bikeindexvalue;

	public Animator Setanim;
	public Text Availablecahtext;
	public GameObject[] Allcars;
	public GameObject Lockobj;

void	Awake()
{
	Obj	= this;
	gameObject.SetActive(false);
}

/// <summary>
/// First run only: one challenge unlocked, no cash, and one '1' or '0' per car with only the first
/// of the 9 unlocked.
/// </summary>
public static void	Initializedata()
{
	if (!PlayerPrefs.HasKey(Bikesunlocked))
	{
		PlayerPrefs.SetInt(Totalchallengesunlocked, 1);
		PlayerPrefs.SetInt(Totalcash, 0);
		PlayerPrefs.SetString(Bikesunlocked, "100000000");
	}
}

public void Upgradeup()
{
	gameObject.SetActive(true);
	Setanim.SetTrigger("Setin");
	Showcar();
	CheckCashfunc();
}

public	void	UpgradeDown()
{
	Setanim.SetTrigger("Setout");
	Closepopup();
}

public	void	Nextcar()
{
	Bikeindexvalue	=	(Bikeindexvalue + 1) % Allcars.Length;
	Showcar();
}

public	void	Previouscar()
{
	Bikeindexvalue	=	(Bikeindexvalue + Allcars.Length - 1) % Allcars.Length;
	Showcar();
}

void	Showcar()
{
	for (int i = 0; i < Allcars.Length; i++)
	{
		Allcars[i].SetActive(i == Bikeindexvalue);
	}
	Lockobj.SetActive(!Iscarunlocked());
}

bool	Iscarunlocked()
{
	string	unlocked	=	PlayerPrefs.GetString(Bikesunlocked);
	return	Bikeindexvalue < unlocked.Length && unlocked[Bikeindexvalue] == '1';
}

/// <summary>
/// A locked car can't race; the loading panel stays up while the Game scene loads.
/// </summary>
public	void	Startrace()
{
	if (!Iscarunlocked())
	{
		Debug.Log("Car " + (Bikeindexvalue + 1) + " is locked");
		return;
	}
	Menupage.Obj.Loadingset.SetActive(true);
	SceneManager.LoadScene("Game");
}

public	void	BackBtnClick()
{
	UpgradeDown();
	if (Menupage.IsFromChallengespage)
	{
		Missionselectionpage.Obj.Invoke("Missionselectionup", 0.5f);
	}
	else if (Menupage.IsFromDayNightmodepage)
	{
		Daynightmodeselection.Obj.Invoke("Daynightpopup", 0.5f);
	}
	else
	{
		Modeselectionpage.Obj.Invoke("Modeselectionup", 0.5f);
	}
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
		return	PlayerPrefs.GetInt(Totalcash);
	}

	public static void	Addcash(int value)
	{
		PlayerPrefs.SetInt(Totalcash, CheckCash() + value);
	}
}
