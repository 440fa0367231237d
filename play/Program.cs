using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: the engine's part for the scripts. Reads commands, one a line, and after each prints
/// the scene's name and its non-empty texts.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.Load("Main Menu");
        string line;
        while (!Engine.Quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try
            {
                Console.WriteLine(Run(line));
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
    }

    /// <summary>
    /// Runs one command; returns, for look, a line for each object, then the scene's line.
    /// </summary>
    public static string Run(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string name = string.Join(" ", words.Skip(1));
        string shown = "";
        switch (words.FirstOrDefault())
        {
            case "wait":
                // S seconds of frames, then one more that shows on screen what they did.
                for (long i = (long)Math.Round(double.Parse(name, CultureInfo.InvariantCulture) / Engine.deltaTime); i >= 0; i--)
                {
                    Engine.Frame();
                }
                break;
            case "press":
                Press(name);
                break;
            case "fire":
                Press("Mouse0");
                break;
            case "goto":
                Player().transform.position = Nearest(name).transform.position;
                Engine.Frame();
                break;
            case "aim":
                Vector3 way = Nearest(name).transform.position - Player().transform.position;
                double pitch = -Math.Atan2(way.y, Math.Sqrt(way.x * way.x + way.z * way.z)), yaw = Math.Atan2(way.x, way.z);
                Player().transform.rotation = Quaternion.Euler((float)(pitch * 180 / Math.PI), (float)(yaw * 180 / Math.PI), 0);
                Engine.Frame();
                break;
            case "click":
                Nearest(name).SendMessage("OnMouseDown");
                Engine.Frame();
                break;
            case "tap":
                Tap(words[1], words.Length > 3 ? float.Parse(words[2], CultureInfo.InvariantCulture) : 0, words.Length > 3 ? float.Parse(words[3], CultureInfo.InvariantCulture) : 0);
                break;
            case "look":
                shown = string.Concat(Engine.Objects.Select(Describe));
                break;
            default:
                shown = "commands: wait S, press KEY, fire, goto NAME, aim NAME, click NAME, tap NAME [DX DY], look, quit\n";
                break;
        }
        var texts = Engine.Objects.Select(o => o.GetComponent<Text>()).Where(t => t != null && t.text != "");
        return shown + "[" + Engine.Scene + "] " + string.Join(" | ", texts.Select(t => t.text.Replace('\n', ' ')));
    }

    /// <summary>
    /// The key down for one frame, then one more frame, so that the screen shows what it did.
    /// </summary>
    private static void Press(string key)
    {
        Engine.Press(key);
        Engine.Frame();
        Engine.Frame();
    }

    /// <summary>
    /// A click DX, DY pixels from the button's centre, after a frame that lets a new scene start;
    /// it reaches the button when the point lies in its rect and its raycast filter accepts it.
    /// Then two frames: the click's own, and one that shows what it did.
    /// </summary>
    private static void Tap(string button, float dx, float dy)
    {
        Engine.Frame();
        GameObject target = Engine.Objects.First(o => o.name == button && o.GetComponent<ICanvasRaycastFilter>() != null);
        Vector3 at = target.transform.position;
        if (target.GetComponent<RectTransform>().rect.Contains(new Vector2(dx, dy)) &&
            target.GetComponent<ICanvasRaycastFilter>().IsRaycastLocationValid(new Vector2(at.x + dx, at.y + dy), null))
        {
            UnityEngine.Object.FindObjectOfType<MainMenu>().gameObject.SendMessage(Scenes.Buttons[button]);
        }
        Engine.Frame();
        Engine.Frame();
    }

    private static GameObject Player()
    {
        return GameObject.FindWithTag("Player") ?? throw new InvalidOperationException("no player in " + Engine.Scene);
    }

    /// <summary>
    /// The object nearest the player whose name starts with the given name.
    /// </summary>
    private static GameObject Nearest(string name)
    {
        Vector3 from = GameObject.FindWithTag("Player")?.transform.position ?? new Vector3();
        return Engine.Objects.Where(o => o.name.StartsWith(name)).OrderBy(o => Vector3.Distance(o.transform.position, from)).FirstOrDefault()
            ?? throw new InvalidOperationException("nothing named " + name);
    }

    private static string Describe(GameObject o)
    {
        Vector3 p = o.transform.position;
        Renderer renderer = o.GetComponent<Renderer>();
        string look = renderer == null ? "" : " " + renderer.material?.name + (renderer.enabled ? " shown" : " hidden");
        return string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.00}, {2:0.00}, {3:0.00}){4}\n", o.name, p.x, p.y, p.z, look);
    }
}
