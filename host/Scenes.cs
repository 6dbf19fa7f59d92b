/*
 * Registers a builder for MainMenu and for Level1 to Level15, and lays out a scene's objects when
 * its builder runs. Every scene begins with Common, and its GameController is the one that the
 * button listeners call. Objects are made in the order the scripts and the host's hierarchy walk
 * expect, with children attached through Make. Buttons get a PointerDown EventTrigger entry whose
 * listener calls a controller, and that entry is what the host's click command invokes.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code, as a Unity scene file would lay it out: objects named, tagged and
/// ordered as the scripts look them up, with blank sprites, and buttons wired as EventTrigger
/// PointerDown entries.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Player.AddScene("MainMenu", MainMenu);
        // All fifteen level names share the one Level builder, so Level1 and Level15 get identical
        // layouts.
        for (int i = 1; i <= 15; i++)
        {
            Player.AddScene("Level" + i, Level);
        }
    }

    static void MainMenu()
    {
        // The menu has no ball, so its BallSpeed is 0; levels pass 300.
        GameController controller = Common(0);
        Labelled(Make("txtMainMenuLogo"));
        // Each listener ignores the event data and calls the controller returned by Common.
        Wire(Labelled(Make("btnMainMenuStartGame")), e => controller.MainManuStartGame());
        Wire(Labelled(Make("btnMainMenuSetting")), e => controller.MainMenuSetting());
        Wire(Labelled(Make("btnMainMenuQuit")), e => controller.MainMenuQuit());
        // Dialogs are built after the menu buttons. Because names such as btnClose repeat across
        // dialogs, hierarchy order decides which one the host's click finds first.
        Dialogs();
    }

    static void Level()
    {
        GameController controller = Common(300);
        Make("txtLevelNum").AddComponent<Text>();
        Make("txtRemainCoin").AddComponent<Text>();
        Wire(Make("btnPause"), e => controller.LevelPauseGameClick());

        GameObject joystick = Make("Joystick");
        RectTransform rect = joystick.AddComponent<Image>().rectTransform;
        rect.pivot = Vector2.zero;
        rect.sizeDelta = new Vector2(300, 300);
        // With the pivot at the corner, position (100, 100) is the rect's lower-left corner, and
        // the 300 by 300 size reaches to (400, 400).
        joystick.transform.position = new Vector3(100, 100, 0);
        joystick.AddComponent<JoystickController>();
        Make("JoystickBall", joystick).AddComponent<Image>();

        GameObject ball = Make("Ball");
        // RunFrame moves every active Rigidbody2D by velocity times deltaTime. For example, a
        // velocity of (300, 0) at deltaTime 0.02 moves it 6 units in x.
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<Collider2D>();
        ball.AddComponent<BallController>();
        ball.AddComponent<BallRotateController>();

        // Both coins are named Coin, and touch always takes the first active one. If the first
        // coin becomes inactive, the next touch Coin reaches the second.
        Solid("Coin", "Coin", new Vector3(-3, 2, 0));
        Solid("Coin", "Coin", new Vector3(3, 2, 0));
        Hole("BlackHole", "BlackHole", new Vector3(-3, -2, 0));
        HoleController moving = Hole("MovingBlackHole", "BlackHole", new Vector3(-2, -4, 0));
        moving.MoveType = "shuttle";
        // StartPoint matches the hole's placed position (-2, -4), and FinishPoint lies 4 units to
        // the right.
        moving.StartPoint = new Vector3(-2, -4, 0);
        moving.FinishPoint = new Vector3(2, -4, 0);
        moving.PeriodTime = 2;
        Hole("FinishHole", "FinishHole", new Vector3(0, 6, 0));

        Collider2D key = Solid("Key", "Untagged", new Vector3(4, -6, 0));
        // The key is a trigger, so touch Key sends OnTriggerEnter2D to both the ball and the key
        // instead of a collision.
        key.isTrigger = true;
        key.gameObject.AddComponent<KeyController>();
        // Lock is the only child of LockedWall, tagged so that FindGameObjectsWithTag finds it. It
        // has no collider, so touch Lock sends collision messages.
        Make("Lock", Make("LockedWall")).tag = "Lock";
        foreach (Vector3 place in new[] { new Vector3(-4, 4, 0), new Vector3(4, 4, 0) })
        {
            // A pad left of centre becomes Teleport1 and the one on the right becomes Teleport2;
            // both are tagged Teleport.
            GameObject pad = Solid("Teleport" + (place.x < 0 ? 1 : 2), "Teleport", place).gameObject;
            // As triggers, the pads make a touch with the ball send OnTriggerEnter2D.
            pad.GetComponent<Collider2D>().isTrigger = true;
            pad.AddComponent<Rigidbody2D>();
            TeleportController teleport = pad.AddComponent<TeleportController>();
            teleport.TeleportWaitTime = 1;
            teleport.RotationPeriod = 4;
        }
        WallDangerController wall = Solid("WallDanger", "Untagged", Vector3.zero).gameObject.AddComponent<WallDangerController>();
        wall.StartPosition = new Vector3(-4, -8, 0);
        wall.FinishPosition = new Vector3(4, -8, 0);
        wall.PeriodTime = 2;
        wall.IsLoop = true;
        GameObject rotator = Make("Rotator");
        rotator.transform.position = new Vector3(0, -6, 0);
        rotator.AddComponent<Rigidbody2D>();
        rotator.AddComponent<RotatorController>().RotationPeriod = 4;

        Dialogs();
        // These two dialogs exist only in levels and are built after the shared ones. Their
        // btnHome, btnRestart and btnSelectLevel therefore come after those of dlgPauseSetting in
        // hierarchy order.
        Dialog("dlgFail", "HeadText", "btnHome", "btnRestart", "btnSelectLevel");
        Dialog("dlgLevelUp", "HeadText", "btnPlayNext", "btnHome", "btnRestart", "btnSelectLevel");
    }

    /// <summary>
    /// The camera, the GameController (created before any other script), the background, cloud,
    /// sun and back-key plugin.
    /// </summary>
    static GameController Common(float ballSpeed)
    {
        // The camera is tagged MainCamera, the tag Unity's Camera.main looks for.
        Make("Main Camera").AddComponent<Camera>().gameObject.tag = "MainCamera";
        GameObject controllerObject = Make("GameController");
        GameController controller = controllerObject.AddComponent<GameController>();
        controller.BallSpeed = ballSpeed;
        // This is the only AudioSource these scenes create, so it alone decides whether the host's
        // show reports music on or off.
        controllerObject.AddComponent<AudioSource>();

        GameObject background = Make("Background");
        background.AddComponent<SpriteRenderer>().sprite = Sprite.Create("Background", 1080, 1920, 100);
        background.AddComponent<BackgroundController>();
        CloudController cloud = Make("Cloud").AddComponent<CloudController>();
        cloud.StartPosition = new Vector3(-6, 7, 0);
        cloud.FinishPosition = new Vector3(6, 7, 0);
        cloud.PeriodTime = 4;
        cloud.IsLoop = true;
        Make("Sun").AddComponent<SunController>();
        Make("StartAppBackPlugin").AddComponent<StartAppBackPlugin>();
        return controller;
    }

    static void Dialogs()
    {
        Dialog("dlgPauseSetting", "HeadText", "btnClose", "btnSound", "lbLanguage", "cbEnglish", "cbTurkish", "cbGerman", "cbPortuguese", "btnHome", "btnSelectLevel", "btnRestart");
        GameObject select = Dialog("dlgSelectLevel", "HeadText", "btnClose", "btnPrev", "btnNext");
        DialogController selectController = select.GetComponent<DialogController>();
        // Seven boxes are made. box is copied each iteration so each listener passes its own
        // index, 0 to 6; capturing i would give every listener 7.
        for (int i = 0; i < 7; i++)
        {
            int box = i;
            GameObject levelBox = Make("LevelBox", select);
            Make("Label", levelBox).AddComponent<Text>();
            foreach (string part in new[] { "Lock", "Star1", "Star2", "Star3" })
            {
                Make(part, levelBox).AddComponent<Image>();
            }
            Wire(levelBox, e => selectController.LevelBoxClick(box));
        }
        Dialog("dlgLoading", "HeadText", "imgPercent", "txtPercent");
    }

    /// <summary>
    /// A dialog and its parts in order: labels get a Text, toggles a Toggle with a Text child,
    /// btnSound and imgPercent an Image; the dialog's own script wires its buttons.
    /// </summary>
    static GameObject Dialog(string name, params string[] parts)
    {
        GameObject dialog = Make(name);
        dialog.AddComponent<Image>();
        DialogController controller = dialog.AddComponent<DialogController>();
        // Every dialog gets the same four sprites, whether or not it has a sound button or level
        // boxes.
        controller.btnSoundOn = Sprite.Create("btnSoundOn", 128, 128, 100);
        controller.btnSoundOff = Sprite.Create("btnSoundOff", 128, 128, 100);
        controller.Star = Sprite.Create("Star", 64, 64, 100);
        controller.NoStar = Sprite.Create("NoStar", 64, 64, 100);
        foreach (string part in parts)
        {
            GameObject child = Make(part, dialog);
            // Parts that match none of these tests, such as btnClose, get only their Transform
            // here.
            if (part == "HeadText" || part == "lbLanguage" || part == "txtPercent")
            {
                child.AddComponent<Text>();
            }
            else if (part.StartsWith("cb"))
            {
                child.AddComponent<Toggle>();
                Labelled(child);
            }
            else if (part == "btnSound" || part == "imgPercent")
            {
                child.AddComponent<Image>();
            }
        }
        return dialog;
    }

    /// <summary>
    /// Returns the collider so callers can make it a trigger or reach the object through
    /// gameObject.
    /// </summary>
    static Collider2D Solid(string name, string tag, Vector3 position)
    {
        GameObject solid = Make(name);
        solid.tag = tag;
        solid.transform.position = position;
        return solid.AddComponent<Collider2D>();
    }

    static HoleController Hole(string name, string tag, Vector3 position)
    {
        GameObject hole = Solid(name, tag, position).gameObject;
        hole.AddComponent<SpriteRenderer>();
        HoleController controller = hole.AddComponent<HoleController>();
        // Each hole holds both the BlackHole and the FinishHole sprite, whatever its tag.
        controller.BlackHole = Sprite.Create("BlackHole", 100, 100, 100);
        controller.FinishHole = Sprite.Create("FinishHole", 100, 100, 100);
        return controller;
    }

    static GameObject Labelled(GameObject labelled)
    {
        Make("Text", labelled).AddComponent<Text>();
        return labelled;
    }

    /// <summary>
    /// The GameObject constructor first adds the new object as a root. Setting parent then moves it
    /// to the end of the parent's children, so siblings keep their creation order.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null)
    {
        GameObject made = new GameObject(name);
        if (parent != null)
        {
            made.transform.parent = parent.transform;
        }
        return made;
    }

    /// <summary>
    /// Each call adds a new EventTrigger, so a button wired twice gets two, and the host's click
    /// invokes only the first one GetComponent returns.
    /// </summary>
    static void Wire(GameObject button, UnityAction<BaseEventData> action)
    {
        EventTrigger.Entry pointerDown = new EventTrigger.Entry { eventID = EventTriggerType.PointerDown };
        pointerDown.callback.AddListener(action);
        button.AddComponent<EventTrigger>().triggers.Add(pointerDown);
    }
}
