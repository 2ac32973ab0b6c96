// The Game scene, reached from the Menu and played as a person plays it.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The assertions pin exact timings, speeds and positions, so a change to a delay or speed in the
/// game scripts must be matched here.
/// </summary>
public class GameTests : Play
{
    /// <summary>
    /// Instantiates a prefab that Resources.Load finds in Engine.Prefabs at lane x, ground height
    /// and the given distance ahead of the player along z; a negative ahead places it behind, so
    /// ahead -45 with the player at z 300 gives z 255.
    /// </summary>
    static GameObject Spawn(string prefab, float x, float ahead)
    {
        return (GameObject)Object.Instantiate(Resources.Load(prefab), new Vector3(x, 0, Player.transform.position.z + ahead), Quaternion.identity);
    }

    [Fact]
    public void Race_start_counts_down_flies_the_camera_in_and_waits_five_seconds()
    {
        // Waits add up from the Startrace tap: 1.1 s shows 3, then one digit per second, GO at 4.1
        // s; at 4.6 s the player still sits at z 0 and moves only by 5.2 s.
        Do("tap Menupage.ShowDayNightmodepage", "wait 1", "tap Daynightmodeselection.Onewayclicked true", "wait 1", "tap Upgradepage.Startrace", "wait 1.1");
        Assert.Contains("Count (3)", Screen());
        Do("wait 1");
        Assert.Contains("Count (2)", Screen());
        Do("wait 1");
        Assert.Contains("Count (1)", Screen());
        Do("wait 1");
        Assert.Contains("Count (GO)", Screen());
        Do("wait 0.5");
        // The camera must have finished flying in to its driving spot 6 above and 12 behind,
        // within 0.1.
        Assert.True(Vector3.Distance(Camfollow.Obj.transform.position, new Vector3(0, 6, -12)) < 0.1f);
        Assert.Equal(0, Player.transform.position.z);
        Do("wait 0.6");
        Assert.True(Player.transform.position.z > 2);
        Assert.Contains("[tap UIcontrol.Accelnow]", Screen());
        Assert.True(Ui.Playbgaudiosource.isPlaying && Player.Bikesound.isPlaying);
        Assert.Same(Ui.Nightskybox, RenderSettings.skybox);
        Assert.True(Player.Sportlightobj.gameObject.activeSelf);
    }

    [Fact]
    public void Driving_steers_within_the_lane_band_brakes_and_shows_speed_and_distance()
    {
        Endless();
        // 5.5 s clears the five-second start; two seconds of 0.1 tilt must pin x at exactly 5, the
        // edge of the lane band, and set Reachedboundarieds.
        Do("wait 5.5", "tilt 0.1", "wait 2");
        Assert.Equal(5, Player.transform.position.x);
        Assert.True(Player.Reachedboundarieds);
        // Tilt is zeroed first so the button steering alone brings the bike back inside 0 to 4.
        Do("tilt 0", "tap UIcontrol.ShowTitlcontrol", "tap UIcontrol.Leftmove", "wait 2", "tap UIcontrol.Idlenow");
        Assert.InRange(Player.transform.position.x, 0, 4);
        // 3.5 s of braking must settle at exactly 10; one second after Disablebooster the speed is
        // back near 20, within half a unit.
        Do("tap UIcontrol.Deaccel", "wait 3.5");
        Assert.Equal(10, Player.speed);
        Do("tap UIcontrol.Disablebooster", "wait 1");
        Assert.InRange(Player.speed, 19.5f, 20.5f);
        string hud = Screen();
        // The HUD rounds up: a velocity magnitude of 19.2 shows Speed "20", and a distance of
        // 130.4 shows "131".
        Assert.Contains("Speed \"" + Mathf.CeilToInt(Player._Bikerigidbody.velocity.magnitude) + "\"", hud);
        Assert.Contains("Distance \"" + Mathf.CeilToInt(Gamecontrol.Travelleddistance) + "\"", hud);
    }

    [Fact]
    public void Boost_is_filled_by_pickups_and_left_ctrl_and_spent_with_a_speed_rise()
    {
        Endless();
        Do("wait 5.5");
        var pickup = Spawn("Booster", 0, 20);
        while (!pickup.CompareTag("Booster")) pickup = Spawn("Booster", 0, 20);
        // Twenty units ahead is reached within a second, so the pickup is gone and the fill holds
        // 0.3 to three places.
        Do("wait 1");
        Assert.False(pickup.activeSelf);
        Assert.Equal(0.3f, Ui.Boosterfillimg.fillAmount, 3);
        Do("key LeftControl");
        Assert.Equal(1, Ui.Boosterfillimg.fillAmount);
        // During one second of boost the speed reads 60 and the fill drops from 1 to about 0.9;
        // switching off returns the speed to 40 within 0.1 s.
        Do("tap UIcontrol.BoosterClicked", "wait 1");
        Assert.Equal(60, Player.speed);
        Assert.True(Player.Nitroeffect.activeSelf && Camfollow.Obj.Boostereffect.activeSelf);
        Assert.InRange(Ui.Boosterfillimg.fillAmount, 0.89f, 0.91f);
        Do("tap UIcontrol.Disablebooster", "wait 0.1");
        Assert.Equal(40, Player.speed);
        Assert.False(Player.Nitroeffect.activeSelf);
    }

    [Fact]
    public void Coins_are_collected_and_the_magnet_pulls_them_in_for_seven_seconds()
    {
        Endless();
        Player.Dontcrashnow = true;
        // Thirty seconds of driving must pick up coins, and the HUD must show the exact count.
        Do("wait 30");
        Assert.True(Gamecontrol.Collectedcoins > 0);
        Assert.Contains("Coins \"" + Gamecontrol.Collectedcoins + "\"", Screen());
        int before = Gamecontrol.Collectedcoins;
        Do("key F");
        Assert.True(Gamecontrol.Magnetpower && Player.Magneteffect.activeSelf);
        // With 6.9 s allowed, this check stays inside the seven magnet seconds; a coin effect must
        // then fire within one more second.
        Until(() => Coinpool.Obj.Allcoins.Any(c => c.activeSelf), 6.9f);
        Until(() => Player.Coineffect.Any(e => e.activeSelf), 1);
        // The F press is now at least seven seconds back, so the magnet must be off and the count
        // must have risen.
        Do("wait 7");
        Assert.False(Gamecontrol.Magnetpower);
        Assert.True(Gamecontrol.Collectedcoins > before);
    }

    [Fact]
    public void Traffic_obstacles_and_pickups_come_ahead_and_overtakes_score()
    {
        Endless();
        Player.Dontcrashnow = true;
        // After 35 s more than 20 vehicles exist, and those after the first ten all sit beyond z
        // 400, so traffic is placed ahead of the player.
        Do("wait 35");
        var traffic = AIvehilcecontrol.Obj;
        Assert.True(traffic.Allvehilces.Count > 20);
        Assert.True(traffic.Allvehilces.Skip(10).All(v => v.transform.position.z > 400));
        Assert.Equal(4, traffic.ObstacleParent.transform.childCount);
        Assert.NotEmpty(traffic.Boosters);
        Assert.True(Ui.Overtakenvehiclecount > 0);
        Assert.Contains(Ui.Scoretexts, t => t.text.StartsWith("+"));
        Do("key Space");
        Assert.Equal(0.85f, traffic.AIgeneratetime);
    }

    [Fact]
    public void Enemies_come_every_few_seconds_pace_the_player_and_fire_bursts()
    {
        Endless();
        // At 15.1 s exactly two enemies exist: the basic one 9 to 15 units behind the player, the
        // main one 395 to 401 ahead.
        Do("wait 15.1");
        Assert.Equal(2, GameManager.Instance.AIList.Count);
        var basic = Enemy(true);
        var main = Enemy(false);
        Assert.InRange(basic.transform.position.z - Player.transform.position.z, -15, -9);
        Assert.InRange(main.transform.position.z - Player.transform.position.z, 395, 401);
        // The checks run in order: a shot effect within 10 s, player damage within a second after
        // it, then the main enemy slowing under 40 within 10 s.
        Until(() => basic.AIFireControlRef.Shoteffects.Any(s => s.activeSelf), 10);
        Until(() => Player.PlayerHealth < 100, 1);
        Until(() => main.speed < 40, 10);
    }

    [Fact]
    public void The_fire_button_shoots_the_targeted_enemy_until_it_crashes_and_counts()
    {
        Endless();
        Player.Dontcrashnow = true;
        // FireDown is tapped once, at 16 s, and the rest only waits, so that single tap must keep
        // shooting until the target crashes.
        Do("wait 16", "tap UIcontrol.FireDown");
        Until(() => PlayerFireController.instance.Target && PlayerFireController.instance.Target.PlayerHealth < 100, 20);
        var target = PlayerFireController.instance.Target;
        Assert.True(target.TargetAimObj.activeSelf);
        Assert.True(target.PlayerHealthRef.Healthbar.fillAmount < 1);
        Until(() => target.IsCrashed, 10);
        // Exactly one kill is counted across both enemy kinds, and the crashed target leaves
        // AIList before its object is deactivated.
        Assert.Equal(1, Ui.TotalBasicEnemiesKilled + Ui.TotalMainEnemiesKilled);
        Assert.DoesNotContain(target.gameObject, GameManager.Instance.AIList);
        Until(() => !target.gameObject.activeSelf, 10);
    }

    [Fact]
    public void A_crash_shows_the_resume_page_and_the_video_resumes_at_the_crash_spot_with_a_shield()
    {
        Endless();
        Do("wait 6");
        // The obstacle goes at x 3.5, 20 ahead, six seconds in; the crash must follow within a
        // second and empty the health bar.
        Spawn("ObstacleType1", 3.5f, 20);
        Until(() => Player.IsCrashed, 1);
        Vector3 spot = Player.transform.position;
        Assert.Equal(0, Player.PlayerHealthRef.Healthbar.fillAmount);
        // The resume page must open within 4.1 s of the crash; one second later its timer fill
        // reads 0.80.
        Until(() => Ui.Resumpageset.activeSelf, 4.1f);
        Do("wait 1");
        Assert.Contains("Timer fill 0.80", Screen());
        // After the video the bike is back within one unit of the crash spot with full health, a
        // shield and rotation frozen; 3.1 s later the shield is gone and the bike is not crashed.
        Do("tap UIcontrol.watchvideobuttonclicked", "wait 5");
        Assert.True(Vector3.Distance(spot, Player.transform.position) < 1);
        Assert.Equal(100, Player.PlayerHealth);
        Assert.True(Player.Dontcrashnow && Player.Shieldobj.activeSelf);
        Assert.Equal(RigidbodyConstraints.FreezeRotation, Player._Bikerigidbody.constraints);
        Do("wait 3.1");
        Assert.False(Player.Dontcrashnow);
        Assert.False(Player.IsCrashed);
    }

    [Fact]
    public void A_challenge_sets_up_its_mission_and_finishing_it_unlocks_the_next_and_pays()
    {
        // Challenge 0 asks for two kills; the counter reads 0/2 once 1.1 s have passed.
        Challenge(0);
        Player.Dontcrashnow = true;
        Do("wait 1.1");
        Assert.Contains("Missiontext \"Destroy 2 Enemies\"", Screen());
        Assert.Contains("Count \"0/2\"", Screen());
        Do("wait 5", "tap UIcontrol.FireDown");
        // Completing it must raise Totalchallengesunlocked to 2, pay at least 500 coins and bank
        // exactly the coins collected.
        Until(() => Ui.Levelcompleteset.activeSelf, 60);
        Assert.Contains("Missiontext \"MISSION COMPLETED!\"", Screen());
        Assert.Contains("Label \"NEXT CHALLENGE\"", Screen());
        Assert.Equal(2, PlayerPrefs.GetInt(Upgradepage.Totalchallengesunlocked));
        Assert.True(Gamecontrol.Collectedcoins >= 500);
        Assert.Equal(Gamecontrol.Collectedcoins, Upgradepage.CheckCash());
    }

    [Fact]
    public void Multiplayer_races_to_a_checkpoint_with_progress_icons()
    {
        Do("tap Menupage.ShowModesNow", "wait 1", "tap Modeselectionpage.Multiplayerbuttonclick", "wait 1", "tap Upgradepage.Startrace", "wait 0.1");
        // After 0.1 s the checkpoint sits at four times Multiplayertargetdistance along z: 2000
        // for a target of 500.
        Assert.Equal(Ui.Multiplayertargetdistance * 4, Ui.Checkpointobj.transform.position.z);
        Assert.Contains("Missiontext \"REACH CHECK POINT!\"", Screen());
        Player.Dontcrashnow = true;
        Do("wait 20");
        // The player icon moves across 400 units of the bar in proportion to distance: 250 of a
        // 500 target gives x 200.
        Assert.Equal(Gamecontrol.Travelleddistance * 400 / Ui.Multiplayertargetdistance, Ui.Playericon.transform.localPosition.x, 3);
        Until(() => Ui.Levelcompleteset.activeSelf, 240);
        Assert.Equal(Ui.Challengefailed ? "YOU LOSE!" : "YOU WON!", Ui.Multiplayertext.text);
    }

    [Fact]
    public void Pause_freezes_home_shows_the_results_that_bank_the_coins_and_next_loads_the_menu()
    {
        Endless();
        // While paused, Time.time and the player's z must not change over two seconds of waiting.
        Do("wait 10", "tap UIcontrol.Showpauseset");
        float time = Time.time, z = Player.transform.position.z;
        Do("wait 2");
        Assert.Equal(time, Time.time);
        Assert.Equal(z, Player.transform.position.z);
        // Home must restore timeScale to 1 and show results with the distance rounded up, zero
        // kills and the run's coins, already banked; the reward video then adds 1000.
        Do("tap UIcontrol.Homeclicked");
        Assert.Equal(1, Time.timeScale);
        string results = Screen();
        Assert.Contains("Distance \"" + Mathf.CeilToInt(Gamecontrol.Travelleddistance) + "\"", results);
        Assert.Contains("Kills \"0\"", results);
        Assert.Contains("Cash \"" + Gamecontrol.Collectedcoins + "\"", results);
        Assert.Equal(Gamecontrol.Collectedcoins, Upgradepage.CheckCash());
        Do("tap UIcontrol.watchvideoRewardclicked");
        Assert.Equal(Gamecontrol.Collectedcoins + 1000, Upgradepage.CheckCash());
        // 0.02 s is one frame at the stub's default deltaTime, enough because LoadScene swaps the
        // scene at the end of the frame; the new scene starts with no coins.
        Do("tap UIcontrol.Nextbuttonclicked", "wait 0.02");
        Assert.Equal("Menu", Engine.SceneName);
        Assert.Equal(0, Gamecontrol.Collectedcoins);
    }

    [Fact]
    public void The_camera_follows_switches_views_shakes_on_hits_and_the_track_is_laid_ahead()
    {
        Endless();
        Do("wait 6");
        // Camerahelp shows during the first run, with the camera 12 behind the player to one
        // decimal.
        Assert.True(Open("Camerahelp"));
        Assert.Equal(Player.transform.position.z - 12, Camfollow.Obj.transform.position.z, 1);
        // Checkcamveiew toggles Camviewvalue between 1 and 2, and the switch closes Camerahelp.
        Do("tap Camfollow.Checkcamveiew");
        Assert.Equal(2, Camfollow.Obj.Camviewvalue);
        Assert.False(Open("Camerahelp"));
        Do("tap Camfollow.Checkcamveiew");
        Assert.Equal(1, Camfollow.Obj.Camviewvalue);
        // Hitting the type-2 obstacle must fire the Shakeslight trigger, which the stub Animator
        // records in Triggers.
        Spawn("ObstacleType2", 0, 20);
        Do("wait 1");
        Assert.Contains("Shakeslight", Camfollow.Obj.Cameranim.Triggers);
        // By about 31 s in, the second track piece is current and sits at z 2000.
        Do("wait 24");
        Assert.Equal(1, Loopcontrol.Obj.Currenttracknumber);
        Assert.Equal(2000, Loopcontrol.Obj.Alltracks[1].transform.position.z);
        // A second run, reached again through the menu, must not show Camerahelp.
        Do("tap UIcontrol.Showpauseset", "tap UIcontrol.Homeclicked", "tap UIcontrol.Nextbuttonclicked", "wait 1.1", "tap Modeselectionpage.EndLessClick", "wait 1", "tap Upgradepage.Startrace", "wait 1");
        Assert.False(Open("Camerahelp"));
    }

    [Fact]
    public void Small_parts_scale_in_hide_spin_follow_and_recycle()
    {
        // 0.1 s in, the first menu child still has x scale 0; after the mode tap and 1.1 s it is
        // back to 1, and Fade shows only during the switch.
        Do("wait 0.1");
        Assert.Equal(0, Menupage.Obj.transform.GetChild(0).localScale.x);
        Do("tap Menupage.ShowModesNow");
        Assert.True(Open("Fade"));
        Do("wait 1.1");
        Assert.False(Open("Fade"));
        Assert.Equal(Vector3.one, Menupage.Obj.transform.GetChild(0).localScale);
        Do("tap Modeselectionpage.EndLessClick", "wait 1", "tap Upgradepage.Startrace", "wait 6");
        // The pickup 45 behind must be deactivated within 1.1 s, while the one 100 ahead spins its
        // child and moves at 25 along z.
        var pickup = Spawn("Booster", 4.5f, 100);
        var behind = Spawn("Booster", 4.5f, -45);
        float spin = pickup.transform.GetChild(0).eulerAngles.y;
        var coin = Spawn("Coinobj", 4, 5);
        float turn = coin.transform.eulerAngles.y;
        Do("wait 1.1");
        Assert.NotEqual(spin, pickup.transform.GetChild(0).eulerAngles.y);
        Assert.NotEqual(turn, coin.transform.eulerAngles.y);
        Assert.Equal(25, pickup.GetComponent<Rigidbody>().velocity.z);
        var minimap = Player.GetComponentInChildren<Followcam>();
        // The minimap camera must hover 40 above the player, to three places.
        Assert.Equal(Player.transform.position.y + 40, minimap.transform.position.y, 3);
        Assert.False(behind.activeSelf);
        // Three Addtracknow calls move track 0 by three 2000-long steps to z 6000 and turn its
        // trigger back on.
        for (int i = 0; i < 3; i++) Loopcontrol.Obj.Addtracknow();
        Assert.Equal(6000, Loopcontrol.Obj.Alltracks[0].transform.position.z);
        Assert.True(Loopcontrol.Obj.Alltracks[0].GetComponent<Trackpiece>().Triggerobj.activeSelf);
    }
}
