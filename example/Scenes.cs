/*
 * Builds each scene's objects in code when the engine reports a load. Build picks a builder by
 * index, and each builder creates named GameObjects and wires the scripts' public fields to them,
 * so GameObject.Find and the scripts' own lookups resolve. Objects that several scripts use, such
 * as the loading panel and the coin bar, are created once and handed to every field that needs
 * them, so showing or hiding one is seen by all. The public helpers Run, Find and Label let
 * Program and the tests drive frames and read results.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's scene loading: builds, in code, the objects of each build index that the scripts find by
/// name or hold in their fields. No art: materials are names, panels are bare objects.
/// </summary>
public static class Scenes
{
    public static void Build(int index)
    {
        // An index outside 0 to 3 builds nothing and leaves an empty scene.
        if (index == 0) With<SplashScript>("Splash");
        else if (index == 1) Menu();
        else if (index == 2) Level();
        else if (index == 3) Result();
    }

    static void Menu()
    {
        With<AudioSource>("bg_music");
        With<AudioSource>("click");
        With<Text>("Coin_text");
        // These three are shared: mainUI, level_selection and vehicle_selection receive the same
        // instances below.
        GameObject loading = Panel("loading"), coinBar = Panel("coin_bar"), levelSel = Panel("LevelSelection");
        var ui = With<mainUI>("mainUI");
        ui.mainMenu = Panel("MainMenu");
        ui.levelSelection = levelSel;
        ui.loading = loading;
        ui.quitPannel = Panel("quit");
        ui.soundOn = Panel("soundOn");
        ui.soundOff = Panel("soundOff");
        ui.enviromentSel = Panel("EnviromentSelection", false);
        ui.coin_bar = coinBar;
        ui.msg1Panel = Panel("msg1", false);
        ui.msg2Panel = Panel("msg2", false);

        // The vehicle screen's canvas starts disabled, and the tests see it enabled once a level
        // is picked. vehicle_selection and AdManager go on the same object, so a Find on
        // VehicleSelectionCan reaches all three.
        var canvas = With<Canvas>("VehicleSelectionCan");
        canvas.enabled = false;
        var levels = With<level_selection>("GameObject");
        levels.loading = loading;
        levels.vehicle_sel = canvas.gameObject;
        levels.level_sel = levelSel;
        levels.left = Button("left");
        levels.right = Button("right");
        levels.group1 = Panel("group1");
        levels.group2 = Panel("group2", false);
        // Fifteen buttons named level1 to level15, so button[0] is level 1.
        levels.button = Enumerable.Range(1, 15).Select(i => Button("level" + i)).ToArray();

        var garage = canvas.gameObject.AddComponent<vehicle_selection>();
        garage.veh_mat1 = Paints("paint");
        // Each body gets that many empty material slots (2, 11, 21); paint is applied by slot
        // index, so vehicle2's last slot is 10.
        garage.vehicles = new[] { Body("vehicle1", 2), Body("vehicle2", 11), Body("vehicle3", 21) };
        garage.vehicle1 = garage.vehicles[0];
        garage.vehicle2 = garage.vehicles[1];
        garage.vehicle3 = garage.vehicles[2];
        garage.clr_val = Panels("lock", 5);
        garage.left = Button("vehicle_left");
        garage.right = Button("vehicle_right");
        garage.loading = loading;
        garage.not_enough_coin = Panel("not_enough_coin", false);
        garage.select_btn = Panel("select");
        garage.coin_bar = coinBar;

        var ads = canvas.gameObject.AddComponent<AdManager>();
        ads.not_enough_coin = garage.not_enough_coin;
        ads.rewarded = Panel("rewarded", false);
    }

    static void Level()
    {
        foreach (var name in new[] { "Bg", "bus_horn", "checkpoint", "congratesSound" }) With<AudioSource>(name);
        foreach (var name in new[] { "Time", "reward_Text", "lives_text" }) With<Text>(name);
        With<Image>("filled");
        var level = With<level_handelling>("level_handelling");
        level.level = Panels("level", 15);
        level.video_pannel = Panel("video_pannel", false);
        level.video_fail = Panel("video_fail", false);
        level.veh_mat1 = Paints("paint");
        level.door_mat = Paints("door");
        level.vehicles_ = new[] { Body("bus1", 2), Body("bus2", 11), Body("bus3", 21) };
        foreach (var bus in level.vehicles_)
        {
            // The army truck carries this tag as well. FindGameObjectWithTag returns the first
            // active match in creation order, so an active bus is found ahead of the truck.
            bus.tag = "vehicle";
            bus.AddComponent<Rigidbody>();
            bus.AddComponent<Collider>();
            bus.AddComponent<RCCCarControllerV2>();
            var driver = bus.AddComponent<player>();
            driver.video_pannel = level.video_pannel;
            driver.video_fail = level.video_fail;
        }
        level.vehicle1 = level.vehicles_[0];
        level.vehicle2 = level.vehicles_[1];
        level.vehicle3 = level.vehicles_[2];
        level.door = Body("door", 1);
        level.bus_pos = Panels("bus_pos", 6);
        // Start slots lie 10 units apart on x and turn 30 degrees more about y each, so bus_pos[2]
        // is at (20, 0, 0), turned 60 degrees.
        for (int i = 0; i < 6; i++)
        {
            level.bus_pos[i].transform.position = new Vector3(10 * i, 0, 0);
            level.bus_pos[i].transform.rotation = Quaternion.AngleAxis(30 * i, new Vector3(0, 1, 0));
        }
        level.SkyDay = new Material { name = "SkyDay" };
        level.SkyNight = new Material { name = "SkyNight" };
        level.rain = Panels("rain", 3);
        level.snow = Panels("snow", 3);

        var controls = With<playUI>("playUI");
        controls.pauseUI = Panel("pause");
        controls.btn = Panels("control", 3);
        With<Camera>("RCCMainCamera");
        With<Camera>("TopCamera").enabled = false;
        // The parking point sits at (0, 0, 50). The orbit camera starts 20 units short of it and
        // 10 up, with both the camera and its RotateAroundCamera disabled until the level is
        // parked.
        var parking = With<Collider>("parking_point");
        parking.transform.position = new Vector3(0, 0, 50);
        var orbit = With<Camera>("CameraRotate");
        orbit.enabled = false;
        orbit.transform.position = new Vector3(0, 10, 30);
        var rotate = orbit.gameObject.AddComponent<RotateAroundCamera>();
        rotate.enabled = false;
        rotate.target = parking.transform;
        // A bare object tagged Blocker is what the example and the tests pass to OnCollisionEnter
        // as an obstacle.
        Panel("Blocker").tag = "Blocker";

        With<arr_script>("arrow");
        Panel("parking_icon").transform.position = parking.transform.position;
        With<checkpoint>("checkpoint1").gameObject.AddComponent<MeshRenderer>();
        With<truck_stay>("truck_point");
        var truck = With<Rigidbody>("FF_ARMY TRUCK").gameObject;
        truck.tag = "vehicle";
        truck.AddComponent<Collider>();

        var walker = With<Rigidbody>("pedestrian").gameObject;
        walker.AddComponent<Animator>();
        walker.AddComponent<TSTrafficAI>();
        walker.AddComponent<PedestrianController>();
        var bar = With<TSAntiRollBar>("anti_roll_bar");
        bar.wheel1 = With<TSSimpleCar_Wheel>("wheel_left");
        bar.wheel2 = With<TSSimpleCar_Wheel>("wheel_right");
    }

    static void Result()
    {
        With<AudioSource>("Bg");
        foreach (var name in new[] { "t_time", "t_hit", "t_total", "Coin_text" }) With<Text>(name);
        var end = With<level_end>("level_end");
        end.levelComplete = Panel("levelComplete");
        end.levelFail = Panel("levelFail");
    }

    /// <summary>Runs the frames of the given seconds, 50 a second.</summary>
    public static void Run(float seconds)
    {
        // Frames are counted, not time: Math.Round(seconds * 50) turns 0.12 s into 6 frames and
        // 3.2 s into 160, each advancing 0.02 s times Time.timeScale.
        for (int i = 0; i < Math.Round(seconds * 50); i++) Engine.Frame(0.02f);
    }

    public static T Find<T>(string name)
    {
        // GameObject.Find gives null for a missing or inactive name, and the call then throws
        // NullReferenceException; a found object without a T gives default(T).
        return GameObject.Find(name).GetComponent<T>();
    }

    public static string Label(string name)
    {
        return Find<Text>(name).text;
    }

    /// <summary>
    /// Names may repeat; Find then returns the earliest active object with that name.
    /// </summary>
    static T With<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    static GameObject Panel(string name, bool active = true)
    {
        var o = new GameObject(name);
        // An inactive panel is skipped by GameObject.Find until something activates it.
        o.SetActive(active);
        return o;
    }

    static GameObject[] Panels(string name, int count)
    {
        // Names are one-based: Panels("lock", 5) gives lock1 to lock5 at indexes 0 to 4.
        return Enumerable.Range(1, count).Select(i => Panel(name + i)).ToArray();
    }

    static GameObject Button(string name)
    {
        return With<Button>(name).gameObject;
    }

    static Material[] Paints(string name)
    {
        // Six materials named name0 to name5, so the material at index c is colour c, as with
        // paint1 at index 1.
        return Enumerable.Range(0, 6).Select(i => new Material { name = name + i }).ToArray();
    }

    static GameObject Body(string name, int slots)
    {
        var o = new GameObject(name);
        // Every slot starts null, and Renderer keeps its own copy of the array.
        o.AddComponent<MeshRenderer>().materials = new Material[slots];
        return o;
    }
}
