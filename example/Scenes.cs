// Stands in for the two engine scenes, whose files are not written: each builder creates only the
// objects the scripts use and sets only the fields they read, with blank sprites, clips and
// textures in place of the art.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builders for the two scenes: Host.Load calls one with its loading flag set, so nothing added
/// here wakes during the build. Afterwards the behaviours on each active new object get Awake and
/// OnEnable, in the order the objects were made, and then Start on the next frame.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// These sizes set the menu and play arrays: three level locks, game music clips and background
    /// textures, and ten map locks, info panels, number and score texts and record images.
    /// </summary>
    public const int Levels = 3, Maps = 10;

    // The map pieces the player meets, kept so that the host can deliver their contacts.
    public static GameObject[] carrots;
    /// <summary>
    /// Each Gameplay build replaces these. Once a later load destroys the pieces, the fields still
    /// hold them, and a destroyed object compares equal to null.
    /// </summary>
    public static GameObject cup, spring, dead, finish, slopeDownBegin, slopeDown, slopeFlat, slopeUpBegin, slopeEnd, bridge;
    public static GameObject[] checkPoints;
    public static GameObject background;
    public static GameSetting setting;

    /// <summary>
    /// Registers Mainmenu (build index 0) and Gameplay (1) and loads Mainmenu.
    /// </summary>
    public static void Start() => Host.Begin(("Mainmenu", Mainmenu), ("Gameplay", Gameplay));

    #region Mainmenu

    /// <summary>
    /// Panels made with active false skip waking at load. Their behaviours get Awake and OnEnable
    /// only when a SetActive(true) call turns them on, which goes through Host.Activate.
    /// </summary>
    static void Mainmenu()
    {
        AudioManager audio = Add<AudioManager>("AudioManager");
        // Both sources share one object, so GetComponent<AudioSource> would only return the first;
        // the two fields keep each one reachable.
        audio.audioMan = audio.gameObject.AddComponent<AudioSource>();
        audio.audioMan1 = audio.gameObject.AddComponent<AudioSource>();
        audio.menuBg = new AudioClip { name = "menu" };
        audio.gameBg = Blank<AudioClip>(Levels);
        audio.audioEff = Blank<AudioClip>(5);

        Menu1 menu = Add<Menu1>("Menu");
        menu.backGround = Make("BackGround");
        menu.backGround.transform.position = new Vector3(0f, 5.7f, 90f);
        menu.menu1 = Make("Title");
        menu.menu2 = Make("LevelSelector", false);
        menu.menu21 = Make("LevelButtons");
        menu.menu21.transform.localScale = Vector3.zero;
        menu.menu3 = Make("MapSelector", false);
        // ShowRecode sits on the inactive map selector, so its Awake and OnEnable wait until the
        // selector is shown instead of running at load.
        menu.menu3.AddComponent<ShowRecode>();
        // Every lock object starts active, and Program's Locks prints an active one as locked; a
        // level or map reads as open only once its lock is deactivated.
        menu.levelLock = Objects("LevelLock", Levels);
        menu.mapLock = Objects("MapLock", Maps);
        menu.mapInfo = Objects("MapInfo", Maps);
        menu.mapNumber = Many<Text>("MapNumber", Maps);
        menu.bestScore = Many<Text>("BestScore", Maps);
        menu.cupRecord = Many<Image>("CupRecord", Maps);
        menu.lifeRecode = Many<Image>("NoSlamRecord", Maps);
        menu.carrotCollectRecode = Many<Image>("CarrotRecord", Maps);
        // Each record pair is two distinct blank sprites. Program's Mark prints yes only when a
        // record image holds the element at index 1, compared by reference through Object's
        // equality.
        menu.cupRecodeSpr = Blank<Sprite>(2);
        menu.lifeRecodeSpr = Blank<Sprite>(2);
        menu.carrotCollectRecodeSpr = Blank<Sprite>(2);
        menu.musicBtn = Add<Image>("MusicButton");
        menu.soundBtn = Add<Image>("SoundButton");
        menu.musicSpr = Blank<Sprite>(2);
        menu.soundSpr = Blank<Sprite>(2);
        menu.totalCarrot = Add<Text>("TotalCarrot");
        menu.totalCarrotHave = Make("TotalCarrotPanel", false);

        menu.shop = Make("Shop", false);
        Shop shop = menu.shop.AddComponent<Shop>();
        shop.optionBtn = Many<Image>("Tab", 2);
        shop.optionText = Many<Image>("TabText", 2);
        shop.whiteText = Blank<Sprite>(2);
        shop.greyText = Blank<Sprite>(2);
        shop.whiteImg = new Sprite();
        shop.greyImg = new Sprite();
        // Only the first shop panel starts active; the other two wake when shown.
        shop.shopPanel = new[] { Make("Bunnies"), Make("PowerUps", false), Make("TooFewCarrots", false) };
        shop.buyBtn = Many<Image>("BuyBunny", 5);
        shop.price = Objects("Price", 5);
        // The five status images start inactive, unlike the buy buttons beside them.
        shop.selectStatus = Many<Image>("BunnyStatus", 5, false);
        shop.select = new Sprite();
        shop.selected = new Sprite();
        shop.selectText = new Sprite();
        shop.selectedText = new Sprite();

        setting = Add<GameSetting>("SettingButton");
        setting.gameObject.AddComponent<Animator>();
        setting.setiingOption = Make("SettingOptions", false);
    }

    #endregion

    #region Gameplay

    /// <summary>
    /// Builds the play scene from Menu1.selectedMap as it stands when the load runs: the map
    /// number's parity picks the player's start x and the checkpoint count. All of it is made with
    /// loading set, so the player, UI and managers wake together once the map pieces exist.
    /// </summary>
    static void Gameplay()
    {
        UIManager ui = Add<UIManager>("UIManager");
        ui.redPoint = Make("RedPoint");
        ui.virtualStartPoint = Make("BarStart");
        // The bar's ends sit at x -2.5 and 2.5. With no parent, localPosition is also the
        // position, so the bar spans 5 units.
        ui.virtualStartPoint.transform.localPosition = new Vector3(-2.5f, 0f);
        ui.virtualEndPoint = Make("BarEnd");
        ui.virtualEndPoint.transform.localPosition = new Vector3(2.5f, 0f);
        ui.roadStatus = Make("RoadStatus");
        ui.virtualCheckPoint = Make("CheckPointMarker");
        ui.achivedCarrot = Add<Text>("CarrotCount");
        ui.zero = Add<Text>("CarrotZeros");
        ui.life = Add<Text>("Lives");
        ui.itemCheckPoint = Add<Text>("CheckPointItems");
        ui.itemFlash = Add<Text>("FlashItems");
        ui.itemMagnet = Add<Text>("MagnetItems");
        ui.itemRespawn = Add<Text>("RespawnItems");
        ui.carrotStatus = Add<Image>("CarrotBar");
        // Many puts an Animator on each of four slot objects; only the objects are kept, each
        // still carrying its Animator.
        ui.cupImage = Many<Animator>("CupSlot", 4).Select(slot => slot.gameObject).ToArray();
        ui.backgroundMat = new Material();
        ui.backgroundTexture = Blank<Texture2D>(Levels);
        ui.finishGame = Make("FinishGame", false);
        ui.winGame = Make("WinBanner", false);
        ui.winGame.transform.localScale = Vector3.zero;
        ui.winGame.AddComponent<YouWinImage>();
        ui.loseGame = Make("LoseBanner", false);
        // Program reports the finish screen's next buttons by this object's activeSelf, which
        // starts false.
        ui.other = Make("NextButtons", false);
        ui.score = Make("Score");
        ui.achivement = Make("Achievements");
        ui.totalRespawn = Make("RespawnCount");
        ui.gameScore = Add<Text>("GameScore");
        ui.bestScore = Add<Text>("BestScore");
        ui.levelorCheckPointBtn = Add<Image>("NextButton");
        ui.levelOrCheckPoint = Blank<Sprite>(2);
        ui.fullCup = Add<Image>("FullCup");
        ui.fullCupSpr = Blank<Sprite>(2);
        ui.noSlam = Add<Image>("NoSlam");
        ui.noSlamSpr = Blank<Sprite>(2);

        GameManager game = Add<GameManager>("GameManager");
        game.anim = game.gameObject.AddComponent<Animator>();
        // StartGameAnim shares the GameManager's object, so Program's SendMessage("Ready") there
        // reaches it as well as GameManager, because SendMessage tries every MonoBehaviour on the
        // object.
        StartGameAnim startAnim = game.gameObject.AddComponent<StartGameAnim>();
        startAnim.ready = Make("Ready");
        startAnim.go = Make("Go");
        game.pausePanel = Make("Pause", false);
        game.help = Make("Help", false);
        game.flash = Make("Flash", false);
        game.springs = new Sprite();

        PlayerController player = Add<PlayerController>("Player");
        // Program finds the player by this tag, and FindGameObjectWithTag takes the first active
        // match in Host's object list.
        player.gameObject.tag = "Player";
        // Each map's start, as DataMap.json gives it: x 0 on even maps, x 2 on odd ones.
        player.transform.position = new Vector3(Menu1.selectedMap % 2 * 2f, 0f);
        player._body = player.gameObject.AddComponent<Rigidbody2D>();
        player._anim = player.gameObject.AddComponent<Animator>();
        player.checkGroundPos = Make("GroundCheck").transform;
        player.checkGroundPos.SetParent(player.transform);
        // This is set after SetParent, so the check stays half a unit below the player. With the
        // player standing at y 0, it sits at y -0.5, the top of the ground box (y -1, height 1),
        // where OverlapCircle measures a gap of 0.
        player.checkGroundPos.localPosition = new Vector3(0f, -0.5f);
        player.bunnyTexture = Blank<Texture2D>(2);
        player.materialBunny = new Material();
        player.checkPointNotice = Make("CheckPointNotice", false);
        SpriteRenderer[] parts = Many<SpriteRenderer>("BunnyPart", 5);
        player.leftLeg = parts[0];
        player.rightLeg = parts[1];
        player.leftHand = parts[2];
        player.rightHand = parts[3];
        player.body = parts[4];
        player.bunnyLeftLeg = Blank<Sprite>(5);
        player.bunnyRightLeg = Blank<Sprite>(5);
        player.bunnyLeftHand = Blank<Sprite>(5);
        player.bunnyRightHand = Blank<Sprite>(5);
        player.bunnyBody = Blank<Sprite>(5);
        ui.player = player.gameObject;

        Camera camera = Add<Camera>("Main Camera");
        // Camera.main looks up this tag, and Renderer.isVisible tests against the camera's box.
        // With orthographicSize 5 and a 1280 by 720 screen, an object counts while it is within 5
        // units vertically and 5 × 1280 / 720 ≈ 8.89 horizontally.
        camera.gameObject.tag = "MainCamera";
        camera.transform.position = new Vector3(0f, 0f, -10f);
        camera.gameObject.AddComponent<Camerafollow>().target = player.transform;

        background = Add<ScrollBG>("Background").gameObject;
        // The renderer and UIManager hold the same Material instance, so a texture or offset set
        // through one is seen through the other.
        background.AddComponent<Renderer>().sharedMaterial = ui.backgroundMat;
        background.AddComponent<ScaleBackGround>();

        // The map prefab's content, along the road from the start to the end (x 100), as
        // DataMap.json gives them.
        GameObject ground = Piece("Untagged", 50f, -1f);
        // NameToLayer gives 8 here, the first entry of the layer list.
        ground.layer = LayerMask.NameToLayer("Ground");
        // Centred at x 50, a width of 120 runs from x -10 to 110, covering the whole road from the
        // start to the finish at 100.
        ground.GetComponent<Collider2D>().size = new Vector2(120f, 1f);
        // Each carrot keeps the default 1 by 1 box at y 0.
        carrots = new[] { 5f, 12f, 20f }.Select(x => Piece("carrot", x)).ToArray();
        foreach (GameObject carrot in carrots)
        {
            carrot.AddComponent<SpriteRenderer>();
            carrot.AddComponent<Carrot>()._anim = carrot.AddComponent<Animator>();
        }
        cup = Piece("cup", 15f);
        cup.AddComponent<Animator>();
        cup.AddComponent<Cup>();
        spring = Piece("Spring", 25f);
        spring.AddComponent<Animator>();
        spring.AddComponent<SpriteRenderer>();
        spring.AddComponent<Spring>();
        // Even maps have one checkpoint, odd maps two.
        checkPoints = Enumerable.Range(1, Menu1.selectedMap % 2 + 1).Select(i => Piece("checkPoint", 30f * i)).ToArray();
        slopeDownBegin = Piece("dongxuongbegin", 40f);
        slopeDown = Piece("docxuong", 42f);
        slopeUpBegin = Piece("doclenbegin", 44f);
        slopeFlat = Piece("docngang", 46f);
        slopeEnd = Piece("hetdoc", 48f);
        bridge = Piece("Untagged", 52f, -1f);
        // caugo is layer 9. The bridge sits at y -1 with the default 1 by 1 box, inside the
        // ground's span.
        bridge.layer = LayerMask.NameToLayer("caugo");
        dead = Piece("dead", 80f);
        finish = Piece("finish", 100f);
    }

    #endregion

    #region Helpers

    /// <summary>
    /// A new object starts active. During a build, SetActive(false) only records the flag, since
    /// Host.loading keeps it from calling Host.Activate.
    /// </summary>
    static GameObject Make(string name, bool active = true)
    {
        GameObject o = new GameObject(name);
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// During a build, AddComponent does not wake the component either; Host.Load wakes it
    /// afterwards if its object is active.
    /// </summary>
    static T Add<T>(string name, bool active = true) where T : Component, new() => Make(name, active).AddComponent<T>();

    /// <summary>
    /// The components go on separate objects named name0, name1 and so on, all active or all
    /// inactive together.
    /// </summary>
    static T[] Many<T>(string name, int count, bool active = true) where T : Component, new() => Enumerable.Range(0, count).Select(i => Add<T>(name + i, active)).ToArray();

    /// <summary>
    /// These objects are active and carry only a Transform.
    /// </summary>
    static GameObject[] Objects(string name, int count) => Enumerable.Range(0, count).Select(i => Make(name + i)).ToArray();

    /// <summary>
    /// Each instance is distinct and named after its type and index, such as Sprite0 and Sprite1;
    /// sprites compare by reference, not by name.
    /// </summary>
    static T[] Blank<T>(int count) where T : Object, new() => Enumerable.Range(0, count).Select(i => new T { name = typeof(T).Name + i }).ToArray();

    /// <summary>
    /// Name and tag both take the tag argument. The layer stays 0 unless changed, and the
    /// Collider2D keeps the default 1 by 1 box centred at (x, y).
    /// </summary>
    static GameObject Piece(string tag, float x, float y = 0f)
    {
        GameObject piece = Make(tag);
        piece.tag = tag;
        piece.transform.position = new Vector3(x, y);
        piece.AddComponent<Collider2D>();
        return piece;
    }

    #endregion
}
