// The Menu scene, played as a person taps it.
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the Menu scene through the inherited Play helper as text commands (taps on named page
/// methods, waits in seconds, typing, opening a page) and then checks the printed screen,
/// PlayerPrefs and the static flags the pages leave behind. Every test starts from the state Play's
/// constructor restores: cleared prefs, reset statics and a seeded random. Because of that, the
/// first-load values are the ones the game writes on its own. Taps that switch pages are usually
/// followed by a wait before the next tap or check.
/// </summary>
public class MenuTests : Play
{
    [Fact]
    public void First_load_opens_the_main_menu_and_sets_up_the_saved_data()
    {
        // Open only matches the page name on its own line directly under the Canvas, so this holds
        // when Menupage is a top-level open page, not when the name merely appears in the text.
        Assert.True(Open("Menupage"));
        // Screen prints each tappable control with the tap command that reaches it in square
        // brackets, so this shows the modes button is on screen and wired.
        Assert.Contains("[tap Menupage.ShowModesNow]", Screen());
        // PlayerPrefs were wiped in the constructor, so these are the game's first-run values: one
        // challenge unlocked, zero cash, and the car-unlock string checked character for
        // character.
        Assert.Equal(1, PlayerPrefs.GetInt(Upgradepage.Totalchallengesunlocked));
        Assert.Equal(0, PlayerPrefs.GetInt(Upgradepage.Totalcash));
        Assert.Equal("100000000", PlayerPrefs.GetString(Upgradepage.Bikesunlocked));
    }

    /// <summary>
    /// Each case is a pipe-separated tap path that reaches a page from a different origin before
    /// the car choice. The fifth case visits a challenge, backs out and then goes through
    /// day/night, so the later origin must win over the earlier mission selection.
    /// </summary>
    [Theory]
    [InlineData("tap Modeselectionpage.EndLessClick", "Modeselectionpage")]
    [InlineData("tap Modeselectionpage.ShowChallengeselection|wait 1|tap Missionselectionpage.Challengeclicked 0", "Missionselectionpage")]
    [InlineData("tap Modeselectionpage.Multiplayerbuttonclick", "Upgradepage")]
    [InlineData("tap Modeselectionpage.ShowMenunow|wait 1|tap Menupage.ShowDayNightmodepage|wait 1|tap Daynightmodeselection.Onewayclicked false", "Daynightmodeselection")]
    [InlineData("tap Modeselectionpage.ShowChallengeselection|wait 1|tap Missionselectionpage.Challengeclicked 0|wait 1|tap Upgradepage.BackBtnClick|wait 1|tap Missionselectionpage.ShowMenunow|wait 1|tap Menupage.ShowDayNightmodepage|wait 1|tap Daynightmodeselection.Onewayclicked false", "Daynightmodeselection")]
    public void Menu_after_a_race_reopens_the_page_the_player_came_from(string taps, string page)
    {
        Do("tap Menupage.ShowModesNow", "wait 1");
        // Split turns one case string into separate commands, letting a single InlineData carry a
        // multi-step path.
        Do(taps.Split('|'));
        // The race runs for six seconds before the pause. Home then Next takes the player back to
        // the Menu scene, and the 1.1-second wait comes before the scene and page checks.
        Do("wait 1", "tap Upgradepage.Startrace", "wait 6", "tap UIcontrol.Showpauseset", "tap UIcontrol.Homeclicked", "tap UIcontrol.Nextbuttonclicked", "wait 1.1");
        Assert.Equal("Menu", Engine.SceneName);
        Assert.True(Open(page));
        // The return goes straight to the remembered page, so the main menu must stay closed.
        Assert.False(Open("Menupage"));
        // Mission selection is open exactly when it is the expected page, which shows the fifth
        // case's earlier visit leaves no mission page behind.
        Assert.Equal(page == "Missionselectionpage", Open("Missionselectionpage"));
    }

    [Fact]
    public void Modes_page_shows_the_cash_and_reaches_every_mode()
    {
        // Cash starts at zero, so adding 250 should make the modes page print exactly "250".
        Upgradepage.Addcash(250);
        Do("tap Menupage.ShowModesNow", "wait 1");
        Assert.Contains("Cash \"250\"", Screen());
        Do("tap Modeselectionpage.ShowDayNightmodeselection", "wait 1");
        Assert.True(Open("Daynightmodeselection"));
        // Day/night selection replaces the modes page rather than opening on top of it.
        Assert.False(Open("Modeselectionpage"));
        Do("tap Daynightmodeselection.Showmodespage", "wait 1");
        Do("tap Modeselectionpage.Multiplayerbuttonclick", "wait 1");
        // The multiplayer button sets a static flag on Menupage, and the later return to the main
        // menu clears it.
        Assert.True(Menupage.IsMultiplayer);
        Assert.Contains("Race  [tap Upgradepage.Startrace]", Screen());
        Do("tap Upgradepage.BackBtnClick", "wait 1", "tap Modeselectionpage.ShowStorenow", "wait 1");
        Assert.True(Open("Storepage"));
        Do("tap Storepage.BackBtnClick", "wait 1", "tap Modeselectionpage.ShowMenunow", "wait 1");
        Assert.True(Open("Menupage"));
        Assert.False(Menupage.IsMultiplayer);
    }

    [Fact]
    public void Challenges_page_locks_by_the_unlocked_count_and_starts_only_unlocked_ones()
    {
        // Taps pass zero-based indices. With six challenges unlocked, index 5 is Challenge6 and
        // shows a Title line, while index 6 is Challenge7 and shows a Lock line.
        PlayerPrefs.SetInt(Upgradepage.Totalchallengesunlocked, 6);
        Do("tap Menupage.ShowModesNow", "wait 1", "tap Modeselectionpage.ShowChallengeselection", "wait 1");
        string screen = Screen();
        // The scrollbar's start position follows the unlocked count; with six unlocked it prints
        // 0.40.
        Assert.Contains("Scrollbar at 0.40", screen);
        Assert.Contains("Challenge6  [tap Missionselectionpage.Challengeclicked 5]\n        Title", screen);
        Assert.Contains("Challenge7  [tap Missionselectionpage.Challengeclicked 6]\n        Lock", screen);
        // Tapping a locked challenge changes nothing: mission mode stays off and the unlocked
        // count stays at 6.
        Do("tap Missionselectionpage.Challengeclicked 6", "wait 1");
        Assert.False(Menupage.Missionmode);
        Assert.Equal(6, PlayerPrefs.GetInt(Upgradepage.Totalchallengesunlocked));
        Do("tap Missionselectionpage.Challengeclicked 5", "wait 1");
        // An unlocked tap turns mission mode on, stores the same zero-based index in
        // UIcontrol.Missionnumber and opens the car choice.
        Assert.True(Menupage.Missionmode);
        Assert.Equal(5, UIcontrol.Missionnumber);
        Assert.True(Open("Upgradepage"));
    }

    [Fact]
    public void Day_night_popup_sets_the_lighting_and_the_lanes_then_opens_the_car_choice()
    {
        // The bool argument picks night, and the two-way button picks two-way lanes; then the car
        // choice opens.
        Do("tap Menupage.ShowDayNightmodepage", "wait 1", "tap Daynightmodeselection.Twowayclicked true", "wait 1");
        Assert.True(Menupage.Nightmode);
        Assert.True(Menupage.Checkistwoway);
        Assert.True(Open("Upgradepage"));
        // Going back and taking the one-way button with false clears both flags, so each choice
        // overwrites the last one rather than adding to it.
        Do("tap Upgradepage.BackBtnClick", "wait 1", "tap Daynightmodeselection.Onewayclicked false");
        Assert.False(Menupage.Nightmode);
        Assert.False(Menupage.Checkistwoway);
    }

    [Fact]
    public void Car_choice_races_only_an_unlocked_car()
    {
        Upgradepage.Addcash(70);
        Do("tap Menupage.ShowModesNow", "wait 1", "tap Modeselectionpage.EndLessClick", "wait 1", "tap Upgradepage.Nextcar");
        // With only 70 cash, Nextcar shows the second car with a Lock line under it.
        Assert.Contains("Cash \"70\"\n    Car2\n    Lock", Screen());
        // Starting a race on a locked car does nothing: the scene is still Menu after 0.1 seconds.
        Do("tap Upgradepage.Startrace", "wait 0.1");
        Assert.Equal("Menu", Engine.SceneName);
        // Previouscar returns to car index 0, which races. A Loading screen shows first, then the
        // Game scene and a Gamecontrol player are up within 0.02 seconds.
        Do("tap Upgradepage.Previouscar", "tap Upgradepage.Startrace");
        Assert.Contains("Loading", Screen());
        Do("wait 0.02");
        Assert.Equal("Game", Engine.SceneName);
        Assert.Equal(0, Upgradepage.Bikeindexvalue);
        Assert.NotNull(Player);
    }

    [Fact]
    public void Store_opens_with_two_buy_buttons_pulsing()
    {
        // After 0.8 seconds both randomly picked buttons are scaled away from one, which is how
        // their pulse shows; the seed set in Play makes the pick repeat from run to run.
        Do("tap Menupage.ShowModesNow", "wait 1", "tap Modeselectionpage.ShowStorenow", "wait 0.8");
        var store = Storepage.Obj;
        Assert.NotEqual(store.randomIndex, store.randomIndex2);
        Assert.NotEqual(Vector3.one, store.RemButBtns[store.randomIndex].transform.localScale);
        Assert.NotEqual(Vector3.one, store.RemButBtns[store.randomIndex2].transform.localScale);
        // BuyBtns[2] is not among the RemButBtns candidates, so it can never be one of the pulsing
        // pair.
        Assert.DoesNotContain(store.BuyBtns[2], store.RemButBtns);
    }

    [Theory]
    [InlineData("tap Menupage.ShowModesNow|wait 1|tap Modeselectionpage.ShowStorenow", "Modeselectionpage")]
    [InlineData("tap Menupage.ShowModesNow|wait 1|tap Modeselectionpage.ShowChallengeselection|wait 1|tap Missionselectionpage.ShowStorenow", "Missionselectionpage")]
    public void Store_back_opens_just_the_page_it_came_from(string taps, string page)
    {
        Do(taps.Split('|'));
        Do("wait 1", "tap Storepage.BackBtnClick", "wait 1");
        Assert.True(Open(page));
        // Back opens only the origin page: both the car choice and the store itself must be
        // closed.
        Assert.False(Open("Upgradepage"));
        Assert.False(Open("Storepage"));
    }

    [Fact]
    public void Store_back_with_no_origin_opens_the_car_choice()
    {
        // Calling Storeup directly from the multiplayer car choice reaches the store without any
        // store button, so back falls through to Upgradepage.
        Do("tap Menupage.ShowModesNow", "wait 1", "tap Modeselectionpage.Multiplayerbuttonclick", "wait 1");
        Storepage.Obj.Storeup();
        Do("tap Storepage.BackBtnClick", "wait 1");
        Assert.True(Open("Upgradepage"));
    }

    [Fact]
    public void Settings_turn_the_sound_off_and_on()
    {
        // Sound off sets AudioListener.volume to 0 and swaps the button to Soundon; sound on
        // restores 1 and swaps it back.
        Do("tap Menupage.ShowSettingsnow", "wait 1", "tap Settingspage.Soundofffunc");
        Assert.Equal(0, AudioListener.volume);
        Assert.Contains("Soundon  [tap Settingspage.Soundonfunc]", Screen());
        Do("tap Settingspage.Soundonfunc");
        Assert.Equal(1, AudioListener.volume);
        Assert.Contains("Soundoff  [tap Settingspage.Soundofffunc]", Screen());
        Do("tap Settingspage.ShowMenunow", "wait 1");
        Assert.True(Open("Menupage"));
    }

    [Fact]
    public void Profile_saves_a_name_of_four_letters_or_more_and_then_stays_closed()
    {
        // "Bob" has three letters, so it is rejected with the validation message and no name key
        // is written.
        Do("open Profilepage", "type Profilepage._Inputfieldref Bob", "tap Profilepage.Continuebuttonclicked");
        Assert.Contains("Validation \"Name should contain more than 3 letters\"", Screen());
        Assert.False(PlayerPrefs.HasKey(Upgradepage.Username));
        // Picture index 2 is picked before the valid five-letter name, and both are saved together
        // on Continue.
        Do("tap Profilepage.Selecteduserpic 2", "type Profilepage._Inputfieldref Bobby", "tap Profilepage.Continuebuttonclicked");
        Assert.Equal("Bobby", PlayerPrefs.GetString(Upgradepage.Username));
        Assert.Equal(2, PlayerPrefs.GetInt(Upgradepage.Selecteduserpicindex));
        // Once a name is stored, opening Profilepage again leaves it closed.
        Do("open Profilepage");
        Assert.False(Open("Profilepage"));
    }

    [Fact]
    public void Achievements_and_leaderboards_reach_the_sign_in_stand_in()
    {
        // Play's constructor sends the error stream to TextWriter.Null, so it is redirected here
        // to capture what the sign-in calls write when nobody is signed in.
        var log = new StringWriter();
        System.Console.SetError(log);
        Do("tap Menupage.Showachievements", "tap Menupage.Showleaderboard");
        Assert.Contains("achievements: not signed in", log.ToString());
        Assert.Contains("leaderboards: not signed in", log.ToString());
    }

    [Fact]
    public void Unlock_all_buttons_hide_once_everything_is_unlocked()
    {
        Do("tap Menupage.ShowModesNow", "wait 1", "tap Modeselectionpage.ShowChallengeselection", "wait 1");
        Assert.Contains("Unlockallchallenges", Screen());
        // Fifteen unlocked challenges and a nine-character car string of all ones make both
        // unlock-all buttons disappear; the checks come after the page is reopened.
        PlayerPrefs.SetInt(Upgradepage.Totalchallengesunlocked, 15);
        PlayerPrefs.SetString(Upgradepage.Bikesunlocked, "111111111");
        Do("tap Missionselectionpage.Showmodenow", "wait 1", "tap Modeselectionpage.ShowChallengeselection", "wait 1");
        Assert.DoesNotContain("Unlockallchallenges", Screen());
        // Index 14, the last of the fifteen, is now playable and opens a car choice with no
        // Unlockallcars button.
        Do("tap Missionselectionpage.Challengeclicked 14", "wait 1");
        Assert.True(Open("Upgradepage"));
        Assert.DoesNotContain("Unlockallcars", Screen());
    }
}
