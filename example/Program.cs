using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using Welrotec.Core.Display;
using Welrotec.Core.Fonts;

/// <summary>
/// The host's part: loads the scene, runs the frame loop, feeds touches and prints what the screen
/// shows. Commands, one a line: show, click NAME (or PARENT/NAME), tap X Y, wait S.
/// </summary>
public static class Program
{
    public const int FramesPerSecond = 30;

    public static void Main(string[] args)
    {
        Scene.Load(args.Contains("lock"));
        Engine.Step();
        string line;
        while ((line = Console.ReadLine()) != null) Console.Write(Run(line));
    }

    public static string Run(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 1 && words[0] == "show") return Show();
        if (words.Length == 2 && words[0] == "wait")
        {
            Engine.Step((int)Math.Round(Number(words[1]) * FramesPerSecond));
            return "";
        }
        if (words.Length == 3 && words[0] == "tap")
        {
            Engine.Tap(Number(words[1]), Number(words[2]));
            return "";
        }
        if (words.Length == 2 && words[0] == "click")
        {
            var found = Engine.Find(words[1]);
            if (found.Count == 1) Engine.Click(found[0]);
            else if (found.Count == 0) return "nothing shown is called " + words[1] + "\n";
            else return words[1] + " names more than one; say PARENT/NAME:" + string.Concat(found.Select(go => "\n  " + Engine.Path(go))) + "\n";
            return "";
        }
        return words.Length == 0 ? "" : "commands: show, click NAME, tap X Y, wait S\n";
    }

    private static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Every active object, indented by parent, with its name and stage position in flash px; text
    /// shows its text, score displays their number, candies their kind.
    /// </summary>
    public static string Show()
    {
        StringBuilder text = new StringBuilder();
        foreach (GameObject go in Engine.Active())
        {
            if (go.transform.parent != null && go.transform.parent.GetComponent<ImageText>() != null) continue;
            Vector3 at = go.transform.position;
            text.Append(' ', 2 * (Engine.Path(go).Count(c => c == '/') - 1)).Append(go.name)
                .Append(' ').Append(Math.Round(at.x * 100) + 0).Append(',').Append(Math.Round(-at.y * 100) + 0);
            if (go.GetComponent<ImageText>() is ImageText label) text.Append(" \"").Append(label.text).Append('"');
            if (go.GetComponent<GameScoreScript>() is GameScoreScript score) text.Append(" number ").Append(score.number);
            if (go.GetComponent<Candy>() is Candy candy) text.Append(" kind ").Append(candy.mID);
            if (go.GetComponent<DisplayObject>() is DisplayObject shown && shown.alpha != 1) text.Append(" alpha ").Append(shown.alpha);
            if (go.GetComponent<SpriteMask>() is SpriteMask mask) text.Append(" mask ").Append(Math.Round(mask.size2.x)).Append('x').Append(Math.Round(mask.size2.y));
            text.Append('\n');
        }
        return text.ToString();
    }
}
