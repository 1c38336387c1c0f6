// Playing a level: the HUD, the controls, the exit, death and continue.
using System.Linq;
using UnityEngine;
using Xunit;

public class Playing : Hra {
    static bool Shown(GameObject go) { return go.activeSelf; }
    static Vector3 At(GameObject go) { return go.transform.position; }
    /// <summary>
    /// Names of the death-panel buttons active in the hierarchy, in fixed order, e.g. "InsertCoin
    /// InsertCoinCancel".
    /// </summary>
    static string Offered() { return string.Join(" ", new[] { Sys.buttonRestart, Sys.buttonInsertCoin, Sys.buttonInsertCoinCancel }.Where(b => b.activeInHierarchy).Select(b => b.name)); }

    [Fact]
    public void LevelStartShowsOnlyTheLevelsButtonsAndHud() {
        Start();
        Run("click MENU Play", "wait 0.2");
        var s = Sys;
        // Y is rounded to 3 places so small physics drift does not fail the exact match.
        Assert.Equal((0f, 0.1f), (At(Ninja).x, (float) System.Math.Round(At(Ninja).y, 3)));
        // Level 1 enables only left, right, jump and star; the other action buttons stay hidden.
        Assert.Equal(new[] { true, true, true, true, false, false, false, false, false },
            new[] { s.buttonSmerLevy, s.buttonSmerPravy, s.buttonSkok, s.buttonHvezdice, s.buttonSkokDvojity, s.buttonDrep, s.buttonOstep, s.buttonChytit, s.buttonGravitace }.Select(Shown));
        // Enabled buttons are moved onto placeholder slots, star to slot 4 and left to slot 1.
        Assert.Equal(At(s.placeholder4), At(s.buttonHvezdice));
        Assert.Equal(At(s.placeholder1), At(s.buttonSmerLevy));
        // Ammo icons 1 to 5 under "UKAZATELE Grid": only the first three are shown.
        Assert.Equal("11100", string.Concat(Enumerable.Range(1, 5).Select(i => Shown(s.inGamePanel.transform.FindChild("UKAZATELE Grid").FindChild("strela " + i).gameObject) ? 1 : 0)));
        Assert.False(Shown(s.ikonkaA) || Shown(s.ikonkaX));
        Assert.Equal("1", s.levelLabel.text);
        Assert.False(Shown(s.dabelPostavicka) || Shown(s.autorunIkona) || Shown(s.progresBoss.gameObject));
        Assert.True(Shown(s.scoreIngameLabel.gameObject));
        // With a gamepad the arrow buttons are hidden, and the A and X icons sit on their own
        // placeholders.
        Start("--gamepad", "Pad");
        Run("click MENU Play", "wait 0.2");
        s = Sys;
        Assert.False(Shown(s.buttonSmerLevy) || Shown(s.buttonSmerPravy));
        Assert.Equal((At(s.placeholder7A), At(s.placeholder6X)), (At(s.ikonkaA), At(s.ikonkaX)));
        Assert.True(Shown(s.ikonkaA) && Shown(s.ikonkaX));
        Clean();
    }

    [Fact]
    public void HudOfHellAutorunAndBossLevels() {
        Start();
        // The debug level shows the devil figure and hides score, level and progress; its exit
        // uses the "peklo" sprite.
        Run("click MENU PlayDebug", "wait 0.2");
        Assert.True(Shown(Sys.dabelPostavicka));
        Assert.False(Shown(Sys.scoreIngameLabel.gameObject) || Shown(Sys.levelLabel.gameObject) || Shown(Sys.progresScoreNaLevel.gameObject));
        Assert.Equal("peklo", Get<SpriteRenderer>("dalsi level").sprite.name);
        // The autorun icon shows after Level(1) and the boss progress bar after Level(3), each
        // hiding the previous level's marker.
        Level(1);
        Assert.True(Shown(Sys.autorunIkona) && !Shown(Sys.dabelPostavicka));
        Level(3);
        Assert.True(Shown(Sys.progresBoss.gameObject) && !Shown(Sys.autorunIkona));
        Clean();
    }

    [Fact]
    public void TutorialShowsOnceAndHoldsTheCountdown() {
        Level(2);
        // Deleting the seen key lets the double-jump tutorial appear again on Level3.
        PlayerPrefs.DeleteKey("tutorialSkokDvojity");
        Application.LoadLevel(Scenes.Level3);
        Run("wait 3");
        Assert.True(On("tutorialSkokDvojity"));
        Assert.False(Ov.startHry);
        // While the tutorial is up, the countdown holds at 3 and play does not start.
        Assert.Equal(3f, Eng.odpocet);
        // Jump dismisses the tutorial; about 2 s later play starts, and a reload does not show it
        // again.
        Run("press Jump", "wait 0.1");
        Assert.False(On("Tutorial panel"));
        Assert.True(On("Ingame_panel"));
        Run("wait 2.1");
        Assert.True(Ov.startHry);
        Application.LoadLevel(Scenes.Level3);
        Run("wait 0.1");
        Assert.False(On("Tutorial panel"));
        Clean();
    }

    [Fact]
    public void CountdownThenTheBonusFalls() {
        Level(1);
        // The countdown shows 2, then 1, then nothing, and the ninja must not move before it ends.
        Assert.Equal("2", Text("Odpocet"));
        Run("wait 1");
        Assert.Equal("1", Text("Odpocet"));
        Assert.Equal(0f, At(Ninja).x);
        Run("wait 1");
        Assert.Equal("", Text("Odpocet"));
        Assert.True(Ov.startHry);
        // Four timed jumps collect the falling bonus: 9 points on the level, shown as a 0.9
        // progress bar, with the ninja carried right.
        Run("wait 0.15", "press Jump", "wait 0.75", "press Jump", "wait 0.55", "press Jump", "wait 0.5", "press Jump", "wait 0.05");
        Assert.Equal(9f, Eng.scoreNaLevel, 1);
        Assert.Equal(0.9f, Sys.progresScoreNaLevel.value, 1);
        Assert.True(At(Ninja).x > 1.5f);
        Assert.Equal("[837b68]0[-]\n[e6322d]+8[-]", Text("Score"));
        Clean();
    }

    [Fact]
    public void RunJumpAndTouchButtons() {
        Play();
        // Shoots first, then holds right for 0.3 s; x near 0.3 means about one unit per second.
        Run("wait 0.6", "press Special", "wait 0.1", "axis 1", "wait 0.3");
        Assert.Equal(0.3f, At(Ninja).x, 1);
        // Moving left flips the sprite by making scale x negative.
        Run("axis -1", "wait 0.2");
        Assert.True(Ninja.transform.localScale.x < 0);
        // One jump rises past 0.25 within 0.15 s. A second press in the air on level 1 must not
        // lift further, and the ninja lands back at 0.1.
        Run("axis 0", "press Jump", "wait 0.15");
        float x = At(Ninja).x, y = At(Ninja).y;
        Assert.True(y > 0.25f);
        Run("press Jump", "wait 0.1");
        Assert.True(At(Ninja).y < y + 0.05f);
        Run("wait 0.5");
        Assert.Equal(0.1f, At(Ninja).y, 2);
        // The on-screen direction and jump buttons must work like the keys.
        Run("click \"NINJA SYSTEM\" SmerPravy", "wait 0.2", "click \"NINJA SYSTEM\" SmerPravyVypni");
        Assert.True(At(Ninja).x > x + 0.15f && Ninja.transform.localScale.x > 0);
        Run("click \"NINJA SYSTEM\" Skok", "wait 0.15");
        Assert.True(At(Ninja).y > 0.25f);
        Clean();
    }

    [Fact]
    public void DoubleJumpWhereTheLevelAllowsIt() {
        Level(2);
        // Level 2 allows a second jump in the air, reaching above 0.45 with the DoubleJump
        // trigger.
        Run("wait 2", "press Jump", "wait 0.15", "press Jump", "wait 0.2");
        Assert.True(At(Ninja).y > 0.45f);
        Assert.Equal("DoubleJump", Ninja.GetComponent<Animator>().lastTrigger);
        Clean();
    }

    [Fact]
    public void CrouchAndAutorunOnlyRight() {
        Level(1);
        // Level 1 autoruns right, so x still grows while left is held. Crouching disables the
        // upper collider.
        Run("wait 2", "axis -1", "wait 0.2", "press Crouch", "wait 0.1");
        Assert.True(At(Ninja).x > 0.3f);
        Assert.Equal("Crouch", Ninja.GetComponent<Animator>().lastTrigger);
        Assert.False(Ov.vrchniKolider.enabled);
        Clean();
    }

    [Fact]
    public void ShootingCountsAmmoDownWithItsIcons() {
        Play();
        // One shot leaves one star clone, lowers ammo from 3 to 2 and the icons to "110".
        Run("wait 0.6", "press Special", "wait 0.1");
        Assert.Single(Host.Objects, g => g.name == "Hvezdice(Clone)");
        Assert.Equal(2, Ov.pocetStrel);
        var icons = Go("UKAZATELE Grid").GetComponent<GUIpocetStrel>().strely;
        Assert.Equal("110", string.Concat(icons.Select(i => i.activeSelf ? 1 : 0)));
        // Three more shots against 2 rounds leave ammo at 0, not below, with every icon off.
        Run("press Special", "wait 0.1", "press Special", "wait 0.1", "press Special", "wait 0.1");
        Assert.Equal(0, Ov.pocetStrel);
        Assert.DoesNotContain(icons, i => i.activeSelf);
        // Level 3 has no ammo icons. A shot fired while facing left flies left, and leaves ammo at
        // 0.
        Level(3);
        Assert.Empty(Go("UKAZATELE Grid").GetComponent<GUIpocetStrel>().strely);
        Run("wait 0.6", "axis -1", "press Jump", "wait 0.1", "axis 0", "press Special", "wait 0.05");
        Assert.True(At(Go("Hvezdice(Clone)")).x < At(Ninja).x);
        Assert.Equal(0, Ov.pocetStrel);
        Clean();
    }

    [Fact]
    public void GravityFlipsWithTheButtonsArrow() {
        Level(2);
        // On level 2, Special flips gravity to -1; the ninja and the button arrow both turn over
        // as the ninja rises.
        Run("wait 2", "press Special", "wait 0.5");
        Assert.Equal(-1f, Ninja.rigidbody2D.gravityScale);
        Assert.True(Ninja.transform.localScale.y < 0 && Sys.buttonGravitace.transform.localScale.y < 0);
        Assert.True(At(Ninja).y > 0.4f);
        // The Gravitace button flips it back, and the ninja lands at 0.1.
        Run("click \"NINJA SYSTEM\" Gravitace", "wait 0.5");
        Assert.Equal(1f, Ninja.rigidbody2D.gravityScale);
        Assert.Equal(0.1f, At(Ninja).y, 2);
        Assert.True(Sys.buttonGravitace.transform.localScale.y > 0);
        Clean();
    }

    [Fact]
    public void RopeHoldsWhileGrabIsHeld() {
        Start();
        // On the debug level, grabbing the rope parents the ninja to it and makes the body
        // kinematic, so x stays still while Special is held.
        Run("click MENU PlayDebug", "wait 0.2", "click \"NINJA SYSTEM\" TutorialVypni", "wait 0.6", "axis 1", "wait 0.7", "press Special", "wait 0.5");
        Assert.Same(Go("lano").transform, Ninja.transform.parent);
        Assert.True(Ninja.rigidbody2D.isKinematic);
        float x = At(Ninja).x;
        Run("wait 0.3");
        Assert.Equal(x, At(Ninja).x, 2);
        // Releasing unparents the ninja and restores physics, so autorun carries it right again.
        Run("release Special", "wait 0.1");
        Assert.Null(Ninja.transform.parent);
        Assert.False(Ninja.rigidbody2D.isKinematic);
        Run("wait 0.3");
        Assert.True(At(Ninja).x > x + 0.1f);
        Clean();
    }

    [Fact]
    public void ExitAddsTheBonusAndFiveAndShowsTheRecordOnce() {
        Play();
        // Reaching the exit with a new record loads PadlRekord, stores the score of 12 as
        // highscore and switches the music to track 2.
        Run("wait 0.6", "press Special", "axis 1", "wait 5");
        Assert.Equal("PadlRekord", Application.loadedLevelName);
        Assert.Equal(12, Sys.score);
        Assert.Equal((12, 2), (Enc("highscore"), Get<Hudba>("HUDBA").jakaSkladba));
        Run("click \"NINJA SYSTEM\" PokracujPoRekordu", "wait 0.1");
        Assert.Equal(("Level2", 1), (Application.loadedLevelName, Get<Hudba>("HUDBA").jakaSkladba));
        // The Level2 exit goes straight to Level3 with a highscore of 25, which proves the record
        // screen shows only once per run.
        Run("wait 2.15", "press Jump", "wait 0.75", "press Jump", "wait 0.55", "press Jump", "wait 0.5", "press Jump", "wait 1.1");
        Assert.Equal(("Level3", 25), (Application.loadedLevelName, Enc("highscore")));
        Clean();
    }

    [Fact]
    public void NoRecordScreenBelowTheHighscore() {
        Start();
        // A highscore of 100 is not beaten, so the exit goes on to Boss as level 3 and the
        // highscore is untouched.
        EncryptedPlayerPrefs.SetInt("highscore", 100);
        Level(2);
        Run("wait 2", "axis 1", "wait 0.5", "press Jump", "wait 0.15", "press Jump", "wait 1.5");
        Assert.Equal(("Boss", 3), (Application.loadedLevelName, Sys.jakyLevelHraju));
        Assert.Equal(100, Enc("highscore"));
        Clean();
    }

    [Fact]
    public void DeathLosesALife() {
        Play();
        string output = Die();
        Assert.True(Ov.smrt);
        // A death costs one life and slows time to a third; the panel offers only Restart while
        // lives remain.
        Assert.Equal((2, 1f / 3f), (Sys.pocetZivotu, Time.timeScale));
        Assert.Equal("LIVES 2", Text("Label zivoty"));
        Assert.True(On("Panel po ubrani zivota") && !On("Ingame_panel"));
        Assert.Equal("Restart", Offered());
        Assert.Contains("Death Level=Level1, Pocet dohranych levelu=1", NerdFlurry.events);
        Assert.True(On("Krev(Clone)") && On("Ninja kousky(Clone)"));
        Assert.Equal("Die", Ninja.GetComponent<Animator>().lastTrigger);
        // "Umiram" must be printed exactly once for one death.
        Assert.Single(output.Split('\n'), l => l == "Umiram");
        Clean();
    }

    [Fact]
    public void PauseResumeRestartAndMenu() {
        Play();
        Run("wait 0.6", "press Pauza", "wait 0.1");
        // Pause stops time, shows the level, score and lives, and stops the TinyLoot mission;
        // Escape resumes.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("LEVEL 1\nSCORE 0\nLIVES 3", Text("Label pauza"));
        Assert.False(TinyLootSDK.Library.TinyLoot.Instance.missionRunning);
        Run("press Escape", "wait 0.1");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(On("Ingame_panel") && !On("Pause panel"));
        // Restart from the pause puts the ninja back at x 0 with normal time; going to the menu
        // removes the level UI and system.
        Run("axis 1", "wait 0.3", "axis 0", "press Escape", "wait 0.1", "click \"NINJA SYSTEM\" Restart", "wait 0.1");
        Assert.Equal((1f, 0f), (Time.timeScale, At(Ninja).x));
        Run("click \"NINJA SYSTEM\" DoHlavnihoMenu", "wait 0.1");
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.False(On("UI Root") || On("NINJA SYSTEM"));
        Assert.True(On("Panel hlavni"));
        Clean();
    }

    [Fact]
    public void NoPauseWithNoLivesLeft() {
        Play();
        // With the last life gone, Pause must not open over the death panel.
        Sys.pocetZivotu = 1;
        Die();
        Run("press Pauza", "wait 0.1");
        Assert.True(On("Panel po ubrani zivota") && !On("Pause panel"));
        Clean();
    }

    [Fact]
    public void RestartAfterDeathKeepsTheLostLife() {
        Play();
        // Restart after a death keeps the lost life: 2 lives remain.
        Die();
        Run("click \"NINJA SYSTEM\" Restart", "wait 0.1");
        Assert.Equal((2, 1f, false), (Sys.pocetZivotu, Time.timeScale, Ov.smrt));
        Assert.True(On("Ingame_panel") && !On("Panel po ubrani zivota"));
        Clean();
    }

    [Fact]
    public void ContinueSpendsARefillHeart() {
        Play();
        // One life left means this death offers a continue or cancel instead of Restart.
        Sys.pocetZivotu = 1;
        Die();
        Assert.Equal("InsertCoin InsertCoinCancel", Offered());
        // A continue spends the refill heart: lives back to 3, refill to 0, timestamp saved and
        // one refill notification scheduled.
        Run("click \"NINJA SYSTEM\" InsertCoin", "wait 0.1");
        Assert.Equal((3, 0, 1f, false), (Sys.pocetZivotu, Enc("refillSrdce"), Time.timeScale, Ov.smrt));
        Assert.NotEqual("", EncryptedPlayerPrefs.GetString("posledniUlozenyCas"));
        Assert.Single(NotificationServices.scheduledLocalNotifications);
        Sys.pocetZivotu = 1;
        Die();
        // With no refill left, InsertCoin leaves the panel up at 0 lives and slow time.
        Run("click \"NINJA SYSTEM\" InsertCoin", "wait 0.1");
        Assert.True(On("Panel po ubrani zivota"));
        Assert.Equal(("InsertCoin InsertCoinCancel", 0, 1f / 3f), (Offered(), Sys.pocetZivotu, Time.timeScale));
        // With paid answers on, InsertCoin buys the continue, and the bought heart is used at
        // once, so refill stays 0.
        Brarozo.InAppPurchase.PurchaseController.testAnswersPaid = true;
        Run("click \"NINJA SYSTEM\" InsertCoin", "wait 0.1");
        Assert.Equal((3, 0, false), (Sys.pocetZivotu, Enc("refillSrdce"), Ov.smrt));
        Die();
        // Cancelling loads the Konec scene and shows the banner.
        Run("click \"NINJA SYSTEM\" InsertCoinCancel", "wait 0.1");
        Assert.Equal("Konec", Application.loadedLevelName);
        Assert.True(TapForTap.bannerShown);
        Clean();
    }

    [Fact]
    public void AchievementPopupOnceWithItsNameAndSound() {
        // The welcome achievement pops up on the first play with its name and sound, and is stored
        // as done.
        string output = Play() + Run("wait 0.6");
        Assert.Equal(("WELCOME", "achievement", 1), (Text("Label achievement"), Sys.audio.lastOneShot.name, PlayerPrefs.GetInt("welcome_Splneno")));
        output += Run("wait 3");
        // A reload and a second play must not show the popup again; the output holds the welcome
        // line once.
        Application.LoadLevel(Scenes.Level2);
        output += Run("wait 1");
        Assert.False(On("Achievement"));
        output += Play() + Run("wait 1");
        Assert.False(On("Achievement"));
        Assert.Single(output.Split('\n'), l => l.Contains("welcome"));
        Clean();
    }

    [Fact]
    public void TinyLootStopsWithoutATouch() {
        Level(2);
        // The mission keeps running up to 9.5 s without a touch and has stopped by 10.5 s; a touch
        // starts it again.
        Run("wait 9.5");
        Assert.True(TinyLootSDK.Library.TinyLoot.Instance.missionRunning);
        Run("wait 1");
        Assert.False(TinyLootSDK.Library.TinyLoot.Instance.missionRunning);
        Run("touch 1", "wait 0.1", "touch 0");
        Assert.True(TinyLootSDK.Library.TinyLoot.Instance.missionRunning);
        Clean();
    }

    [Fact]
    public void MusicPlaysTheChosenTrack() {
        Play();
        // Stopping the music source from outside must not leave silence; within 0.1 s the "hra"
        // clip plays again.
        Get<AudioSource>("HUDBA").Stop();
        Run("wait 0.1");
        Assert.Equal("hra", Get<AudioSource>("HUDBA").clip.name);
        Assert.True(Get<AudioSource>("HUDBA").isPlaying);
        Clean();
    }
}
