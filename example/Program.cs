/*
 * Drives the game from typed commands. Main reads four settings from settings.json beside the
 * executable and calls Start, which raises a local GameServer and builds the menu. It then passes
 * each console line to Run until input ends. Run hands the words to Do, which sends the messages,
 * input and value changes that a touch or physics would cause. Run then advances one frame for
 * every non-empty line, even one whose command failed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// The start: does the Unity player's part. It loads the scenes, runs a frame after each typed
/// command, and hands clicks, drags, keys, taps, triggers and collisions to the scripts.
/// </summary>
public static class Program
{
    /// <summary>
    /// Replaced by each Start and stopped by Main when input ends.
    /// </summary>
    static GameServer server;

    static void Main()
    {
        Dictionary<string, string> settings = JsonSerializer.Deserialize<Dictionary<string, string>>(
            File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "settings.json")));
        Start(settings["saveFolder"], settings["adsReply"], settings["latestVersion"], settings["marketUrl"]);
        string line;
        while ((line = Console.ReadLine()) != null)
            Run(line);
        server.Stop();
    }

    /// <summary>
    /// Starts the game's server on this machine, points the game at it, and loads the menu.
    /// </summary>
    public static void Start(string saveFolder, string adsReply, string latestVersion, string marketUrl)
    {
        // Stops the server of an earlier Start so that Start can run again.
        server?.Stop();
        Host.Reset();
        server = new GameServer(adsReply, latestVersion, marketUrl);
        Application.persistentDataPath = saveFolder;
        GameStateManager.adURL = server.url + "ads.php";
        // Must be set before the menu is built, since Scenes.Menu copies it into the
        // GameStateManager it creates.
        Scenes.updateUrl = server.url + "askUpdate.php";
        Scenes.Register();
        Application.LoadLevelAsync("Menu");
        Host.Frame();
    }

    public static void Run(string line)
    {
        // A blank line returns before any frame runs.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        try
        {
            // Any failure, including too few words for a command, is printed as its message, and
            // the frame below still runs.
            Do(words);
        }
        catch (Exception e)
        {
            Console.WriteLine(e.Message);
        }
        Host.Frame();
    }

    static void Do(string[] words)
    {
        switch (words[0])
        {
            case "click":
                GameObject button = Find(words[1]);
                UIImageButton image = button.GetComponent<UIImageButton>();
                if (image != null && !image.isEnabled)
                {
                    Console.WriteLine(words[1] + " is disabled");
                    return;
                }
                // Press, release, then click: the order NGUI gives a tap on a widget.
                button.SendMessage("OnPress", true);
                button.SendMessage("OnPress", false);
                button.SendMessage("OnClick");
                break;
            case "drag":
                GameObject dragged = Find(words[1]);
                dragged.SendMessage("OnPress", true);
                dragged.SendMessage("OnDrag", new Vector2(float.Parse(words[2]), 0f));
                dragged.SendMessage("OnPress", false);
                break;
            case "slide":
                Find(words[1]).GetComponent<UISlider>().sliderValue = float.Parse(words[2]);
                break;
            case "key":
                Input.Press(Enum.Parse<KeyCode>(words[1]));
                break;
            case "tap":
                Input.Tap();
                break;
            case "enter":
                GameObject zone = Find(words[1]), entering = Find(words[2]);
                // A pair of layers set to ignore each other gets no trigger message, as in the
                // physics engine.
                if (Physics.GetIgnoreLayerCollision(zone.layer, entering.layer))
                    Console.WriteLine(words[1] + " ignores " + words[2]);
                else
                    zone.SendMessage("OnTriggerEnter", ColliderOf(entering));
                break;
            case "hit":
                // Format: hit target speed other; the speed becomes the x of the relative
                // velocity.
                Find(words[1]).SendMessage("OnCollisionEnter", new Collision
                {
                    collider = ColliderOf(Find(words[3])),
                    relativeVelocity = new Vector3(float.Parse(words[2]), 0f)
                });
                break;
            case "select":
                // The shop's item button selects the item and opens its buy button again.
                MenuManager.Instance.selectedItem = words[1];
                GameObject buy = Find("Buy");
                buy.SetActive(false);
                buy.SetActive(true);
                break;
            case "revive":
                GameManager.Instance.Revive();
                break;
            case "wait":
                // With a step of 0.5, "wait 2" runs frames at t = 0.5, 1 and 1.5, and the frame
                // Run adds afterwards makes the fourth, 2 seconds in all.
                for (float t = Host.step; t < float.Parse(words[1]); t += Host.step)
                    Host.Frame();
                break;
            case "load":
                if (!Host.HasScene(words[1]))
                    throw new ArgumentException("no scene " + words[1]);
                Application.LoadLevelAsync(words[1]);
                break;
            case "show":
                foreach (Transform t in UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
                    Console.WriteLine(Describe(t.gameObject));
                break;
            default:
                Console.WriteLine("unknown command " + words[0]);
                break;
        }
    }

    public static GameObject Find(string name)
    {
        // Returns the first Transform named exactly so among those FindObjectsOfType returns; that
        // call leaves out inactive objects, hence the wording of the error.
        Transform found = UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().FirstOrDefault(t => t.name == name);
        if (found == null)
            throw new ArgumentException("no active object " + name);
        return found.gameObject;
    }

    static Collider ColliderOf(GameObject go)
    {
        // A Collider added here stays on the object for later commands.
        return go.GetComponent<Collider>() ?? go.AddComponent<Collider>();
    }

    /// <summary>
    /// Builds one line of show, e.g. BuyText "BUY" for the buy label or Buy enabled for the buy
    /// button.
    /// </summary>
    static string Describe(GameObject go)
    {
        string text = go.name;
        UILabel label = go.GetComponent<UILabel>();
        if (label != null)
            text += " \"" + label.text + "\"";
        UIImageButton button = go.GetComponent<UIImageButton>();
        if (button != null)
            text += button.isEnabled ? " enabled" : " disabled";
        UITexture texture = go.GetComponent<UITexture>();
        if (texture != null)
            text += texture.mainTexture != null ? " picture" : " no picture";
        return text;
    }
}
