/*
 * Drives the menu, garage, level and result scripts through the engine set up by Play, loading
 * scenes by build index: 1 holds the menu and garage, 2 a level, 3 the result screen. Each test
 * writes PlayerPrefs and statics before Load, because the scene's scripts read them as they start.
 * Handlers are then called directly, time is moved on with Run, and saved values, active panels
 * and ad counters are checked.
 */
using admob;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;
using static Scenes;

/// <summary>The rules and branches the jobs rest on, each a path that the job tests do not take.</summary>
public class RuleTests : Play
{
    /// <summary>
    /// Setting is_music and isNotShowAdd to true makes this load act like a return to the menu. A
    /// saved Sound of 0 must then mute bg_music, swap the sound icons and open level selection
    /// without the loading panel. isNotShowAdd is cleared again afterwards.
    /// </summary>
    [Fact]
    public void Later_menu_loads_restore_muted_sound_and_next_skips_to_level_selection()
    {
        mainUI.is_music = true;
        mainUI.isNotShowAdd = true;
        PlayerPrefs.SetInt("Sound", 0);
        Load(1);
        var ui = Find<mainUI>("mainUI");
        Assert.Equal(0f, Find<AudioSource>("bg_music").volume);
        Assert.True(ui.soundOff.activeSelf);
        Assert.False(ui.soundOn.activeSelf);
        Assert.True(ui.levelSelection.activeSelf);
        Assert.False(ui.loading.activeSelf);
        Assert.False(mainUI.isNotShowAdd);
    }

    /// <summary>
    /// Calling level2 on the non-interactable button still saves SelectLevel 2, but the garage
    /// canvas stays off. Environment 1 only opens after MountainOpen is 1. Before that, it shows
    /// msg1Panel and keeps the selection open.
    /// </summary>
    [Fact]
    public void A_locked_level_or_environment_stays_shut()
    {
        Load(1);
        var ui = Find<mainUI>("mainUI");
        var levels = Find<level_selection>("GameObject");
        Assert.False(levels.button[1].GetComponent<Button>().interactable);
        levels.level2();
        Assert.Equal(2, PlayerPrefs.GetInt("SelectLevel"));
        Assert.False(Find<Canvas>("VehicleSelectionCan").enabled);

        ui.enviromentSel.SetActive(true);
        ui.env_selection(1);
        Run(0.1f);
        Assert.True(ui.msg1Panel.activeSelf);
        Assert.True(ui.enviromentSel.activeSelf);
        ui.pannel_cross();
        Assert.False(ui.msg1Panel.activeSelf);
        PlayerPrefs.SetInt("MountainOpen", 1);
        ui.env_selection(1);
        Run(0.1f);
        Assert.Equal(1, PlayerPrefs.GetInt("SelectEnviroment"));
        Assert.False(ui.enviromentSel.activeSelf);
    }

    /// <summary>
    /// With 4000 coins, colour 5 is out of reach, so the not-enough panel shows, the select button
    /// is hidden and the colour's lock (clr_val[4], zero-based) stays. Colour 2 is already unlocked
    /// by Vehicle1Clr2Unlock, so it applies paint2 and costs nothing.
    /// </summary>
    [Fact]
    public void Paint_not_covered_shows_not_enough_and_a_bought_colour_is_free()
    {
        PlayerPrefs.SetInt("TotalCoins", 4000);
        PlayerPrefs.SetInt("Vehicle1Clr2Unlock", 1);
        Load(1);
        var garage = Find<vehicle_selection>("VehicleSelectionCan");
        garage.bus1_color_change(5);
        Assert.True(garage.not_enough_coin.activeSelf);
        Assert.False(garage.select_btn.activeSelf);
        Assert.True(garage.clr_val[4].activeSelf);
        Assert.Equal(4000, PlayerPrefs.GetInt("TotalCoins"));
        garage.bus1_color_change(2);
        Assert.Equal("paint2", garage.vehicle1.GetComponent<Renderer>().materials[1].name);
        Assert.False(garage.not_enough_coin.activeSelf);
        Assert.True(garage.select_btn.activeSelf);
        Assert.Equal(4000, PlayerPrefs.GetInt("TotalCoins"));
    }

    /// <summary>
    /// After a finished video, colour 1 is bought from 800 coins and leaves 300. The 500 is taken
    /// off the saved total, and Coin_text shows the new value.
    /// </summary>
    [Fact]
    public void Paint_after_a_video_takes_the_price_off_the_saved_coins()
    {
        PlayerPrefs.SetInt("TotalCoins", 800);
        Load(1);
        Video(ShowResult.Finished);
        Find<AdManager>("VehicleSelectionCan").ShowAd();
        Find<vehicle_selection>("VehicleSelectionCan").bus1_color_change(1);
        Assert.Equal(300, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal("300", Label("Coin_text"));
    }

    /// <summary>
    /// A skipped video still opens the rewarded panel but adds no coins. The panel is still up at
    /// 2.4 s and gone by 2.6 s.
    /// </summary>
    [Fact]
    public void A_video_that_does_not_finish_gives_nothing()
    {
        PlayerPrefs.SetInt("TotalCoins", 100);
        PlayerPrefs.SetInt("SelectLevel", 1);
        Load(1);
        var ads = Find<AdManager>("VehicleSelectionCan");
        Video(ShowResult.Skipped);
        ads.ShowAd();
        Assert.True(ads.rewarded.activeSelf);
        Assert.Equal(100, PlayerPrefs.GetInt("TotalCoins"));
        Run(2.4f);
        Assert.True(ads.rewarded.activeSelf);
        Run(0.2f);
        Assert.False(ads.rewarded.activeSelf);

        // After 121 s in the level, watch_video with no ad ready shows video_fail, leaves
        // timeScale at 1, and the next frame ends on the result scene.
        Load(2);
        var level = Find<level_handelling>("level_handelling");
        Run(121f);
        Advertisement.ready = false;
        level.watch_video();
        Assert.True(level.video_fail.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Engine.Frame(0);
        Assert.Equal(3, Scene);

        Load(2);
        var bus = GameObject.FindGameObjectWithTag("vehicle");
        for (int i = 0; i < 3; i++)
        {
            // Three hits on Blocker, 0.6 s apart; the skipped video afterwards still clears i_hit
            // and goes to the result scene.
            bus.SendMessage("OnCollisionEnter", new Collision(GameObject.Find("Blocker")));
            Run(0.6f);
        }
        Video(ShowResult.Skipped);
        Find<level_handelling>("level_handelling").watch_video();
        Assert.Equal(0, level_handelling.i_hit);
        Engine.Frame(0);
        Assert.Equal(3, Scene);
    }

    /// <summary>
    /// 100 stays and then an exit empty the bar, and 149 more stays are not enough. So completion
    /// takes 150 stays in a row, counted again from zero after each exit.
    /// </summary>
    [Fact]
    public void Leaving_the_parking_point_before_150_steps_resets_the_bar()
    {
        PlayerPrefs.SetInt("SelectLevel", 1);
        Load(2);
        var bus = GameObject.FindGameObjectWithTag("vehicle");
        var zone = Find<Collider>("parking_point");
        for (int i = 0; i < 100; i++) bus.SendMessage("OnTriggerStay", zone);
        bus.SendMessage("OnTriggerExit", zone);
        Assert.Equal(0f, Find<Image>("filled").fillAmount);
        for (int i = 0; i < 149; i++) bus.SendMessage("OnTriggerStay", zone);
        Assert.False(player.is_complete);
        Assert.False(bus.GetComponent<Rigidbody>().isKinematic);
    }

    /// <summary>
    /// Level 14 turns on the first snow object, paints the bus and door with colour 2, puts the bus
    /// at bus_pos[4] and sets the night skybox.
    /// </summary>
    [Fact]
    public void Level_14_turns_the_bus_at_its_start_and_paints_the_door()
    {
        PlayerPrefs.SetInt("SelectLevel", 14);
        PlayerPrefs.SetInt("VehicleColorSelected", 2);
        Load(2);
        var level = Find<level_handelling>("level_handelling");
        Assert.True(level.snow[0].activeSelf);
        Assert.Equal("paint2", level.vehicle1.GetComponent<Renderer>().materials[1].name);
        Assert.Equal("door2", level.door.GetComponent<Renderer>().materials[0].name);
        Assert.Equal(level.bus_pos[4].transform.position, level.vehicle1.transform.position);
        Assert.Equal(level.bus_pos[4].transform.rotation, level.vehicle1.transform.rotation);
        Assert.Same(level.SkyNight, RenderSettings.skybox);
    }

    /// <summary>
    /// With no video ready, leaving the garage shows one Admob interstitial within 0.12 s and no
    /// Unity video. In the level, a ready video is shown on pause. Pause turns off the steering
    /// wheel chosen by changeControl, and resume turns it back on.
    /// </summary>
    [Fact]
    public void Ads_prefer_a_ready_video_and_pause_keeps_the_steering_wheel_off()
    {
        PlayerPrefs.SetInt("SelectLevel", 1);
        Load(1);
        Find<vehicle_selection>("VehicleSelectionCan").VehicleSelSelect();
        Run(0.12f);
        Assert.Equal(1, Admob.Instance().interstitialsShown);
        Assert.Empty(Advertisement.shown);

        Load(2);
        var controls = Find<playUI>("playUI");
        var car = GameObject.FindGameObjectWithTag("vehicle").GetComponent<RCCCarControllerV2>();
        Video(ShowResult.Finished);
        controls.changeControl();
        controls.pause();
        Assert.Equal(new[] { "video" }, Advertisement.shown);
        Assert.False(car.steeringWheelControl);
        controls.resume();
        Assert.True(car.steeringWheelControl);
    }

    /// <summary>
    /// A failed level shows levelFail and keeps 100 coins. Completing it with i_hit at 0 adds 100,
    /// giving 200. HighestLevel stays 5 because level 2 is below it.
    /// </summary>
    [Fact]
    public void Result_of_a_failed_or_replayed_level_keeps_the_highest()
    {
        PlayerPrefs.SetInt("TotalCoins", 100);
        PlayerPrefs.SetInt("TotalTime", 10);
        PlayerPrefs.SetInt("SelectLevel", 2);
        PlayerPrefs.SetInt("HighestLevel", 5);
        player.is_complete = false;
        Load(3);
        var end = Find<level_end>("level_end");
        Assert.True(end.levelFail.activeSelf);
        Assert.False(end.levelComplete.activeSelf);
        Assert.Equal("100", Label("Coin_text"));
        Assert.Equal(100, PlayerPrefs.GetInt("TotalCoins"));

        player.is_complete = true;
        level_handelling.i_hit = 0;
        Load(3);
        Assert.Equal(200, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal(5, PlayerPrefs.GetInt("HighestLevel"));
    }
}
