/*
 * Plays Unity's part for the program on the stand-in in stubs/: it builds the scene that the code
 * finds by name, as Unity would load it from the scene file, and turns typed commands into frames
 * of input. Coordinates in commands are world coordinates; the mouse is aimed at them through the
 * camera, and the code turns the pixel back itself.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the whole scene in its constructor, then drives it one command at a time through the
/// static Input, Camera.main and PlayerLoop. Constructing another SceneHost empties PlayerLoop's
/// scene, so the first host's objects drop out of every later frame.
/// </summary>
public class SceneHost
{
    /// <summary>
    /// One toolbar button for each entry of UpdateScript.but_modes, so that every mode can be chosen.
    /// </summary>
    private const int ButtonCount = 23;
    /// <summary>
    /// Steps of a drag between press and release. For example, drag 0 0 8 4 presses at (0, 0),
    /// holds through (2, 1), (4, 2), (6, 3) and (8, 4), then releases: six frames in all.
    /// </summary>
    private const int DragFrames = 4;

    public readonly UpdateScript updater;
    public readonly TextSetter textSetter;
    private readonly Text inputText;
    private readonly DropdownSample dropdownSample;
    private readonly TextMeshProUGUI dropdownText;
    private readonly TMP_Dropdown dropdownWithoutPlaceholder, dropdownWithPlaceholder;
    /// <summary>
    /// Every root made by Root, in creation order, so the constructor can activate them together
    /// once all fields are set.
    /// </summary>
    private readonly List<GameObject> roots = new List<GameObject>();
    /// <summary>
    /// The Containers root. Figures reads the drawn figures from its two children.
    /// </summary>
    private readonly Transform containers;

    public SceneHost()
    {
        // Must run before any object is made. GameObject's constructor adds itself to PlayerLoop's
        // root list, which Reset clears along with input, the clock and the quit flag.
        PlayerLoop.Reset();

        // Camera.main finds the camera by this tag, and both Aim and Show go through Camera.main.
        GameObject cameraObject = Root("Main Camera");
        cameraObject.tag = "MainCamera";
        cameraObject.transform.position = new Vector3(0, 0, -10);
        // With size 21 on the 1920 by 1080 screen, the view reaches 21 units up and down and 21 ×
        // 1920 / 1080 ≈ 37.33 units left and right of the camera.
        cameraObject.AddComponent<Camera>().orthographicSize = 21;
        CameraMover cameraMover = cameraObject.AddComponent<CameraMover>();
        // The toolbar's click-blocking box, sized by MenuColliderUpdater's formula for size 21.
        BoxCollider menuCollider = cameraObject.AddComponent<BoxCollider>();
        // scale = 21 / 540 ≈ 0.0389, giving a box about 19.83 by 39.67 centred at (−27.03, 0.78)
        // from the camera. With the camera at (0, 0), it covers x from −36.94 to −17.11 and y from
        // −19.06 to 20.61, and it moves with the camera.
        float scale = 21f / 540f;
        menuCollider.size = new Vector3(510f * scale, 1020f * scale, 1f);
        menuCollider.center = new Vector3(-695f * scale, 20f * scale, 10f);
        // The camera object is still inactive, so MenuColliderUpdater's Awake has not run yet and
        // finds these fields already set.
        Serialize(cameraObject.AddComponent<MenuColliderUpdater>(), ("menuCollider", menuCollider), ("cameraMover", cameraMover));

        containers = Root("Containers").transform;
        Child(containers.gameObject, "LineRenderer");
        Child(containers.gameObject, "Point");

        GameObject objects = Root("Objects");
        GameObject line = Child(objects, "LineRenderer");
        // A mesh baked from this renderer gets width 0.4 × widthMultiplier. Once such a mesh is
        // assigned, the MeshCollider counts a hit within half of that width of the polyline: 0.2
        // units while the multiplier is 1.
        line.AddComponent<LineRenderer>().width = 0.4f;
        line.AddComponent<MeshCollider>();
        line.AddComponent<WhatIsThat>();
        line.AddComponent<Select>();
        Serialize(line.AddComponent<LineRendererSizeChanger>(), ("cameraMover", cameraMover));
        GameObject point = Child(objects, "Point");
        // At y = −100 it lies far outside the initial view of ±21, so no click at the starting
        // camera position reaches its SphereCollider.
        point.transform.localPosition = new Vector3(0, -100, 0);
        point.AddComponent<SphereCollider>();
        point.AddComponent<WhatIsThat>();
        point.AddComponent<Select>();
        Serialize(point.AddComponent<PointSizeChange>(), ("cameraMover", cameraMover));
        // IsHighlighted reads this child's enabled flag, so a point starts unhighlighted.
        Child(point, "Select").AddComponent<SpriteRenderer>().enabled = false;

        GameObject toolbar = Root("Toolbar");
        updater = Root("MyUpdater").AddComponent<UpdateScript>();
        // Sprites are named "button 0" to "button 22", with " active" added for the active set.
        // Show finds the active button by which Image holds one of the active sprites.
        updater.but_sprite = Sprites("button {0}", ButtonCount);
        updater.but_sprite_act = Sprites("button {0} active", ButtonCount);
        updater.buttons = Buttons(toolbar, "Button {0}", updater.but_sprite);
        updater.parallel_but_sprite = Sprites("show hidden", 1);
        updater.parallel_but_sprite_act = Sprites("show hidden active", 1);
        updater.parallel_buttons = Buttons(toolbar, "Show hidden", updater.parallel_but_sprite);

        GameObject inputDecimal = Root("InputDecimal");
        inputDecimal.tag = "InputDecimal";
        inputText = inputDecimal.AddComponent<Text>();
        textSetter = inputDecimal.AddComponent<TextSetter>();
        Serialize(textSetter, ("inputText", inputText));

        GameObject sample = Root("DropdownSample");
        dropdownText = Child(sample, "Text").AddComponent<TextMeshProUGUI>();
        dropdownWithoutPlaceholder = Child(sample, "Dropdown").AddComponent<TMP_Dropdown>();
        dropdownWithPlaceholder = Child(sample, "Dropdown with placeholder").AddComponent<TMP_Dropdown>();
        dropdownWithPlaceholder.value = -1;
        dropdownSample = sample.AddComponent<DropdownSample>();
        Serialize(dropdownSample, ("text", dropdownText), ("dropdownWithoutPlaceholder", dropdownWithoutPlaceholder), ("dropdownWithPlaceholder", dropdownWithPlaceholder));

        // Activating each root in turn wakes its behaviours. Awake therefore runs root by root
        // (Main Camera, Containers, Objects, Toolbar, MyUpdater, InputDecimal, DropdownSample),
        // with every serialized field already in place.
        foreach (GameObject root in roots)
            root.SetActive(true);
        // Nothing in src/ calls DecimalGetter.Init, so the host does, once the scene is loaded.
        DecimalGetter.Init();
        // One frame, so that every behaviour's Start and first Update have run before the first
        // command.
        PlayerLoop.RunFrame();
    }

    /// <summary>
    /// Runs one command line; see README for the commands.
    /// </summary>
    public void Execute(string line)
    {
        // Text after '#' is dropped and the rest is split on any whitespace, so "click 1 2  #
        // note" gives click, 1, 2, and a blank or comment-only line does nothing. A missing
        // argument throws IndexOutOfRangeException and a bad number throws FormatException, which
        // Program reports for that line.
        string[] words = line.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        switch (words[0])
        {
            case "button":
                updater.ChangeMode(int.Parse(words[1]));
                break;
            case "click":
                // A press frame, then a release frame. GetMouseButtonDown is true only in the
                // first, because Input.EndFrame records that the button was already held.
                Aim(Number(words[1]), Number(words[2]));
                Frames(1, true);
                Frames(1, false);
                break;
            case "drag":
                float x1 = Number(words[1]), y1 = Number(words[2]), x2 = Number(words[3]), y2 = Number(words[4]);
                Aim(x1, y1);
                Frames(1, true);
                for (int i = 1; i <= DragFrames; i++)
                {
                    // Equal steps from the start point; i = DragFrames lands exactly on (x2, y2).
                    Aim(x1 + (x2 - x1) * i / DragFrames, y1 + (y2 - y1) * i / DragFrames);
                    Frames(1, true);
                }
                Frames(1, false);
                break;
            case "key":
                // The name must match a KeyCode member exactly. The key is held through words[2]
                // frames, and its release is first seen by the next command's frames.
                KeyCode key = Enum.Parse<KeyCode>(words[1]);
                Input.SetKey(key, true);
                Frames(int.Parse(words[2]), false);
                Input.SetKey(key, false);
                break;
            case "wait":
                Frames(int.Parse(words[1]), false);
                break;
            case "type":
                // Words after the command are rejoined with single spaces, so "type 1   2.5" sets
                // "1 2.5". SetText then runs with no frame in between.
                inputText.text = string.Join(" ", words.Skip(1));
                textSetter.SetText();
                break;
            case "clear":
                textSetter.RemoveText();
                break;
            case "ask":
                Console.WriteLine(DecimalGetter.Get());
                break;
            case "dropdown":
                dropdownWithoutPlaceholder.value = int.Parse(words[1]);
                dropdownWithPlaceholder.value = int.Parse(words[2]);
                dropdownSample.OnButtonClick();
                Console.WriteLine(dropdownText.text);
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("Unknown command: " + line);
                break;
        }
    }

    /// <summary>
    /// The drawn figures: the children of Containers/LineRenderer, then those of Containers/Point.
    /// </summary>
    public List<GameObject> Figures()
    {
        List<GameObject> figures = new List<GameObject>();
        foreach (Transform container in new[] { containers.Find("LineRenderer"), containers.Find("Point") })
            for (int i = 0; i < container.childCount; i++)
                figures.Add(container.GetChild(i).gameObject);
        return figures;
    }

    public static bool IsHighlighted(GameObject figure)
    {
        // A point has a Select child whose SpriteRenderer flag is the highlight. Any other figure
        // must have a LineRenderer and counts as highlighted when its gradient's first colour key
        // equals blue; a figure with neither throws NullReferenceException.
        Transform mark = figure.transform.Find("Select");
        if (mark != null)
            return mark.gameObject.GetComponent<SpriteRenderer>().enabled;
        Gradient gradient = figure.GetComponent<LineRenderer>().colorGradient;
        return gradient != null && gradient.colorKeys[0].color.Equals(Color.blue);
    }

    private void Show()
    {
        Camera camera = Camera.main;
        Console.WriteLine("camera at {0:0.###}, {1:0.###}, size {2:0.###}", camera.transform.position.x, camera.transform.position.y, camera.orthographicSize);
        // Index of the first toolbar Image showing an active sprite, or −1 when none does.
        int active = updater.buttons.FindIndex(button => updater.but_sprite_act.Contains(button.sprite));
        bool showHidden = updater.parallel_buttons[0].sprite == updater.parallel_but_sprite_act[0];
        Console.WriteLine("mode {0}, button {1} active, show hidden {2}", updater.mode.GetType().Name, active, showHidden ? "on" : "off");
        Console.WriteLine("number panel {0}", textSetter.gameObject.activeSelf ? "open" : "closed");
        foreach (GameObject figure in Figures())
        {
            WhatIsThat what = figure.GetComponent<WhatIsThat>();
            LineRenderer lineRenderer = figure.GetComponent<LineRenderer>();
            string text = string.Format("{0} [{1}] {2}{3}", what.what, string.Join("; ", what.standardPoints), figure.activeSelf ? "shown" : "hidden", IsHighlighted(figure) ? " highlighted" : "");
            if (lineRenderer == null)
                text += " at " + figure.transform.localPosition;
            else
                text += string.Format(", {0} positions", lineRenderer.positionCount) + (lineRenderer.positionCount == 0 ? "" : string.Format(" from {0} to {1}", lineRenderer.GetPosition(0), lineRenderer.GetPosition(lineRenderer.positionCount - 1)));
            Console.WriteLine(text);
        }
    }

    /// <summary>
    /// Invariant culture, so "2.5" parses with a dot whatever the system locale.
    /// </summary>
    private static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>
    /// With the camera at (0, 0) and size 21, world (10, 5) gives pixel x = (10 / 37.33 + 1) / 2 ×
    /// 1920 ≈ 1217.1 and y = (5 / 21 + 1) / 2 × 1080 ≈ 668.6. The pixel is worked out from the
    /// current camera, so the same command reaches the same world point after the camera moves.
    /// </summary>
    private static void Aim(float x, float y) => Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));

    /// <summary>
    /// Runs frames with the mouse button held or not; Escape reaching Application.Quit stops them.
    /// </summary>
    private static void Frames(int count, bool mouseHeld)
    {
        // The button state is set even when count is 0 and lasts into later frames until changed.
        // A quit request stops the loop before the next frame.
        Input.SetMouseButton(mouseHeld);
        for (int i = 0; i < count && !Application.quitRequested; i++)
            PlayerLoop.RunFrame();
    }

    /// <summary>
    /// A root object, inactive until the whole scene is set up, as Unity loads a scene.
    /// </summary>
    private GameObject Root(string name)
    {
        GameObject root = new GameObject(name);
        // Inactive so that AddComponent does not call Awake. Behaviours wake only when the
        // constructor activates the roots, after Serialize has set their fields.
        root.SetActive(false);
        roots.Add(root);
        return root;
    }

    private static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    private static List<Sprite> Sprites(string name, int count) => Enumerable.Range(0, count).Select(i => new Sprite { name = string.Format(name, i) }).ToList();

    private static List<Image> Buttons(GameObject toolbar, string name, List<Sprite> sprites)
    {
        List<Image> buttons = new List<Image>();
        for (int i = 0; i < sprites.Count; i++)
        {
            Image image = Child(toolbar, string.Format(name, i)).AddComponent<Image>();
            image.sprite = sprites[i];
            buttons.Add(image);
        }
        return buttons;
    }

    /// <summary>
    /// Sets serialized private fields, as Unity does from the scene file.
    /// </summary>
    private static void Serialize(object behaviour, params (string field, object value)[] fields)
    {
        // Only non-public instance fields are searched. A name that is not found makes GetField
        // return null and SetValue throw NullReferenceException, so names must match the
        // behaviour's fields exactly.
        foreach ((string field, object value) in fields)
            behaviour.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(behaviour, value);
    }
}
