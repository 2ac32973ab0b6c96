// Stand-in for the ad, billing and sign-in services (not their code). Ads and sign-in only log;
// the reward video reports itself watched to the end; billing always answers unpaid and unlocks nothing.
using System;
using UnityEngine;

public class AdManager : MonoBehaviour
{
    public static AdManager instance;

    public enum PageType { Menu, LvlSelection, InGame, PreLF, LC }

    void Awake()
    {
        instance = this;
    }

    public void RunActions(PageType page, int value, int extra)
    {
        Debug.Log("AdManager: no ad on " + page);
    }

    public void ShowMoreGames()
    {
        Debug.Log("AdManager: more games are not available");
    }

    public void ShowAchievements()
    {
        Debug.Log("AdManager: achievements: not signed in");
    }

    public void ShowLeaderBoards()
    {
        Debug.Log("AdManager: leaderboards: not signed in");
    }

    public void ShowRewardVideoWithCallback(Action<bool> callback)
    {
        Debug.Log("AdManager: reward video watched");
        callback(true);
    }

    public void BuyItem(int item, bool consumable, Action<bool> callback)
    {
        Debug.Log("AdManager: item " + item + " not bought: unpaid");
        if (callback != null) callback(false);
    }
}
