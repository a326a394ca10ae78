/*
 * Builds each scene's objects in code and fills the fields that the scripts read, with one builder
 * for each scene name registered with Engine. Engine calls a builder at the end of the frame in
 * which its scene is loaded. Ui makes a named object, sets whether it is active, can give it a
 * Text, and records it in ui for the host's screen command. MainGame builds four square paths
 * around the origin, a thief car made into a prefab, and the bike with its rider. The level
 * complete and level failed scenes share one builder.
 */
using SWS;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stands in for the scene files: builds each scene's objects with what Unity's inspector would set.
/// </summary>
public static class Scenes
{
    /// <summary>The UI panels, buttons and texts, for the screen command.</summary>
    public static List<GameObject> ui = new List<GameObject>();

    public static void Register()
    {
        Application.bundleIdentifier = "com.example.bikechase";
        Engine.AddScene("MainMenu", MainMenu);
        Engine.AddScene("LevelSelect", LevelSelect);
        Engine.AddScene("Loading", () => new GameObject("Loading").AddComponent<Loading>());
        Engine.AddScene("MainGame", MainGame);
        Engine.AddScene("levelComplete", LevelResult);
        Engine.AddScene("LevelFailed", LevelResult);
        // The art of this scene is not part of the code: a blank placeholder.
        Engine.AddScene("Free_w.props", () => { });
    }

    static GameObject Child(string name, GameObject parent)
    {
        GameObject go = new GameObject(name);
        // With no parent the object is a root, and a scene load removes it unless it is kept.
        if (parent != null)
        {
            go.transform.SetParent(parent.transform);
        }
        return go;
    }

    static GameObject Ui(string name, GameObject parent = null, string text = null, bool active = true)
    {
        GameObject go = Child(name, parent);
        // An inactive object still gets its Text and still goes in the list; screen skips it until
        // it is shown.
        go.SetActive(active);
        if (text != null)
        {
            go.AddComponent<Text>().text = text;
        }
        ui.Add(go);
        return go;
    }

    static void MainMenu()
    {
        // Sound, music and cross-promotion hang under this root, so a load removes them with it,
        // or keeps them if the root is kept.
        GameObject global = new GameObject("GlobalGameObject");
        global.AddComponent<GlobalGameObject>();
        Child("SoundManager", global).AddComponent<AudioSource>();
        Child("MusicManager", global).AddComponent<AudioSource>();
        CrossPromotion promotion = Child("CrossPromotion", global).AddComponent<CrossPromotion>();
        promotion.icon = Ui("CrossPromotionIcon", promotion.gameObject);

        AdsInappManager ads = new GameObject("AdsInappManager").AddComponent<AdsInappManager>();
        ads.TallaNoStudios = true;
        ads.flurryID = "HOST_FLURRY_ID";

        new GameObject("MainMenuUIManager").AddComponent<MainMenuUIManager>();
        PopUpManager popups = new GameObject("PopupManager").AddComponent<PopUpManager>();
        // Both popups start hidden, and the heading and message sit under PopUp, so screen lists
        // them only while it is shown.
        popups.popUp = Ui("PopUp", popups.gameObject, null, false);
        popups.popUpHeadingText = Ui("PopUpHeading", popups.popUp, string.Empty).GetComponent<Text>();
        popups.popUpMessageText = Ui("PopUpMessage", popups.popUp, string.Empty).GetComponent<Text>();
        popups.quitPopUp = Ui("QuitPopUp", popups.gameObject, "Do you want to quit?", false);
        new GameObject("LoadGame").AddComponent<LoadGame>();
    }

    static void LevelSelect()
    {
        MainMenuScriptManager select = new GameObject("LevelSelect").AddComponent<MainMenuScriptManager>();
        // Level1 has no entry in the arrays: index 0 is Level2 and index 8 is Level10.
        Ui("Level1");
        select.btnPlay = new GameObject[9];
        select.lockedText = new GameObject[9];
        for (int i = 0; i < 9; i++)
        {
            select.btnPlay[i] = Ui("Level" + (i + 2));
            select.lockedText[i] = Ui("Locked" + (i + 2), null, "locked");
        }
    }

    /// <summary>Four looping square paths, each corner at least 28 units from the bike at the origin.</summary>
    static PathManager Path(string name, float x, float z)
    {
        PathManager path = new GameObject(name).AddComponent<PathManager>();
        path.waypoints = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            path.waypoints[i] = Child(name + "Waypoint" + i, path.gameObject).transform;
            // The corners run (x-10, z-10), (x+10, z-10), (x+10, z+10), (x-10, z+10), a loop
            // around (x, z). For Path1 at (30, 30), the nearest corner is (20, 20), about 28.3
            // units from the origin.
            path.waypoints[i].position = new Vector3(x + (i == 1 || i == 2 ? 10 : -10), 0, z + (i < 2 ? -10 : 10));
        }
        return path;
    }

    static void MainGame()
    {
        ScriptManager manager = new GameObject("ScriptManager").AddComponent<ScriptManager>();
        manager.path1 = Path("Path1", 30, 30);
        manager.path2 = Path("Path2", -30, 30);
        manager.path3 = Path("Path3", 30, -30);
        manager.path4 = Path("Path4", -30, -30);

        GameObject car = new GameObject("ThiefCar");
        car.AddComponent<splineMove>();
        car.AddComponent<BustedLogic>();
        CarWheelRotation wheels = car.AddComponent<CarWheelRotation>();
        wheels.Fl = Child("WheelFL", car).transform;
        wheels.FR = Child("WheelFR", car).transform;
        wheels.RL = Child("WheelRL", car).transform;
        wheels.RR = Child("WheelRR", car).transform;
        // Called after the wheels are attached, so the car and its children leave the scene and
        // its scripts never run; only copies made by Clone can run.
        Engine.MakePrefab(car);
        manager.thiefCar = car;

        manager.bike = new GameObject("Bike");
        // Rider is a child of Bike, so it is removed with the bike.
        Child("Rider", manager.bike).AddComponent<LookAtTargetController>().Manager = manager.gameObject;

        manager.pausedScreen = Ui("PausedScreen");
        // Starts hidden, and ObjectiveText under it is listed only once it is shown.
        manager.objectivePopup = Ui("ObjectivePopup", null, null, false);
        manager.objectiveText = Ui("ObjectiveText", manager.objectivePopup, string.Empty).GetComponent<Text>();
        manager.timerText = Ui("TimerText", null, string.Empty).GetComponent<Text>();
        manager.bustedCarsText = Ui("BustedCarsText", null, string.Empty).GetComponent<Text>();
    }

    static void LevelResult()
    {
        // Both result scenes use this builder, so each gets a NextButton.
        new GameObject("LevelResult").AddComponent<LevelResult>().nextBtn = Ui("NextButton");
    }
}
