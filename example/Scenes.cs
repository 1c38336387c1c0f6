// The scenes that the game's scripts load, built in code with only the objects, names, tags, layers,
// components and field values that those scripts look up or use. Art and sound are blank
// placeholders. Sizes are in world units: the ninja is about 0.25 tall and runs 1 unit a second.
using System;
using System.Collections.Generic;
using UnityEngine;
using Brarozo.InAppPurchase;
using B = Engine.Tlacitka;

/// <summary>
/// Register must run once before any scene loads. The prefab fields are filled by Prefabs at
/// registration, and the scene builders clone them later, when Host loads a scene.
/// </summary>
public static class Scenes {
    // Build indices: the menu scenes first, then the levels in play order; Peklo is the level that
    // MenuSystem.PlayDebug starts directly.
    public const int Menu = 0, InitMenu = 1, Init = 2, PadlRekord = 3, Konec = 4, Level1 = 5, Level2 = 6, Level3 = 7, Boss = 8, Peklo = 61;
    /// <summary>
    /// The run order ends with Konec. NinjaSystem gets a copy of this array, so the game cannot
    /// change it.
    /// </summary>
    public static readonly int[] PlayOrder = { Level1, Level2, Level3, Boss, Konec };

    /// <summary>
    /// Set only by Prefabs. The builders read them, so they must not be called before Register.
    /// </summary>
    static GameObject ninja, enemy, star, spear, propStar, propSpear, bouncer, bubble, blood, pieces;

    public static void Register() {
        // Ground looks its layer up in this table, so both names must be registered before any
        // level is built, or the lookup throws.
        Host.layers["Zeme"] = 8;
        Host.layers["Platforma"] = 9;
        // The prefabs are built before any scene is added, so every builder can refer to them.
        Prefabs();
        Host.AddScene("Menu", Menu, BuildMenu);
        Host.AddScene("InitMenu", InitMenu, BuildInitMenu);
        Host.AddScene("Init", Init, BuildInit);
        Host.AddScene("PadlRekord", PadlRekord, BuildPadlRekord);
        Host.AddScene("Konec", Konec, BuildKonec);
        Host.AddScene("Level1", Level1, BuildLevel1);
        Host.AddScene("Level2", Level2, BuildLevel2);
        Host.AddScene("Level3", Level3, BuildLevel3);
        Host.AddScene("Boss", Boss, BuildBoss);
        Host.AddScene("Peklo", Peklo, BuildPeklo);
    }

    // ---- helpers

    static GameObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f) {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        // The position is set after parenting, so x and y are relative to the parent when there is
        // one.
        go.transform.localPosition = new Vector3(x, y, 0f);
        return go;
    }

    static T Add<T>(GameObject go, Action<T> set = null) where T : Component {
        T c = go.AddComponent<T>();
        // The callback, when given, sets fields on the new component before it is returned.
        set?.Invoke(c);
        return c;
    }

    static GameObject Kept(string name) {
        var go = Obj(name);
        // Show leaves objects under a DontDestroy root out of its list of level things.
        Add<DontDestroy>(go);
        return go;
    }

    static BoxCollider2D Box(GameObject go, float w, float h, bool trigger = false, float cy = 0f) {
        // The center moves only vertically, by cy: the enemy shield's 0.04 lifts its box up to the
        // enemy's head.
        return Add<BoxCollider2D>(go, b => { b.size = new Vector2(w, h); b.isTrigger = trigger; b.center = new Vector2(0f, cy); });
    }

    static CircleCollider2D Circle(GameObject go, float r, bool trigger = false, float cy = 0f) {
        return Add<CircleCollider2D>(go, c => { c.radius = r; c.isTrigger = trigger; c.center = new Vector2(0f, cy); });
    }

    static Rigidbody2D Body(GameObject go, bool kinematic, bool fixedAngle = true) {
        // fixedAngle defaults to true, so bodies do not turn unless false is passed, as for the
        // ninja pieces and the bouncing star.
        return Add<Rigidbody2D>(go, b => { b.isKinematic = kinematic; b.fixedAngle = fixedAngle; });
    }

    static SpriteRenderer Art(GameObject go) { return Add<SpriteRenderer>(go, s => s.sprite = new Sprite()); }

    static Sprite[] Sprites(int n) {
        var s = new Sprite[n];
        // Each sprite gets its own name, so Show can print which one a renderer holds.
        for (int i = 0; i < n; i++) s[i] = new Sprite { name = "sprite " + i };
        return s;
    }

    static AudioClip Clip(string name, float length = 1f) { return new AudioClip { name = name, length = length }; }

    static UILabel Label(string name, GameObject parent, string text = "") {
        return Add<UILabel>(Obj(name, parent), l => l.text = text);
    }

    // A button is named after the handler that its click calls.
    static GameObject Button(string name, GameObject parent, float x = 0f, float y = 0f) {
        var go = Obj(name, parent, x, y);
        Add<UIButton>(go).hoverSprite2D = new Sprite();
        Add<UIKeyNavigation>(go);
        return go;
    }

    static GameObject Panel(string name, GameObject parent, bool on = false) {
        var go = Obj(name, parent);
        // Panels start inactive unless on is true, and Show lists only active ones.
        go.SetActive(on);
        return go;
    }

    static UIToggle Toggle(string name, GameObject parent) { return Add<UIToggle>(Obj(name, parent)); }

    static void Cam() {
        var go = Obj("Main Camera");
        // The MainCamera tag is what Camera.main, used by Show, looks for.
        go.tag = "MainCamera";
        Add<Camera>(go);
        Add<CameraSize>(go);
    }

    // One box per ground strip, its top at y = top.
    static GameObject Ground(float x1, float x2, float top = 0f, string name = "zeme", string layer = "Zeme") {
        // The 0.2-high box is centered 0.1 below top, so its upper edge lies at top: Ground(-0.5,
        // 1.85) is centered at x 0.675, is 2.35 wide and spans y -0.2 to 0.
        var go = Obj(name, null, (x1 + x2) / 2f, top - 0.1f);
        go.layer = Host.layers[layer];
        Box(go, x2 - x1, 0.2f);
        Art(go);
        return go;
    }

    static GameObject Edge(float x, float y = 0.9f, float h = 2f, bool trigger = false) {
        var go = Obj("konec levelu", null, x, y);
        go.tag = "KonecLevelu";
        // A solid edge is 0.1 wide and a trigger edge is 0.05 wide. Both carry the KonecLevelu
        // tag.
        Box(go, trigger ? 0.05f : 0.1f, h, trigger);
        return go;
    }

    // What every level has: the camera, the engine with its buttons, the respawn point, the level
    // edges and the exit with its key door. The exit sits against the right edge.
    static Engine Level(float left, float end, int ammo, params B[] buttons) {
        Cam();
        var go = Obj("ENGINE");
        go.tag = "Engine";
        var b = new B[5];
        // There are always five button slots: missing buttons become Nic, and buttons past the
        // fifth are dropped. Level1 passes four, so its fifth slot is Nic.
        for (int i = 0; i < 5; i++) b[i] = i < buttons.Length ? buttons[i] : B.Nic;
        var e = Add<Engine>(go, x => {
            x.pocetStrel = ammo;
            x.pocetSebranychKlicu = 0;
            x.prvniTlacitko = b[0]; x.druheTlacitko = b[1]; x.tretiTlacitko = b[2]; x.ctvrteTlacitko = b[3]; x.pateTlacitko = b[4];
        });
        // The respawn point sits 0.1 above the ground top at 0.
        Obj("Respawn", null, 0f, 0.1f).tag = "Respawn";
        Edge(left);
        Edge(end);
        // The exit is centered 0.25 left of the right edge: in Level1, whose end is 1.85, it sits
        // at 1.6 with a 0.3-wide trigger box.
        var exit = Obj("dalsi level", null, end - 0.25f, 0.2f);
        Box(exit, 0.3f, 0.4f, true);
        Art(exit);
        Add<DalsiLevel>(exit).pekelnaTextura = new Sprite { name = "peklo" };
        // The door is the exit's child and sits at its center with a thinner trigger box.
        var door = Obj("dvere", exit);
        Box(door, 0.1f, 0.4f, true);
        Art(door);
        Add<DalsiLevelDvere>(door).audioDvere = Clip("dvere");
        return e;
    }

    static void Respawn(float x, float smer, bool shield = false) {
        // Enemies appear at y 0.08, just above the ground top.
        Add<EnemyRespawn>(Obj("enemy respawn", null, x, 0.08f), r => {
            r.smer = smer; r.vyskaSkoku = 1f; r.zacniSkakatZa = 3f; r.skakejKazdych = 3f;
            r.pouzivaStit = shield; r.jakDlouhoJeZapnut = 1f; r.jakDlouhoJeVypnut = 1f;
        });
    }

    // ---- prefabs, kept across loads and cloned into the scenes

    static GameObject Shot(string name, string tag, bool kills) {
        var go = Host.Prefab(name);
        go.tag = tag;
        Art(go);
        // Shots are kinematic bodies with trigger circles, so they move only by their scripts and
        // pass through what they touch.
        Body(go, true);
        Circle(go, 0.03f, true);
        Add<LetStrely>(go, s => { s.rychlostStrely = 3f; s.smerStrely = kills ? Strileni.SmerStrely.Doleva : Strileni.SmerStrely.Doprava; });
        // Only the killing shots get ZabijNaDotek; the ninja's own star and spear do not.
        if (kills) Add<ZabijNaDotek>(go);
        return go;
    }

    static void Prefabs() {
        blood = Host.Prefab("Krev");
        Add<ParticleSystem>(blood);

        pieces = Host.Prefab("Ninja kousky");
        // Three pieces, each with a free-turning body that is not kinematic.
        for (int i = 0; i < 3; i++) {
            var p = Obj("kousek " + i, pieces);
            Art(p);
            Body(p, false, false);
            Add<NinjaKousek>(p);
        }

        bubble = Host.Prefab("Bublinka");
        Art(bubble);
        // The bubble gets three sprites for its normal state and two for its death state.
        Add<Bublinka>(bubble, b => { b.bublinkaSprite = Sprites(3); b.bublinkaSpriteSmrt = Sprites(2); });

        // The ninja's own star and spear fly right unless it faces left; the turrets' and the
        // boss's shots kill the ninja and fly the way their shooter sets.
        star = Shot("Hvezdice", "Hvezdice", false);
        spear = Shot("Ostep", "Ostep", false);
        propStar = Shot("HvezdiceProps", "HvezdiceProps", true);
        propSpear = Shot("OstepProps", "OstepProps", true);

        bouncer = Host.Prefab("HvezdiceOdraziva");
        Art(bouncer);
        Body(bouncer, false, false);
        Circle(bouncer, 0.03f);
        // Two circles: the solid 0.03 circle hits the ground and the 0.05 trigger reports touches.
        Circle(bouncer, 0.05f, true);
        Add<LetStrelyOdrazive>(bouncer);
        Add<ZabijNaDotek>(bouncer);

        ninja = Host.Prefab("Ninja");
        ninja.tag = "Player";
        Art(ninja);
        Body(ninja, false);
        // The Die animation event is tied to the DieNinjaKousky handler.
        Add<Animator>(ninja).AddEvent("Die", "DieNinjaKousky");
        Add<Ovladani>(ninja, o => {
            // The colliders are made inside the callback, so they are added to the ninja after
            // Ovladani and are handed to it as its upper and lower collider.
            o.vrchniKolider = Box(ninja, 0.1f, 0.12f, false, 0.08f);
            o.spodniKolider = Circle(ninja, 0.1f);
            o.audioSkok = Clip("skok");
            o.audioDoubleSkok = Clip("dvojity skok");
            o.audioSmrt = new[] { Clip("smrt") };
            o.audioSmrtHudba = Clip("smrt hudba", 3f);
            o.audioVystrel = new[] { Clip("vystrel") };
            o.hvezdice = star.transform;
            o.ostep = spear.transform;
            o.smrtMaterial = new PhysicsMaterial2D();
            o.krevSplash = blood;
            o.dieKousky = pieces;
        });

        // Feet (solid) to stand on, a head (trigger) for touches, a shield that EnemyRespawn turns
        // on or off.
        enemy = Host.Prefab("Enemy");
        enemy.tag = "Enemy";
        Art(enemy);
        Body(enemy, false);
        Add<Animator>(enemy);
        Add<Enemy>(enemy, e => {
            e.koliderNohou = Circle(enemy, 0.08f);
            e.koliderHlavy = Circle(enemy, 0.1f, true, 0.04f);
            e.audioSmrt = new[] { Clip("enemy smrt") };
            e.krevSplash = blood;
        });
        // This marker sits 0.12 below the enemy's center, 0.04 under the bottom of its 0.08 foot
        // circle.
        Obj("overeniNaZemi", enemy, 0f, -0.12f);
        var shield = Obj("Enemy_Stit", enemy);
        Box(shield, 0.3f, 0.3f, true, 0.04f);
        Art(shield);
        Add<ZabijNaDotek>(shield);
        Add<Stit>(shield);
    }

    // ---- menu scenes

    static void BuildInitMenu() {
        // Everything built here is kept, so the music, the analytics, the game services and the
        // purchase controller outlive the scene loads.
        var music = Kept("HUDBA");
        Add<AudioSource>(music);
        // Three 10-second clips, in the order menu, game, record.
        Add<Hudba>(music).skladby = new[] { Clip("menu", 10f), Clip("hra", 10f), Clip("rekord", 10f) };
        Add<Flurry_moje>(Kept("FLURRY"));
        Add<GPlay_moje>(Kept("GOOGLEPLAY"));
        Add<GameCenterManager>(Kept("GAMECENTER"));
        var billing = Kept("BrarozoInAppPurchaseController");
        // Three products, of which only the third is marked consumable.
        Add<PurchaseController>(billing).products = new List<Purchase> {
            new Purchase { id = "com.elvomex.ninja.4hearts", formattedPrice = "49,00 Kč" },
            new Purchase { id = "com.elvomex.ninja.5hearts", formattedPrice = "59,00 Kč" },
            new Purchase { id = "com.elvomex.ninja.continue", formattedPrice = "25,00 Kč", consumable = true },
        };
        Add<PurchaseController_moje>(billing);
    }

    /// <summary>
    /// Every back button is named DoHlavniho, which is the handler it calls.
    /// </summary>
    static GameObject Back(GameObject panel) { return Button("DoHlavniho", panel); }

    static GameObject Pack(string name, GameObject panel) {
        var go = Button(name, panel);
        // Each shop pack carries a "Label cena" label as its child.
        Label("Label cena", go);
        return go;
    }

    static void BuildMenu() {
        Cam();
        // Not named "UI Root": MenuSystem destroys the game's HUD by that name.
        var ui = Obj("UI Menu");
        var m = Add<MenuSystem>(Obj("MENU"));
        m.krev = new[] { Add<ParticleSystem>(Obj("Krev 1", ui)), Add<ParticleSystem>(Obj("Krev 2", ui)) };
        m.podkladGrafika = Panel("Podklad", ui);
        Art(m.podkladGrafika);

        // The main panel is the only menu panel active at start.
        var main = m.panelHlavni = Panel("Panel hlavni", ui, true);
        m.ActiveButtonPanelHlavni = Button("Play", main);
        // Each name is the MenuSystem handler that the button's click calls.
        foreach (string b in new[] { "PlayDebug", "Info", "Shop", "Wall", "Gamepad", "Rate", "Leadeboard", "Achievmenty" }) Button(b, main);
        m.infoBublinkaOptions = Label("Info bublinka", main, "OPTIONS").gameObject;
        m.labelCoiny = Label("Coiny", main);
        m.labelHighscore = Label("Highscore", main);

        var info = m.panelInfo = Panel("Panel info", ui);
        m.ActiveButtonPanelInfo = Back(info);
        m.toggleMusic = Toggle("MusicToggle", info);
        m.toggleBlood = Toggle("BloodToggle", info);
        m.toggleSmallControls = Toggle("SmallControlsToggle", info);
        m.toggleEveryplay = Toggle("EveryplayToggle", info);
        Button("ZobrazIos", info);
        Button("ZobrazAndroid", info);

        var shop = m.panelShop = Panel("Panel shop", ui);
        // The first pack is both the shop's active button and inapp1.
        m.ActiveButtonPanelShop = m.inapp1 = Pack("Shop_4srdce", shop);
        m.inapp2 = Pack("Shop_5srdciNoAds", shop);
        m.inapp3 = Pack("Shop_Refill", shop);
        Button("Shop_ObnovInappy", shop);
        Back(shop);

        var wall = m.panelWall = Panel("Panel wall", ui);
        m.ActiveButtonPanelWall = Back(wall);
        var scroll = Obj("Scroll View", wall);
        m.wallScrollView = Add<UIScrollView>(scroll);
        m.wallText = Label("Wall text", scroll);

        var pad = m.panelGamepad = Panel("Panel gamepad", ui);
        Label("Gamepad info", pad, "A JUMP  X SPECIAL  START PAUSE");
        m.ActiveButtonPanelGamepad = Back(pad);

        var quit = m.panelQuit = Panel("Panel quit", ui);
        Label("Quit info", quit, "QUIT?");
        m.ActiveButtonPanelQuit = Button("VypniHru", quit);
        Back(quit);

        var coin = m.panelFreeCoin = Panel("Panel free coin", ui);
        Label("Free coin info", coin, "FREE HEART!");
        m.ActiveButtonFreeCoin = Back(coin);

        var ads = m.panelShopAds = Panel("Panel shop ads", ui);
        Label("Shop ads info", ads, "NO ADS AND 5 HEARTS IN THE SHOP");
        m.ActiveButtonShopAds = Button("Shop", ads);
        Back(ads);

        Add<AchievmentyZasobnik>(Obj("ACHIEVMENTY"));
        var icons = Panel("Ikony ovladani", ui);
        // The control icons panel starts inactive and is handed to KonfigurujJoysticky.
        Add<KonfigurujJoysticky>(Obj("JOYSTICKY")).zapniPanely = new[] { icons };
    }

    // ---- the game's HUD and run state, kept across the levels

    static void BuildInit() {
        var root = Kept("UI Root");
        // The in-game panel is active from the start, and Show collects the HUD under it.
        var hud = Panel("Ingame_panel", root, true);
        Label("Odpocet", hud);
        var grid = Obj("UKAZATELE Grid", hud);
        Add<GUIpocetStrel>(grid);
        // Five ammo sprites, strela 1 to strela 5, sit under the grid that GUIpocetStrel is
        // attached to.
        for (int i = 1; i <= 5; i++) Art(Obj("strela " + i, grid));

        var go = Kept("NINJA SYSTEM");
        go.tag = "NinjaSystem";
        Add<AudioSource>(go);
        var s = Add<NinjaSystem>(go);
        Add<ControlConnect>(go);
        Add<AchObecne>(go);
        var ach = Add<AchievmentyZasobnik>(go);
        Add<KonfigurujJoysticky>(go);

        s.Ninja = ninja.transform;
        s.Enemy = enemy.transform;
        s.Hvezdice = propStar.transform;
        s.HvezdiceOdraziva = bouncer.transform;
        s.Ostep = propSpear.transform;
        s.bublinka = bubble.transform;
        // A copy of PlayOrder, so the game cannot change the shared array.
        s.seznamIndexuLevelu = (int[]) PlayOrder.Clone();

        s.inGamePanel = hud;
        s.scoreIngameLabel = Label("Score", hud);
        s.levelLabel = Label("Level", hud);
        s.progresScoreNaLevel = Add<UISlider>(Obj("Progres score", hud));
        s.progresBoss = Add<UISlider>(Obj("Progres boss", hud));
        s.dabelPostavicka = Obj("Dabel", hud);
        Art(s.dabelPostavicka);
        s.autorunIkona = Obj("Autorun", hud);
        Art(s.autorunIkona);
        // Each button starts off to the side; Engine moves the level's buttons onto the placeholders.
        s.buttonSmerLevy = Button("SmerLevy", hud, -1f, -1f);
        s.buttonSmerPravy = Button("SmerPravy", hud, -1f, -1f);
        s.buttonSkok = Button("Skok", hud, -1f, -1f);
        s.buttonSkokDvojity = Button("SkokDvojity", hud, -1f, -1f);
        s.buttonDrep = Button("Drep", hud, -1f, -1f);
        s.buttonHvezdice = Button("VystrelHvezdici", hud, -1f, -1f);
        s.buttonOstep = Button("VystrelOstep", hud, -1f, -1f);
        s.buttonChytit = Button("ChytilSe", hud, -1f, -1f);
        s.buttonGravitace = Button("Gravitace", hud, -1f, -1f);
        // The gravity button also gets GUIGravitace, which is what Show reports as the arrow.
        s.guiGravitace = Add<GUIGravitace>(s.buttonGravitace);
        s.ikonkaA = Obj("Ikonka A", hud);
        Art(s.ikonkaA);
        s.ikonkaX = Obj("Ikonka X", hud);
        Art(s.ikonkaX);
        // The placeholders form a bottom row at y -0.45, two on the left and three on the right;
        // 6X and 7A sit above 4 and 5.
        s.placeholder1 = Obj("Placeholder 1", hud, -0.8f, -0.45f);
        s.placeholder2 = Obj("Placeholder 2", hud, -0.55f, -0.45f);
        s.placeholder3 = Obj("Placeholder 3", hud, 0.3f, -0.45f);
        s.placeholder4 = Obj("Placeholder 4", hud, 0.55f, -0.45f);
        s.placeholder5 = Obj("Placeholder 5", hud, 0.8f, -0.45f);
        s.placeholder6X = Obj("Placeholder 6X", hud, 0.55f, -0.3f);
        s.placeholder7A = Obj("Placeholder 7A", hud, 0.8f, -0.3f);
        Button("Pauza", hud, 0.8f, 0.45f);

        var tut = s.tutorialPanel = Panel("Tutorial panel", root);
        Add<GUIschovejNgui>(tut);
        // The tutorial labels start inactive.
        Label("tutorialSkokDvojity", tut, "JUMP AGAIN IN THE AIR FOR A DOUBLE JUMP").gameObject.SetActive(false);
        Label("tutorialHvezda", tut, "SPECIAL THROWS A STAR").gameObject.SetActive(false);
        Label("tutorialOstep", tut, "SPECIAL THROWS A SPEAR").gameObject.SetActive(false);
        Label("tutorialChytani", tut, "HOLD SPECIAL TO HANG ON A ROPE").gameObject.SetActive(false);
        Label("tutorialGravitace", tut, "SPECIAL TURNS GRAVITY OVER").gameObject.SetActive(false);
        Button("TutorialVypni", tut);

        var pause = s.pausePanel = Panel("Pause panel", root);
        s.labelPauza = Label("Label pauza", pause);
        // The pause panel has its own Pauza button alongside the HUD's.
        foreach (string b in new[] { "Pauza", "Restart", "DoHlavnihoMenu", "Rate" }) Button(b, pause);

        var dead = s.panelPoUbraniZivota = Panel("Panel po ubrani zivota", root);
        s.labelPoUbraniZivota = Label("Label zivoty", dead);
        s.buttonRestart = Button("Restart", dead);
        s.buttonInsertCoin = Button("InsertCoin", dead);
        s.buttonInsertCoinCancel = Button("InsertCoinCancel", dead);

        var over = s.dohranoPanel = Panel("Dohrano panel", root);
        foreach (string b in new[] { "PreskocKonec", "PlayPoHre", "SdilejVideo", "DoHlavnihoMenu" }) Button(b, over);

        var comment = s.leaveCommentPanel = Panel("Comment panel", root);
        s.labelNick = Label("Label nick", comment);
        s.labelMessage = Label("Label message", comment, "LEGENDARY MESSAGE\nGOES HERE");
        s.sendButton = Button("SendComment", comment);
        s.labelSendButton = Label("Label send", s.sendButton, "SEND");
        s.ActiveButtonPanelCommentAfterSend = Button("PlayPoHre", comment);
        Button("DoHlavnihoMenu", comment);

        var popup = ach.achInfo = Obj("Achievement", root);
        Add<UIPlayTween>(popup);
        ach.achLabel = Label("Label achievement", popup);
        ach.zvukAchievmentu = Clip("achievement");
    }

    static void BuildPadlRekord() {
        Cam();
        var ui = Obj("UI Rekord");
        Label("Rekord", ui, "NEW HIGHSCORE!");
        Button("PokracujPoRekordu", ui);
    }

    static void BuildKonec() {
        Cam();
        var k = Obj("KONEC");
        var endings = new GameObject[3];
        for (int i = 0; i < 3; i++) {
            // All three ending labels start inactive.
            endings[i] = Label("Konec " + (i + 1), k, "ENDING " + (i + 1)).gameObject;
            endings[i].SetActive(false);
        }
        Add<HraDohrana>(k, h => {
            h.konec = endings;
            h.recordTabule = new[] { Label("Tabule rekordu", k, "NEW RECORD").gameObject, Label("Tabule rekordu 2", k, "BEST OF ALL").gameObject };
        });
    }

    // ---- levels

    // Run right: a star for the enemy, the key on the way, the door opens and the exit follows.
    static void BuildLevel1() {
        // Level1 runs from -0.5 to 1.85 with three stars and four buttons.
        var e = Level(-0.5f, 1.85f, 3, B.SmerLevy, B.SmerPravy, B.Skok, B.Hvezdice);
        Ground(-0.5f, 1.85f);
        // The enemy appears at x 1, between the key at 0.5 and the exit at 1.6.
        Respawn(1f, -0.5f);
        var key = Obj("klic", null, 0.5f, 0.1f);
        Box(key, 0.08f, 0.08f, true);
        Art(key);
        Add<Klic>(key).audioKlic = Clip("klic");
        // The key is listed in the engine's klice.
        e.klice = new[] { key };
    }

    // Autorun over traps, each passed by a jump at its time: a hammer that its trigger drops just
    // ahead of the ninja, a mover set off by a trigger that hits a jump made under it before it
    // rises, a falling floor over a pit, a turret's low shot that a slower holds back, a bouncing
    // star that lands and slides at the ninja; a one-way mover that stops when the ninja dies, and
    // props.
    static void BuildLevel2() {
        // Level2 gives no ammo and only jump and crouch.
        var e = Level(-0.5f, 2.85f, 0, B.Skok, B.Drep);
        e.autorun = true;
        // The ground has a gap from 1.4 to 1.8.
        Ground(-0.5f, 1.4f);
        Ground(1.8f, 2.85f);
        // The falling floor is 0.38 wide and centered at 1.6, so it covers 1.41 to 1.79 with its
        // top at 0, level with the ground. The killing pit lies 0.8 below.
        var floor = Obj("propadliste", null, 1.6f, -0.1f);
        floor.layer = Host.layers["Zeme"];
        Box(floor, 0.38f, 0.2f);
        Art(floor);
        Body(floor, true);
        Add<Propadliste>(floor).casDrzeni = 0.2f;
        var pit = Obj("propast", null, 1.6f, -0.8f);
        Box(pit, 0.5f, 0.2f, true);
        Add<ZabijNaDotek>(pit);

        var trigger = Obj("spoustec kladiva", null, 0.3f, 0.2f);
        Box(trigger, 0.05f, 0.4f, true);
        Art(trigger);
        var hammerTrigger = Add<Spoustec>(trigger);
        // The hammer hangs at x 0.63, ahead of its trigger at 0.3.
        var hammer = Obj("kladivo", null, 0.63f, 0.5f);
        Art(hammer);
        Body(hammer, true);
        Box(hammer, 0.1f, 0.1f);
        Circle(hammer, 0.07f, true);
        Add<ZabijNaDotek>(hammer);
        Add<Kladivo>(hammer).spoustec = hammerTrigger;

        var trigger2 = Obj("spoustec posunu", null, 0.8f, 0.2f);
        Box(trigger2, 0.05f, 0.4f, true);
        Art(trigger2);
        var mover = Obj("posouvac", null, 1.1f, 0.45f);
        Art(mover);
        Box(mover, 0.1f, 0.1f, true);
        Add<ZabijNaDotek>(mover);
        // The mover starts disabled and rises from y 0.45 to 0.9. pocetPosunu is 2.
        Add<PosunVeci>(mover, p => { p.cilovaPozice = new Vector2(1.1f, 0.9f); p.rychlostPosunu = 1f; p.pocetPosunu = 2; p.enabled = false; });
        Add<SpoustecPosunuVeci>(mover).spoustec = Add<Spoustec>(trigger2);

        var turret = Obj("strilna", null, 2.3f, 0.05f);
        Art(turret);
        // The turret at 2.3 first fires at 0.5 and then every 4, shooting left at speed 1.
        Add<Strilna>(turret, t => { t.typStrely = Strilna.TypStrely.Hvezdice; t.smerStrely = Strileni.SmerStrely.Doleva; t.rychlostStrely = 1f; t.prvniVystrel = 0.5f; t.jakCastoStrili = 4f; });
        var slower = Obj("zpomalovac", null, 1.8f, 0.05f);
        Box(slower, 0.3f, 0.3f, true);
        // The slower at 1.8 sits in front of the turret with jakDlouhoZpomalovat set to 2.5.
        Add<Zpomalovac>(slower).jakDlouhoZpomalovat = 2.5f;
        var turret2 = Obj("strilna odraziva", null, 2.6f, 0.6f);
        Art(turret2);
        // The bouncing turret at 2.6 shoots upward, first at 3.4 and then every 4, at speed 0.5.
        Add<Strilna>(turret2, t => { t.typStrely = Strilna.TypStrely.HvezdiceOdraziva; t.smerStrely = Strileni.SmerStrely.Nahoru; t.rychlostStrely = 0.5f; t.prvniVystrel = 3.4f; t.jakCastoStrili = 4f; });

        var oneWay = Obj("posouvac tam", null, -0.4f, 0.75f);
        Art(oneWay);
        // Moves from x -0.4 to 0.4 at height 0.75.
        Add<PosunVeci>(oneWay, p => { p.cilovaPozice = new Vector2(0.4f, 0.75f); p.rychlostPosunu = 1f; p.pouzeDopredu = true; p.zastavKdyzUmre = true; });

        var fan = Obj("vetrnik", null, 1f, 0.7f);
        Art(fan);
        Add<Rotacka>(fan).rychlostOtaceni = 90f;
        var deco = Obj("dekorace", null, 0.2f, 0.7f);
        Art(deco);
        Add<NahodnySprite>(deco).sprites = Sprites(3);
        var rescue = Obj("misto zachrany", null, 2f, 0.3f);
        Art(rescue);
        Add<MistoZachrany>(rescue, r => { r.zobraziSe = 1f; r.zmizi = 3f; });
    }

    // Forced countdown: a platform that carries the ninja over a gap, a ceiling for the gravity
    // flip, and a saw near the ceiling that a slower makes harmless for a while.
    static void BuildLevel3() {
        // Level3 runs from -0.5 to 2.55 and has a gap from 0.9 to 1.2.
        var e = Level(-0.5f, 2.55f, 0, B.SmerLevy, B.SmerPravy, B.SkokDvojity, B.Gravitace);
        e.vynutOdpocet = true;
        Ground(-0.5f, 0.9f);
        Ground(1.2f, 2.55f);
        // The ceiling's top is at 0.8, and its box spans the whole level.
        Ground(-0.5f, 2.55f, 0.8f, "strop");
        // The platform, 0.75 to 1.35, is on the Platforma layer and centered at 1.05 and y -0.1;
        // its target at x 1.2 keeps the same height.
        var platform = Ground(0.75f, 1.35f, 0f, "plosina", "Platforma");
        Add<PosunVeci>(platform, p => { p.cilovaPozice = new Vector2(1.2f, -0.1f); p.rychlostPosunu = 0.5f; });
        Add<ParentniNinju>(platform);

        var saw = Obj("pila", null, 1.8f, 0.45f);
        Art(saw);
        Body(saw, true);
        Circle(saw, 0.05f, true);
        Add<ZabijNaDotek>(saw);
        // The saw moves from x 1.8 to 2.1 at height 0.45, and the slower at 1.95 sits between
        // those points.
        Add<PosunVeci>(saw, p => { p.cilovaPozice = new Vector2(2.1f, 0.45f); p.rychlostPosunu = 0.5f; });
        var slower = Obj("zpomalovac posunu", null, 1.95f, 0.45f);
        Box(slower, 0.1f, 0.2f, true);
        Add<ZpomalovacPosunuVeci>(slower).jakDlouhoZpomalovat = 1f;
    }

    // The boss ahead (stars without end), a box to shoot that opens the barrier before the exit, and
    // behind the ninja two enemies, one shielded, walking between the left edge and a post.
    static void BuildBoss() {
        // The boss level runs from -1.2 to 2.15.
        var e = Level(-1.2f, 2.15f, 0, B.SmerLevy, B.SmerPravy, B.Skok, B.Hvezdice);
        e.nekonecnoStrel = true;
        Ground(-1.2f, 2.15f);
        // A short trigger edge at -0.35, 0.4 high, is the post.
        Edge(-0.35f, 0.2f, 0.4f, true);
        // Two enemy respawns left of the post: the shielded one at -0.8, the other at -1.05 with
        // the opposite smer.
        Respawn(-0.8f, -0.5f, true);
        Respawn(-1.05f, 0.5f);

        var box = Obj("bedna", null, 0.5f, 0.1f);
        Art(box);
        Box(box, 0.1f, 0.1f, true);
        var target = Add<ZnicitelnaVec>(box);
        var barrier = Obj("zavora", null, 1.6f, 0.3f);
        Art(barrier);
        Box(barrier, 0.1f, 0.6f);
        // The barrier's ReagujPoZniceni lists the box as its znicitelnaVec.
        Add<ReagujPoZniceni>(barrier).znicitelnaVec = new[] { target };

        var boss = Obj("Boss", null, 1.1f, 0.15f);
        Art(boss);
        Body(boss, false);
        Box(boss, 0.2f, 0.3f);
        // The muzzle is 0.15 left of the boss's center and 0.1 up.
        var muzzle = Obj("pozice vystrelu", boss, -0.15f, 0.1f);
        Add<Boss>(boss, b => {
            b.pocetZivotu = 3;
            b.vyskaStrelyRozsah = new Vector2(0.15f, 0.2f);
            b.jakCastoStrilimRozsah = new Vector2(1.5f, 2.5f);
            b.rychlostStrelyRozsah = new Vector2(1f, 1.5f);
            b.vyskaSkokuRozsah = new Vector2(1f, 1.5f);
            b.jakCastoSkacuRozsah = new Vector2(2f, 3f);
            // The boss fires the killing star prefab.
            b.strela = propStar.transform;
            b.poziceVystrelu = muzzle.transform;
            b.krev = blood.transform;
            b.krevSplash = blood.transform;
        });
    }

    // The hell level (build index 61, PlayDebug): a heart, a rope to hang on, spikes to jump, a
    // spear catcher before the exit (a caught spear is ground); its exit gives a life back.
    static void BuildPeklo() {
        // Peklo fills all five button slots and gives three spears.
        var e = Level(-0.5f, 2.35f, 3, B.SmerLevy, B.SmerPravy, B.Skok, B.Ostep, B.Chytit);
        e.pekelnyLevel = true;
        Ground(-0.5f, 2.35f);
        var heart = Obj("srdce", null, 0.5f, 0.1f);
        Art(heart);
        Box(heart, 0.08f, 0.08f, true);
        Add<SrdcePeklo>(heart).audioSrdce = Clip("srdce");
        var rope = Obj("lano", null, 1f, 0.3f);
        Art(rope);
        Box(rope, 0.05f, 0.4f, true);
        Add<Animator>(rope);
        Add<Lano>(rope).rychlostLana = 1f;
        // The 0.05-high spikes are centered at 0.025, so they rest on the ground top at 0.
        var spike = Obj("bodce", null, 1.45f, 0.025f);
        Art(spike);
        Box(spike, 0.06f, 0.05f, true);
        Add<ZabijNaDotek>(spike);
        var catcher = Obj("chytac ostepu", null, 1.8f, 0.1f);
        Box(catcher, 0.1f, 0.3f, true);
        // The catcher at 1.8 lies before the exit, which sits at 2.1.
        Add<ChytacOstepu>(catcher);
    }
}
