/*
 * Hides an unlock-all button on each enable once saved progress shows everything is unlocked,
 * picking the check by the kind set in the inspector.
 */
using UnityEngine;


public class Checkunlockbutton : MonoBehaviour 
{

public	enum	Buttonstats
	{
	unlockallbikes,	
	unlockallchallenges
	};


	public Buttonstats _Currentbuttonstatus;


void	OnEnable()	
{	
Checkbuttonstatus();
}

public	void	Checkbuttonstatus()
	{
		if	(	_Currentbuttonstatus	==	Buttonstats.unlockallbikes	)
		{
			int	_NumberofUnlocked	=	0;

			// Each '1' character in the saved string counts as one unlocked bike, so nine or more
			// hides the button.
			char[] unlockedarray =PlayerPrefs.GetString(Upgradepage.Bikesunlocked).ToCharArray();

			for(int	i = 0;i< unlockedarray.Length;i++)
			{
				
				if(unlockedarray[i]	==	'1')
				{
					_NumberofUnlocked++;
				}	
			}
				if	(	_NumberofUnlocked	>=	9	)
				{
					gameObject.SetActive(false);
				}

		}
	
		if	(	_Currentbuttonstatus	==	Buttonstats.unlockallchallenges	)
		{
		if	(	PlayerPrefs.GetInt(Upgradepage.Totalchallengesunlocked)	>=	15	)
			{
				gameObject.SetActive(false);
			}
		}


	}
}
