// The host's part of the scenes: the objects, names, tags, components and inspector references
// that the scripts look up or use, with blank placeholder clips and sprites, the tables from
// Resources, and the clip keys that the intro and the fish ending wait for.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        // Each scene name maps to the builder that creates its objects. Program calls Register
        // before loading CIScene, so every name must be registered first.
        Host.RegisterScene("CIScene", CIScene);
        Host.RegisterScene("LoadScene", LoadScene);
        Host.RegisterScene("TestScene", TestScene);
        Host.RegisterScene("RecordScene", RecordScene);
        Host.RegisterScene("ResultScene", ResultScene);
    }

    // ---- helpers ----

    public static GameObject Make(string name, GameObject parent = null, float x = 0f, float y = 0f)
    {
        GameObject go = new GameObject(name);
        // SetParent with false keeps local values, so a child's x and y are offsets from its
        // parent, while roots sit at world coordinates. z is always 0.
        if (parent != null)
            go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, 0f);
        return go;
    }

    static T Add<T>(GameObject go) where T : Component, new()
    {
        return go.AddComponent<T>();
    }

    static KeyValuePair<float, Action> Key(float time, Action action)
    {
        // The time is in seconds from the start of the clip. The stub Animator sorts a clip's keys
        // and runs each one once, as its state time passes it.
        return new KeyValuePair<float, Action>(time, action);
    }

    static AudioClip Clip(string name)
    {
        // A one-sample mono clip at 44100 Hz. Only its name is set, and Sounds takes that name
        // from the enum.
        return AudioClip.Create(name, 1, 1, 44100, false);
    }

    static Sprite Blank()
    {
        // A 100 by 100 rect at 100 pixels per unit gives a sprite 1 unit square with a centre
        // pivot.
        return Sprite.Create(new Texture2D(100, 100), new Rect(0f, 0f, 100f, 100f), new Vector2(0.5f, 0.5f), 100f);
    }

    static UILabel Label(string name, GameObject parent, string text = "")
    {
        UILabel label = Add<UILabel>(Make(name, parent));
        label.text = text;
        return label;
    }

    /// <summary>
    /// An NGUI button that MenuButton drives by its name, with the press animator it plays.
    /// </summary>
    static GameObject Button(string name, GameObject parent, string sprite = "UI_BTN_BG")
    {
        GameObject go = Make(name, parent);
        // MenuButton goes on first, then the UIButton. Its normal, hover and pressed sprites all
        // get the same name, which is what Show reports as the button's sprite.
        Add<MenuButton>(go);
        UIButton button = Add<UIButton>(go);
        button.normalSprite = sprite;
        button.hoverSprite = sprite;
        button.pressedSprite = sprite;
        Add<Animator>(go);
        Add<BoxCollider>(go);
        return go;
    }

    static BoxCollider2D Box(GameObject go, float width, float height)
    {
        BoxCollider2D box = Add<BoxCollider2D>(go);
        // Every box made here is a trigger of the given size in units.
        box.size = new Vector2(width, height);
        box.isTrigger = true;
        return box;
    }

    static SoundManager Sounds(GameObject bgmOff, GameObject sfxOff)
    {
        GameObject go = Make("SoundManager");
        SoundManager sound = Add<SoundManager>(go);
        // The SFX source is added before the BGM source, and both sit on the same object.
        sound.SFX_Source = Add<AudioSource>(go);
        sound.BGM_Source = Add<AudioSource>(go);
        // Enum.GetNames lists names in order of value, so the clip at index n carries the name of
        // the nth value of eBGM or eSFX.
        sound.BGM_Sound = Array.ConvertAll(Enum.GetNames(typeof(SoundManager.eBGM)), Clip);
        sound.SFX_Sound = Array.ConvertAll(Enum.GetNames(typeof(SoundManager.eSFX)), Clip);
        // The MusicOff and SoundOff objects passed in become the off indicators.
        sound.BGMSprite = bgmOff;
        sound.SFXSprite = sfxOff;
        return sound;
    }

    // ---- scenes ----

    /// <summary>
    /// The splash, and what lives across every scene: the tables and save data, the ad timer,
    /// the notification canceller and the fader.
    /// </summary>
    public static void CIScene()
    {
        Add<CIScene>(Make("CIScene"));
        GameDataManager data = Add<GameDataManager>(Make("GameDataManager"));
        // Each table is loaded from Resources by path. A missing asset leaves the field null, and
        // an asset of another type makes the cast throw.
        data.configTextData = (TextAsset)Resources.Load("Data/config");
        data.patternTextData = (TextAsset)Resources.Load("Data/pattern");
        data.stageTextData = (TextAsset)Resources.Load("Data/stage");
        Add<MenuAdsTimer>(Make("MenuAdsTimer"));
        Add<SDKManager>(Make("SDKManager"));
        Add<MenuAutoFade>(Make("MenuAutoFade"));
    }

    public static void LoadScene()
    {
        Add<LoadScene>(Make("LoadScene"));
        Add<FBManager>(Make("FBManager"));
    }

    /// <summary>
    /// The title and the run. The title objects come first so that the Start button has found its
    /// references before InGameState starts (the restart path calls UserStartFast from there); the
    /// GameState object comes last and holds the panels InGameState drives, which it keeps with
    /// itself across loads.
    /// </summary>
    public static void TestScene()
    {
        // Title
        GameObject start = Button("Start", null, "UI_BTN_Start");
        GameObject buttons = Make("Buttons", null, 0f, -310.7f);
        Add<MenuFolderButton>(Make("MenuButton", buttons));
        Add<MenuFolderButton>(Make("EveryPlayButton", buttons));
        GameObject logo = Make("Logo", null, 0f, -3.9f);
        GameObject info = Make("GameInfoObj", null, 0f, 500f);
        Label("HighScoreLabel", info);
        Add<MenuScoreLabel>(Label("ScoreLabel", info).gameObject);
        Add<MenuScoreLabel>(Label("CoinLabel", info).gameObject);
        Add<MenuScoreLabel>(Label("UserCoinLabel", info).gameObject);
        // MenuTapped goes on the four title objects here. Their gameState is filled in at the end,
        // once GameState exists.
        MenuTapped[] tapped = { Add<MenuTapped>(start), Add<MenuTapped>(buttons), Add<MenuTapped>(logo), Add<MenuTapped>(info) };

        GameObject gpgs = Make("GPGS");
        Button("LeaderB", gpgs);
        Button("AchivementB", gpgs);
        // The GPGS panel starts inactive. GooglePlayButton and MenuMenuButtons hold references to
        // it.
        gpgs.SetActive(false);

        GameObject option = Make("Option");
        // InBoxOpen has no keys and does not loop. It only gives a state whose normalized time
        // reaches 1 after 0.3 s.
        Add<Animator>(option).AddClip("InBoxOpen", 0.3f, false);
        Button("MusicButton", option);
        Button("SoundButton", option);
        Button("OptionBackButton", option).GetComponent<MenuButton>().Option = option;
        GameObject musicOff = Make("MusicOff", option);
        GameObject soundOff = Make("SoundOff", option);

        GameObject credit = Make("CreditCamera");
        MenuCredit scroller = Add<MenuCredit>(credit);
        // contents is created with a RectTransform so that the cast of its transform holds, and is
        // then parented under CreditCamera.
        scroller.contents = (RectTransform)new GameObject("CreditContents", typeof(RectTransform)).transform;
        scroller.contents.SetParent(credit.transform, false);
        Add<MenuCloseCredit>(Make("CreditClose", credit)).Credit = credit;
        // The credits stay inactive until CreditButton, which holds this object, is used.
        credit.SetActive(false);

        MenuMenuButtons menuButtons = Add<MenuMenuButtons>(Make("MenuButtons"));
        GameObject optionButton = Button("OptionButton", menuButtons.gameObject);
        optionButton.GetComponent<MenuButton>().Option = option;
        GameObject googlePlay = Button("GooglePlayButton", menuButtons.gameObject);
        googlePlay.GetComponent<MenuButton>().GPGS = gpgs;
        menuButtons.Buttons = new[] { optionButton, googlePlay, Button("FacebookButton", menuButtons.gameObject), Button("MoreGamesButton", menuButtons.gameObject) };
        // One flag per button, sized from the Buttons array just set.
        menuButtons.state = new bool[menuButtons.Buttons.Length];
        menuButtons.GPGS = gpgs;
        GameObject creditButton = Button("CreditButton", option);
        creditButton.GetComponent<MenuButton>().Credit = credit;

        MenuEveryPlayButtons everyButtons = Add<MenuEveryPlayButtons>(Make("EveryPlayButtons"));
        GameObject rec = Button("RECButton", everyButtons.gameObject);
        everyButtons.REC = Add<UISprite>(Make("RECSprite", rec));
        GameObject camera = Button("CameraButton", everyButtons.gameObject);
        everyButtons.Session = Add<UISprite>(Make("CameraSprite", camera));
        // The camera button's MenuButton gets the same sprite as Session, through Camerab.
        camera.GetComponent<MenuButton>().Camerab = everyButtons.Session;
        everyButtons.Buttons = new[] { rec, camera, Button("StreamButton", everyButtons.gameObject) };
        everyButtons.state = new bool[everyButtons.Buttons.Length];
        // All the menu and EveryPlay folder buttons start hidden.
        foreach (GameObject b in menuButtons.Buttons)
            b.SetActive(false);
        foreach (GameObject b in everyButtons.Buttons)
            b.SetActive(false);

        // CloseBox, with its Yes and No buttons, is handed to AndroidBackKey below.
        GameObject closeBox = Make("CloseBox");
        Button("Yes", closeBox);
        Button("No", closeBox);

        // Services
        Add<MenuBar>(Make("MenuBar"));
        Sounds(musicOff, soundOff);
        GPGSMgr gpgsMgr = Add<GPGSMgr>(Make("GPGSMgr"));
        // 24 IDs, achievement_0 to achievement_23. IDiOS shares the same array, so a change to one
        // shows in the other.
        gpgsMgr.IDAndroid = new string[24];
        for (int i = 0; i < gpgsMgr.IDAndroid.Length; i++)
            gpgsMgr.IDAndroid[i] = "achievement_" + i;
        gpgsMgr.IDiOS = gpgsMgr.IDAndroid;
        Add<EveryPlayManager>(Make("EveryPlayManager"));
        Add<TwitterManager>(Make("TwitterManager"));
        Add<PHManager>(Make("PHManager"));
        Add<UnityAds>(Make("UnityAds"));

        // Play field
        InGameScore score = Add<InGameScore>(Make("ScoreManager"));
        scrollManager scroll = Add<scrollManager>(Make("ScrollManager"));
        scroll.objectsForScroll = new List<GameObject>();
        GameObject respawn = Make("RespawnArea", null, 0f, 6f);
        // RespawnArea carries the Respawn tag and is the only object in scrollManager's starting
        // list. It sits 6 units above the origin, and BottomOutside sits 6 below.
        respawn.tag = "Respawn";
        scroll.objectsForScroll.Add(respawn);
        Make("BottomOutside", null, 0f, -6f);

        GameObject cameraObject = Make("Main Camera");
        MenuStageWobble wobble = Add<MenuStageWobble>(cameraObject);
        wobble.gameScore = score;
        // Two slots for TempVecArr, plus one-entry time and speed patterns.
        wobble.TempVecArr = new Vector3[2];
        wobble.ArrTPattern = new[] { 5 };
        wobble.ArrSPattern = new[] { 1 };
        wobble.MoveRange = 0.05f;
        wobble.Speed = 10f;

        GameObject cat = Make("Cat", null, -0.19f, -1.211f);
        InGameCat catScript = Add<InGameCat>(cat);
        Animator catIntro = Add<Animator>(cat);
        Box(cat, 0.4f, 0.4f);
        GameObject catAni = Make("CatAni", cat);
        Add<SpriteRenderer>(catAni).sprite = Blank();
        Animator catAnimator = Add<Animator>(catAni);
        CatAniState aniState = Add<CatAniState>(catAni);
        // The links run both ways: the animation state points at the cat, and the cat points at
        // the animator and state on its child.
        aniState.Cat = cat;
        catScript.catAni = catAnimator;
        catScript.catAniState = aniState;
        catScript.gameCamera = wobble;
        catScript._Evasion = Add<ParticleSystem>(Make("Evasion", cat));
        catScript._FeverParticle = Make("FeverParticle", cat);
        wobble.cat = cat;
        // CatBirth ends the birth pose and asks for the intro; CatIntro lifts the cat to its run
        // height and marks the surprise step done, which hands the run to normal play.
        catAnimator.AddClip("CatBirth", 0.8f, false, Key(0.8f, () => aniState.isEnd = true));
        catIntro.AddClip("CatIntro", 0.5f, false, Key(0.5f, () =>
        {
            // Only y changes; x stays wherever the cat stands when the key fires.
            cat.transform.position = new Vector3(cat.transform.position.x, -1.0f, 0f);
            catScript.isSurp = true;
        }));

        // Found starts at the cat's position, turned 90 degrees about z.
        GameObject found = Make("Found", null, cat.transform.position.x, cat.transform.position.y);
        found.transform.rotation = Quaternion.AngleAxis(90f, new Vector3(0f, 0f, 1f));
        Add<InGameFound>(found).Cat = cat;
        Box(found, 1.2f, 0.4f);

        GameObject donut = Make("Donut", null, 0f, -4f);
        InGameDonut donutScript = Add<InGameDonut>(donut);
        Animator donutIntro = Add<Animator>(donut);
        Box(donut, 0.4f, 0.4f);
        donutScript._Dust = Add<ParticleSystem>(Make("Dust", donut));
        donutScript.DonutAni = Add<Animator>(Make("DonutSprite", donut));
        // The donut rises into view during the intro; past y -1.3 the cat is surprised.
        donutIntro.AddClip("DonutIntro", 1f, false,
            Key(0.5f, () => donut.transform.position = new Vector3(0f, -2f, 0f)),
            Key(1f, () => donut.transform.position = new Vector3(0f, -1f, 0f)));
        // Only the donut intro starts at build time. Every other clip waits for a Play call, since
        // an Animator has no state before one.
        donutIntro.Play("DonutIntro");

        GameObject fish = Make("Fish", null, 0f, -8f);
        InGameFish fishScript = Add<InGameFish>(fish);
        Animator fishAnimator = Add<Animator>(fish);
        fishAnimator.enabled = false;
        Box(fish, 2f, 1f);
        fishScript.Cat = cat;
        fishScript.wCamera = cameraObject;
        // The fish leaps at the cat, eats it, and hands over to the game over.
        fishAnimator.AddClip("FishAttack", 1.5f, false,
            Key(0.3f, () => { fishScript.CameraWooble = true; fishScript.EventFishEatBf(); }),
            Key(0.6f, () => { fish.transform.position = cat.transform.position; fishScript.EventFishUp(); }),
            Key(0.9f, () => { fishScript.CatDead = true; fishScript.EventFishEat(); }),
            Key(1.2f, () => fishScript.CameraWooble = false),
            Key(1.5f, () => fishScript.FishActive = true));

        InGameBonus bonus = Add<InGameBonus>(Make("Bonus"));
        // Four slots per side, each object with its own Animator, all inactive at start.
        bonus.Left = new GameObject[4];
        bonus.Right = new GameObject[4];
        bonus.LeftAni = new Animator[4];
        bonus.RightAni = new Animator[4];
        for (int i = 0; i < 4; i++)
        {
            bonus.Left[i] = Make("BonusLeft" + i, bonus.gameObject);
            bonus.LeftAni[i] = Add<Animator>(bonus.Left[i]);
            bonus.Left[i].SetActive(false);
            bonus.Right[i] = Make("BonusRight" + i, bonus.gameObject);
            bonus.RightAni[i] = Add<Animator>(bonus.Right[i]);
            bonus.Right[i].SetActive(false);
        }

        InGameTouchEvent touch = Add<InGameTouchEvent>(Make("TouchEvent"));
        touch.Found = found;
        // CLFound and CRFound are root objects, each with a UIPanel.
        touch.CLFound = Make("CLFound");
        Add<UIPanel>(touch.CLFound);
        touch.CRFound = Make("CRFound");
        Add<UIPanel>(touch.CRFound);
        touch.stageWooble = wobble;

        InGameBlockManager blocks = Add<InGameBlockManager>(Make("BlockManager"));
        // Pool builds ten branches per side, twelve coins, four food, three beer and ten tutorial
        // objects.
        blocks.LBlocks = Pool("LBlockObjects", 10, i => Block(i));
        blocks.RBlocks = Pool("RBlockObjects", 10, i => Block(i));
        blocks.Coins = Pool("CoinObjects", 12, i => Item(i, "Coin"));
        blocks.Food = Pool("FoodObjects", 4, i => Item(i, "Food"));
        blocks.Beer = Pool("BeerObject", 3, i => Item(i, "Beer"));
        blocks.Tutorial = Pool("TutorialObject", 10, i => Tutorial(i));
        scroll.blockManager = blocks;

        // UserManager copies the scores from the play field every frame; it updates after the
        // fish, so the best score InGameState compares with on the game over is the saved one.
        UserManager user = Add<UserManager>(Make("UserManager"));
        user.ContinuedValue = new[] { 100, 200, 400 };
        user.RECShow = Make("RECShow");

        // GameState and the panels it drives
        GameObject stateObject = Make("GameState");
        InGameState state = Add<InGameState>(stateObject);
        state.NormalSpeed = 5f;
        state.Cat = cat;
        state.Score = info;
        state.Button = buttons;
        state.scoreManager = score;
        state.scrollManager = scroll;
        state.MaterialMNG = Make("MaterialMNG");
        state.blackground = Add<UIPanel>(Make("BlackGround", stateObject));

        GameObject cont = Make("Continue", stateObject);
        GameObject continueButton = Button("ContinueBtn", cont, "UI_BTN_BG7");
        state.ContinueBTN = continueButton;
        // The continue button serves as both ContinueBTN and ContinueBG.
        state.ContinueBG = continueButton;
        Add<UIPanel>(continueButton);
        state.ContinueLabel = Label("ContinuePrice", continueButton);
        GameObject ad = Button("AD", cont, "UI_BTN_BG8");
        MenuAdsController ads = Add<MenuAdsController>(ad);
        // MenuAdsController gets its panel, its button, and the Min and Sec labels, both as labels
        // and as their objects.
        ads.Button = Add<UIPanel>(ad);
        ads.AD = ad.GetComponent<UIButton>();
        ads.ShowAds = Make("ShowAds", ad);
        ads.Times = Make("Times", ad);
        ads.MinLabel = Label("Min", ad);
        ads.SecLabel = Label("Sec", ad);
        ads.Min = ads.MinLabel.gameObject;
        ads.Sec = ads.SecLabel.gameObject;
        Button("CloseBtn", cont);
        GameObject countDown = Make("CountDown", cont);
        // CountDown carries a UILabel, the MenuContinue counter and a MenuScoreLabel with white
        // and a light red as its target colors.
        Add<UILabel>(countDown);
        MenuContinue counter = Add<MenuContinue>(countDown);
        counter.gameState = stateObject;
        counter.cat = cat;
        Add<MenuScoreLabel>(countDown).targetColors = new[] { Color.white, new Color(1f, 0.3f, 0.3f) };
        state.Continue = cont;

        GameObject over = Make("Over", stateObject);
        Button("ReStart", over);
        Button("GoStart", over);
        Button("ToMain", over);
        Add<MenuEveryShareButton>(Button("EveryShareButton", over));
        Button("FacebookSButton", over);
        Button("TwitterButton", over);
        Add<MenuLerpScore>(Label("EndScoreLabel", over).gameObject);
        state.NewRecord = Make("NewRecord", over);
        // NewRecord starts hidden, and AndroidBackKey holds it too.
        state.NewRecord.SetActive(false);
        // UserManager's isRecorded object lives under the game-over panel.
        user.isRecorded = Make("isRecorded", over);
        state.Over = over;

        GameObject thanks = Make("ThankPopUp", stateObject);
        Button("OKThxButton", thanks);
        thanks.SetActive(false);
        GameObject rate = Make("RatePopUp", stateObject);
        // Only the Yes button of the rating popup knows the thank-you popup.
        Button("YesButton", rate).GetComponent<MenuButton>().ThankPopUp = thanks;
        Button("RemindButton", rate);
        Button("NoButton", rate);
        rate.SetActive(false);
        state.Rating = rate;

        GameObject paused = Make("Paused", stateObject);
        Button("Resume", paused);
        state.Resume = paused;

        GameObject iris = Make("IRIS", stateObject);
        // The clip region is centred on the origin and is 6000 units on a side.
        Add<UIPanel>(iris).baseClipRegion = new Vector4(0f, 0f, 6000f, 6000f);
        Add<MenuCropIRIS>(iris);

        GameObject events = Make("EventSystem");
        AndroidBackKey back = Add<AndroidBackKey>(events);
        back.Pause = paused;
        back.NewRecord = state.NewRecord;
        back.gameState = state;
        back.CloseBox = closeBox;
        back.Option = option;

        // The references to GameState set at the end, once it exists.
        foreach (MenuTapped t in tapped)
            t.gameState = state;
        // user.Cat and scroll.gameScore are set here too, though they do not point at GameState.
        user.Cat = cat;
        donutScript.gameState = state;
        fishScript.gameState = state;
        catScript.gameState = state;
        aniState.ingameState = state;
        wobble.gameState = state;
        scroll.gameStateMgr = state;
        scroll.gameScore = score;
    }

    static InGameCollectionBlock Pool(string name, int size, Func<int, GameObject> make)
    {
        InGameCollectionBlock pool = Add<InGameCollectionBlock>(Make(name));
        // Blocks and isCreated are parallel arrays of the pool's size, and isCreated starts all
        // false.
        pool.Blocks = new GameObject[size];
        pool.isCreated = new bool[size];
        for (int i = 0; i < size; i++)
        {
            pool.Blocks[i] = make(i);
            // SetParent with false keeps each item's local position from Make, so every item sits
            // at the pool's origin.
            pool.Blocks[i].transform.SetParent(pool.transform, false);
        }
        return pool;
    }

    /// <summary>
    /// A branch: wide enough to reach the cat's lane on its own side only.
    /// </summary>
    static GameObject Block(int index)
    {
        // Each item is named by its index within its pool, from 0 upward.
        GameObject go = Make(index.ToString());
        go.tag = "blocks";
        Add<SpriteRenderer>(go).sprite = Blank();
        Box(go, 1.6f, 0.5f);
        Add<Rigidbody2D>(go).isKinematic = true;
        return go;
    }

    static GameObject Item(int index, string kind)
    {
        GameObject go = Make(index.ToString());
        // Coins are tagged Coin; food and beer share the Item tag.
        go.tag = kind == "Coin" ? "Coin" : "Item";
        Box(go, 0.4f, 0.4f);
        Add<Rigidbody2D>(go).isKinematic = true;
        InGameItemBlock item = Add<InGameItemBlock>(go);
        GameObject sprite = Make(kind + "Sprite", go);
        Add<Animator>(sprite);
        // Any kind other than Coin or Food is built as beer.
        if (kind == "Coin")
        {
            item.coinObjs = sprite;
            GameObject fever = Make("FeverCoin", go);
            fever.SetActive(false);
            // Each coin's only fever object is one inactive FeverCoin child.
            item.feverObjs = new[] { fever };
        }
        else if (kind == "Food")
        {
            item.itemObj = sprite;
        }
        else
        {
            item.beerObj = sprite;
            item.beerEffect = Make("BeerEffect", go);
        }
        return go;
    }

    static GameObject Tutorial(int index)
    {
        GameObject go = Make(index.ToString());
        Add<Animator>(go);
        Add<MenuTutorial>(go);
        return go;
    }

    /// <summary>
    /// The record screen the fish ending leads to: the run's labels revealed one by one. The
    /// game-over panel comes with the GameState kept from the run.
    /// </summary>
    public static void RecordScene()
    {
        ScoreScreen("RecordStar");
    }

    public static void ResultScene()
    {
        ScoreScreen("ResultStar");
    }

    static void ScoreScreen(string star)
    {
        GameObject option = Make("Option");
        Add<Animator>(option);
        Sounds(Make("MusicOff", option), Make("SoundOff", option));
        Add<TwitterManager>(Make("TwitterManager"));
        // BestLabel is a root label reading BEST, with white and a gold as target colors.
        Add<MenuScoreLabel>(Label("BestLabel", null, "BEST").gameObject).targetColors = new[] { Color.white, new Color(1f, 0.8f, 0.2f) };
        MenuResult result = Add<MenuResult>(Make("Results"));
        result.ShowObj = new GameObject[4];
        // The order fixes the reveal slots, and index 3, EndScoreLabel, also gets the wider
        // MenuWobble below.
        string[] names = { "BestScore", "GameCoin", "BonusCount", "EndScoreLabel" };
        for (int i = 0; i < names.Length; i++)
        {
            result.ShowObj[i] = Label(names[i], result.gameObject).gameObject;
            Add<MenuLerpScore>(result.ShowObj[i]);
            // Each shown label starts inactive.
            result.ShowObj[i].SetActive(false);
        }
        MenuWobble end = Add<MenuWobble>(result.ShowObj[3]);
        end.TempVecArr = new Vector3[3];
        end.MoveRange = 4f;
        // The star object is named by the scene: RecordStar or ResultStar.
        MenuWobble sparkle = Add<MenuWobble>(Make(star));
        Add<UISprite>(sparkle.gameObject);
        sparkle.TempVecArr = new Vector3[3];
        sparkle.MoveRange = 2f;
        sparkle.targetColors = new[] { Color.white, new Color(1f, 0.8f, 0.2f) };

        GameObject closeBox = Make("CloseBox");
        Button("Yes", closeBox);
        Button("No", closeBox);
        AndroidBackKey back = Add<AndroidBackKey>(Make("EventSystem"));
        back.CloseBox = closeBox;
        back.Option = option;
        // The run's GameState is kept across the load, with its panels.
        InGameState state = UnityEngine.Object.FindObjectOfType<InGameState>();
        if (state != null)
        {
            back.gameState = state;
            back.Pause = state.Resume;
            back.NewRecord = state.NewRecord;
        }
    }
}
