// The game played through the example's scenes and commands, and the rules it rests on. One class,
// so that the engine's shared state serves one test at a time.
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class GameTests
{
    /// <summary>
    /// Runs every command in order against the current scene and returns only the last reply.
    /// </summary>
    static string Go(params string[] commands) => commands.Select(Game.Run).ToArray().Last();

    /// <summary>
    /// Starts from a freshly built main menu, discarding what the previous call built; Go continues
    /// the current game.
    /// </summary>
    static string Play(params string[] commands)
    {
        Game.Load();
        return Go(commands);
    }

    static LevelsAndUI Ui => Game.player.GetComponent<LevelsAndUI>();
    static PlayerMovement Movement => Game.player.GetComponent<PlayerMovement>();
    static Bullet[] Bullets => Object.FindObjectsOfType<Bullet>();
    /// <summary>
    /// Picks the nearest active T to (x, y), e.g. Enemy&lt;MageAi&gt;(200, 10) is the mage at
    /// (0,10) in Level3, which is centred at x = 200.
    /// </summary>
    static T Enemy<T>(float x, float y) where T : Component =>
        Object.FindObjectsOfType<T>().OrderBy(e => (e.transform.position - new Vector3(x, y)).magnitude).First();

    [Fact]
    public void MainMenuStartsAndQuits()
    {
        Assert.StartsWith("Level1", Play("start"));
        Assert.Equal("quit", Play("quit"));
    }

    [Fact]
    public void AxesSetVelocityAndMove()
    {
        Play("start", "move 1 0.5", "wait 10");
        Assert.Equal(new Vector2(10, 5), Game.player.GetComponent<Rigidbody2D>().velocity);
        // 2 units is 10 units a second for ten frames of 0.02 s.
        Assert.Equal(2, Game.player.transform.position.x, 3);
    }

    [Fact]
    public void EscapeLoadsMainMenu() => Assert.Equal("MainMenu", Play("start", "key Escape"));

    /// <summary>
    /// The mouse at (-5,0) lies left of the camera and player at the origin, so the player's up
    /// points along -x.
    /// </summary>
    [Fact]
    public void PlayerFacesTheMouse() => Assert.Contains("up=(-1.0,0.0)", Play("start", "mouse -5 0"));

    [Fact]
    public void BulletHurtsEnemyAndExpires()
    {
        // Aiming at (5,0) sends the shot at the runaway at (10,0), which loses 10 of its 20
        // health.
        Play("start", "pick ranged", "mouse 5 0", "key Mouse0", "wait 30");
        Assert.Equal(10, Enemy<runaway>(10, 0).currentHealth);
        // Aimed at (5,-3), the shot meets no enemy or wall, is still flying after 240 frames and
        // is gone 20 frames later.
        Assert.Contains("bullets=[bullet(", Play("start", "pick ranged", "mouse 5 -3", "key Mouse0", "wait 240"));
        Assert.EndsWith("bullets=[]", Go("wait 20"));
    }

    [Fact]
    public void BulletIsSpentOnTheFirstEnemyAndOnAWall()
    {
        Play("start", "pick ranged", "mouse 5 0");
        // A mage moved to (6,0) stands in front of the runaway at (10,0); the second shot heads
        // for the wall at (-8,-8), so the mage is hit once, the runaway never, and no bullet is
        // left.
        Enemy<MageAi>(0, 10).transform.position = new Vector3(6, 0);
        Assert.EndsWith("bullets=[]", Go("key Mouse0", "mouse -1 -1", "key Mouse0", "wait 30"));
        Assert.Equal(10, Enemy<MageAi>(6, 0).currentHealth);
        Assert.Equal(20, Enemy<runaway>(10, 0).currentHealth);
    }

    [Fact]
    public void MeleeShowsConeAndHits()
    {
        Play("start", "pick melee", "mouse 0 5");
        // The hit object is 1.5 above the player facing up, so the mage at (0,2.5) is 1 unit from
        // it, inside 1.5 + 0.5.
        Enemy<MageAi>(0, 10).transform.position = new Vector3(0, 2.5f);
        // The hit is on only around the attack frame, while the cone stays shown longer.
        Assert.Contains("cone=on hit=on", Go("key Mouse0"));
        Assert.Contains("cone=on hit=off", Go("wait 5"));
        Assert.Equal(10, Enemy<MageAi>(0, 2.5f).currentHealth);
        Assert.Contains("cone=off hit=off", Go("wait 25"));
    }

    [Fact]
    public void FireBulletsWearFire()
    {
        Assert.Contains("bullets=[fire(", Play("start", "pick ranged", "key Alpha4", "pick fire", "key Mouse0", "wait 1"));
        Assert.True(Bullets.Single().fireParticle.activeInHierarchy);
    }

    [Fact]
    public void PullDrawsInAndPushDrivesAway()
    {
        // Picking pull opens Level3, whose mage at (200,10) must be drawn below y = 9 within 50
        // frames; push must drive it above 11.
        Play("start", "key Alpha3", "pick pull", "wait 50");
        Assert.True(Enemy<MageAi>(200, 10).transform.position.y < 9);
        Play("start", "key Alpha3", "pick push", "wait 50");
        Assert.True(Enemy<MageAi>(200, 10).transform.position.y > 11);
    }

    [Fact]
    public void PullSkipsBodiesTooNearAndOffItsLayers()
    {
        Play("start", "key Alpha3", "pick pull");
        var (near, offLayer) = (Enemy<Rigidbody2D>(200, 10), Enemy<Rigidbody2D>(200, -10));
        // At 0.9 from the player this body is inside the 1-unit MinRadius, and layer 0 is outside
        // the 1 << 8 mask, so neither may gain velocity.
        near.transform.position = new Vector3(200, 0.9f);
        offLayer.gameObject.layer = 0;
        near.velocity = offLayer.velocity = default;
        Go("wait 5");
        Assert.Equal(default, near.velocity);
        Assert.Equal(default, offLayer.velocity);
    }

    [Fact]
    public void UpgradePartsStayOn() =>
        Assert.Contains("parts=[ranged,slow,defence]", Play("start", "pick ranged", "key Alpha2", "pick slow", "key Alpha5", "pick defence"));

    [Fact]
    public void SpeedTradesAgainstHealthAndHeals()
    {
        Play("start", "key Alpha2");
        Movement.TakeDamage(30);
        // After 30 damage, fast halves the maximum to 50 and slow doubles it to 200, and each
        // refills health and the bar.
        Assert.Contains("health=50/50 bar=1.00 speed=20", Go("pick fast"));
        Play("start", "key Alpha2");
        Movement.TakeDamage(30);
        Assert.Contains("health=200/200 bar=1.00 speed=5", Go("pick slow"));
        Play("start", "key Alpha2");
        Movement.maxHealth = 5;
        // The test expects 2 as half of a maximum of 5.
        Assert.Contains("health=2/2", Go("pick fast"));
    }

    [Fact]
    public void DamageSetsTheBarAndDeathLoadsMainMenu()
    {
        Play("start");
        Movement.TakeDamage(40);
        // 40 of 100 damage leaves 60 and a bar of 0.60; the next 60 take health to 0, which loads
        // the main menu.
        Assert.Contains("health=60/100 bar=0.60", Go("wait 1"));
        Movement.TakeDamage(60);
        Assert.Equal("MainMenu", Go("wait 1"));
    }

    [Fact]
    public void EnemiesFleeHurtAndScoreOnceAtDeath()
    {
        Play("start", "pick ranged");
        var runner = Enemy<runaway>(10, 0);
        // At (7,0) the player is 3 units from the runaway, inside its 5-unit flee range; ten
        // frames at 3 units/s move it at most 0.6, so x > 10.5 means it fled almost the whole
        // time.
        Game.player.transform.position = new Vector3(7, 0);
        Go("wait 10");
        Assert.True(runner.transform.position.x > 10.5f);
        // At (0,5) the player is 5 units from the mage at (0,10), inside its 6-unit range, so one
        // attack lands.
        Game.player.transform.position = new Vector3(0, 5);
        Assert.Contains("health=90/100", Go("wait 1"));
        runner.currentHealth = 0;
        Enemy<MageAi>(0, -10).currentHealth = 0;
        // Two kills score 2 and leave 3 of Level1's 5 enemies.
        Assert.Contains("score=2", Go("wait 5"));
        Assert.Equal(3, Object.FindObjectsOfType<Rigidbody2D>().Count(b => b.tag == "Enemy"));
    }

    [Fact]
    public void ChoicesOpenLevels()
    {
        Assert.Contains("panel=choice1UI cursor=shown", Play("start"));
        Assert.Contains("pos=(0.0,0.0)", Go("pick ranged"));
        Assert.Equal(-10, Ui.mainCamera.transform.position.z);
        Ui.Score = 5;
        // A score of 5 opens the second choice, and picking slow moves the player to Level2 at x =
        // 100.
        Assert.Contains("panel=choice2UI cursor=shown", Go("wait 1"));
        Assert.Contains("pos=(100.0,0.0)", Go("pick slow"));
        Assert.Contains("panel=none cursor=hidden", Go("wait 1"));
        Assert.True(Ui.Level2.activeSelf);
        Assert.Equal(new Vector3(100, 0, -40), Ui.mainCamera.transform.position);
        Ui.Score = 30;
        Assert.Equal("YouWin", Go("wait 1"));
        Assert.Equal("YouWin", Play("start", "key Alpha7"));
    }

    [Fact]
    public void EachChoiceOpensOnceButChoiceOneAgain()
    {
        Play("start", "pick ranged");
        Ui.Score = 10;
        // After the push choice, Alpha3 does not reopen its panel, while Alpha1 still opens the
        // first choice.
        Assert.Contains("panel=none", Go("wait 1", "pick push", "wait 1"));
        Assert.Contains("panel=none", Go("key Alpha3"));
        Assert.Contains("panel=choice1UI", Go("key Alpha1"));
    }

    [Fact]
    public void ButtonOffScreenDoesNothing()
    {
        // Fast belongs to the hidden second panel, so it is refused and no part is switched on.
        Assert.Equal("no button fast on screen", Play("start", "pick fast"));
        Assert.Contains("parts=[]", Go("wait 1"));
    }

    [Fact]
    public void StripesSetThePlayerSprite() => Assert.Contains("sprite=stripes", Play("start", "key Alpha6", "pick stripes"));

    [Fact]
    public void FadeTakesTurnsAndChoiceTwoStopsIt()
    {
        Assert.Contains("transition=Start:on,End:off,playing", Play("start", "wait 10"));
        // Exactly one Fade timer is pending at a time.
        Assert.Single(Engine.timers, t => t.owner is Fade);
        Assert.Contains("transition=Start:off,End:on,playing", Go("wait 50"));
        Assert.Contains("playing", Go("key Alpha2", "wait 23"));
        Assert.Contains("stopped", Go("wait 2"));
    }

    [Fact]
    public void CutsceneReturnsToMainMenu()
    {
        // 240 frames are 4.8 s of the cutscene; within 20 more frames it returns to the main menu.
        Assert.Equal("YouWin", Play("start", "key Alpha7", "wait 240"));
        Assert.Equal("MainMenu", Go("wait 20"));
    }
}
