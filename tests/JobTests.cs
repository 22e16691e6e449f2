/*
 * Xunit facts that each start in one scene and drive it as the example does: Run for frames,
 * direct handler calls, and SendMessage for physics. They then assert on panels, labels,
 * PlayerPrefs, the ad counters and static game flags. Saved values and static flags such as
 * player.is_complete and level_handelling.i_hit are set before a scene is entered, so its scripts
 * see them from their first frame. Where a scene change is asserted, a frame is run first, because
 * LoadLevel only records the index and the swap happens at the end of a frame.
 */
using System;
using System.Linq;
using admob;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;
using static Scenes;

/// <summary>One test a job of ../shared/jobs.md, started where the job starts.</summary>
public class JobTests : Play
{
    [Fact]
    public void Splash_loads_the_menu_three_seconds_after_start()
    {
        // At time scale 0 a frame adds no time, and the assert below shows it is back at 1 by 2.9
        // s, while the scene is still 0.
        Time.timeScale = 0;
        Run(2.9f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0, Scene);
        Run(0.2f);
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void Menu_start_shows_ads_loading_then_the_menu_with_coins()
    {
        // Saved before entry, so the coin label can show 250 once the menu appears.
        PlayerPrefs.SetInt("TotalCoins", 250);
        Load(1);
        var ui = Find<mainUI>("mainUI");
        Assert.NotNull(Advertisement.gameId);
        Assert.Equal("defaultBanner", Admob.Instance().banner);
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.True(ui.loading.activeSelf);
        Assert.False(ui.mainMenu.activeSelf);
        // By 1.1 s one interstitial has been shown; by 7.1 s the loading panel has given way to
        // the main menu and the coin bar.
        Run(1.1f);
        Assert.Equal(1, Admob.Instance().interstitialsShown);
        Run(6f);
        Assert.False(ui.loading.activeSelf);
        Assert.True(ui.mainMenu.activeSelf);
        Assert.True(ui.coin_bar.activeSelf);
        Assert.Equal("250", Label("Coin_text"));
    }

    [Fact]
    public void Sound_flips_with_each_press_and_clicks_only_when_on()
    {
        Load(1);
        var ui = Find<mainUI>("mainUI");
        var click = Find<AudioSource>("click");
        // The press that turns sound off still plays the click, and it sets Sound to 0 and the
        // music volume to 0.
        ui.sound_on();
        Assert.True(click.isPlaying);
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.True(ui.soundOff.activeSelf);
        Assert.False(ui.soundOn.activeSelf);
        Assert.Equal(0f, Find<AudioSource>("bg_music").volume);
        // isPlaying is only ever set by Play, so clearing it shows whether a later press clicked:
        // level1 is silent while sound is off, and so is the press that turns it back on.
        click.isPlaying = false;
        Find<level_selection>("GameObject").level1();
        ui.sound_on();
        Assert.False(click.isPlaying);
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.True(ui.soundOn.activeSelf);
        Assert.Equal(1f, Find<AudioSource>("bg_music").volume);
        Find<level_selection>("GameObject").level1();
        Assert.True(click.isPlaying);
    }

    [Fact]
    public void Menu_screens_show_one_panel_at_a_time()
    {
        Load(1);
        var ui = Find<mainUI>("mainUI");
        var canvas = Find<Canvas>("VehicleSelectionCan");
        ui.Play();
        Assert.True(ui.levelSelection.activeSelf);
        Assert.False(ui.mainMenu.activeSelf);
        ui.backFromLevlSel();
        Assert.True(ui.mainMenu.activeSelf);
        Assert.False(ui.levelSelection.activeSelf);
        // The environment panel is built hidden, so it is shown by hand to see backFromEnvSel hide
        // it; the canvas below is enabled for the same reason.
        ui.enviromentSel.SetActive(true);
        ui.backFromEnvSel();
        Assert.False(ui.enviromentSel.activeSelf);
        canvas.enabled = true;
        ui.backFromVehicleSel();
        Assert.False(canvas.enabled);
        Assert.True(ui.levelSelection.activeSelf);
        ui.quit();
        Assert.True(ui.quitPannel.activeSelf);
        ui.no();
        Assert.False(ui.quitPannel.activeSelf);
        // no only hides the panel, and the quit flag stays false until yes.
        Assert.False(Application.quit);
        ui.yes();
        Assert.True(Application.quit);
    }

    [Fact]
    public void Environment_opens_the_level_screen_with_the_buttons_set()
    {
        Load(1);
        var ui = Find<mainUI>("mainUI");
        var levels = Find<level_selection>("GameObject");
        ui.enviromentSel.SetActive(true);
        PlayerPrefs.SetInt("SelectEnviroment", 2);
        PlayerPrefs.SetInt("HighestLevel", 4);
        // With HighestLevel 4, button[4] (level 5) opens and button[5] (level 6) stays locked. The
        // chosen environment 0 replaces the saved 2.
        ui.env_selection(0);
        // Five frames pass before the checks, so anything the press leaves for later frames has
        // run.
        Run(0.1f);
        Assert.Equal(0, PlayerPrefs.GetInt("SelectEnviroment"));
        Assert.True(levels.button[4].GetComponent<Button>().interactable);
        Assert.False(levels.button[5].GetComponent<Button>().interactable);
        Assert.True(ui.levelSelection.activeSelf);
        Assert.False(ui.enviromentSel.activeSelf);
    }

    [Fact]
    public void Links_open_the_store_and_share_sends_the_body_through_the_chooser()
    {
        PlayerPrefs.SetInt("SelectLevel", 1);
        Load(1);
        var ui = Find<mainUI>("mainUI");
        Action[] links = { ui.rate_us, ui.more_games };
        foreach (var link in links)
        {
            // Cleared before each link, so a URL left by an earlier call cannot pass the check.
            Application.openedURL = null;
            link();
            Assert.StartsWith("https://play.google.com/store/", Application.openedURL);
        }
        ui.share();
        // GetStatic returns the same object for a class and field, so this is the activity the
        // share call used, and its recorded calls can be read back.
        var activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        var started = activity.calls.Last();
        Assert.Equal("startActivity", started.method);
        // createChooser came from CallStatic, which returns a new object that records that call,
        // so its first call holds the intent passed in. String constants read back as their field
        // names, hence ACTION_SEND and EXTRA_TEXT.
        var chooser = (AndroidJavaObject)started.args[0];
        Assert.Equal("createChooser", chooser.calls[0].method);
        var intent = (AndroidJavaObject)chooser.calls[0].args[0];
        Assert.Equal(new object[] { "ACTION_SEND" }, intent.calls.Single(c => c.method == "setAction").args);
        Assert.Equal(new object[] { "text/plain" }, intent.calls.Single(c => c.method == "setType").args);
        var extra = intent.calls.Single(c => c.method == "putExtra").args;
        Assert.Equal("EXTRA_TEXT", extra[0]);
        Assert.StartsWith("Download", (string)extra[1]);

        Load(2);
        var controls = Find<playUI>("playUI");
        // These delegates keep their playUI instance after the next load clears the engine's
        // object list, so they can be checked alongside level_end's link.
        links = new Action[] { controls.rateUs, controls.moreGames, controls.tuk_tuk_Add };
        Load(3);
        links = links.Append(Find<level_end>("level_end").rateUs).ToArray();
        foreach (var link in links)
        {
            Application.openedURL = null;
            link();
            Assert.StartsWith("https://play.google.com/store/", Application.openedURL);
        }
    }

    [Fact]
    public void Level_selection_opens_levels_up_to_one_past_the_highest_and_pages()
    {
        // HighestLevel 1 opens buttons 0 and 1 (levels 1 and 2) and locks button 2.
        PlayerPrefs.SetInt("HighestLevel", 1);
        Load(1);
        var levels = Find<level_selection>("GameObject");
        var canvas = Find<Canvas>("VehicleSelectionCan");
        Assert.True(levels.button[0].GetComponent<Button>().interactable);
        Assert.True(levels.button[1].GetComponent<Button>().interactable);
        Assert.False(levels.button[2].GetComponent<Button>().interactable);
        levels.level2();
        Assert.Equal(2, PlayerPrefs.GetInt("SelectLevel"));
        Assert.True(canvas.enabled);
        // With two groups, the last page disables right and the first page disables left.
        levels.press_right();
        Assert.True(levels.group2.activeSelf);
        Assert.False(levels.group1.activeSelf);
        Assert.False(levels.right.GetComponent<Button>().interactable);
        levels.press_left();
        Assert.True(levels.group1.activeSelf);
        Assert.False(levels.group2.activeSelf);
        Assert.False(levels.left.GetComponent<Button>().interactable);
    }

    [Fact]
    public void Garage_shows_one_vehicle_with_its_colour_locks()
    {
        // This unlocks only colour 1 of vehicle 2, so its lock clr_val[0] is hidden while vehicle
        // 2 shows and shown again for vehicle 3.
        PlayerPrefs.SetInt("Vehicle2Clr1Unlock", 1);
        Load(1);
        var garage = Find<vehicle_selection>("VehicleSelectionCan");
        Assert.Equal(new[] { true, false, false }, garage.vehicles.Select(v => v.activeSelf));
        Assert.False(garage.right.GetComponent<Button>().interactable);
        Assert.All(garage.clr_val, l => Assert.True(l.activeSelf));
        // press_left raises the vehicle index and press_right lowers it; at index 0 right is
        // disabled, and at index 2 left is.
        garage.press_left();
        Assert.Equal(new[] { false, true, false }, garage.vehicles.Select(v => v.activeSelf));
        Assert.Equal(1, PlayerPrefs.GetInt("VehicleSelection"));
        Assert.True(garage.right.GetComponent<Button>().interactable);
        Assert.False(garage.clr_val[0].activeSelf);
        garage.press_left();
        Assert.Equal(2, PlayerPrefs.GetInt("VehicleSelection"));
        Assert.False(garage.left.GetComponent<Button>().interactable);
        Assert.True(garage.clr_val[0].activeSelf);
        garage.press_right();
        Assert.Equal(1, PlayerPrefs.GetInt("VehicleSelection"));
        Assert.True(garage.left.GetComponent<Button>().interactable);
    }

    [Fact]
    public void Paint_buys_a_locked_colour_with_the_saved_coins()
    {
        // 3000 coins buy colour 1 for 1000, leaving 2000 both saved and on the label.
        PlayerPrefs.SetInt("TotalCoins", 3000);
        Load(1);
        var garage = Find<vehicle_selection>("VehicleSelectionCan");
        garage.press_left();
        garage.bus1_color_change(1);
        // vehicle2 has 11 slots. The paint lands in the last, index 10, and reads back as paint1
        // only because the whole array was set back.
        Assert.Equal("paint1", garage.vehicle2.GetComponent<Renderer>().materials[10].name);
        Assert.Equal(2000, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal("2000", Label("Coin_text"));
        Assert.False(garage.clr_val[0].activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Vehicle2Clr1Unlock"));
        Assert.True(garage.select_btn.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("VehicleColorSelected"));
    }

    [Fact]
    public void Video_for_coins_adds_500_when_finished()
    {
        // A finished video adds 500, so 1200 becomes 1700, and both panels end hidden.
        PlayerPrefs.SetInt("TotalCoins", 1200);
        Load(1);
        var ads = Find<AdManager>("VehicleSelectionCan");
        ads.not_enough_coin.SetActive(true);
        Video(ShowResult.Finished);
        ads.ShowAd();
        Assert.Equal(1700, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal("1700", Label("Coin_text"));
        Assert.False(ads.not_enough_coin.activeSelf);
        Assert.False(ads.rewarded.activeSelf);
    }

    [Fact]
    public void Start_the_level_shows_an_ad_and_loads_scene_2()
    {
        PlayerPrefs.SetInt("SelectLevel", 1);
        Load(1);
        var garage = Find<vehicle_selection>("VehicleSelectionCan");
        Video(ShowResult.Finished);
        // Selecting hides the coin bar and every vehicle and shows loading at once; within six
        // frames one video is shown and the canvas is disabled.
        garage.VehicleSelSelect();
        Assert.True(garage.loading.activeSelf);
        Assert.False(garage.coin_bar.activeSelf);
        Assert.All(garage.vehicles, v => Assert.False(v.activeSelf));
        Run(0.12f);
        Assert.Equal(new[] { "video" }, Advertisement.shown);
        Assert.False(garage.GetComponent<Canvas>().enabled);
        // Scene 2 has not loaded 4.02 s after the press but has by 4.32 s.
        Run(3.9f);
        Assert.Equal(1, Scene);
        Run(0.3f);
        Assert.Equal(2, Scene);

        Load(1);
        // mainUI's own VehicleSelSelect also shows loading and reaches scene 2 within 5.1 s.
        Find<mainUI>("mainUI").VehicleSelSelect();
        Assert.True(Find<mainUI>("mainUI").loading.activeSelf);
        Run(5.1f);
        Assert.Equal(2, Scene);
    }

    [Fact]
    public void Level_setup_activates_the_selected_level_vehicle_colour_and_weather()
    {
        PlayerPrefs.SetInt("SelectLevel", 2);
        PlayerPrefs.SetInt("VehicleSelection", 2);
        PlayerPrefs.SetInt("VehicleColorSelected", 3);
        PlayerPrefs.SetInt("Sound", 0);
        Load(2);
        var level = Find<level_handelling>("level_handelling");
        // SelectLevel 2 shows only level[1], while VehicleSelection 2 shows only vehicles_[2]: the
        // saved level is one-based and the vehicle zero-based.
        Assert.Equal(Enumerable.Range(0, 15).Select(i => i == 1), level.level.Select(l => l.activeSelf));
        Assert.Equal(new[] { false, false, true }, level.vehicles_.Select(v => v.activeSelf));
        var paint = level.vehicle3.GetComponent<Renderer>().materials;
        // Colour 3 lands as paint3 in the listed slots of bus3's 21. Slot 8 keeps the null the
        // builder left, so unlisted slots are untouched.
        Assert.All(new[] { 4, 5, 6, 7, 11, 14, 15, 18, 20 }, i => Assert.Equal("paint3", paint[i].name));
        Assert.Null(paint[8]);
        Assert.Equal(new[] { false, false, true }, level.rain.Select(r => r.activeSelf));
        Assert.All(level.snow, s => Assert.False(s.activeSelf));
        Assert.Same(level.SkyNight, RenderSettings.skybox);
        // The chosen vehicle stands at bus_pos[0], lives start at 3, and Sound 0 mutes Bg.
        Assert.Equal(level.bus_pos[0].transform.position, level.vehicle3.transform.position);
        Assert.Equal(3, level_handelling.i_hit);
        Assert.Equal(0f, Find<AudioSource>("Bg").volume);
        Run(1.1f);
        // After 1.1 s the countdown label reads 01 : 58, minutes and seconds left.
        Assert.Equal("01 : 58", Label("Time"));
    }

    [Fact]
    public void Countdown_asks_for_a_video_at_time_out_and_a_finished_one_gives_10_seconds()
    {
        PlayerPrefs.SetInt("SelectLevel", 1);
        Load(2);
        var level = Find<level_handelling>("level_handelling");
        Run(45.3f);
        // The label and TotalTime agree: 1 × 60 + 14 = 74 seconds left after 45.3 s of level 1.
        Assert.Equal("01 : 14", Label("Time"));
        Assert.Equal(74, PlayerPrefs.GetInt("TotalTime"));
        // 75 more seconds run the countdown out: the video offer appears and the time scale drops
        // to 0.
        Run(75f);
        Assert.True(level.video_pannel.activeSelf);
        Assert.Equal("Watch Video To Get More Time", Label("reward_Text"));
        Assert.Equal(0f, Time.timeScale);
        Video(ShowResult.Finished);
        level.watch_video();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(level.video_pannel.activeSelf);
        // Just over a second after the finished video, the label reads 00 : 08, consistent with
        // the 10 seconds it gives.
        Run(1.01f);
        Assert.Equal("00 : 08", Label("Time"));
        level.skip();
        // A zero-length frame still performs the scene swap that skip asked for.
        Engine.Frame(0);
        Assert.Equal(3, Scene);
    }

    [Fact]
    public void Hits_take_lives_and_the_third_offers_a_video_for_an_extra_hit()
    {
        PlayerPrefs.SetInt("SelectLevel", 1);
        Load(2);
        var level = Find<level_handelling>("level_handelling");
        var bus = GameObject.FindGameObjectWithTag("vehicle");
        var hit = new Collision(GameObject.Find("Blocker"));
        var zone = Find<Collider>("parking_point");
        // Hits arrive as OnCollisionEnter with the Blocker, and the first drops the lives label to
        // 02.
        bus.SendMessage("OnCollisionEnter", hit);
        Assert.Equal("02", Label("lives_text"));
        bus.SendMessage("OnTriggerStay", zone);
        Run(0.4f);
        // A hit 0.4 s after the first leaves i_hit at 2, while one 0.6 s after it counts, even
        // though the bus is still in the parking zone.
        bus.SendMessage("OnCollisionEnter", hit);
        Assert.Equal(2, level_handelling.i_hit);
        Run(0.2f);
        bus.SendMessage("OnCollisionEnter", hit);
        Assert.Equal("01", Label("lives_text"));
        // At one life no offer appears yet. The next counted hit, after leaving the zone, reaches
        // 00, freezes time and offers a video; finishing it restores 01.
        Assert.False(level.video_pannel.activeSelf);
        bus.SendMessage("OnTriggerExit", zone);
        Run(0.6f);
        bus.SendMessage("OnCollisionEnter", hit);
        Assert.Equal("00", Label("lives_text"));
        Assert.True(level.video_pannel.activeSelf);
        Assert.Equal("Watch Video To Get Extra Hit", Label("reward_Text"));
        Assert.Equal(0f, Time.timeScale);
        Video(ShowResult.Finished);
        level.watch_video();
        Assert.Equal("01", Label("lives_text"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Parking_150_steps_completes_the_level_and_loads_the_result()
    {
        PlayerPrefs.SetInt("SelectLevel", 1);
        Load(2);
        var bus = GameObject.FindGameObjectWithTag("vehicle");
        var zone = Find<Collider>("parking_point");
        // Stays are counted per message, not per second, so no frames run: 149 fill the bar to
        // 149/150, and the 150th completes.
        for (int i = 0; i < 149; i++) bus.SendMessage("OnTriggerStay", zone);
        Assert.Equal(149 / 150f, Find<Image>("filled").fillAmount, 5);
        Assert.False(player.is_complete);
        bus.SendMessage("OnTriggerStay", zone);
        Assert.True(player.is_complete);
        // Completion makes the bus kinematic, swaps the driving camera for the orbit camera, and
        // saves the remaining 3 lives as TotalHit.
        Assert.True(bus.GetComponent<Rigidbody>().isKinematic);
        Assert.False(Find<Camera>("RCCMainCamera").enabled);
        Assert.True(Find<Camera>("CameraRotate").enabled);
        Assert.True(Find<RotateAroundCamera>("CameraRotate").enabled);
        Assert.Equal(3, PlayerPrefs.GetInt("TotalHit"));
        // The result scene follows between 9.9 and 10.1 s later.
        Run(9.9f);
        Assert.Equal(2, Scene);
        Run(0.2f);
        Assert.Equal(3, Scene);
    }

    [Fact]
    public void Checkpoints_count_once_and_the_truck_parks_after_all_of_them()
    {
        PlayerPrefs.SetInt("SelectLevel", 1);
        Load(2);
        // One checkpoint is set for the level, so the truck zone fills nothing until it has been
        // passed.
        level_handelling.checkpoint = 1;
        var truck = GameObject.Find("FF_ARMY TRUCK");
        var zone = GameObject.Find("truck_point");
        var mark = GameObject.Find("checkpoint1");
        zone.SendMessage("OnTriggerStay", truck.GetComponent<Collider>());
        Assert.Equal(0f, Find<Image>("filled").fillAmount);
        // Entering the same mark twice counts once, plays the checkpoint sound and disables the
        // mark's renderer.
        mark.SendMessage("OnTriggerEnter", truck.GetComponent<Collider>());
        mark.SendMessage("OnTriggerEnter", truck.GetComponent<Collider>());
        Assert.Equal(1, arr_script.counter);
        Assert.True(Find<AudioSource>("checkpoint").isPlaying);
        Assert.False(mark.GetComponent<MeshRenderer>().enabled);
        // After the checkpoint, 150 stays park the truck: it becomes kinematic and the
        // congratulations sound plays.
        for (int i = 0; i < 150; i++) zone.SendMessage("OnTriggerStay", truck.GetComponent<Collider>());
        Assert.True(truck_stay.is_complete);
        Assert.True(truck.GetComponent<Rigidbody>().isKinematic);
        Assert.True(Find<AudioSource>("congratesSound").isPlaying);

        var arrow = GameObject.Find("arrow").transform;
        // A zero-length frame runs Update without moving time. With the arrow at (50, 0, 50), its
        // forward axis turns to (-1, 0, 0), straight at (0, 0, 50), where the parking point and
        // icon stand.
        arrow.position = new Vector3(50, 0, 50);
        Engine.Frame(0);
        var ahead = arrow.rotation * new Vector3(0, 0, 1);
        Assert.Equal(-1f, ahead.x, 4);
        Assert.Equal(0f, ahead.z, 4);
    }

    [Fact]
    public void In_game_controls_pause_swap_cameras_cycle_steering_and_navigate()
    {
        PlayerPrefs.SetInt("SelectLevel", 1);
        Load(2);
        var controls = Find<playUI>("playUI");
        var car = GameObject.FindGameObjectWithTag("vehicle").GetComponent<RCCCarControllerV2>();
        // Pausing shows an interstitial and the pause panel and drops the time scale below 0.001;
        // resume restores 1 and hides the panel.
        controls.pause();
        Assert.Equal(1, Admob.Instance().interstitialsShown);
        Assert.True(controls.pauseUI.activeSelf);
        Assert.True(Time.timeScale < 0.001f);
        controls.resume();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(controls.pauseUI.activeSelf);
        controls.change_cam();
        Assert.False(Find<Camera>("RCCMainCamera").enabled);
        Assert.True(Find<Camera>("TopCamera").enabled);
        controls.change_cam();
        Assert.True(Find<Camera>("RCCMainCamera").enabled);
        Assert.False(Find<Camera>("TopCamera").enabled);
        // Steering cycles through three modes: wheel with btn[1] shown, then accelerometer, then
        // back to buttons with btn[0] shown.
        controls.changeControl();
        Assert.True(car.steeringWheelControl);
        Assert.True(controls.btn[1].activeSelf);
        controls.changeControl();
        Assert.True(car.useAccelerometerForSteer);
        Assert.False(car.steeringWheelControl);
        controls.changeControl();
        Assert.False(car.useAccelerometerForSteer);
        Assert.True(controls.btn[0].activeSelf);
        controls.bus_horn();
        Assert.True(Find<AudioSource>("bus_horn").isPlaying);
        controls.restart();
        // One frame swaps in the restarted scene, and a second runs its scripts' Awake and Start
        // before menu is pressed on the new playUI.
        Engine.Frame(0);
        Assert.Equal(2, Scene);
        Engine.Frame(0);
        Find<playUI>("playUI").menu();
        Engine.Frame(0);
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void Result_tallies_a_completed_level_and_raises_the_highest()
    {
        PlayerPrefs.SetInt("TotalCoins", 100);
        PlayerPrefs.SetInt("TotalTime", 45);
        PlayerPrefs.SetInt("SelectLevel", 3);
        PlayerPrefs.SetInt("HighestLevel", 2);
        // Static flags set before entry stand for a completed run with 2 hits left.
        player.is_complete = true;
        level_handelling.i_hit = 2;
        Load(3);
        var end = Find<level_end>("level_end");
        Assert.Equal(1, Admob.Instance().interstitialsShown);
        Assert.True(end.levelComplete.activeSelf);
        Assert.False(end.levelFail.activeSelf);
        // 45 saved seconds show as 450 and 2 hits as 100, 550 in all. Adding that to the 100 saved
        // coins makes 650, and level 3 beats HighestLevel 2, so it is saved.
        Assert.Equal("Time Left    : 450", Label("t_time"));
        Assert.Equal("Hit Left     : 100", Label("t_hit"));
        Assert.Equal("Total Score  : 550", Label("t_total"));
        Assert.Equal(650, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal("650", Label("Coin_text"));
        Assert.Equal(3, PlayerPrefs.GetInt("HighestLevel"));
        end.restart();
        Engine.Frame(0);
        Assert.Equal(2, Scene);
        Load(3);
        Find<level_end>("level_end").menu();
        Engine.Frame(0);
        Assert.Equal(1, Scene);
        Load(3);
        Find<level_end>("level_end").next();
        // Two frames are run: one swaps to the menu scene and one runs its Start, after which next
        // has left level selection and the coin bar showing with 650.
        Engine.Frame(0);
        Engine.Frame(0);
        Assert.True(Find<mainUI>("mainUI").levelSelection.activeSelf);
        Assert.True(Find<mainUI>("mainUI").coin_bar.activeSelf);
        Assert.Equal("650", Label("Coin_text"));
    }

    [Fact]
    public void Pedestrian_walks_as_the_AI_says_and_reports_its_speed()
    {
        PlayerPrefs.SetInt("SelectLevel", 1);
        Load(2);
        var walker = GameObject.Find("pedestrian");
        var ai = walker.GetComponent<TSTrafficAI>();
        var body = walker.GetComponent<Rigidbody>();
        // Constraints are cleared first, so the check below shows the script setting
        // FreezeRotation again.
        body.constraints = RigidbodyConstraints.None;
        // Steering 0.5, brake 0.3 and throttle 0.8 from the AI leave the animator, after one
        // frame, at Speed 0.5 and Direction 22.5.
        ai.OnUpdateAI(0.5f, 0.3f, 0.8f, false);
        Engine.Frame(0.02f);
        Assert.Equal(0.5f, walker.GetComponent<Animator>().GetFloat("Speed"), 5);
        Assert.Equal(22.5f, walker.GetComponent<Animator>().GetFloat("Direction"), 5);
        Assert.Equal(RigidbodyConstraints.FreezeRotation, body.constraints);
        // UpdateCarSpeed reports the body's speed: the magnitude of (3, 0, -4) is 5.
        body.velocity = new Vector3(3, 0, -4);
        ai.UpdateCarSpeed(out var speed);
        Assert.Equal(5f, speed, 5);
    }

    [Fact]
    public void Anti_roll_bar_gives_equal_and_opposite_forces()
    {
        PlayerPrefs.SetInt("SelectLevel", 1);
        Load(2);
        var left = Find<TSSimpleCar_Wheel>("wheel_left");
        var right = Find<TSSimpleCar_Wheel>("wheel_right");
        // Compressions of 0.6 and 0.4 give forces of +1200 and -1200 on the two wheels after one
        // frame.
        left.compression = 0.6f;
        right.compression = 0.4f;
        Engine.Frame(0.02f);
        Assert.Equal(1200f, left.AntiRollBarForce, 2);
        Assert.Equal(-1200f, right.AntiRollBarForce, 2);
    }

    [Fact]
    public void Orbit_camera_faces_the_target_and_circles_it_at_40_degrees_a_second()
    {
        PlayerPrefs.SetInt("SelectLevel", 1);
        Load(2);
        var orbit = Find<RotateAroundCamera>("CameraRotate");
        var target = orbit.target.position;
        // The offset from the target starts at (0, 10, -20): the camera at (0, 10, 30) minus the
        // point at (0, 0, 50).
        var start = orbit.transform.position - target;
        orbit.enabled = true;
        // One second is 50 frames. Afterwards the camera must have turned 40 degrees about the
        // vertical through the target, keeping its height and distance and facing the target.
        Run(1f);
        var now = orbit.transform.position - target;
        var turned = (Math.Atan2(now.x, now.z) - Math.Atan2(start.x, start.z)) * 180 / Math.PI;
        // Adding 360 before the modulo maps a difference that crosses the ±180 degree seam, such
        // as -320, to 40.
        Assert.Equal(40, (turned + 360) % 360, 0);
        Assert.Equal(start.y, now.y, 3);
        Assert.Equal(start.magnitude, now.magnitude, 3);
        var ahead = orbit.transform.rotation * new Vector3(0, 0, 1);
        var towards = (target - orbit.transform.position) * (1 / now.magnitude);
        Assert.Equal(towards.x, ahead.x, 3);
        Assert.Equal(towards.y, ahead.y, 3);
        Assert.Equal(towards.z, ahead.z, 3);
    }
}
