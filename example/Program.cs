// Does Unity's part for the game's scripts. It registers the prefabs, builds the splash
// (scene 0) and the game (scene 1) with the fields the scenes would set, runs the frames, hands on
// the player's typed commands and prints what the screen shows after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Printed by Command for a blank line or an unknown first word. SECONDS and OFFSET are read
    /// with the invariant culture, so they take a decimal point, as in "wait 0.5".
    /// </summary>
    const string Usage = "commands: press, release, tap, wait SECONDS, basket left|right OFFSET, star, hit, menu ITEM, buy NAME, select NAME, close, escape";

    /// <summary>
    /// Set by BuildGame when scene 1 is built and read by Command and Screen. Screen reads them
    /// only after UIManager.Instance exists.
    /// </summary>
    static GameObject ball, leftBasket, rightBasket, panel, ballSelector, trailSelector;
    static Text score, best, starNumber, instructions, shopStars;
    /// <summary>
    /// menu maps each MenuItems name to its button, and tiles maps each ball and trail name to its
    /// shop tile.
    /// </summary>
    static Dictionary<string, GameObject> menu, tiles;
    static BallsBuyManager shop;

    public static void Main()
    {
        // Prefabs are registered before scene 0 loads, so the scenes' Resources.Load calls by path
        // find them.
        Prefab("Perfabs/BackroundColorObject").AddComponent<ColorUtil>();
        var smallStar = Prefab("Perfabs/SmallStar", "SmallStar");
        smallStar.AddComponent<StarAnimation>();
        smallStar.AddComponent<Collider2D>();
        Prefab("Perfabs/BigStar", "BigStar").AddComponent<SmallStarFromBigStar>();
        Prefab("Perfabs/PerfectRing").AddComponent<Animator>();

        // A scene is a factory that builds its objects when the scene loads; scene 1 is built by
        // BuildGame.
        SceneManager.Register(0, () => new GameObject("Splash").AddComponent<SplashScreenManager>());
        SceneManager.Register(1, BuildGame);
        SceneManager.LoadScene(0);

        string line;
        // hasQuit is tested before each read, so a command that quits ends the loop without
        // waiting for more input. End of input, when ReadLine gives null, also ends it.
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            // Words are split on spaces with empty entries dropped: "  wait  2 " gives ["wait",
            // "2"]. A blank line gives an empty array, which Command answers with the usage text.
            Engine.Run(() => Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)));
            Console.WriteLine(Screen());
        }
    }

    static GameObject Prefab(string path, string tag = "Untagged")
    {
        // The object's name is the path after the first slash, so "Perfabs/SmallStar" gives
        // "SmallStar". A path with no slash keeps its whole text, because IndexOf returns -1.
        var prefab = new GameObject(path.Substring(path.IndexOf('/') + 1)) { tag = tag };
        Resources.Register(path, prefab);
        return prefab;
    }

    /// <summary>The game scene, its managers first, in the order their Starts need.</summary>
    static void BuildGame()
    {
        var managers = new GameObject("Managers");
        // GameUtils.Start loads the saved state through DataStorageManager.Instance, so the
        // storage manager is added ahead of it.
        managers.AddComponent<DataStorageManager>();
        managers.AddComponent<GameUtils>();
        managers.AddComponent<GameManager>();
        managers.AddComponent<InputManager>();
        var ui = managers.AddComponent<UIManager>();
        managers.AddComponent<IAPManager>();
        managers.AddComponent<AdManager>();
        var starManager = managers.AddComponent<StarManager>();

        // Tagged MainCamera so that Camera.main finds it; Screen reports its background colour.
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraManager>();

        score = UI<Text>("Score");
        best = UI<Text>("HighScore");
        instructions = UI<Text>("Instructions");
        instructions.text = "Hold to lift the ball";
        starNumber = UI<Text>("StarNumber");
        // One Image per MenuItems name, each tagged with InputManager's menu tag. The menu command
        // looks buttons up by these names, as in "menu Balls".
        menu = Enum.GetNames(typeof(GameUtils.MenuItems)).ToDictionary(name => name, name => UI<Image>(name).gameObject);
        foreach (var button in menu.Values)
        {
            button.tag = InputManager.MAIN_MENU_TAG;
        }
        // These are the starting icons that Screen reports under noad and movie until the game's
        // scripts change the sprites.
        menu["NoAd"].GetComponent<Image>().sprite = Resources.Load<Sprite>("Icons/AdOn");
        menu["Movie"].GetComponent<Image>().sprite = Resources.Load<Sprite>("Icons/MovieOff");

        // Its active state is what Screen shows as the open shop and what ShopButton requires.
        panel = new GameObject("Panel");
        shop = panel.AddComponent<BallsBuyManager>();
        // Balls fill row 1 and trails row -1, each in the column of its enum index: Green sits at
        // (2, 1) and Ice at (2, -1).
        shop.bolls = Enum.GetNames(typeof(GameUtils.BallType)).Select((name, i) => Tile(name, i, 1)).ToList();
        shop.trails = Enum.GetNames(typeof(GameUtils.BallTrail)).Select((name, i) => Tile(name, i, -1)).ToList();
        // Ball and trail names share one dictionary, so a name found in both enums would make
        // ToDictionary throw; the two enums share no name.
        tiles = shop.bolls.Concat(shop.trails).ToDictionary(tile => tile.name);
        // Screen marks a tile as chosen when the matching selector is within 0.001 of that tile's
        // position.
        shop.ballSelector = ballSelector = new GameObject("BallSelector");
        shop.trailSelector = trailSelector = new GameObject("TrailSelector");
        shopStars = shop.buyStartsText = UI<Text>("ShopStars");
        // The assignment chains right to left, so all three objects get the panel as their parent.
        ballSelector.transform.parent = trailSelector.transform.parent = shopStars.transform.parent = panel.transform;

        // These strings must match UIManager's field names exactly, private fields included, or
        // Set throws.
        Set(ui, "_score", score);
        Set(ui, "_highScore", best);
        Set(ui, "_highScoreText", UI<Text>("HighScoreText"));
        Set(ui, "_instructions", instructions);
        Set(ui, "_startNumber", starNumber);
        // The six menu buttons are split three per side into the lists UIManager receives.
        Set(ui, "_leftImages", new List<GameObject> { menu["Balls"], menu["NoAd"], menu["Rank"] });
        Set(ui, "_rightImages", new List<GameObject> { menu["Movie"], menu["Share"], menu["Like"] });
        Set(ui, "panel", panel);
        ui.changeColor = new List<GameObject> { score.gameObject, starNumber.gameObject };

        // Tagged Player. The sprite and trail renderers are its children, and Screen finds them
        // there with GetComponentInChildren.
        ball = new GameObject("Ball") { tag = "Player" };
        ball.AddComponent<Collider2D>();
        new GameObject("BallSprite").AddComponent<SpriteRenderer>().transform.parent = ball.transform;
        new GameObject("BallTrail").AddComponent<ParticleSystemRenderer>().transform.parent = ball.transform;
        ball.AddComponent<PlayerBall>();

        // Each basket's name equals its tag, matching the GameUtils.Baskets names, and the two
        // baskets sit 1.8 either side of x = 0.
        leftBasket = Basket("BasketLeft", -1.8f);
        leftBasket.AddComponent<OutOfBasketColliderLeft>().BasketSide = GameUtils.MovementSide.LEFT;
        rightBasket = Basket("BasketRight", 1.8f);
        rightBasket.AddComponent<OutOfBasketColliderRight>().BasketSide = GameUtils.MovementSide.RIGHT;
        Set(starManager, "leftBasket", leftBasket);
        Set(starManager, "rightBasket", rightBasket);
    }

    /// <summary>
    /// The CanvasRenderer is added before the Graphic; Screen reads the high score's fade from it.
    /// </summary>
    static T UI<T>(string name) where T : Graphic, new()
    {
        var gameObject = new GameObject(name);
        gameObject.AddComponent<CanvasRenderer>();
        return gameObject.AddComponent<T>();
    }

    /// <summary>A shop tile named by its item, with a child Buy button until it is owned.</summary>
    static GameObject Tile(string name, int column, int row)
    {
        var tile = UI<Image>(name).gameObject;
        tile.GetComponent<Image>().sprite = Resources.Load<Sprite>("Shop/Locked");
        tile.transform.parent = panel.transform;
        tile.transform.localPosition = new Vector3(column, row);
        // The Buy child carries the only Button under the tile, and Screen calls a tile locked
        // while any Button remains below it.
        var buy = new GameObject("Buy") { tag = "Buy" };
        buy.AddComponent<Button>();
        buy.transform.parent = tile.transform;
        return tile;
    }

    static GameObject Basket(string tag, float x)
    {
        var basket = new GameObject(tag) { tag = tag };
        basket.transform.position = new Vector3(x, 0);
        basket.AddComponent<Ring>();
        basket.AddComponent<Collider2D>();
        return basket;
    }

    /// <summary>
    /// GetField finds public and private instance fields of the runtime type, but not private
    /// fields declared in a base class. An unknown name gives null, and SetValue then throws a
    /// NullReferenceException.
    /// </summary>
    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>
    /// Commands that take an argument read words[1] unchecked (basket also reads words[2]), so a
    /// missing argument throws IndexOutOfRangeException.
    /// </summary>
    static void Command(string[] words)
    {
        switch (words.FirstOrDefault())
        {
            case "press":
                Input.PressMouseButton();
                Engine.Frame();
                break;
            case "release":
                Input.ReleaseMouseButton();
                Engine.Frame();
                break;
            case "tap":
                // A tap takes two frames: one with the button down and one after the release.
                Command(new[] { "press" });
                Command(new[] { "release" });
                break;
            case "wait":
                // Seconds become whole frames as seconds / deltaTime rounded. With a deltaTime of
                // 0.02, "wait 1" runs 50 frames; a time that rounds to 0, or a negative one, runs
                // none.
                for (int i = (int)Math.Round(Number(words[1]) / Time.deltaTime); i > 0; i--)
                {
                    Engine.Frame();
                }
                break;
            case "basket":
                // The physics reports the ball passing through the ring, OFFSET beside its centre.
                var basket = words[1] == "left" ? leftBasket : rightBasket;
                // LogicHelper.IsPerfectScore compares exactly this x gap against 0.1, so "basket
                // left 0.05" counts as perfect and 0.1 does not.
                ball.transform.position = basket.transform.position + new Vector3(Number(words[2]), 0);
                Touch(ball, basket);
                break;
            case "star":
                // The last SmallStar in the tag search's order is touched. When there is none, the
                // early return skips the frame.
                var star = GameObject.FindGameObjectsWithTag("SmallStar").LastOrDefault();
                if (star == null)
                {
                    Console.WriteLine("No star to touch");
                    return;
                }
                Touch(ball, star);
                break;
            case "hit":
                ball.SendMessage("OnCollisionEnter2D", new Collision2D());
                Engine.Frame();
                break;
            case "menu":
                // Keys are the exact MenuItems names, case included; an unknown name throws
                // KeyNotFoundException.
                Pointer(menu[words[1]]);
                break;
            case "buy":
            case "select":
                ShopButton(words[0], words[1]);
                break;
            case "close":
                UIManager.Instance.MenuItemUnclicked();
                Engine.Frame();
                break;
            case "escape":
                Input.PressKey(KeyCode.Escape);
                Engine.Frame();
                break;
            default:
                Console.WriteLine(Usage);
                break;
        }
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static void Touch(GameObject a, GameObject b)
    {
        a.SendMessage("OnTriggerEnter2D", b.GetComponent<Collider2D>());
        b.SendMessage("OnTriggerEnter2D", a.GetComponent<Collider2D>());
        Engine.Frame();
    }

    /// <summary>A press on a menu button: the event system's pointer events and the touch itself.</summary>
    static void Pointer(GameObject button)
    {
        var data = new PointerEventData { pointerPressRaycast = new RaycastResult { gameObject = button } };
        // Down and up go through InputManager with the button as the press raycast's target. Each
        // is followed by the matching mouse state and one frame, so the command takes two frames.
        Engine.Run(() => InputManager.Instance.OnPointerDown(data));
        Input.PressMouseButton();
        Engine.Frame();
        Engine.Run(() => InputManager.Instance.OnPointerUp(data));
        Input.ReleaseMouseButton();
        Engine.Frame();
    }

    static void ShopButton(string action, string name)
    {
        // Buying and selecting need the open shop. tiles[name] then throws KeyNotFoundException
        // for a name found in neither enum.
        if (!panel.activeSelf)
        {
            Console.WriteLine("The shop is not open");
            return;
        }
        var tile = tiles[name];
        // A name that is not a BallType is treated as a trail.
        bool isBall = Enum.IsDefined(typeof(GameUtils.BallType), name);
        if (action == "buy" && isBall)
        {
            shop.BuyButton(tile);
        }
        else if (action == "buy")
        {
            shop.TrailBuy(tile);
        }
        else if (isBall)
        {
            shop.BallSelectedButton(tile);
        }
        else
        {
            shop.TrailSelectedButton(tile);
        }
        Engine.Frame();
    }

    static string Screen()
    {
        // Before scene 1 is built there is no UIManager, so only the splash is reported, along
        // with whether ColorUtil has started.
        if (UIManager.Instance == null)
        {
            return ColorUtil.Instance == null ? "splash" : "splash, colour object loaded";
        }
        // An alpha of 1 or more reads as shown, 0 or less as hidden, and anything between, such as
        // 0.4, as fading.
        float alpha = best.canvasRenderer.GetAlpha();
        var text = string.Format(CultureInfo.InvariantCulture,
            "score {0} | best {1} | stars {2} | {3} | menu {4} | ball {5} | trail {6} | movie {7} | noad {8} | rings {9:F2} {10:F2} | colour {11} (ui {12}) | radius {13:F2}",
            score.text, best.text, starNumber.text, GameUtils.Instance.GameOn ? "playing" : "not playing",
            alpha >= 1 ? "shown" : alpha <= 0 ? "hidden" : "fading",
            ball.GetComponentInChildren<SpriteRenderer>().sprite.name, ball.GetComponentInChildren<ParticleSystemRenderer>().material.name,
            menu["Movie"].GetComponent<Image>().sprite.name, menu["NoAd"].GetComponent<Image>().sprite.name,
            leftBasket.transform.position.x, rightBasket.transform.position.x, Camera.main.backgroundColor, score.color,
            ball.GetComponent<PlayerBall>().radius);
        foreach (var basket in new[] { leftBasket, rightBasket })
        {
            // A basket counts as perfect while an active Animator on it, or on anything below it,
            // has TurnOn set.
            if (basket.GetComponentsInChildren<Animator>().Any(animator => animator.gameObject.activeSelf && animator.GetBool("TurnOn")))
            {
                text += " | perfect " + basket.name;
            }
        }
        // Small and big stars are found by tag and counted together.
        int stars = GameObject.FindGameObjectsWithTag("SmallStar").Length + GameObject.FindGameObjectsWithTag("BigStar").Length;
        if (stars > 0)
        {
            text += " | stars on screen " + stars;
        }
        if (instructions.text != "")
        {
            text += " | instructions";
        }
        if (panel.activeSelf)
        {
            text += " | shop: stars " + shopStars.text + ":";
            foreach (var tile in tiles.Values)
            {
                // Ball tiles are checked against the ball selector and trail tiles against the
                // trail selector.
                var selector = Enum.IsDefined(typeof(GameUtils.BallType), tile.name) ? ballSelector : trailSelector;
                text += " " + tile.name + (tile.GetComponentInChildren<Button>() != null ? "(locked)" : "")
                    + (Vector3.Distance(selector.transform.position, tile.transform.position) < 0.001f ? "*" : "");
            }
        }
        return text;
    }
}
