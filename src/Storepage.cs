/*
 * Store popup that registers itself in the static Obj, hides on Awake, and plays the
 * "Setin"/"Setout" animator triggers when opened and closed. On opening, it waits 0.1 s and then
 * pulses up to two of the buy buttons that are still interactable with looping iTween scale
 * tweens. Disabling the popup stops those tweens and resets every button's scale. The back button
 * returns to the page named by Menupage's origin flags, half a second after the close starts.
 */
using UnityEngine;
using System.Collections.Generic;

public class Storepage : MonoBehaviour {

    public static Storepage Obj;

    public Animator Setanim;
	public static bool IsMute;

    public GameObject[] BuyBtns;

    public int randomIndex, randomIndex2;

    public List<GameObject> RemButBtns = new List<GameObject>();

    void Awake()
    {
        Obj = this;
        gameObject.SetActive(false);
    }

    void Start () {
		
	}

    /// <summary>
    /// Collects the interactable buttons, then draws two indexes into that list; each chosen button
    /// scales from 0.9 and back, ping-ponging every 0.4 s. With no interactable button nothing
    /// animates.
    /// </summary>
    void AnimateAnyBuyBtn()
    {
        RemButBtns.Clear();
        for (int i = 0; i < BuyBtns.Length; i++)
        {
            if (BuyBtns[i].GetComponent<UnityEngine.UI.Button>().interactable)
            {
                RemButBtns.Add(BuyBtns[i]);
            }
        }

        if (RemButBtns.Count > 0)
        {
            randomIndex = Random.Range(0, RemButBtns.Count);
            if (RemButBtns.Count > 0)
            {
                Debug.Log("Anim Obj1 randomIndex=" + randomIndex + ":: name=" + RemButBtns[randomIndex].name);
                iTween.ScaleFrom(RemButBtns[randomIndex], iTween.Hash("x", 0.9f, "y", 0.9f, "time", 0.4f, "delay", 0, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
            }

            GetRandomIndex();

            Debug.Log("Anim Obj2 randomIndex2=" + randomIndex2 + "::name=" + RemButBtns[randomIndex2].name);
            iTween.ScaleFrom(RemButBtns[randomIndex2], iTween.Hash("x", 0.9f, "y", 0.9f, "time", 0.4f, "delay", 0, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
        }
    }

    /// <summary>
    /// Re-draws until randomIndex2 differs from randomIndex, but only when the list has at least
    /// two entries; with one button both draws are 0 and that button gets two tweens.
    /// </summary>
    void GetRandomIndex()
    {
        randomIndex2 = Random.Range(0, RemButBtns.Count);

        if(randomIndex2 == randomIndex && RemButBtns.Count > 1)
        {
            GetRandomIndex();
        }
    }

    void OnDisable()
    {
        for (int i = 0; i < BuyBtns.Length; i++)
        {
            iTween.Stop(BuyBtns[i]);
            BuyBtns[i].transform.localScale = Vector3.one;
        }
    }

	public void Storeup()
    {
        // A close still pending is done now, so the reopened store stays open and starts afresh.
        CancelInvoke("Disablenow");
        // If the page was showing, deactivating it here runs OnDisable, which stops the earlier
        // tweens and resets the scales before the new tweens start.
        Disablenow();
        gameObject.SetActive(true);
        Setanim.SetTrigger("Setin");
        Invoke("AnimateAnyBuyBtn", 0.1f);
    }
    public void StoreDown()
    {
        Setanim.SetTrigger("Setout");
        Closepopup();
    }
    public void Showupgradenow()
    {
        StoreDown();
        Upgradepage.Obj.Invoke("Upgradeup", 0.5f);
    }

    /// <summary>
    /// Opens the one page the store came from, by the first flag set; with none, the car choice
    /// page.
    /// </summary>
    public void BackBtnClick()
    {
        if (Menupage.IsFromChallengespage)
        {
            StoreDown();
            Missionselectionpage.Obj.Invoke("Missionselectionup", 0.5f);
        }

        else if (Menupage.IsFromDayNightmodepage)
        {
            StoreDown();
            Daynightmodeselection.Obj.Invoke("Daynightpopup", 0.5f);
        }

        else if (Menupage.IsFromModeSelectionPage)
        {
            StoreDown();
            Modeselectionpage.Obj.Invoke("Modeselectionup", 0.5f);
        }
        else
        {
            StoreDown();
            Upgradepage.Obj.Invoke("Upgradeup", 0.5f);
        }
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
