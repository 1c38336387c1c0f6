// The end of a run and the outside services.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class End : Hra {
    /// <summary>
    /// Command prefix that aims a click at a control under "NINJA SYSTEM"; the quotes keep the
    /// two-word object name together as one argument of the command.
    /// </summary>
    const string CC = "click \"NINJA SYSTEM\" ";

    /// <summary>
    /// Dies and then declines the continue offer, so the run ends instead of resuming; the 0.1 s
    /// wait gives the cancel click time to take effect before callers assert.
    /// </summary>
    void GameOver() {
        Die();
        Run(CC + "InsertCoinCancel", "wait 0.1");
    }

    [Fact]
    public void EndingThenCommentPanelThenPlayAgain() {
        Play();
        GameOver();
        // Exactly one of the three ending objects "Konec 1" to "Konec 3" must be active. The count
        // proves that one variant is picked, without fixing which one.
        Assert.Equal(1, new[] { 1, 2, 3 }.Count(i => On("Konec " + i)));
        Assert.False(On("Tabule rekordu") || On("Comment panel"));
        Assert.True(On("Dohrano panel") && TapForTap.bannerShown);
        // The comment panel must still be hidden after 4.8 s and showing after 5.1 s, which pins
        // its delay between those two waits.
        Run("wait 4.8");
        Assert.False(On("Comment panel"));
        Run("wait 0.3");
        Assert.True(On("Comment panel") && !On("Dohrano panel"));
        // Sharing the video starts the last recording and takes down the banner that appeared at
        // game over.
        Run(CC + "SdilejVideo");
        Assert.Equal("playing last recording", Everyplay.state);
        Assert.False(TapForTap.bannerShown);
        Run(CC + "PlayPoHre", "wait 0.1");
        // Playing again must reset the level name, score, lives and level counter. The "Start hry"
        // count of 2 covers the first run plus this one.
        Assert.Equal(("Level1", 0, 3, 0), (Application.loadedLevelName, Sys.score, Sys.pocetZivotu, Sys.jakyLevelHraju));
        Assert.Equal(2, NerdFlurry.events.Count(e => e == "Start hry"));
        Assert.True(On("Ingame_panel"));
        Clean();
    }

    [Fact]
    public void RecordBoardsAfterARecordAndSkipToComment() {
        Play();
        // Shoots, runs right for 5 s to reach the exit and the record screen, continues past it,
        // then jumps at the point where the following asserts expect death.
        Run("wait 0.6", "press Special", "axis 1", "wait 5", "axis 0", CC + "PokracujPoRekordu", "wait 2.6", "press Jump", "wait 0.5");
        Assert.True(Ov.smrt);
        Run(CC + "InsertCoinCancel", "wait 0.1");
        // Because this run set a record, both record boards replace the ending screens.
        Assert.True(On("Tabule rekordu") && On("Tabule rekordu 2"));
        Run(CC + "PreskocKonec", "wait 0.1");
        Assert.True(On("Comment panel") && !On("Dohrano panel"));
        Run(CC + "PlayPoHre", "wait 0.1");
        // Playing again must clear the record flag, so the next run does not start with it set.
        Assert.False(Sys.padlRekordPrehran);
        Clean();
    }

    [Fact]
    public void PostWithoutDiacriticsIsSent() {
        Wall();
        // The --user name carries diacritics; the nick label and the posted text must both come
        // out stripped to plain letters.
        Start("--user", "Jiří");
        Run("click MENU Leadeboard", "wait 0.1", "click MENU Play", "wait 0.5", CC + "TutorialVypni");
        GameOver();
        Run(CC + "PreskocKonec");
        Assert.Equal("Jiri", Text("Label nick"));
        Run("type \"Label message\" Žluťoučký kůň", CC + "SendComment", "wait 0.1");
        Assert.False(On("SendComment"));
        // After sending, focus moves to the panel's after-send button so key navigation keeps
        // working.
        Assert.Same(Sys.ActiveButtonPanelCommentAfterSend, UICamera.selectedObject);
        // An empty stored post means the send succeeded and nothing is waiting to be retried.
        Assert.Equal("", EncryptedPlayerPrefs.GetString("ulozenaWall"));
        using (var web = new System.Net.WebClient())
            Assert.Equal("Jiri\n1\nZlutoucky kun", web.DownloadString("http://wall.example/halloffame/messages.txt"));
        Clean();
    }

    [Fact]
    public void PlaceholderAsksForAMessageAndAFailedPostIsKeptHashed() {
        // The post is expected to fail here, as the stored URL further down shows.
        Wall(false);
        Play();
        GameOver();
        // Sending with an empty message only turns the send label into a prompt and stores
        // nothing.
        Run(CC + "PreskocKonec", CC + "SendComment", "wait 0.1");
        Assert.Equal("Put some message", Text("Label send"));
        Assert.Equal("", EncryptedPlayerPrefs.GetString("ulozenaWall"));
        Run("type \"Label message\" Ahoj", CC + "SendComment", "wait 0.1");
        Assert.False(On("SendComment"));
        var url = new Uri(EncryptedPlayerPrefs.GetString("ulozenaWall"));
        var q = System.Web.HttpUtility.ParseQueryString(url.Query);
        Assert.Equal(("scores.example", "Player", "Ahoj", "1"), (url.Host, q["nick"], q["text"], q["lives"]));
        // The hash is the MD5 of nick, lives, text and date joined with no separators, followed by
        // the salt constant; here that is "Player" + "1" + "Ahoj" + date + salt.
        Assert.Equal(EncryptedPlayerPrefs.Md5("Player1Ahoj" + q["date"] + "HASH_SALT_PLACEHOLDER"), q["hash"]);
        Clean();
    }

    [Fact]
    public void FlurrySessionOnMobileEndsOnQuit() {
        // The default platform opens the session with the Android key; quitting adds exactly one
        // end event.
        Start();
        Run("quit");
        Assert.Equal(new[] { "session start YOUR_FLURRY_API_KEY_ANDROID", "session end" }, NerdFlurry.events);
        // The exact match after the second Start shows that the event list starts fresh with each
        // Start.
        Start("--platform", "IPhonePlayer");
        Run("quit");
        Assert.Equal(new[] { "session start YOUR_FLURRY_API_KEY_IOS", "session end" }, NerdFlurry.events);
        Clean();
    }

    [Fact]
    public void GooglePlaySignsInAgainAndSendsTheHighscoreOnce() {
        Start("--user", "Jana");
        // A --user name alone does not sign in while no autologin preference is stored.
        Assert.False(GPlay_moje.prihlasen);
        PlayerPrefs.SetInt("autologinGPlus", 1);
        // With autologin on but no user, sign-in fails and the leaderboard is never opened.
        Start();
        Run("click MENU Leadeboard", "wait 1");
        Assert.Equal((false, true), (GPlay_moje.prihlasen, GPlay_moje.prihlaseniSelhalo));
        Assert.Empty(Social.shown);
        // With autologin stored and a user present, sign-in happens at start; no score is sent
        // because no highscore exists yet.
        Start("--user", "Jana");
        Assert.True(GPlay_moje.prihlasen);
        Assert.Empty(Social.scores);
        EncryptedPlayerPrefs.SetInt("highscore", 42);
        Start("--user", "Jana");
        // Several menu and game visits with a highscore of 42; Single proves the score is sent
        // once and not again on each visit.
        Run("wait 1", "click MENU Leadeboard", "wait 1", "click MENU Play", "wait 1", CC + "DoHlavnihoMenu", "wait 1");
        Assert.Equal("YOUR_LEADERBOARD_ID 42", Social.scores.Single());
        Assert.IsType<GooglePlayGames.PlayGamesPlatform>(UnityEngine.Social.Active);
        Clean();
    }
}
