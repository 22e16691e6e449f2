/*
 * Drives one scripted session through the engine: scene loads are routed to Scenes.Build. The
 * session then alternates Run, which advances frames so that timers and scene swaps happen, with
 * direct handler calls and SendMessage physics events. After each step it prints panels, labels,
 * saved PlayerPrefs and ad counters. Each Run must cover the wait before the next screen exists,
 * or the following Find fails.
 */
using System;
using admob;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using static Scenes;

// Plays the engine's part for one pass of the game, from the splash to the result screen and back to level
// selection, tapping as a player would, and prints what the player would see.
Engine.SceneLoaded = index =>
{
    // Engine.Frame clears the old scene's objects before raising this, so each build starts from
    // an empty object list.
    Console.WriteLine($"-- scene {index} loaded");
    Scenes.Build(index);
};
// LoadLevel only records the index; the splash scene is built at the end of the first frame that
// Run executes.
Application.LoadLevel(0);
// 3.2 s is 160 frames, past the splash's three-second wait, so the menu scene is built by the end.
Run(3.2f);

var ui = Find<mainUI>("mainUI");
Run(0.5f);
Console.WriteLine($"menu: loading panel {ui.loading.activeSelf}, banner '{Admob.Instance().banner}'");
Run(6.6f);
Console.WriteLine($"menu: interstitials shown {Admob.Instance().interstitialsShown}, main menu {ui.mainMenu.activeSelf}, coin bar {ui.coin_bar.activeSelf}, Coin_text {Label("Coin_text")}");
ui.Play();
Console.WriteLine($"Play: level selection {ui.levelSelection.activeSelf}");

var levels = Find<level_selection>("GameObject");
Console.WriteLine($"level 1 button pressable {levels.button[0].GetComponent<Button>().interactable}");
levels.level1();
var garage = Find<vehicle_selection>("VehicleSelectionCan");
Console.WriteLine($"level 1: vehicle canvas {garage.GetComponent<Canvas>().enabled}, SelectLevel {PlayerPrefs.GetInt("SelectLevel")}");
// press_left steps to the next vehicle, taking VehicleSelection from 0 to 1; press_right steps
// back.
garage.press_left();
Console.WriteLine($"garage next: vehicle {PlayerPrefs.GetInt("VehicleSelection")} shown {garage.vehicles[1].activeSelf}");
garage.press_right();
Console.WriteLine($"garage back: vehicle {PlayerPrefs.GetInt("VehicleSelection")} shown {garage.vehicles[0].activeSelf}");
garage.bus1_color_change(0);
Console.WriteLine($"colour 0: paint '{garage.vehicle1.GetComponent<Renderer>().materials[1].name}', select {garage.select_btn.activeSelf}");
garage.VehicleSelSelect();
Console.WriteLine($"select: loading {garage.loading.activeSelf}");
Run(4.5f);
Console.WriteLine($"ads: videos {Advertisement.shown.Count}, interstitials {Admob.Instance().interstitialsShown}");

Run(5f);
Console.WriteLine($"level: Time {Label("Time")}");
var bus = GameObject.FindGameObjectWithTag("vehicle");
bus.SendMessage("OnCollisionEnter", new Collision(GameObject.Find("Blocker")));
Run(0.6f);
Console.WriteLine($"Blocker hit: lives_text {Label("lives_text")}");
var parking = GameObject.Find("parking_point").GetComponent<Collider>();
// Each step sends one OnTriggerStay and runs one 0.02 s frame; the 150th stay completes parking,
// so progress is printed only at 50 and 100.
for (int step = 1; step <= 150; step++)
{
    bus.SendMessage("OnTriggerStay", parking);
    Run(0.02f);
    if (step % 50 == 0 && step < 150) Console.WriteLine($"parking: filled {GameObject.Find("filled").GetComponent<Image>().fillAmount:0.00}");
}
Console.WriteLine($"parked: Time {Label("Time")}, orbit camera {GameObject.Find("CameraRotate").GetComponent<Camera>().enabled}, TotalTime {PlayerPrefs.GetInt("TotalTime")}, TotalHit {PlayerPrefs.GetInt("TotalHit")}");
// The result scene loads about ten seconds after parking, so 10.2 s leaves it built before its
// labels are read.
Run(10.2f);

Console.WriteLine($"result: {Label("t_time")} | {Label("t_hit")} | {Label("t_total")} | Coin_text {Label("Coin_text")}");
Console.WriteLine($"result ads: interstitials {Admob.Instance().interstitialsShown}; saved: TotalCoins {PlayerPrefs.GetInt("TotalCoins")}, HighestLevel {PlayerPrefs.GetInt("HighestLevel")}");
Find<level_end>("level_end").next();
Run(0.2f);
levels = Find<level_selection>("GameObject");
Console.WriteLine($"next: level selection {Find<mainUI>("mainUI").levelSelection.activeSelf}, level 2 button pressable {levels.button[1].GetComponent<Button>().interactable}");
