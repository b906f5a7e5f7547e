// The start: registers the scenes and prefabs that Scenes.cs builds, loads the first scene and
// takes typed commands in place of mouse, keyboard and screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reads a mode from the first argument and builds the starting scene through Start. It then passes
/// each console line to Execute until Engine reports a quit request, input ends or a trimmed line
/// reads "quit", and calls Engine.Reset at the end. Execute splits a line into a command word and
/// the rest, and turns it into Engine calls that stand in for mouse, keyboard and elapsed time.
/// After each click, hover, leave, key or wait, Engine runs until idle within MaxSecondsPerCommand.
/// The look commands only print the active objects through Say and return before that run.
/// </summary>
public static class Program
{
    /// <summary>
    /// Upper bound in seconds handed to Engine.RunUntilIdle after a scene starts and after every
    /// state-changing command.
    /// </summary>
    const float MaxSecondsPerCommand = 20f;

    public static void Main(string[] args)
    {
        // With no argument the mode is "", which Start turns into build scene 0.
        Start(args.Length > 0 ? args[0] : "");
        string line;
        // QuitRequested is tested first, so no further line is read once it is set; a null from
        // ReadLine ends the loop at end of input.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            Execute(line);
        Engine.Reset();
    }

    // "" loads build scene 0; "questions", "wheel" and "game" start those scenes instead.
    public static void Start(string mode)
    {
        // Every call starts from Engine.Reset and a null Game.Manager before the scenes are
        // registered again, so Start can be called more than once.
        Engine.Reset();
        Game.Manager = null;
        // Only "game" passes true, which makes BuildGame create the Game object that the logo
        // scene would otherwise provide.
        Scenes.Register(mode == "game");
        // "game" maps to 2, the index Scenes registers for the game scene; any unrecognised mode
        // falls back to 0.
        int first = mode == "questions" ? Scenes.Questions : mode == "wheel" ? Scenes.Wheel : mode == "game" ? 2 : 0;
        Engine.LoadScene(first);
        Engine.RunUntilIdle(MaxSecondsPerCommand);
    }

    public static void Execute(string line)
    {
        // The count of 2 keeps everything after the command word as one string, so "click
        // Canvas/Play Button" yields the argument "Canvas/Play Button".
        string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        // A blank line does nothing and does not advance the engine.
        if (words.Length == 0) return;
        string argument = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "click":
            case "hover":
            case "leave":
                GameObject target = Engine.Find(argument);
                // Short-circuiting keeps Engine from receiving a null target; hover passes true
                // and leave passes false to the same Engine.Hover call.
                bool done = target != null && (words[0] == "click" ? Engine.Click(target) : Engine.Hover(target, words[0] == "hover"));
                if (!done) Say("nothing to " + words[0] + " at '" + argument + "'");
                break;
            case "key":
                // The argument is a key name with optional seconds, so "key Space 0.5" presses
                // Space for 0.5 and "key Space" uses 0.
                string[] parts = argument.Split(' ');
                KeyCode key;
                // Enum.TryParse without the ignore-case flag is case-sensitive, so "space" is
                // reported as unknown and the engine does not run.
                if (!Enum.TryParse(parts[0], out key)) { Say("no key '" + parts[0] + "'"); return; }
                // The invariant culture reads "0.5" the same under any locale; text that is not a
                // number makes float.Parse throw out of Execute.
                Engine.Press(key, parts.Length > 1 ? float.Parse(parts[1], CultureInfo.InvariantCulture) : 0f);
                break;
            case "wait":
                Engine.RunFor(float.Parse(argument, CultureInfo.InvariantCulture));
                break;
            case "look":
                GameObject seen = argument == "" ? null : Engine.Find(argument);
                if (argument == "") LookAll();
                else if (seen == null) Say("nothing at '" + argument + "'");
                else LookAt(seen, "");
                // Look only reads state, so it returns before the engine is advanced.
                return;
            default:
                Say("commands: click NAME, hover NAME, leave NAME, key KEY [SECONDS], wait SECONDS, look [NAME], quit");
                return;
        }
        // Reached by click, hover, leave, key and wait, even when the target was not found.
        Engine.RunUntilIdle(MaxSecondsPerCommand);
    }

    static void Say(string text) { Engine.Output(text); }

    /// <summary>
    /// Builds a slash-separated path from the root down, such as "Canvas/IntroScreen/PlayButton".
    /// </summary>
    static string PathOf(GameObject g)
    {
        return g.transform.parent == null ? g.name : PathOf(g.transform.parent.gameObject) + "/" + g.name;
    }

    /// <summary>
    /// A TextMeshPro component wins over a legacy Text; null means the object has neither.
    /// </summary>
    static string TextOf(GameObject g)
    {
        TMPro.TMP_Text tmp = g.GetComponent<TMPro.TMP_Text>();
        Text text = g.GetComponent<Text>();
        return tmp != null ? tmp.text : text != null ? text.text : null;
    }

    // What the screen shows: texts, buttons and clickable colliders.
    static void LookAll()
    {
        foreach (GameObject g in Engine.ActiveObjects())
        {
            List<string> seen = new List<string>();
            string text = TextOf(g);
            if (!string.IsNullOrEmpty(text)) seen.Add("\"" + text.Replace("<br>", " / ") + "\"");
            // Objects with a Button are always listed, with Engine.Clickable deciding whether they
            // are marked disabled; other objects are listed only when clickable.
            if (g.GetComponent<Button>() != null) seen.Add(Engine.Clickable(g) ? "[button]" : "[button, disabled]");
            else if (Engine.Clickable(g)) seen.Add("[clickable]");
            // Objects with no text, no button and no clickability print nothing.
            if (seen.Count > 0) Say(PathOf(g) + " " + string.Join(" ", seen));
        }
    }

    // One object's active subtree with positions, sprites and material values.
    static void LookAt(GameObject g, string indent)
    {
        // Position is always listed; rotation and scale appear only when they differ from zero and
        // one.
        List<string> seen = new List<string> { "at " + g.transform.position };
        Vector3 angles = g.transform.eulerAngles;
        if (angles != Vector3.zero) seen.Add("rotation " + angles);
        if (g.transform.localScale != Vector3.one) seen.Add("scale " + g.transform.localScale);
        foreach (Component c in g.GetComponents<Component>())
        {
            // The else keeps a SpriteRenderer from being described a second time as a plain
            // material renderer.
            if (c is SpriteRenderer) seen.Add("sprite " + Name(((SpriteRenderer)c).sprite) + " " + ((SpriteRenderer)c).color);
            else if (c is Renderer && ((Renderer)c).material != null) seen.Add(Describe(((Renderer)c).material));
            if (c is Image) seen.Add("image " + Name(((Image)c).sprite) + (((Image)c).enabled ? "" : " (hidden)"));
            if (c is RawImage && ((RawImage)c).texture != null)
                seen.Add("texture " + ((RawImage)c).texture.name + " sized " + ((RawImage)c).rectTransform.rect.width + "x" + ((RawImage)c).rectTransform.rect.height);
            // Alpha is shown with at most two decimals, so 0.5 prints as "alpha 0.5".
            if (c is Graphic && ((Graphic)c).alpha != 1f) seen.Add("alpha " + ((Graphic)c).alpha.ToString("0.##"));
            if (c is Graphic && ((Graphic)c).material.floats.Count > 0) seen.Add(Describe(((Graphic)c).material));
            if (c is AudioSource) seen.Add("volume " + ((AudioSource)c).volume.ToString("0.##") + (((AudioSource)c).isPlaying ? " playing" : ""));
            if (c is Animator) seen.Add("triggers [" + string.Join(", ", ((Animator)c).triggers) + "]");
            if (c is Camera) seen.Add("camera size " + ((Camera)c).orthographicSize);
            if (c is UnityEngine.PostProcessing.PostProcessingBehaviour)
                seen.Add("blur " + (((UnityEngine.PostProcessing.PostProcessingBehaviour)c).profile.depthOfField.enabled ? "on" : "off"));
            if (c is Rigidbody) seen.Add("angular velocity " + ((Rigidbody)c).angularVelocity);
            if (c is Collider2D) seen.Add(((Collider2D)c).enabled ? "clickable" : "not clickable");
        }
        string text = TextOf(g);
        // Unlike LookAll, an empty text is still printed here as "" because only null is skipped.
        if (text != null) seen.Add("\"" + text + "\"");
        Say(indent + g.name + ": " + string.Join(", ", seen));
        // Only children whose own activeSelf is true are visited, each level indented by two more
        // spaces.
        foreach (Transform child in g.transform)
            if (child.gameObject.activeSelf) LookAt(child.gameObject, indent + "  ");
    }

    static string Name(UnityEngine.Object asset) { return asset == null ? "none" : asset.name; }

    static string Describe(Material material)
    {
        // Floats use up to three decimals, so a value of 0.12345 prints as "=0.123".
        return "material " + material.name + string.Concat(material.floats.Select(f => " " + f.Key + "=" + f.Value.ToString("0.###")));
    }
}
