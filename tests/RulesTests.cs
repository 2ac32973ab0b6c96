// The rules the game rests on: steering, speed and boost caps, health and the crash, enemies,
// missions, unlocks and rewards, the multiplayer outcome, traffic numbers, pool and lanes.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Starts races with Play's Endless or Challenge helpers and then drives game state directly
/// (inputs, damage calls, moved transforms, set kill counts) to check the numbers the game keeps.
/// These cover steering values, speed limits, health, enemy damage by kind, mission timers and
/// rewards, the multiplayer checkpoint and the traffic pool. Until steps 50 frames per simulated
/// second until its condition holds and fails if it never does. Many tests set Player.Dontcrashnow
/// before long waits. Challenge takes a zero-based index, and most challenge tests first raise
/// Totalchallengesunlocked so that index is open.
/// </summary>
public class RulesTests : Play
{
    [Fact]
    public void Steering_ramps_by_button_follows_the_tilt_and_stays_in_the_lane_band()
    {
        Endless();
        // After the 5.5-second start, holding Rightmove for one second ramps Steerinput to about
        // 0.25 rather than jumping to full.
        Do("wait 5.5", "tap UIcontrol.ShowTitlcontrol", "tap UIcontrol.Rightmove", "wait 1");
        Assert.Equal(0.25f, Gamecontrol.Steerinput, 2);
        // Idlenow brings steering back to exactly 0 within 1.1 seconds.
        Do("tap UIcontrol.Idlenow", "wait 1.1");
        Assert.Equal(0, Gamecontrol.Steerinput);
        // Under tilt control, a tilt of -0.1 already gives -0.6 within 0.1 seconds.
        Do("tap UIcontrol.Showarrowcontrol", "tilt -0.1", "wait 0.1");
        Assert.Equal(-0.6f, Gamecontrol.Steerinput, 3);
        // Full tilt caps at -1. After three seconds the car sits at x = -5, the band's left edge,
        // and Reachedboundarieds is set.
        Do("tilt -1", "wait 3");
        Assert.Equal(-1, Gamecontrol.Steerinput);
        Assert.Equal(-5, Player.transform.position.x);
        Assert.True(Player.Reachedboundarieds);
    }

    [Fact]
    public void Speed_is_capped_at_40_floored_at_10_and_a_boost_lifts_it_to_the_car_maximum()
    {
        Endless();
        // One second of Accel stops at 40, and three seconds of Deaccel stops at 10.
        Do("wait 5.5", "tap UIcontrol.Accelnow", "wait 1");
        Assert.Equal(40, Player.speed);
        Do("tap UIcontrol.Deaccel", "wait 3");
        Assert.Equal(10, Player.speed);
        // With LeftControl held, BoosterClicked sets speed to the car's own Maxspeed within 0.1
        // seconds, past the normal cap.
        Do("key LeftControl", "tap UIcontrol.BoosterClicked", "wait 0.1");
        Assert.Equal(Player.Maxspeed, Player.speed);
    }

    [Fact]
    public void Pickups_and_overtakes_fill_the_boost_bar_no_further_than_full()
    {
        Endless();
        Player.Dontcrashnow = true;
        // Thirty seconds with crashes off produce overtakes, yet the boost count stops at 100 and
        // the bar's fill at 1.
        Do("key LeftControl", "wait 30");
        Assert.True(Ui.Overtakenvehiclecount > 0);
        Assert.Equal(100, Player.Boostercount);
        Assert.Equal(1, Ui.Boosterfillimg.fillAmount);
    }

    [Fact]
    public void Health_floors_at_zero_and_the_crash_fires_once()
    {
        Endless();
        Do("wait 6");
        // From full health, 30 damage leaves the bar's fillAmount at 0.7.
        Player.DecreasePlayerHealth(30);
        Assert.Equal(0.7f, Player.PlayerHealthRef.Healthbar.fillAmount, 3);
        // A 500-point hit floors health at 0 instead of going negative and sets IsCrashed.
        Player.DecreasePlayerHealth(500);
        Assert.Equal(0, Player.PlayerHealth);
        Assert.True(Player.IsCrashed);
        // Hits after the crash, with and without an amount, still leave CarBlastIndex at 1, so the
        // blast fires only once.
        Player.DecreasePlayerHealth(10);
        Player.DecreasePlayerHealth();
        Do("wait 1");
        Assert.Equal(1, GameManager.Instance.CarBlastIndex);
        // The resume page appears within four seconds; after 5.1 more the label reads TRY AGAIN.
        Until(() => Ui.Resumpageset.activeSelf, 4);
        Do("wait 5.1");
        Assert.Contains("Label \"TRY AGAIN\"", Screen());
    }

    [Fact]
    public void Enemies_lose_health_by_kind_and_only_player_bullets_count_as_kills()
    {
        Endless();
        Do("wait 15.1");
        // By 15.1 seconds exactly one basic and one main enemy exist, since Enemy uses Single.
        var basic = Enemy(true);
        var main = Enemy(false);
        // Each kind has its own damage overloads: these two hits leave the basic enemy at 60 and
        // the main enemy at 92.
        basic.DecreasePlayerHealth(false);
        basic.DecreasePlayerHealth(3f);
        main.DecreasePlayerHealth(true);
        main.DecreasePlayerHealth(3f, true);
        Assert.Equal(60, basic.PlayerHealth);
        Assert.Equal(92, main.PlayerHealth);
        // The basic enemy is finished with false and the main enemy with true. Only the main kill
        // is counted, and both crashed enemies leave AIList.
        basic.DecreasePlayerHealth(6f, false);
        main.DecreasePlayerHealth(50f, true);
        Assert.True(basic.IsCrashed && main.IsCrashed);
        Assert.Equal(0, Ui.TotalBasicEnemiesKilled);
        Assert.Equal(1, Ui.TotalMainEnemiesKilled);
        Assert.Empty(GameManager.Instance.AIList);
    }

    [Fact]
    public void Enemies_slow_down_far_ahead_to_their_kind_floor_and_catch_up_from_behind()
    {
        Endless();
        Player.Dontcrashnow = true;
        Do("wait 20.1");
        var basic = Enemy(true);
        var main = Enemy(false);
        // Put 1000 units ahead, each enemy slows over nine seconds to its kind's floor: 5 for the
        // basic enemy and 10 for the main one.
        basic.transform.position = Player.transform.position + new Vector3(0, 0, 1000);
        main.transform.position = Player.transform.position + new Vector3(0, 0, 1000);
        Do("wait 9");
        Assert.Equal(5, basic.speed);
        Assert.Equal(10, main.speed);
        // Put 30 units behind, the basic enemy is back between 40 and 41 within 0.1 seconds.
        basic.transform.position = Player.transform.position - new Vector3(0, 0, 30);
        Do("wait 0.1");
        Assert.InRange(basic.speed, 40, 41);
    }

    [Fact]
    public void Survive_finishes_when_its_timer_runs_out_unlocks_and_pays()
    {
        // With three unlocked, index 2 is the newest challenge, so finishing it should unlock a
        // fourth and pay at least 700.
        PlayerPrefs.SetInt(Upgradepage.Totalchallengesunlocked, 3);
        Challenge(2);
        Player.Dontcrashnow = true;
        Do("wait 7.1");
        Assert.Contains("Missiontext \"Survive for 60 Seconds\"", Screen());
        // At 7.1 seconds the 60-second timer shows 0:59.
        Assert.Contains("Time \"0:59\"", Screen());
        Until(() => Ui.Levelcompleteset.activeSelf, 65);
        Assert.Equal(4, PlayerPrefs.GetInt(Upgradepage.Totalchallengesunlocked));
        Assert.True(Gamecontrol.Collectedcoins >= 700);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void Survive_left_early_stays_failed(bool byHome)
    {
        PlayerPrefs.SetInt(Upgradepage.Totalchallengesunlocked, 3);
        Challenge(2);
        Do("wait 10");
        // byHome leaves through the pause menu's Home button; otherwise a 500-point hit crashes
        // the car.
        if (byHome) Do("tap UIcontrol.Showpauseset", "tap UIcontrol.Homeclicked");
        else Player.DecreasePlayerHealth(500);
        // Either way the level-complete panel appears within ten seconds, but the final label
        // reads TRY AGAIN, with no unlock and less than 700 cash.
        Until(() => Ui.Levelcompleteset.activeSelf, 10);
        Do("wait 60");
        Assert.Contains("Label \"TRY AGAIN\"", Screen());
        Assert.Equal(3, PlayerPrefs.GetInt(Upgradepage.Totalchallengesunlocked));
        Assert.True(Upgradepage.CheckCash() < 700);
    }

    [Fact]
    public void Basic_in_time_fails_when_the_time_runs_out()
    {
        PlayerPrefs.SetInt(Upgradepage.Totalchallengesunlocked, 4);
        Challenge(3);
        Player.Dontcrashnow = true;
        // Index 3 needs two kills in 60 seconds. With none made, the resume page shows within 70
        // seconds, then the level-complete panel with the loss object, and the count stays at 4.
        Do("wait 1.1");
        Assert.Contains("Missiontext \"Destroy 2 Enemies in 60 Seconds\"", Screen());
        Until(() => Ui.Resumpageset.activeSelf, 70);
        Until(() => Ui.Levelcompleteset.activeSelf, 5.1f);
        Assert.True(Ui.YouLossObj.activeSelf);
        Assert.Contains("Label \"TRY AGAIN\"", Screen());
        Assert.Equal(4, PlayerPrefs.GetInt(Upgradepage.Totalchallengesunlocked));
    }

    [Fact]
    public void Destroy_main_counts_the_mission_enemy_it_names()
    {
        PlayerPrefs.SetInt(Upgradepage.Totalchallengesunlocked, 2);
        Challenge(1);
        Player.Dontcrashnow = true;
        Do("wait 1.1");
        // The mission text is checked verbatim, and the target image must use the Targetcar8
        // sprite.
        Assert.Contains("Missiontext \"Destory 1 Police Car\"", Screen());
        Assert.Equal("Targetcar8", Ui.TargetMainCar.GetComponent<UnityEngine.UI.Image>().sprite.name);
        Do("wait 9");
        // Nine seconds later exactly one enemy exists; a single 50-point player hit kills it, the
        // count reads 1/1 and the challenge completes, raising the unlocked count to 3.
        var enemy = GameManager.Instance.AIList.Single().GetComponent<AIcontrol>();
        enemy.DecreasePlayerHealth(50f, true);
        Assert.Contains("Count \"1/1\"", Screen());
        Until(() => Ui.Levelcompleteset.activeSelf, 10);
        Assert.Equal(3, PlayerPrefs.GetInt(Upgradepage.Totalchallengesunlocked));
    }

    [Fact]
    public void Replaying_a_lower_challenge_neither_unlocks_nor_pays()
    {
        PlayerPrefs.SetInt(Upgradepage.Totalchallengesunlocked, 3);
        Challenge(0);
        Do("wait 2");
        // Setting the kill count to 2 and calling SetKilledCount completes index 0 without any
        // fighting.
        Ui.TotalBasicEnemiesKilled = 2;
        Ui.SetKilledCount();
        Until(() => Ui.Levelcompleteset.activeSelf, 5);
        Assert.Contains("Missiontext \"MISSION COMPLETED!\"", Screen());
        // Index 0 is below the three unlocked, so the count stays at 3 and cash stays under 500.
        Assert.Equal(3, PlayerPrefs.GetInt(Upgradepage.Totalchallengesunlocked));
        Assert.True(Upgradepage.CheckCash() < 500);
    }

    [Fact]
    public void Home_right_after_a_finish_banks_the_coins_once()
    {
        // Index 0 runs on the first-run count of one unlocked challenge.
        Challenge(0);
        Do("wait 6");
        Ui.TotalBasicEnemiesKilled = 2;
        Ui.SetKilledCount();
        // Home comes 0.1 seconds after the finish. Cash equals the collected coins exactly, so the
        // reward is banked once, not twice.
        Do("wait 0.1", "tap UIcontrol.Showpauseset", "tap UIcontrol.Homeclicked", "wait 5");
        Assert.True(Gamecontrol.Collectedcoins >= 500);
        Assert.Equal(Gamecontrol.Collectedcoins, Upgradepage.CheckCash());
    }

    [Theory]
    [InlineData(false, "YOU WON!")]
    [InlineData(true, "YOU LOSE!")]
    public void Multiplayer_is_won_by_whoever_reaches_the_checkpoint_first(bool rivalFirst, string outcome)
    {
        Do("tap Menupage.ShowModesNow", "wait 1", "tap Modeselectionpage.Multiplayerbuttonclick", "wait 1", "tap Upgradepage.Startrace", "wait 15.5");
        Player.Dontcrashnow = true;
        // Whichever car is moved to 4 units short of the checkpoint's z decides the race. When the
        // rival gets there first, the text reads YOU LOSE! and the coins stay below
        // Multiplayerrewardvalue.
        var first = rivalFirst ? GameManager.Instance.AIList[0].transform : Player.transform;
        first.position = new Vector3(0, 0, Ui.Checkpointobj.transform.position.z - 4);
        Until(() => Ui.Levelcompleteset.activeSelf, 3);
        Assert.Equal(outcome, Ui.Multiplayertext.text);
        Assert.Equal(rivalFirst, Gamecontrol.Collectedcoins < Ui.Multiplayerrewardvalue);
    }

    [Fact]
    public void Traffic_is_drawn_from_ten_prefabs_and_reused_as_new_from_a_pool_of_more_than_twenty()
    {
        Endless();
        Player.Dontcrashnow = true;
        Do("wait 17.5");
        var traffic = AIvehilcecontrol.Obj;
        // Every spawned vehicle's index is between 1 and 10, and its clone name follows that index
        // in the same order.
        Assert.All(traffic.Vehicleindex, n => Assert.InRange(n, 1, 10));
        Assert.Equal(traffic.Allvehilces.Select(v => v.name), traffic.Vehicleindex.Select(n => "Vehicle" + n + "(Clone)"));
        var cars = traffic.Allvehilces.Take(21).Select(v => v.GetComponentInChildren<MovingAICar>()).ToList();
        // The first car is damaged, then all 21 are put 100 units behind, marked two-way and have
        // their score trigger turned off, so the reused car shows which fields get reset.
        cars[0].DecreasePlayerHealth(50, false);
        GameObject Trigger(MovingAICar car) => Enumerable.Range(0, car.transform.childCount).Select(car.transform.GetChild).Single(t => t.CompareTag("Scoretrigger")).gameObject;
        foreach (var car in cars)
        {
            car.transform.position = Player.transform.position - new Vector3(0, 0, 100);
            car.Istwoway = true;
            Trigger(car).SetActive(false);
        }
        Do("wait 0.05");
        // After 0.05 seconds all 21 are pooled; within 1.1 seconds one is taken back out, leaving
        // 20.
        Assert.Equal(21, traffic.Poolvehicles.Count);
        Until(() => traffic.Poolvehicles.Count == 20, 1.1f);
        var reused = cars.Single(c => c.gameObject.activeSelf);
        // The reused car is back at offsetvalue on z, with full health of 100, its health bar
        // hidden, one-way again and its score trigger active.
        Assert.Equal(traffic.offsetvalue, reused.transform.position.z);
        Assert.Equal(100, reused.Health);
        Assert.False(reused.PlayerHealthRef.gameObject.activeSelf);
        Assert.False(reused.Istwoway);
        Assert.True(Trigger(reused).activeSelf);
    }

    [Fact]
    public void Two_way_traffic_keeps_to_lanes_and_comes_toward_the_player_on_the_left()
    {
        // The two-way button with false means day with two-way lanes; the race then runs for ten
        // seconds.
        Do("tap Menupage.ShowDayNightmodepage", "wait 1", "tap Daynightmodeselection.Twowayclicked false", "wait 1", "tap Upgradepage.Startrace", "wait 10");
        var cars = AIvehilcecontrol.Obj.Allvehilces.Select(v => v.GetComponentInChildren<MovingAICar>()).Where(c => c.gameObject.activeSelf).ToList();
        Assert.Contains(cars, c => c.Istwoway);
        foreach (var car in cars)
        {
            // Two-way cars move toward negative z and sit at negative x, and one-way cars the
            // reverse. A car with no ramp sits exactly on one of five lane positions from -4 to 4.
            Assert.Equal(car.Istwoway, car._Carrigidbody.velocity.z < 0);
            Assert.Equal(car.Istwoway, car.transform.position.x < 0);
            if (car.Rampobj == null) Assert.Contains(car.transform.position.x, new float[] { -4, -2, 0, 2, 4 });
        }
    }
}
