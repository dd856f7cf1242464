// The start: it plays the Unity player's part on the stand-in in stubs/UnityEngine.
// It lays out scene 0 in code, then reads one command a line and prints what the screen shows.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Example
{
    public static void Main()
    {
        Begin();
        string line;
        while (Host.running && (line = System.Console.ReadLine()) != null)
        {
            Command(line.Trim());
            System.Console.WriteLine(Screen());
        }
    }

    public static void Begin()
    {
        // A later LoadScene(0) calls this method again, so a restart lays a fresh scene once the
        // old objects that are not kept are marked dead.
        SceneManager.scenes[0] = LayScene;
        SceneManager.LoadScene(0);
        // One frame, so every component has had Start before the first command or check.
        Host.Frame();
    }

    /// <summary>
    /// AddComponent sends Awake at once, before the fields below are set, so only Start, on the
    /// next frame, sees them.
    /// </summary>
    public static void LayScene()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<CameraMove>();
        Animator shake = camera.AddComponent<Animator>();

        // A child at local x 0: its world position follows the camera's.
        GameObject player = Child(camera, "Player", 0);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Collider2D>().size = new Vector2(0.5f, 0.5f);
        player.AddComponent<AudioSource>().clip = "jump";
        PlayerController pc = player.AddComponent<PlayerController>();
        // An asset, kept out of Host.objects: it is not updated or found until a copy is made with
        // Instantiate.
        pc.debris = new GameObject("Debris", true);
        pc.cameraShake = shake;

        // The wall prefab; each Instantiate copy keeps its Wall tag and its 1 by 10 box.
        GameObject wall = new GameObject("Wall", true) { tag = "Wall" };
        wall.AddComponent<Renderer>().bounds.size = new Vector2(1, 10);
        wall.AddComponent<Collider2D>().size = new Vector2(1, 10);
        WallSpawner ws = new GameObject("WallSpawner").AddComponent<WallSpawner>();
        ws.wall = wall;
        ws.startSpawnPositionX = 4;
        ws.safetyXmin = 8;
        ws.safetyXmax = 10;
        ws.safetyYmin = 1.4f;
        ws.safetyYmax = 1.6f;

        SpawnManager sm = new GameObject("SpawnManager").AddComponent<SpawnManager>();
        // Both checks are children of the camera, 12 ahead and 6 behind, so they keep that
        // distance as it moves.
        sm.frontCheck = Child(camera, "FrontCheck", 12).transform;
        sm.firstCheck = Child(camera, "FirstCheck", -6).transform;

        GameObject gameManager = new GameObject("GameManager");
        gameManager.AddComponent<AudioSource>().clip = "death";
        GameManager gm = gameManager.AddComponent<GameManager>();
        gm.player = player;
        gm.scoresText = Show("0");
        gm.sceneTransition = new GameObject("Fade").AddComponent<Animator>();

        // Screen lists Texts in creation order: score, best scores, time, then the pause panel's.
        Show("").gameObject.AddComponent<ShowBestScores>();
        new GameObject("TimeRecord").AddComponent<TimeRecord>();
        Show("").gameObject.AddComponent<TimeDisplay>();

        GameObject panel = Show("PAUSED (quit)").gameObject;
        panel.name = "Pause";
        panel.AddComponent<Quit>();
        // Inactive, so its Text and its Quit are not found until it is shown.
        panel.SetActive(false);
        camera.AddComponent<Pause>().pausePanel = panel;
    }

    // tap, esc (Back), quit (the pause panel's button, there only while it is shown) or N frames with no input.
    public static void Command(string line)
    {
        if (line == "quit")
        {
            Object.FindObjectOfType<Quit>()?.QuitGame();
        }
        else if (line == "tap" || line == "esc")
        {
            // Input lasts this one frame: the next Frame clears the touch and the key.
            Host.Frame(line == "tap", line == "esc" ? KeyCode.Escape : KeyCode.None);
        }
        else if (int.TryParse(line, out int frames))
        {
            for (int i = 0; i < frames; i++)
            {
                Host.Frame();
            }
        }
    }

    // Each shown Text, the player, and the x,y of each gap between walls.
    public static string Screen()
    {
        PlayerController player = Object.FindObjectOfType<PlayerController>();
        WallSpawner ws = Object.FindObjectOfType<WallSpawner>();
        // Walls are paired by index, and each pair prints the midpoint of its above and bottom
        // wall; a list that is still null prints none.
        return string.Join(" | ", Object.FindObjectsOfType<Text>().Select(t => t.text))
            + " | player " + (player == null ? "gone" : At(player.transform.position))
            + " | walls " + string.Join(" ", ws.aboveWallList?.Zip(ws.bottomWallList, (a, b) => At((a.transform.position + b.transform.position) * 0.5f)) ?? []);
    }

    /// <summary>
    /// One decimal each: (12, -3.04) gives "12.0,-3.0".
    /// </summary>
    static string At(Vector2 p) => $"{p.x:0.0},{p.y:0.0}";

    static GameObject Child(GameObject parent, string name, float x)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = new Vector2(x, 0);
        return child;
    }

    static Text Show(string text)
    {
        Text shown = new GameObject("Text").AddComponent<Text>();
        shown.text = text;
        return shown;
    }
}
