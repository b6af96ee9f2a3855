/*
 * Drives the game's scripts through the host's scenes and commands and checks the scene name,
 * positions, texts and saved values that follow. Each test starts from the constructor's state:
 * its own prefs file, no quit, unpaid billing and the Loading scene laid out with no frame run
 * yet. Find and Prefab look objects up by name, and Until runs empty commands, one frame each,
 * until a scaled time is reached. Round opens a Game scene with the crosshair parked away from the
 * spawns, and Host.Command both sets the input and runs the frames that read it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The tests share the engine's static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test runs the game's scripts through the start's scenes and commands.
public class GameTests
{
    public GameTests()
    {
        // A fresh file for each test keeps a HighScore or RemoveAds saved by one test from
        // reaching the next; until SetInt writes it, the file does not exist and GetInt gives 0.
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
        Engine.quit = false;
        GooglePlayBilling.paid = false;
        // Start registers the builders and loads Loading without running a frame, so each test
        // begins with Engine.level equal to "Loading".
        Host.Start();
    }

    /// <summary>
    /// Gives null when no object has the name, which the Null and NotNull checks on clones rely on.
    /// </summary>
    private static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);

    /// <summary>
    /// Throws when no live object carries a T.
    /// </summary>
    private static T Find<T>() => Engine.objects.Select(o => o.GetComponent<T>()).First(c => c != null);

    private static string Text(string name) => Find(name).GetComponent<TextMesh>().text;

    /// <summary>
    /// Prefabs stay out of Engine.objects, so they are reached through the spawners' fields; the
    /// cube and the shared items sit on more than one spawner, and First takes the first match.
    /// </summary>
    private static Transform Prefab(string name) => Engine.objects.Select(o => o.GetComponent<SpawnCube>())
        .Where(s => s != null).SelectMany(s => new[] { s.spawnCube, s.spawnBonusA, s.spawnBonusB, s.spawnBonusC })
        .First(p => p.name == name);

    // Runs frames until the scene has run this many scaled seconds.
    private static void Until(float seconds)
    {
        while (Time.timeSinceLevelLoad < seconds) Host.Command("");
    }

    // Opens the Game with the crosshair out of the spawns' way.
    private static Transform Round()
    {
        Engine.Load("Game");
        Transform crosshair = Find("Crosshair").transform;
        // At x -100 the crosshair lies left of every spawner's sweep, so no spawned item reaches
        // it unless a test places one there.
        crosshair.position = new Vector3(-100, 0, 0);
        return crosshair;
    }

    [Fact]
    public void LoadingOpensTheMenuAndPlayStartsARound()
    {
        Assert.Equal("Loading", Engine.level);
        Action menu = Engine.levels["Menu"];
        // With Menu unregistered, GetStreamProgressForLevel gives 0 for it, and the test expects
        // the Loading frame to leave the scene unchanged.
        Engine.levels.Remove("Menu");
        Host.Command("");
        Assert.Equal("Loading", Engine.level);
        Engine.levels["Menu"] = menu;
        Host.Command("");
        Assert.Equal("Menu", Engine.level);
        // Play's box spans x 25 to 65 and y 92.5 to 107.5, so this tap lands on it; wait 1 then
        // runs 60 frames.
        Host.Command("tap 45 100");
        Host.Command("wait 1");
        Assert.Equal("Game", Engine.level);
        Assert.True(int.Parse(Text("Score")) > 0);
    }

    [Fact]
    public void OneMovingFingerSteersTheSpinningCrosshairWhileTheRoundRuns()
    {
        Engine.Load("Game");
        Transform crosshair = Find("Crosshair").transform;
        Host.Command("drag 30 60");
        // The finger is at y 60, and the crosshair is expected 15 above it, the
        // yPositionOffSetForFinger set in the Game builder.
        Assert.Equal(new Vector3(30, 75, 0), crosshair.position);
        var finger = new Touch { position = new Vector2(10, 10), phase = TouchPhase.Moved };
        // With two fingers down the crosshair is expected to stay where it was.
        Input.touches = new[] { finger, finger };
        Host.Command("");
        Assert.Equal(new Vector3(30, 75, 0), crosshair.position);
        float turn = crosshair.rotation.eulerAngles.z;
        Host.Command("");
        // The turn is expected to drop by 50 degrees for each scaled second of the frame, to 3
        // decimal places.
        Assert.Equal(turn - 50 * Time.deltaTime, crosshair.rotation.eulerAngles.z, 3);
        // Once the round is over, a drag is expected to leave the crosshair where it is.
        GameManager.gameOver = true;
        Host.Command("drag 60 40");
        Assert.Equal(new Vector3(30, 75, 0), crosshair.position);
    }

    [Fact]
    public void TheScoreCountsScaledSecondsAndPointsWhileTheSpeedClimbs()
    {
        Round();
        Host.Command("");
        Assert.Equal(2, Time.timeScale);
        GameManager.point = 7;
        // 240 frames of 1/60 real seconds at timeScale 2 add about 8 scaled seconds, and the score
        // is expected to be the whole scaled seconds plus the 7 points.
        Host.Command("wait 4");
        Assert.Equal(2, Time.timeScale);
        Assert.Equal(((int)Time.timeSinceLevelLoad + 7).ToString(), Text("Score"));
        Host.Command("wait 2");
        Assert.Equal(2.5f, Time.timeScale);
    }

    [Fact]
    public void SpawnersDropTheItemOfTheirWaitElseACubeAndMove()
    {
        Round();
        var spawn = Find("SpawnerA").GetComponent<SpawnCube>();
        // Setting both ranges to bonusB, which is 6, makes SpawnerA's wait match bonusB, so its
        // drop is expected to be the spawnBonusB item.
        spawn.rangeA = spawn.rangeB = spawn.bonusB;
        foreach (string name in new[] { "SpawnerB", "SpawnerC" })
            Find(name).GetComponent<SpawnCube>().rangeA = Find(name).GetComponent<SpawnCube>().rangeB = 2;
        // Though the spawner is moved far off, the last check expects SpawnerMove to have brought
        // it back between 60 and 80.
        Find("SpawnerC").transform.position = new Vector3(-500, -10, 0);
        Until(spawn.bonusB + 1);
        Transform item = Find(spawn.spawnBonusB.name + "(Clone)").transform;
        Assert.InRange(item.localScale.x, 10, 15);
        Assert.Equal(item.localScale.x, item.localScale.y);
        Assert.True(item.position.y > -10);
        Assert.Contains(Engine.objects, o => o.name == "Cube(Clone)" && o.transform.localScale.x >= 10);
        Assert.All(Engine.objects.Where(o => o.name.EndsWith("(Clone)") && o != item.gameObject),
            o => Assert.Equal("Cube(Clone)", o.name));
        Assert.InRange(Find("SpawnerC").transform.position.x, 60, 80);
    }

    [Theory]
    [InlineData("Bonus", 5)]
    [InlineData("PowerA", 100)]
    [InlineData("PowerB", 250)]
    [InlineData("PowerEnemyA", -100)]
    [InlineData("PowerEnemyB", -500)]
    [InlineData("PowerEnemyC", -1000)]
    public void ItemsThatReachTheCrosshairChangeThePointsAndGo(string name, int points)
    {
        Transform crosshair = Round();
        // Placed on the crosshair, the clone overlaps it in the next frame, which fires
        // OnTriggerEnter on both.
        Transform item = Object.Instantiate(Prefab(name), crosshair.position, crosshair.rotation);
        Host.Command("");
        Assert.Equal(points, GameManager.point);
        Assert.DoesNotContain(item.gameObject, Engine.objects);
        Assert.NotNull(Find("PopSound(Clone)"));
        // BonusEffect is expected for every item except Bonus.
        Assert.Equal(name != "Bonus", Find("BonusEffect(Clone)") != null);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1000)]
    public void ACubeEndsTheRoundSavesOnlyABeatenRecordAndOpensTheScores(int record)
    {
        // A record of 0 is beaten by any round, and one of 1000 is not beaten within these few
        // seconds, so the saved value tells whether a save took place.
        PlayerPrefs.SetInt("HighScore", record);
        Transform crosshair = Round();
        Until(3);
        Object.Instantiate(Prefab("Cube"), crosshair.position, crosshair.rotation);
        Host.Command("");
        Assert.True(GameManager.gameOver);
        Assert.NotNull(Find("LaserSound(Clone)"));
        Host.Command("");
        // One frame after the hit, the saved record is expected to be the larger of the old record
        // and the round's score.
        Assert.Equal(Math.Max(record, GameManager.currentScore), PlayerPrefs.GetInt("HighScore"));
        // The Scores scene is expected only after a delay: the Game scene holds for 0.7 more
        // scaled seconds, and the Scores scene follows within the next 6 frames.
        Until(Time.timeSinceLevelLoad + 0.7f);
        Assert.Equal("Game", Engine.level);
        Host.Command("wait 0.1");
        Assert.Equal("Scores", Engine.level);
    }

    [Fact]
    public void TheScoresShowTheLastRoundAndTheRecordThatTheNextRoundShows()
    {
        PlayerPrefs.SetInt("HighScore", 99);
        // The score is set directly, so the Scores scene shows it without a round being played.
        GameManager.currentScore = 42;
        Engine.Load("Scores");
        Host.Command("");
        Assert.Equal(("42", "99"), (Text("Score"), Text("HighScore")));
        // Retry's box is centred at 45, 60.
        Host.Command("tap 45 60");
        Host.Command("wait 1");
        Assert.Equal("Game", Engine.level);
        Assert.Equal("99", Text("HighScore"));
    }

    [Fact]
    public void AutoDestroyRemovesItsObjectAfterItsSeconds()
    {
        Host.Command("");
        GameObject sound = Object.Instantiate(Find<TouchCommands>().buttonSound);
        Host.Command("");
        // The clone came in the frame before, so it is expected to last destroySecond, which is 2,
        // from here.
        float end = Time.timeSinceLevelLoad + sound.GetComponent<AutoDestroy>().destroySecond;
        Until(end - 0.1f);
        Assert.Contains(sound, Engine.objects);
        Until(end);
        Assert.DoesNotContain(sound, Engine.objects);
    }

    [Fact]
    public void ButtonsLoadTheirScenesAndQuitWhileOtherTapsDoNothing()
    {
        Host.Command("");
        // At 5, 5 no box lies under the tap, and no ButtonSound clone appears afterwards.
        Host.Command("tap 5 5");
        Host.Command("wait 1");
        Assert.Equal("Menu", Engine.level);
        Assert.Null(Find("ButtonSound(Clone)"));
        Host.Command("tap 45 75");
        Host.Command("wait 1");
        Assert.Equal("Scores", Engine.level);
        Host.Command("tap 45 35");
        Host.Command("wait 1");
        Assert.Equal("Menu", Engine.level);
        // Escape is expected to quit within its own frame, while the Exit tap below quits only
        // after the wait.
        Host.Command("escape");
        Assert.True(Engine.quit);
        Engine.quit = false;
        Host.Command("tap 45 25");
        Assert.False(Engine.quit);
        Host.Command("wait 1");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void RemoveAdsSavesOnlyAPaidPurchaseOfItsButton()
    {
        Host.Command("");
        // Billing answers unpaid, so nothing is saved.
        Host.Command("tap 45 50");
        Assert.Equal(0, PlayerPrefs.GetInt("RemoveAds"));
        GooglePlayBilling.paid = true;
        // A paid purchase is expected only from a tap on the RemoveAds button itself.
        Host.Command("tap 5 5");
        Assert.Equal(0, PlayerPrefs.GetInt("RemoveAds"));
        Host.Command("tap 45 50");
        Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
    }
}
