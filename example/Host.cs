// The host program: does Unity's part for the game's scripts. It builds each scene's objects as the
// scene would hold them, runs frames, and feeds touches and keys from commands on standard input:
// tap TAG [N], wait S, key escape, look (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Host
{
    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "Preloader");
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            Do(line);
    }

    public static void Start(string scene)
    {
        Engine.Reset();
        Engine.buildScene = Build;
        // The AdManager prefab that Preloader loads.
        var prefab = new GameObject("AdManager");
        Engine.objects.Remove(prefab);
        var banner = prefab.AddComponent<RequestBanner>();
        banner.adUnitId = "banner-unit";
        banner.year = 2026;
        banner.month = 1;
        banner.day = 1;
        var interstitial = prefab.AddComponent<RequestInterstitial>();
        interstitial.adUnitId = "interstitial-unit";
        interstitial.videoAdUnitId = "video-unit";
        Resources.prefabs["AdManager"] = prefab;
        Engine.Load(scene);
    }

    public static void Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "tap":
                var target = Engine.objects.Where(o => o.activeSelf && o.tag == words[1]).ElementAtOrDefault(words.Length > 2 ? int.Parse(words[2]) - 1 : 0);
                if (target == null)
                {
                    Console.WriteLine("nothing active is tagged " + words[1]);
                    break;
                }
                Slide(target, target);
                break;
            case "wait":
                for (var frames = Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) / Time.deltaTime); frames > 0 && !Engine.quit; frames--)
                    Engine.Step();
                break;
            case "key":
                Input.keyDown = Enum.Parse<KeyCode>(words[1], true);
                Engine.Step();
                Input.keyDown = null;
                break;
            case "look":
                foreach (var o in Engine.objects.Where(o => o.activeSelf))
                    Console.WriteLine(Describe(o));
                break;
        }
    }

    // A finger goes down over from (TouchPhase Began), lifts over to on the next frame (Ended), and
    // one frame passes with no finger.
    public static void Slide(GameObject from, GameObject to)
    {
        foreach (var (over, phase) in new[] { (from, TouchPhase.Began), (to, TouchPhase.Ended) })
        {
            Input.touch = new Touch { position = new Vector2(over.transform.position.x, over.transform.position.y), phase = phase };
            Input.touchCount = 1;
            Engine.Step();
        }
        Input.touchCount = 0;
        Engine.Step();
    }

    private static string Describe(GameObject o)
    {
        var line = $"{o.name} position {o.transform.position} scale {o.transform.localScale}";
        var text = o.GetComponent<TextMesh>();
        if (text != null)
            line += $" text \"{text.text}\"";
        var sprite = o.GetComponent<SpriteRenderer>();
        if (sprite != null)
            line += $" sprite {sprite.sprite?.name} alpha {sprite.color.a:F2}";
        var audio = o.GetComponent<AudioSource>();
        if (audio != null)
            line += $" volume {audio.volume} pitch {audio.pitch}";
        return line;
    }

    private static GameObject Make(string name, float x, float y, string tag = null, GameObject parent = null)
    {
        var o = new GameObject(name) { tag = tag };
        if (parent != null)
            o.transform.parent = parent.transform;
        o.transform.position = new Vector3(x, y, 0);
        return o;
    }

    private static GameObject Picture(string name, float x, float y, string tag = null, GameObject parent = null)
    {
        var o = Make(name, x, y, tag, parent);
        o.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
        return o;
    }

    private static GameObject Text(string name, float x, float y, GameObject parent = null, string text = null)
    {
        var o = Make(name, x, y, null, parent);
        o.AddComponent<TextMesh>().text = text;
        return o;
    }

    private static GameObject Sound(string name)
    {
        var o = Make(name, 0, 0);
        o.AddComponent<AudioSource>();
        o.AddComponent<ButtonSound>();
        return o;
    }

    private static GameObject Panel(string name, float x, float y, float outX, float outY)
    {
        var o = Picture(name, x, y);
        o.AddComponent<ButtonMove>().outPos = new Vector3(outX, outY, 0);
        return o;
    }

    // Builds a level's objects, in the order their Start runs.
    private static void Build(string level)
    {
        var camera = Make("Main Camera", 0, 0, "MainCamera");
        camera.AddComponent<Camera>();
        if (level != "Preloader" && level != "Ads")
        {
            var music = Make("mainMusic", 0, 0);
            music.AddComponent<AudioSource>();
            music.AddComponent<MusicScript>();
        }
        switch (level)
        {
            case "Preloader":
                var logoSound = Sound("logoSound");
                var loadingBar = Picture("loadingBar", 0, -3);
                loadingBar.transform.localScale = new Vector3(0, 1, 1);
                var preloader = Picture("logo", 0, 1).AddComponent<Preloader>();
                preloader.logoSound = logoSound;
                preloader.loadingBar = loadingBar;
                break;
            case "TitleScreen":
                var title = Make("TitleScreen", 0, 0).AddComponent<TitleScreen>();
                title.buttonClick = Sound("buttonClick");
                title.errorClick = Sound("errorClick");
                title.coinsText = Text("coinsText", 2, 4);
                title.bestScore = Text("bestScore", -2, 4);
                title.rateButton = Picture("rateButton", 2, -4, "rateButton");
                Picture("playButton", 0, -2, "playButton");
                Picture("leaderButton", -2, -4, "leaderButton");
                var soundButton = Picture("soundButton", 0, -4, "soundButton").AddComponent<SoundButtonState>();
                soundButton.soundOn = new Sprite("soundOn");
                soundButton.soundOff = new Sprite("soundOff");
                title.buyPanel = Panel("buyPanel", 0, 10, 0, 0);
                Picture("yesButton", -1, 9, "yesButton", title.buyPanel);
                Picture("noButton", 1, 9, "noButton", title.buyPanel);
                int[] prices = { 0, 300, 1000, 2000 };
                title.cars = new GameObject[4];
                for (var i = 0; i < 4; i++)
                {
                    var x = 3f * i - 4.5f;
                    var car = Picture("car" + (i + 1), x, 1.5f);
                    car.AddComponent<ButtonMove>().outPos = new Vector3(x, -10, 0);
                    Make("carButton", x, 1.5f, "carButton", car);
                    var carTitle = car.AddComponent<CarTitle>();
                    carTitle.carNr = i + 1;
                    carTitle.carPrice = prices[i];
                    carTitle.lockSign = Text("lock", x, 0.5f, car);
                    carTitle.selectedSign = Picture("selected", x, 2.5f, null, car);
                    title.cars[i] = car;
                }
                break;
            case "Game":
                camera.AddComponent<CameraScript>();
                camera.AddComponent<CameraShake>();
                var manager = Make("GameManager", 0, 0).AddComponent<HighwayManager>();
                Picture("road", 0, 0).AddComponent<RoadScript>();
                var player = Picture("playerCar", -1.3f, -3).AddComponent<PlayerCar>();
                player.carSprites = Enumerable.Range(1, 4).Select(n => new Sprite("car" + n)).ToArray();
                manager.crashSound = Sound("crashSound");
                manager.buttonClick = Sound("buttonClick");
                Make("Share", 0, 0).AddComponent<Share>();
                manager.tapReady = Picture("tapwhenReady", 0, 1, "tapwhenReady");
                manager.turnButton = Picture("turnButton", 2.5f, -4.5f, "turnButton");
                manager.topPanel = Panel("topPanel", 0, 4.5f, 0, 8);
                manager.coinsPanel = Picture("coinsPanel", 0, 4.5f, null, manager.topPanel);
                manager.coinsPanel.AddComponent<PulseScript>().wantedScale = new Vector3(1.3f, 1.3f, 1);
                manager.coinText = Text("coinText", 0, 4.5f, manager.topPanel);
                manager.coinTextShadow = Text("coinTextShadow", 0.05f, 4.45f, manager.topPanel);
                manager.endPanel = Panel("endPanel", 0, -12, 0, 0);
                manager.coinsEndText = Text("coinsEndText", 0, -10, manager.endPanel);
                manager.coinsEndTextShadow = Text("coinsEndTextShadow", 0.05f, -10.05f, manager.endPanel);
                manager.bestScore = Text("bestScore", 0, -11, manager.endPanel);
                manager.highScoreMessage = Text("highScoreMessage", 0, -9, manager.endPanel, "NEW BEST SCORE!");
                Picture("restartButton", -2, -14, "restartButton", manager.endPanel);
                Picture("menuButton", 0, -14, "menuButton", manager.endPanel);
                Picture("shareButton", 2, -14, "shareButton", manager.endPanel);
                manager.bots = new List<GameObject>();
                for (var i = 1; i <= 6; i++)
                {
                    var bot = Picture("bot" + i, 6, 20);
                    bot.AddComponent<BotScript>();
                    bot.AddComponent<PolygonCollider2D>();
                    manager.bots.Add(bot);
                }
                break;
            case "Ads":
                // Preloader's AdManager object, which AdManager finds first.
                Object.Instantiate(Resources.Load("AdManager")).name = "AdManager";
                Make("AdButtons", 0, 0).AddComponent<AdManager>();
                string[] buttons = { "showBanner", "hideBanner", "loadInterstitial", "showInterstitial", "loadVideo", "showVideo" };
                for (var i = 0; i < buttons.Length; i++)
                    Picture(buttons[i], 0, 3 - 1.5f * i, buttons[i]);
                break;
        }
    }
}
