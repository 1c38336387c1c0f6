// The menu: first start, panels, settings, play, the store pages, sign-in, the wall, the shop,
// the free heart and the gamepad.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class Menu : Hra {
    [Fact]
    public void FirstStartWritesDefaultsOnce() {
        Start();
        Run("wait 0.1");
        // The first start must write 3 and 1 for these encrypted keys.
        Assert.Equal((3, 1), (Enc("pocetZivotuNaZacatku"), Enc("refillSrdce")));
        // Toggle defaults in order music, blood, small controls, Everyplay: the first two on, the
        // last two off.
        Assert.Equal("1100", string.Concat(new[] { "musicToggle", "bloodToggle", "smallControlToggle", "everyplayToggle" }.Select(PlayerPrefs.GetInt)));
        // The coin label mirrors refillSrdce, and the highscore label stays empty while there is
        // no highscore.
        Assert.Equal(("1", ""), (Text("Coiny"), Text("Highscore")));
        Assert.Equal("menu", Get<AudioSource>("HUDBA").clip.name);
        EncryptedPlayerPrefs.SetInt("refillSrdce", 2);
        EncryptedPlayerPrefs.SetInt("highscore", 42);
        // A second start must not overwrite values changed after the first one; it only shows
        // them.
        Start();
        Assert.Equal(("2", "HIGHSCORE\n42"), (Text("Coiny"), Text("Highscore")));
        Clean();
    }

    [Fact]
    public void PanelsAndBack() {
        Wall();
        Start();
        // Each menu button must swap the main panel for its own panel, and DoHlavniho must swap it
        // back.
        foreach (var (button, panel) in new[] { ("Info", "Panel info"), ("Shop", "Panel shop"), ("Wall", "Panel wall"), ("Gamepad", "Panel gamepad") }) {
            Run("click MENU " + button);
            Assert.True(On(panel) && !On("Panel hlavni"), panel);
            Run("click MENU DoHlavniho");
            Assert.True(On("Panel hlavni") && !On(panel));
        }
        // Escape also returns to the main panel and reselects Play, so key navigation has a
        // target.
        Run("click MENU Info", "press Escape", "wait 0.1");
        Assert.True(On("Panel hlavni") && !On("Panel info"));
        Assert.Same(Go("Play"), UICamera.selectedObject);
        // On the main panel, Special opens the quit panel, and VypniHru asks the host to quit.
        Run("press Special", "wait 0.1");
        Assert.True(On("Panel quit") && !On("Panel hlavni"));
        Run("click MENU VypniHru");
        Assert.True(Host.quit);
        Clean();
    }

    [Fact]
    public void ShopAdsPanelOnceAfterInfantryMan() {
        // Once infantryMan is done, the shop-ads panel replaces the main panel on one start only;
        // the next start shows the main panel again.
        PlayerPrefs.SetInt("infantryMan_Splneno", 1);
        Start();
        Assert.True(On("Panel shop ads") && !On("Panel hlavni"));
        Start();
        Assert.True(On("Panel hlavni") && !On("Panel shop ads"));
        Clean();
    }

    [Fact]
    public void SettingsAreSavedAndShownAtNextStart() {
        string[] toggles = { "MusicToggle", "BloodToggle", "SmallControlsToggle", "EveryplayToggle" };
        // Encodes the four toggles as digits in a fixed order, e.g. only the last two on gives
        // "0011".
        string Shown() { return string.Concat(toggles.Select(t => Get<UIToggle>(t).value ? 1 : 0)); }
        Start();
        Run("click MENU Info");
        // One click on each toggle flips the defaults from "1100" to "0011".
        foreach (string t in toggles) Run("click MENU " + t);
        Run("wait 0.1");
        Assert.Equal("0011", Shown());
        Start();
        Run("click MENU Info", "wait 0.2");
        Assert.Equal("0011", Shown());
        // The saved settings must take effect: music off disables the audio source, and blood off
        // zeroes the blood particles.
        Assert.False(Get<AudioSource>("HUDBA").enabled);
        Assert.Equal(0, Get<ParticleSystem>("Krev 1").maxParticles);
        Run("click MENU Play", "wait 0.5");
        // Small controls scale the jump button to 0.75, and the Everyplay toggle starts recording
        // when play begins.
        Assert.Equal(0.75f, Sys.buttonSkok.transform.localScale.x, 3);
        Assert.Equal("recording", Everyplay.state);
        Assert.False(Sys.krevZapnuta);
        // Ending the run stops the recording, and playing again starts a new one.
        Run("click \"NINJA SYSTEM\" InsertCoinCancel", "wait 0.1");
        Assert.Equal("stopped", Everyplay.state);
        Run("click \"NINJA SYSTEM\" PlayPoHre", "wait 0.1");
        Assert.Equal("recording", Everyplay.state);
        Clean();
    }

    [Fact]
    public void PlayStartsTheFirstLevel() {
        Start();
        Run("click MENU Play", "wait 0.5");
        // Play switches the music to track 1, logs the start event and starts the TinyLoot
        // mission.
        Assert.Equal(1, Get<Hudba>("HUDBA").jakaSkladba);
        Assert.Contains("Start hry", NerdFlurry.events);
        Assert.True(TinyLootSDK.Library.TinyLoot.Instance.missionRunning);
        Assert.Equal("Level1", Application.loadedLevelName);
        Assert.NotNull(Ninja);
        Clean();
    }

    [Fact]
    public void PlayDebugStartsLevel61AndReplaysIt() {
        // Starting straight in scene Level2 loads level index 6 with debug mode on. It must still
        // bring up the music, UI root and ninja that the menu path would create.
        Start("--scene", "Level2");
        Run("wait 0.2");
        Assert.Equal((6, 1), (Application.loadedLevel, PlayerPrefs.GetInt("debugMode")));
        Assert.True(On("HUDBA") && On("UI Root") && Ninja != null);
        Start();
        // PlayDebug loads level index 61 in debug mode.
        Run("click MENU PlayDebug", "wait 0.5");
        Assert.Equal((61, 1), (Application.loadedLevel, PlayerPrefs.GetInt("debugMode")));
        Assert.NotNull(Ninja);
        Assert.True(On("HUDBA") && On("UI Root"));
        // Running right and jumping on this level gains a life, from 3 to 4; the level index stays
        // 61.
        Run("click \"NINJA SYSTEM\" TutorialVypni", "axis 1", "wait 1.25", "press Jump", "wait 1.75");
        Assert.Equal((61, 4), (Application.loadedLevel, Sys.pocetZivotu));
        // Forcing a single life makes the next death the last one; InsertCoin must then continue
        // on the same level with 3 lives.
        Sys.pocetZivotu = 1;
        Run("click \"NINJA SYSTEM\" TutorialVypni", "wait 2");
        Assert.True(Ov.smrt);
        Run("click \"NINJA SYSTEM\" InsertCoin", "wait 0.1");
        Assert.Equal((61, 3, false), (Application.loadedLevel, Sys.pocetZivotu, Ov.smrt));
        Clean();
    }

    [Fact]
    public void RateOpensTheStorePage() {
        Start();
        // On the default platform Rate opens the Google Play page directly. The two Info links
        // pass window.open script strings instead.
        Run("click MENU Rate", "click MENU Info", "click MENU ZobrazIos", "click MENU ZobrazAndroid");
        Assert.Equal("https://play.google.com/store/apps/details?id=com.elvomex.ninja", Host.opened[0]);
        Assert.Contains("window.open('https://itunes", Host.opened[1]);
        Assert.Contains("window.open('https://play.google", Host.opened[2]);
        // On iPhone, Rate opens the App Store page.
        Start("--platform", "IPhonePlayer");
        Run("click MENU Rate");
        Assert.StartsWith("https://itunes.apple.com/", Host.opened.Single());
        Clean();
    }

    [Fact]
    public void LeaderboardSignsInAndSendsTheHighscore() {
        // The first Start is only there to write defaults, so the highscore set next survives into
        // the signed-in start.
        Start();
        EncryptedPlayerPrefs.SetInt("highscore", 42);
        Start("--user", "Jana");
        Run("click MENU Leadeboard", "wait 1", "click MENU Achievmenty", "wait 1");
        var gp = Assert.IsType<GooglePlayGames.PlayGamesPlatform>(UnityEngine.Social.Active);
        // The leaderboard click shows the board and submits the stored highscore of 42; the
        // achievements click is the last thing shown.
        Assert.Equal("YOUR_LEADERBOARD_ID", gp.shownLeaderboard);
        Assert.Contains("YOUR_LEADERBOARD_ID 42", gp.scores);
        Assert.StartsWith("achievements", gp.shown.Last());
        Assert.Equal(("Jana", 1), (MenuSystem.jmenoHrace, PlayerPrefs.GetInt("autologinGPlus")));
        // On iPhone, the highscore is reported at start without any click.
        Start("--platform", "IPhonePlayer", "--user", "Jana");
        Assert.Equal("com.example.ninja.highscore 42", Social.scores.Single());
        // With the highscore deleted, nothing is reported at start.
        EncryptedPlayerPrefs.DeleteKey("highscore");
        Start("--platform", "IPhonePlayer", "--user", "Jana");
        Assert.Empty(Social.scores);
        EncryptedPlayerPrefs.SetInt("highscore", 12);
        // Two leaderboard clicks and one achievements click give three shows but still only one
        // score report, with the newly set 12.
        Run("click MENU Leadeboard", "wait 1", "click MENU Leadeboard", "click MENU Achievmenty", "wait 1");
        Assert.Equal("com.example.ninja.highscore 12", Social.scores.Single());
        Assert.Equal(3, Social.shown.Count);
        Clean();
    }

    [Fact]
    public void WallShowsTheHallOfFame() {
        var server = Wall();
        using (var web = new System.Net.WebClient()) {
            // Puts two posts on the wall server through its query-string interface.
            web.DownloadString("http://wall.example/halloffame/?nick=Jana&lives=3&text=Ahoj");
            web.DownloadString("http://wall.example/halloffame/?nick=Petr&lives=7&text=Nazdar");
        }
        Start();
        Run("click MENU Wall", "wait 0.1");
        string text = Text("Wall text");
        // Expected nick colour: characters 1 to 6 of the nick's MD5, used as an NGUI colour tag,
        // with [-] closing it.
        string Colour(string nick) { return "[" + EncryptedPlayerPrefs.Md5(nick).Substring(1, 6) + "]" + nick + "[-]\n"; }
        Assert.Equal(Colour("Jana") + "[000000]Ahoj[-]\n\n" + Colour("Petr") + "[000000]Nazdar[-]\n\n", text);
        // With the server stopped, the wall text stays empty instead of keeping old posts.
        server.Stop();
        Start();
        Run("click MENU Wall", "wait 0.1");
        Assert.Equal("", Text("Wall text"));
        Clean();
    }

    [Fact]
    public void FailedPostIsSentAgainAtMenuStart() {
        Wall();
        Start();
        // A post stored after a failure is resent at the next start and then cleared; the wall
        // then shows its text.
        EncryptedPlayerPrefs.SetString("ulozenaWall", "http://scores.example/halloffame/?nick=Jana&text=Znovu&date=1&lives=2&hash=x");
        Start();
        Assert.Equal("", EncryptedPlayerPrefs.GetString("ulozenaWall"));
        Run("click MENU Wall", "wait 0.1");
        Assert.Contains("Znovu", Text("Wall text"));
        Clean();
    }

    /// <summary>
    /// Coin label of the menu, read fresh on each call because every Start builds a new menu.
    /// </summary>
    static string Coins { get { return Get<MenuSystem>("MENU").labelCoiny.text; } }

    /// <summary>
    /// Reads the "Label cena" child label of a shop pack button; it holds the price or "Bought".
    /// </summary>
    static string Price(string pack) { return Go(pack).transform.FindChild("Label cena").GetComponent<UILabel>().text; }

    [Fact]
    public void ShopShowsPricesAndGrantsOnlyWhenPaid() {
        Start();
        Run("click MENU Shop", "wait 0.6");
        // Prices are shown with a comma as the decimal separator.
        Assert.Equal("49,00 Kc 59,00 Kc 25,00 Kc", string.Join(" ", new[] { "Shop_4srdce", "Shop_5srdciNoAds", "Shop_Refill" }.Select(Price)));
        // Without paid answers, no pack or restore grants anything: the values stay at 3, 1 and 0.
        Run("click MENU Shop_4srdce", "click MENU Shop_5srdciNoAds", "click MENU Shop_Refill", "click MENU Shop_ObnovInappy", "wait 0.6");
        Assert.Equal((3, 1, 0), (Enc("pocetZivotuNaZacatku"), Enc("refillSrdce"), Enc("inAPP_removeAds")));
        Assert.Equal("49,00 Kc", Price("Shop_4srdce"));
        // With paid answers on, a bought pack sets lives to 4 and disables its button with
        // "Bought". The other pack keeps its price.
        Brarozo.InAppPurchase.PurchaseController.testAnswersPaid = true;
        Run("click MENU Shop_4srdce", "wait 0.6");
        Assert.Equal((4, "Bought", false, "59,00 Kc"), (Enc("pocetZivotuNaZacatku"), Price("Shop_4srdce"), Get<UIButton>("Shop_4srdce").isEnabled, Price("Shop_5srdciNoAds")));
        Run("click MENU Shop_5srdciNoAds", "click MENU Shop_Refill", "wait 0.6");
        // The 5-heart pack also sets the no-ads flag, and the refill adds one heart, so 1 becomes
        // 2 and the coin label follows.
        Assert.Equal((5, 1, 2, "2"), (Enc("pocetZivotuNaZacatku"), Enc("inAPP_removeAds"), Enc("refillSrdce"), Coins));
        Assert.Equal("Bought", Price("Shop_5srdciNoAds"));
        Assert.Contains("Store Co koupil=com.elvomex.ninja.5hearts", NerdFlurry.events);
        // Restoring purchases must not grant the same items twice.
        Run("click MENU Shop_ObnovInappy", "wait 0.6");
        Assert.Equal((5, 2), (Enc("pocetZivotuNaZacatku"), Enc("refillSrdce")));
        Clean();
    }

    [Fact]
    public void FreeHeartAfterThirtyMinutes() {
        Start();
        EncryptedPlayerPrefs.SetInt("refillSrdce", 0);
        // Runs before the next Start so that start can be seen clearing the icon badge.
        beforeStart = () => NotificationServices.iconBadge = 1;
        // With no hearts, start saves a timestamp and schedules one notification 29 to 30 minutes
        // ahead.
        Start();
        Assert.NotEqual("", EncryptedPlayerPrefs.GetString("posledniUlozenyCas"));
        var n = NotificationServices.scheduledLocalNotifications.Single();
        Assert.InRange((n.fireDate - DateTime.Now).TotalMinutes, 29, 30);
        Assert.Equal(0, NotificationServices.iconBadge);
        // A timestamp 29 minutes old is not yet enough: after 6 s there is still no heart and no
        // panel.
        EncryptedPlayerPrefs.SetString("posledniUlozenyCas", DateTime.Now.AddMinutes(-29).ToString());
        Start();
        Run("wait 6");
        Assert.Equal((0, false), (Enc("refillSrdce"), On("Panel free coin")));
        // A timestamp 31 minutes old grants a heart within about a second, shows the panel and
        // clears the timestamp.
        EncryptedPlayerPrefs.SetString("posledniUlozenyCas", DateTime.Now.AddMinutes(-31).ToString());
        Start();
        Run("wait 1.1");
        Assert.Equal((1, "1", true), (Enc("refillSrdce"), Coins, On("Panel free coin")));
        Assert.Equal("", EncryptedPlayerPrefs.GetString("posledniUlozenyCas"));
        Clean();
    }

    [Fact]
    public void CtrlAltRWipesThePrefs() {
        Start();
        // All three keys are held down together before release; this wipes the preferences,
        // including the first-start key.
        Run("press LeftControl", "press LeftAlt", "press R", "wait 0.1", "release LeftControl", "release LeftAlt", "release R", "wait 0.1");
        Assert.False(PlayerPrefs.HasKey("prvniSpusteni"));
        Assert.Equal(0, Enc("refillSrdce"));
        Clean();
    }

    [Fact]
    public void StoredAchievementsAreSentAfterSignIn() {
        // Two achievements are already stored as done before the start.
        foreach (string a in new[] { "ronin_Splneno", "chosenOne_Splneno" }) PlayerPrefs.SetInt(a, 1);
        Start("--user", "Jana");
        Run("wait 1");
        // On Android they are only sent after sign-in through the leaderboard button.
        Assert.Empty(Social.achievements);
        Run("click MENU Leadeboard", "wait 1");
        Assert.Equal("ANDROID_ACHIEVEMENT_ID_1 ANDROID_ACHIEVEMENT_ID_38", string.Join(" ", Social.achievements));
        // On iPhone they are sent at start, with the iPhone ids.
        Start("--platform", "IPhonePlayer", "--user", "Jana");
        Run("wait 1");
        Assert.Equal("com.example.ninja.ach_1 com.example.ninja.ach_39", string.Join(" ", Social.achievements));
        Clean();
    }

    [Fact]
    public void GamepadTurnsOnKeyNavigationAndKeepsHover() {
        // A gamepad found by name turns on the control icons and key navigation, and the hover
        // sprite stays set.
        Start("--gamepad", "Logitech Dual Action");
        Assert.True(KonfigurujJoysticky.gamepad && !KonfigurujJoysticky.shield);
        Assert.True(On("Ikony ovladani") && Get<UIKeyNavigation>("Play").enabled);
        Assert.NotNull(Get<UIButton>("Play").hoverSprite2D);
        // Without a gamepad, icons and navigation are off and the hover sprite is null.
        Start();
        Assert.False(On("Ikony ovladani") || Get<UIKeyNavigation>("Play").enabled);
        Assert.Null(Get<UIButton>("Play").hoverSprite2D);
        // This controller name sets only the shield flag, not the gamepad flag.
        Start("--gamepad", "NVIDIA Corporation NVIDIA Controller v01.03");
        Assert.True(KonfigurujJoysticky.shield && !KonfigurujJoysticky.gamepad);
        Clean();
    }
}
