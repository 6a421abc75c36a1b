/*
 * Starts the game on the stand-in engine and plays the engine's part: reads commands from
 * standard input until it ends.
 *   <ObjectName> <method> [argument]  the tap a button's OnClick would make: the method is sent
 *                                     to the named object (active or not), then frames run
 *   wait <seconds>                    play that much simulated time
 *   look                              print what is on the screen
 * An optional argument seeds Random for a repeatable run: dotnet run --project example -- 7
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>How long the frames run after a tap.</summary>
    public const float TapTime = 0.5f;

    /// <summary>An optional argument seeds Random for a repeatable run.</summary>
    public static void Main(string[] args)
    {
        if (args.Length > 0) UnityEngine.Random.InitState(int.Parse(args[0]));
        Scenes.Register();
        Scenes.Boot();
        Host.Run(1f);
        Console.WriteLine("Ready: <ObjectName> <method> [argument] | wait <seconds> | look");

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            if (words[0] == "look") Console.Write(Look());
            else if (words[0] == "wait" && words.Length == 2) Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
            else if (words.Length >= 2) { Tap(words[0], words[1], words.Length > 2 ? words[2] : null); Host.Run(TapTime); }
            else Console.WriteLine("?");
        }
    }

    /// <summary>Sends a method to the named object, as a listener wired in the inspector would.</summary>
    public static bool Tap(string objectName, string method, string argument = null)
    {
        GameObject target = Host.FindAny(objectName);
        if (target == null) { Console.WriteLine("No object named " + objectName); return false; }
        if (method == "SetActive") { target.SetActive(argument != "false"); return true; }

        foreach (MonoBehaviour mb in target.GetComponents<MonoBehaviour>())
        {
            MethodInfo m = mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (argument == null ? 0 : 1));
            if (m == null) continue;
            object[] args = argument == null ? null : new[] { Convert(argument, m.GetParameters()[0].ParameterType) };
            try { m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Host.Errors.Add(e.InnerException); Console.WriteLine("Exception: " + e.InnerException); }
            return true;
        }
        Console.WriteLine(objectName + " has no method " + method);
        return false;
    }

    private static object Convert(string argument, Type type)
    {
        if (type.IsEnum) return Enum.Parse(type, argument);
        return System.Convert.ChangeType(argument, type, CultureInfo.InvariantCulture);
    }

    private static string Digit(string sprite)
    {
        if (sprite == "SegOff" || sprite == "Clear") return " ";
        foreach (string prefix in new[] { "SegW_", "SeisanNum", "PayOutNum" })
            if (sprite.StartsWith(prefix) && sprite.Length == prefix.Length + 1) return sprite.Substring(prefix.Length);
        return null;
    }

    private static string Tint(Color c)
    {
        if (c.r == 1 && c.g == 1 && c.b == 1) return string.Empty;
        return string.Format(CultureInfo.InvariantCulture, " (colour {0:0.##},{1:0.##},{2:0.##})", c.r, c.g, c.b);
    }

    /// <summary>The screen as a person would see it.</summary>
    public static string Look()
    {
        var screen = new System.Text.StringBuilder();
        screen.AppendLine("[" + Host.ActiveScene + "]");
        var numbers = new System.Collections.Generic.Dictionary<string, string>();
        foreach (GameObject go in Host.Objects.Where(o => o.activeInHierarchy))
        {
            if (go.transform.parent != null && go.transform.parent.GetComponent<ReelController>() != null) continue;   // the pay line shows the reels
            TMP_Text text = go.GetComponent<TMP_Text>();
            Image image = go.GetComponent<Image>();
            if (text != null && text.text.Length > 0) screen.AppendLine("  " + go.name + ": " + text.text.Replace("<br>", " / "));
            else if (image == null || !image.enabled || image.sprite == null || image.color.a <= 0) continue;
            else if (Digit(image.sprite.name) != null)
            {
                // One image per place (ImgMedalCountN____, ImgMedalCount_N___ ...) reads as one number.
                string number = go.transform.parent.name + "/" + go.name.TrimEnd('N', '_');
                if (!numbers.ContainsKey(number)) { numbers[number] = ""; screen.AppendLine("  " + number + ": {" + number + "}"); }
                numbers[number] += Digit(image.sprite.name);
            }
            else screen.AppendLine("  " + go.name + " [" + image.sprite.name + "]" + Tint(image.color));
        }
        foreach (var number in numbers) screen.Replace("{" + number.Key + "}", number.Value.Trim().Length == 0 ? "-" : number.Value.Trim());
        ReelController[] reels = Host.Objects.Select(o => o.GetComponent<ReelController>()).Where(r => r != null).ToArray();
        if (reels.Length > 0)
            screen.AppendLine("  pay line: " + string.Join(" | ", reels.Select(r => r.isSpin ? "(spinning)" : r.stopKoyaku.ToString())));
        GameObject global = GameObject.Find("ObjGlobalData");
        foreach (AudioSource source in global == null ? new AudioSource[0] : global.GetComponents<AudioSource>())
            if (source.loop && source.isPlaying) screen.AppendLine("  BGM: " + source.clip.name + " (volume " + source.volume.ToString("0.00", CultureInfo.InvariantCulture) + ")");
            else if (!source.loop && source.clip != null) screen.AppendLine("  last SE: " + source.clip.name);
        return screen.ToString();
    }
}
