/*
 * Drives the game without a screen from a text script. Each line of standard input is echoed with
 * a "> " prefix and then becomes one Host call, and any failure is printed as a line of its own.
 * Commands keep no state of their own, so each one reads and changes the game only through Host
 * and sees whatever earlier commands left behind.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: registers the scenes, loads scene 0 and steps frames, then runs host commands
/// from standard input, one a line: wait S, tap OBJECT METHOD [ARG], walk OBJECT, key escape,
/// show OBJECT.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Host.Load(0);
        // One frame is stepped before any command is read, so the first command meets scene 0
        // after a frame has run.
        Host.Step();
        string line;
        while ((line = Console.ReadLine()) != null) Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
    }

    static void Run(string[] words)
    {
        if (words.Length == 0) return;
        Console.WriteLine("> " + string.Join(" ", words));
        // The object is looked up for every command that has a second word. For wait, that word is
        // its number, which is looked up as a name and then ignored.
        GameObject target = words.Length > 1 ? Host.Find(words[1]) : null;
        switch (words[0])
        {
            case "wait":
                // The invariant culture makes "0.5" mean half a second on any locale. A missing
                // number throws, and so does one that is not numeric.
                Host.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "tap":
                // Every word after the method name is joined back with single spaces into one
                // argument. For example, "tap sign Say hello there" passes "hello there". A tap
                // with no method name throws on words[2].
                if (!Host.Tap(target, words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null))
                    Console.WriteLine("tap: nothing to tap");
                break;
            case "walk":
                GameObject player = Host.Objects.FirstOrDefault(g => g.activeInHierarchy && g.CompareTag("Player"));
                if (player == null || target == null) Console.WriteLine("walk: no active player or no such object");
                else
                {
                    // The player is put at the centre of the target's BoxCollider, which is an
                    // offset from the target's position and zero when it has none. A frame is then
                    // stepped.
                    player.transform.position = target.transform.position + (target.GetComponent<BoxCollider>()?.center ?? Vector3.zero);
                    Host.Step();
                }
                break;
            case "key":
                // Every key command presses Escape, because the second word is never read.
                Host.Press(KeyCode.Escape);
                Host.Step();
                break;
            case "show":
                Console.WriteLine(target == null ? "show: no such object" : Describe(target));
                break;
            default:
                Console.WriteLine("commands: wait S | tap OBJECT METHOD [ARG] | walk OBJECT | key escape | show OBJECT");
                break;
        }
    }

    static string Describe(GameObject g)
    {
        // The line holds the name and active state, then, where present, the Text, the Slider
        // value, and the Image fill and sprite, in that order.
        string state = g.name + ": " + (g.activeInHierarchy ? "active" : "inactive");
        Text text = g.GetComponent<Text>();
        Slider slider = g.GetComponent<Slider>();
        Image image = g.GetComponent<Image>();
        if (text != null) state += ", text \"" + text.text + "\"";
        if (slider != null) state += ", value " + slider.value.ToString(CultureInfo.InvariantCulture);
        if (image != null) state += ", fill " + image.fillAmount.ToString(CultureInfo.InvariantCulture) + ", sprite " + image.sprite;
        return state;
    }
}
