using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// The start: does the host's part. It lays out the scene named on the command line, then reads
/// commands from standard input, one a line, and prints a status line after each.
/// </summary>
public static class Host
{
    public static void Main(string[] args)
    {
        Scenes.Load(args.Length > 0 ? args[0] : "MainMenu");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            try
            {
                Do(line);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is NullReferenceException)
            {
                Console.WriteLine("cannot do '" + line + "': " + e.Message);
            }
            Console.WriteLine(Status());
        }
    }

    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    /// <summary>wait S | send OBJECT METHOD [OTHER] | drive V | hose on|off | water N</summary>
    public static void Do(string line)
    {
        var words = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
        switch (words[0])
        {
            case "wait":
                Engine.Play(Number(words[1]));
                break;
            case "send":
                // A touch or a contact: with OTHER, the argument is OTHER's collider, or a Collision for OnCollision*.
                object argument = null;
                if (words.Length > 3)
                {
                    var other = GameObject.Find(words[3]);
                    argument = words[2].StartsWith("OnCollision") ? new Collision(other) : other.GetComponent<Collider>();
                }
                GameObject.Find(words[1]).SendMessage(words[2], argument);
                break;
            case "drive":
                var bike = GameObject.FindGameObjectWithTag("Player");
                bike.GetComponent<Rigidbody>().velocity = bike.transform.forward * Number(words[1]);
                break;
            case "hose":
                UnityEngine.Object.FindObjectOfType<HeliController>().isFireOn = words[1] == "on";
                break;
            case "water":
                var scene = UnityEngine.Object.FindObjectOfType<SceneController>();
                for (int n = (int)Number(words[1]); n > 0; n--) scene.incrementRescued();
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    /// <summary>The time, and every active label's text and slider's value.</summary>
    public static string Status()
    {
        var parts = Engine.Components().Select(c => c is UILabel l ? l.name + "=\"" + l.text + "\"" : c is UISlider s ? s.name + "=" + s.value.ToString("0.##", CultureInfo.InvariantCulture) : null);
        return string.Join(" ", parts.Where(p => p != null).Prepend("t=" + Time.time.ToString("0.00", CultureInfo.InvariantCulture)));
    }
}
