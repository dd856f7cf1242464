/*
 * xUnit tests play the example through Example.Command and read the game back with
 * FindObjectOfType, Example.Screen, the console log and the save file. The constructor runs before
 * each test: it ends whatever the last test left, points the save at a new temporary folder,
 * captures console output and lays scene 0 again, so every test starts from the same first frame.
 * Helpers either scroll the camera past walls with the player lifted clear, or drop the player
 * onto a wall to end a run.
 */
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    readonly StringWriter log = new();
    readonly string save = Path.Combine(Directory.CreateTempSubdirectory().FullName, "gamesave.save");

    public GameTests()
    {
        // This comes before Begin: Reset marks even kept objects dead, so nothing from an earlier
        // test is found.
        Host.Reset();
        Application.persistentDataPath = Path.GetDirectoryName(save);
        System.Console.SetOut(log);
        Example.Begin();
    }

    static T Find<T>() => Object.FindObjectOfType<T>();
    static Transform Camera => Find<CameraMove>().transform;
    static WallSpawner Walls => Find<WallSpawner>();
    static int Scores => Find<GameManager>().scores;

    // Lifts the player out of the walls' way and moves the camera one unit a frame until done.
    static void ScrollUntil(System.Func<bool> done)
    {
        // Local y 100 on the camera keeps the player's collider away from the walls while
        // scrolling.
        Find<PlayerController>().transform.localPosition = new Vector2(0, 100);
        while (!done())
        {
            Camera.position += Vector2.right;
            Example.Command("1");
        }
    }

    static void Crash()
    {
        // The player's box now overlaps the first above wall, so the next frame raises
        // OnTriggerEnter2D.
        Find<PlayerController>().transform.position = Walls.aboveWallList[0].transform.position;
        Example.Command("1");
    }

    [Fact]
    public void FirstTapStartsTheRun()
    {
        Example.Command("10");
        Assert.Equal(0, Find<PlayerController>().accFallSpeed);
        Example.Command("tap");
        Example.Command("10");
        // 0.2 is 10 frames of 0.02 s at one unit a second.
        Assert.Equal(-10, Find<PlayerController>().accFallSpeed);
        Assert.Equal(0.2f, Camera.position.x, 0.001f);
    }

    [Fact]
    public void TapSendsThePlayerUpThenItFallsFasterAndFaster()
    {
        Example.Command("tap");
        Rigidbody2D body = Find<Rigidbody2D>();
        Assert.Equal(5, body.velocity.y);
        Assert.Contains("Player plays jump", log.ToString());
        Example.Command("50");
        // Each 0.02 s frame takes 0.2 off: 5 minus 50 × 0.2 is -5, and 10 more frames give -7.
        Assert.Equal(-5, body.velocity.y, 0.001f);
        Example.Command("10");
        Assert.Equal(-7, body.velocity.y, 0.001f);
    }

    [Fact]
    public void WallsAreLaidAheadAndRemovedBehind()
    {
        Assert.Equal(3, Walls.bottomWallList.Count);
        ScrollUntil(() => Camera.position.x >= 24);
        // Three were laid past the front wall, at 20 to 24; the two before it were removed.
        Assert.Equal(4, Walls.aboveWallList.Count);
        Assert.Equal(4, Walls.bottomWallList.Count);
        // Minus one for the player's collider: 8 is four above and four bottom walls.
        Assert.Equal(8, Object.FindObjectsOfType<Collider2D>().Length - 1);
        Assert.Equal(1, Find<GameManager>().checkIndex);
    }

    [Fact]
    public void PassingWallsAddsToTheScoreShownAndAtThreeAndFiveTheWallsComeCloser()
    {
        WallSpawner ws = Walls;
        ScrollUntil(() => Scores == 3);
        Assert.StartsWith("3 |", Example.Screen());
        // From LayScene's 8, 10, 1.4, 1.6, each threshold takes 2 off the x bounds and 0.2 off the
        // y bounds.
        Assert.Equal(new[] { 6, 8, 1.2f, 1.4f }, new[] { ws.safetyXmin, ws.safetyXmax, ws.safetyYmin, ws.safetyYmax });
        ScrollUntil(() => Scores == 5);
        Assert.Equal(new[] { 4, 6, 1.0f, 1.2f }, new[] { ws.safetyXmin, ws.safetyXmax, ws.safetyYmin, ws.safetyYmax });
    }

    [Fact]
    public void CrashShakesRemovesThePlayerAndRestartsTheScene()
    {
        Example.Command("tap");
        Crash();
        Assert.Contains("Main Camera: shake", log.ToString());
        Assert.NotNull(GameObject.Find("Debris"));
        Assert.Null(Find<PlayerController>());
        // Counting frames from the crash: 40 pass with no fade, the fade is logged on the 41st,
        // and the player is back on the 91st.
        Example.Command("39");
        Assert.Equal(Vector2.zero, Find<CameraMove>().moveSpeed);
        Assert.Contains("GameManager plays death", log.ToString());
        Assert.DoesNotContain("fadeout", log.ToString());
        Example.Command("1");
        Assert.Contains("Fade: fadeout", log.ToString());
        Example.Command("49");
        Assert.Null(Find<PlayerController>());
        Example.Command("1");
        Assert.NotNull(Find<PlayerController>());
    }

    [Fact]
    public void BestScoreIsSavedShownAfterTheRestartAndKeptFromALowerScore()
    {
        Assert.Equal("{\"bestScores\":0}", File.ReadAllText(save));
        ScrollUntil(() => Scores == 1);
        Crash();
        // Crash plus 92 frames is 93 frames, past the restart on the 91st.
        Example.Command("92");
        Assert.Equal("{\"bestScores\":1}", File.ReadAllText(save));
        Assert.Contains("your best scores is : 1", Example.Screen());
        Crash();
        Example.Command("92");
        Assert.Equal("{\"bestScores\":1}", File.ReadAllText(save));
    }

    [Fact]
    public void UnreadableSaveCountsAsZeroAndTheGameStarts()
    {
        File.WriteAllText(save, "not json");
        // The scene is laid again after the unreadable file is written; FromJson throws on this
        // text, yet the run must still start.
        Example.Begin();
        Example.Command("tap");
        Assert.Contains("your best scores is : 0", Example.Screen());
        Assert.Equal(-10, Find<PlayerController>().accFallSpeed);
    }

    [Fact]
    public void PlayTimeIsShownAsMinutesAndSecondsAndCountsOnThroughARestart()
    {
        TimeRecord tr = Find<TimeRecord>();
        Crash();
        Example.Command("3100");
        Assert.Contains("| 01 : 00 |", Example.Screen());
        // Though LayScene adds a TimeRecord each time, only the first one is left after the
        // restart.
        Assert.Equal(new[] { tr }, Object.FindObjectsOfType<TimeRecord>());
    }

    [Fact]
    public void BackShowsAndHidesThePausePanel()
    {
        Example.Command("esc");
        // The panel's Text is found only while the panel is active.
        Assert.Contains("PAUSED", Example.Screen());
        Example.Command("esc");
        Assert.DoesNotContain("PAUSED", Example.Screen());
    }

    [Fact]
    public void QuitButtonOnTheShownPanelEndsTheGame()
    {
        Example.Command("quit");
        // The hidden panel's Quit isn't found, so the first quit changes nothing.
        Assert.True(Host.running);
        Example.Command("esc");
        Example.Command("quit");
        Assert.False(Host.running);
    }
}
