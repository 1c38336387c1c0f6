// What the levels hold: enemies, the boss, traps, movers, slowers, destructibles,
// props, keys and the door; and the achievement thresholds they feed.
using System.Linq;
using UnityEngine;
using Xunit;

public class Things : Hra {
    /// <summary>
    /// First spawned instance of the named prefab; First throws if none exists yet.
    /// </summary>
    static T Clone<T>(string name) { return Host.Objects.First(g => g.name == name + "(Clone)").GetComponent<T>(); }
    /// <summary>
    /// True when the named object's sprite renderer is enabled.
    /// </summary>
    static bool Visible(string name) { return Get<SpriteRenderer>(name).enabled; }

    [Fact]
    public void EnemyTurnsJumpsAndItsShieldBlinks() {
        Level(3);
        var e = Clone<Enemy>("Enemy");
        // A jump toward the enemy makes it turn within 0.1 s, from a positive to a negative
        // direction.
        Run("wait 0.6", "axis -1", "press Jump", "wait 0.05", "axis 0", "wait 0.5");
        Assert.True(e.smer > 0);
        Run("wait 0.1");
        Assert.True(e.smer < 0);
        Run("wait 0.7");
        // While the shield shows, a shot is stopped and the enemy survives.
        Assert.True(e.transform.FindChild("Enemy_Stit").GetComponent<SpriteRenderer>().enabled);
        Run("press Special", "wait 0.4");
        Assert.False(e.smrt || On("Hvezdice(Clone)"));
        Run("wait 0.7");
        // After jumping, the enemy has its shield off, and the next shot kills it and counts one
        // kill.
        Assert.True(e.transform.position.y > 0.12f);
        Assert.False(e.transform.FindChild("Enemy_Stit").GetComponent<SpriteRenderer>().enabled);
        Run("wait 0.2", "press Special", "wait 0.4");
        Assert.True(e.smrt);
        Assert.Equal(1, PlayerPrefs.GetInt("enemyZabit"));
        Clean();
    }

    [Fact]
    public void EnemiesTurnAtEachOther() {
        Level(3);
        // Collects every enemy in the level; the pair is expected to face apart after meeting.
        var pair = Host.Objects.Select(g => g.GetComponent<Enemy>()).Where(x => x != null).ToList();
        Run("wait 0.6", "press Jump", "wait 0.1");
        Assert.Equal(new[] { 0.5f, -0.5f }, pair.Select(x => x.smer));
        Clean();
    }

    [Fact]
    public void BossShootsJumpsLosesLivesAndDies() {
        // Walking into the boss kills the ninja, so the level is loaded again for the fight.
        Level(3);
        Run("wait 0.6", "axis 1", "wait 1.2");
        Assert.True(Ov.smrt);
        Level(3);
        var boss = Get<Boss>("Boss");
        float top = 0;
        Run("wait 0.6", "press Jump");
        // Samples the boss height every 0.1 s for 4 s to catch the top of its jump.
        for (int i = 0; i < 40; i++) {
            Run("wait 0.1");
            top = Mathf.Max(top, boss.transform.position.y);
        }
        Assert.True(top > 0.18f);
        Assert.True(On("HvezdiceProps(Clone)"));
        Run("press Special", "wait 0.4", "press Special", "wait 0.4", "wait 0.8");
        // Two hits leave 2 lives and a 0.67 bar, i.e. 2 of 3 rounded to two places.
        Assert.Equal((2, 0.67f), (boss.pocetZivotu, (float) System.Math.Round(Sys.progresBoss.value, 2)));
        for (int i = 0; i < 2; i++) Run("press Special", "wait 0.4");
        Run("wait 2");
        // Two more hits kill it: 0 lives, empty bar, one boss kill. An extra shot must not raise
        // the count, and the achievement label reads "THAT FEELING".
        Assert.Equal((0, 0f, 1), (boss.pocetZivotu, Sys.progresBoss.value, PlayerPrefs.GetInt("bossZabit")));
        Run("press Special", "wait 1");
        Assert.Equal(1, PlayerPrefs.GetInt("bossZabit"));
        Assert.Equal("THAT FEELING", Sys.GetComponent<AchievmentyZasobnik>().achLabel.text);
        Run("wait 3");
        Assert.Null(Go("Boss"));
        Assert.False(Ov.smrt);
        Clean();
    }

    [Fact]
    public void TrapsFireAndKillOnTouch() {
        Level(1);
        Run("wait 1");
        // The props shot has already moved left past 2.3.
        Assert.True(Clone<Strileni>("HvezdiceProps").transform.position.x < 2.3f);
        Assert.True(Get<Rigidbody2D>("kladivo").isKinematic);
        // The hammer stays kinematic until the jump triggers it; then it falls and can kill.
        Run("wait 1.15", "press Jump", "wait 0.15");
        Assert.True(Get<ZabijNaDotek>("kladivo").muzeZabijet && !Get<Rigidbody2D>("kladivo").isKinematic);
        Run("wait 0.55", "press Jump", "wait 0.8");
        Assert.True(Ov.smrt);
        // After the death, a bouncing star moves left, the hammer is harmless, and the mover
        // settles at 0.45.
        Run("wait 2");
        Assert.True(Clone<Rigidbody2D>("HvezdiceOdraziva").velocity.x < 0);
        Assert.False(Get<ZabijNaDotek>("kladivo").muzeZabijet);
        Assert.True(Get<PosunVeci>("posouvac").enabled && Go("posouvac").transform.position.y > 0.5f);
        Run("wait 10");
        Assert.Equal(0.45f, Go("posouvac").transform.position.y, 2);
        Clean();
    }

    [Fact]
    public void FallingFloorDropsAfterItsTime() {
        Level(1);
        Run("wait 2.15", "press Jump", "wait 1.2");
        // Standing on the falling floor tints it while it stays kinematic; 0.7 s later it drops
        // and the ninja dies.
        Assert.True(Get<SpriteRenderer>("propadliste").color.r < 0.9f && Get<Rigidbody2D>("propadliste").isKinematic);
        Run("wait 0.7");
        Assert.False(Get<Rigidbody2D>("propadliste").isKinematic);
        Assert.True(Go("propadliste").transform.position.y < -0.12f && Ov.smrt);
        Clean();
    }

    [Fact]
    public void SlowersSlowShotsAndMakeMoversHarmless() {
        Level(1);
        Run("wait 2");
        var shot = Clone<LetStrely>("HvezdiceProps");
        // A shot inside the slower moves at 0.05.
        Assert.Equal(0.05f, shot.rychlostStrely);
        // Raises the shooter's speed to 2 and fires; the tracked shot reads 1 six seconds later.
        Get<Strilna>("strilna").rychlostStrely = 2f;
        Go("strilna").SendMessage("Strilej");
        Run("wait 6");
        Assert.Equal(1f, shot.rychlostStrely);
        Level(2);
        Run("wait 2.4");
        // On level 2 the slowed saw moves at 0.05 and cannot kill.
        Assert.Equal((0.05f, false), (Get<PosunVeci>("pila").rychlostPosunu, Get<ZabijNaDotek>("pila").muzeZabijet));
        // A copy placed into the slower at speed 0.4, armed, must be slowed and disarmed within
        // 0.8 s.
        var second = ((GameObject) Object.Instantiate(Go("pila"), new Vector3(1.78f, 0.45f, 0f), Quaternion.identity)).GetComponent<PosunVeci>();
        second.faze = 0f;
        second.rychlostPosunu = 0.4f;
        second.GetComponent<ZabijNaDotek>().muzeZabijet = true;
        Run("wait 0.8");
        Assert.Equal((0.05f, false), (second.rychlostPosunu, second.GetComponent<ZabijNaDotek>().muzeZabijet));
        // 0.4 s later the original saw is back at speed 0.5 and can kill again.
        Run("wait 0.4");
        Assert.Equal((0.5f, true), (Get<PosunVeci>("pila").rychlostPosunu, Get<ZabijNaDotek>("pila").muzeZabijet));
        Clean();
    }

    [Fact]
    public void PlatformCarriesTheNinja() {
        Level(2);
        Run("wait 2.4", "axis 1", "wait 1", "axis 0", "wait 0.2");
        // Standing on the platform parents the ninja to it, so x changes while the offset to the
        // platform stays the same.
        Assert.Same(Go("plosina").transform, Ninja.transform.parent);
        float x = Ninja.transform.position.x, dx = Go("plosina").transform.position.x - x;
        Run("wait 1");
        Assert.NotEqual(x, Ninja.transform.position.x, 2);
        Assert.Equal(dx, Go("plosina").transform.position.x - Ninja.transform.position.x, 2);
        // Jumping off the moving platform still works.
        Run("press Jump", "wait 0.15");
        Assert.True(Ninja.transform.position.y > 0.2f);
        Clean();
    }

    [Fact]
    public void MoversOneWayRotorAndStoppingOnDeath() {
        Level(1);
        var oneWay = Go("posouvac tam").transform;
        float angle = Go("vetrnik").transform.eulerAngles.z;
        Run("wait 0.9");
        // The one-way mover reaches 0.4 at 0.9 s and is past -0.2 by 1.0 s; in that second the
        // rotor turns 90 degrees.
        Assert.Equal(0.4f, oneWay.position.x, 1);
        Run("wait 0.1");
        Assert.True(oneWay.position.x < -0.2f);
        Assert.Equal(90f, Go("vetrnik").transform.eulerAngles.z - angle, 0);
        Run("wait 1.5", "press Jump", "wait 0.3");
        Assert.True(Ov.smrt);
        // After the death, the mover must stay where it is.
        float x = oneWay.position.x;
        Run("wait 1");
        Assert.Equal(x, oneWay.position.x);
        Clean();
    }

    [Fact]
    public void DestructibleBoxOpensTheBarrierAndTheCatcherStopsTheSpear() {
        Level(3);
        // Shooting the box destroys it and removes the barrier.
        Run("wait 0.6", "press Special", "wait 0.4");
        Assert.True(Get<ZnicitelnaVec>("bedna").jeZnicena);
        Assert.Null(Go("zavora"));
        Start();
        Run("click MENU PlayDebug", "wait 0.2", "click \"NINJA SYSTEM\" TutorialVypni", "wait 0.6", "press Special", "wait 0.2");
        // On the debug level the spear flies forward and costs one round, leaving 2.
        Assert.True(Go("Ostep(Clone)").transform.position.x > 0.3f);
        Assert.Equal(2, Ov.pocetStrel);
        Run("wait 1");
        var spear = Go("Ostep(Clone)");
        // The catcher stops the spear: flight off, solid collider, layer 8, held between 1.7 and
        // 1.8.
        Assert.False(spear.GetComponent<LetStrely>().enabled || spear.GetComponent<CircleCollider2D>().isTrigger);
        Assert.Equal(8, spear.layer);
        Assert.InRange(spear.transform.position.x, 1.7f, 1.8f);
        Clean();
    }

    [Fact]
    public void PropsKeptCameraBubbleRandomSpriteAndRescuePlace() {
        Start();
        var music = Go("HUDBA");
        Run("click MENU Play", "wait 0.6", "click \"NINJA SYSTEM\" TutorialVypni");
        // The music object survives the load into the level.
        Assert.Same(music, Go("HUDBA"));
        // Expected camera size, e.g. 0.6 * 0.563 / 0.625 ≈ 0.5405.
        Assert.Equal(0.6f * 0.563f / 0.625f, Camera.main.orthographicSize, 4);
        Run("press Special", "wait 0.4");
        // A shot leaves a translucent bubble with sprite 1 that is gone a second later.
        var bubble = Get<SpriteRenderer>("Bublinka(Clone)");
        Assert.Equal("sprite 1", bubble.sprite.name);
        Assert.True(bubble.color.a < 1f);
        Run("wait 1");
        Assert.False(On("Bublinka(Clone)"));
        Level(1);
        // On level 1 the decoration gets one of its "sprite" images.
        Assert.StartsWith("sprite", Get<SpriteRenderer>("dekorace").sprite.name);
        Run("wait 1");
        // The rescue place is hidden at 1 s, shown at 5 s and hidden again at 11 s.
        Assert.False(Visible("misto zachrany"));
        Run("wait 4");
        Assert.True(Visible("misto zachrany"));
        Run("wait 6");
        Assert.False(Visible("misto zachrany"));
        Clean();
    }

    [Fact]
    public void KeyOpensTheDoorAndTheExit() {
        Play();
        // The key bobs, so its local y changes within 0.3 s.
        float y = Go("klic").transform.localPosition.y;
        Run("wait 0.3");
        Assert.NotEqual(y, Go("klic").transform.localPosition.y);
        Run("press Special", "axis 1", "wait 0.6");
        Assert.Null(Go("klic"));
        // Collecting the key counts it and disables the exit collider until the door has risen.
        Assert.Equal((1, 1), (Eng.pocetSebranychKlicu, PlayerPrefs.GetInt("klicSebran")));
        Assert.False(Get<BoxCollider2D>("dalsi level").enabled);
        Run("wait 1.5");
        float door = Go("dvere").transform.position.y;
        Assert.True(door > 0.22f);
        Run("wait 1.5");
        Assert.True(Go("dvere").transform.position.y > door + 0.1f);
        Run("wait 1.2");
        Assert.Equal("PadlRekord", Application.loadedLevelName);
        Clean();
    }

    [Fact]
    public void NoDoorWithoutAllKeys() {
        Play();
        // Requires two keys, only one of which can be collected.
        Eng.klice = new[] { Go("klic"), Go("Respawn") };
        Run("wait 0.6", "press Special", "axis 1", "wait 5");
        Assert.Equal(1, Eng.pocetSebranychKlicu);
        // With a key missing, the door stays at 0.2 and the level does not change.
        Assert.Equal(("Level1", 0.2f), (Application.loadedLevelName, Go("dvere").transform.position.y));
        Clean();
    }

    [Theory]
    [InlineData("enemyZabit", 4, "killer")]
    [InlineData("enemyZabit", 5, null)]
    [InlineData("klicSebran", 9, "keymaster")]
    [InlineData("klicSebran", 10, null)]
    [InlineData("bossZabit", 4, "unstoppable")]
    [InlineData("bossZabit", 1, null)]
    public void AchievementThresholds(string total, int before, string achievement) {
        // Each case starts the stored total one below or at the threshold. E.g. 4 kills plus one
        // gives 5 and "killer", while 5 plus one gives no new achievement.
        PlayerPrefs.SetInt(total, before);
        // The boss case fires five shots to kill the boss; the other cases shoot and run into the
        // enemy or the key.
        if (total == "bossZabit") {
            Level(3);
            Run("wait 0.6");
            for (int i = 0; i < 5; i++) Run("press Special", "wait 0.4");
        } else {
            Play();
            Run("wait 0.6", "press Special", "axis 1", "wait 0.6", "axis 0");
        }
        Run("wait 1");
        Assert.Equal(before + 1, PlayerPrefs.GetInt(total));
        var a = Sys.GetComponent<AchievmentyZasobnik>();
        // Joins the names of the true bool fields declared on AchievmentyZasobnik. "welcome" is
        // always set on play, and Trim removes the trailing space when no achievement is expected.
        Assert.Equal(("welcome " + achievement).Trim(), string.Join(" ", typeof(AchievmentyZasobnik).GetFields().Where(f => f.DeclaringType == typeof(AchievmentyZasobnik) && f.FieldType == typeof(bool) && (bool) f.GetValue(a)).Select(f => f.Name)));
        if (achievement != null) Assert.Equal(1, PlayerPrefs.GetInt(achievement + "_Splneno"));
        Clean();
    }
}
