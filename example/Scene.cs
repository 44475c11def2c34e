// The engine's part: the main menu's scene, its one object Scripts with its MainMenuManager and blank
// placeholder art, and its frames (1/30 s, 1280x720) run with the input that the commands give.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class Scene
{
    /// <summary>
    /// Each frame moves the clocks forward by this step. For example, "wait 0.5" rounds 0.5 /
    /// (1/30) to 15 frames.
    /// </summary>
    public const float frameTime = 1.0f / 30.0f;

    public MainMenuManager menu;
    // What the last frame drew, a line a GUI call
    public List<string> lastFrame = new List<string>();
    // A level was loaded or the game quit
    public bool bEnded;

    // The pointer, in pixels from the top left
    float pointerX, pointerY;

    /// <summary>
    /// The clocks and Application flags are static, so they are reset here to give each new Scene a
    /// fresh start.
    /// </summary>
    public Scene()
    {
        Time.time = Time.realtimeSinceStartup = 0.0f;
        Application.loadedLevelName = null;
        Application.isQuitting = false;

        menu = new GameObject("Scripts").AddComponent<MainMenuManager>();
        menu.gameGUISkin = new GUISkin();
        // There is one placeholder for each eMiscTextures name, in enum order, so
        // textureMisc[(int)eMiscTextures.Panel] finds the right texture.
        menu.textureMisc = Enum.GetNames(typeof(MenuManager.eMiscTextures)).Select(Placeholder).ToArray();
        menu.textureChapterSel = new[] { "I", "II", "III", "IV", "V" }.Select(n => Placeholder("Chapter " + n)).ToArray();
        menu.textureSceneSel = Enumerable.Range(1, GameManager.maxScenes).Select(n => Placeholder("Scene " + n)).ToArray();
        menu.textureProductSel = Enumerable.Range(1, 10).Select(n => Placeholder("Product " + n)).ToArray();
        // Start reads the skin's "Texts" style, so the skin and textures must be set before this
        // call.
        menu.Start();
    }

    static Texture Placeholder(string name)
    {
        return new Texture { name = name };
    }

    public void Run(string command)
    {
        // Repeated spaces are ignored. An empty line yields no words, so FirstOrDefault returns
        // null and the null case does nothing.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Numbers are parsed with the invariant culture, so "1.5" is read the same way in any
        // locale. A missing argument or one that is not a number throws.
        Func<int, float> arg = i => float.Parse(words[i], CultureInfo.InvariantCulture);

        switch (words.FirstOrDefault())
        {
            case "wait":
                for (int i = 0; i < Math.Round(arg(1) / frameTime); i++) Frame(false);
                break;
            case "tap":
                pointerX = arg(1);
                pointerY = arg(2);
                // A pressed frame followed by a released frame lets the menu see the press and the
                // release at the same spot.
                Frame(true);
                Frame(false);
                break;
            case "drag":
                pointerY = arg(3);
                // Eleven pressed frames move the pointer evenly from x1 to x2. For example, "drag
                // 100 300 360" gives x = 100, 120, up to 300, and then the pointer is released.
                for (int i = 0; i <= 10; i++)
                {
                    pointerX = arg(1) + (arg(2) - arg(1)) * i / 10;
                    Frame(true);
                }
                Frame(false);
                break;
            case "escape":
                Frame(false, true);
                break;
            case "offline":
                Application.internetReachability = NetworkReachability.NotReachable;
                break;
            case "online":
                Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
                break;
            case "show":
                lastFrame.ForEach(Console.WriteLine);
                break;
            case null:
                break;
            default:
                Console.WriteLine("unknown command: " + command);
                break;
        }
    }

    /// <summary>
    /// Nothing runs once the scene has ended. Input y is counted from the bottom, so a pointer y of
    /// 100 becomes Screen.height - 100.
    /// </summary>
    void Frame(bool pressed, bool escape = false)
    {
        if (bEnded) return;
        Time.deltaTime = frameTime;
        Time.time += frameTime;
        Time.realtimeSinceStartup += frameTime;
        Input.SetFrame(pressed, new Vector3(pointerX, Screen.height - pointerY, 0), escape);

        // Update runs before OnGUI, so a screen change made in Update is already drawn in this
        // frame. The GUI record is cleared in between, so lastFrame holds only this frame's calls.
        menu.Update();
        GUI.frame.Clear();
        menu.OnGUI();
        // ToList takes a copy, so clearing the record in the next frame leaves the shown frame
        // intact.
        lastFrame = GUI.frame.ToList();
        // This stays true from then on, which stops later frames and ends the input loop.
        bEnded = Application.loadedLevelName != null || Application.isQuitting;
    }
}
