/*
 * Drives the game from text commands read one a line until input ends. Run splits each line into
 * words, then advances frames, reports objects, or feeds touches, messages, toggles and contacts
 * to objects found through Scenes by name. Main prints any answer that isn't empty. The set of
 * pressed objects lasts from one command to the next, so a touch, the touches after it and a
 * release form one gesture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The engine's part: loads the Menu, runs frames of 1/60 s and hands typed input to the scene's objects.
/// Commands come one a line on standard input.
/// </summary>
public static class Host
{
    /// <summary>
    /// Objects with a pointer held on them. The first touch on an object is a press and each later
    /// touch is a drag, until release takes the object out.
    /// </summary>
    static readonly HashSet<GameObject> touching = new HashSet<GameObject>();

    public static void Main()
    {
        Scenes.Start("Menu");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // As in Unity, a script's error is reported and the game goes on.
            try
            {
                string answer = Run(line);
                if (answer != "")
                {
                    Console.WriteLine(answer);
                }
            }
            catch (Exception e)
            {
                // Script methods are reached through reflection, which wraps their exceptions, so
                // the inner exception carries the script's own message.
                Console.WriteLine((e.InnerException ?? e).Message);
            }
        }
    }

    public static string Run(string line)
    {
        // A quoted run becomes one word without its quotes: show "Main Camera" gives the two words
        // show and Main Camera.
        List<string> w = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToList();
        if (w.Count == 0)
        {
            return "";
        }
        // A count of zero or less runs no frame. A count that doesn't parse falls through to the
        // unknown-command answer.
        if (w[0] == "frames" && w.Count == 2 && int.TryParse(w[1], out int n))
        {
            for (int i = 0; i < n; i++)
            {
                Engine.Frame(1 / 60f);
            }
            return "";
        }
        if (w[0] == "show" && w.Count == 1)
        {
            // Lists active objects that carry a Text, Slider or Toggle, parents before children.
            // With none, the answer is empty and nothing is printed.
            return string.Join("\n", Scenes.Objects().Where(g => g.activeInHierarchy && Value(g) != null).Select(g => g.name + ": " + Value(g)));
        }
        if (!new[] { "show", "touch", "release", "send", "toggle", "active", "hit" }.Contains(w[0]))
        {
            return "unknown command: " + line;
        }
        GameObject o = w.Count > 1 ? Scenes.Find(w[1]) : null;
        if (w.Count > 1 && !o)
        {
            return "no object named " + w[1];
        }
        // The verb and the word count choose the case together, so a wrong number of words ends at
        // the unknown-command answer below. For example, touch with one coordinate gives the key
        // touch 3.
        switch (w[0] + " " + w.Count)
        {
            case "show 2":
                Rigidbody2D body = o.GetComponent<Rigidbody2D>();
                Vector3 up = o.transform.up;
                // The angle is in whole degrees, turning from world up toward the left. An up of
                // (-1, 0) gives Atan2(1, 0), which is 90. Adding 0.0 turns a rounded -0 into 0.
                return o.name + ": " + (o.activeInHierarchy ? "active" : "inactive") + ", position " + o.transform.position
                    + ", angle " + (Math.Round(Mathf.Atan2(-up.x, up.y) * Mathf.Rad2Deg) + 0.0) + (body != null ? ", velocity " + body.velocity : "")
                    + (Value(o) != null ? ", value " + Value(o) : "");
            case "touch 4":
                // Coordinates are read in the invariant culture, so 12.5 parses whatever the
                // machine's locale.
                var e = new PointerEventData { position = new Vector2(float.Parse(w[2], CultureInfo.InvariantCulture), float.Parse(w[3], CultureInfo.InvariantCulture)) };
                if (touching.Add(o))
                {
                    o.GetComponent<IPointerDownHandler>()?.OnPointerDown(e);
                }
                else
                {
                    o.GetComponent<IDragHandler>()?.OnDrag(e);
                }
                return "";
            case "release 2":
                if (touching.Remove(o))
                {
                    o.GetComponent<IPointerUpHandler>()?.OnPointerUp(new PointerEventData());
                }
                return "";
            case "send 3":
            case "send 4":
                // Three words send no argument. A fourth word becomes a bool, float or string
                // through Argument.
                o.SendMessage(w[2], w.Count == 3 ? null : Argument(w[3]));
                return "";
            case "toggle 2":
                if (o.GetComponent<Toggle>() == null)
                {
                    return w[1] + " is not a toggle";
                }
                o.GetComponent<Toggle>().isOn = !o.GetComponent<Toggle>().isOn;
                return "";
            case "active 3":
                o.SetActive(w[2] == "on");
                return "";
            case "hit 3":
                GameObject other = Scenes.Find(w[2]);
                if (!other || o.GetComponent<Collider2D>() == null || other.GetComponent<Collider2D>() == null)
                {
                    return "no two colliders named " + w[1] + " and " + w[2];
                }
                // Scripts created or switched on since the last frame get OnEnable and Start
                // before the contact reaches them.
                Engine.StartNew();
                Collider2D a = o.GetComponent<Collider2D>(), b = other.GetComponent<Collider2D>();
                // A trigger on either side makes both objects get OnTriggerEnter2D with the
                // other's collider. Otherwise both get OnCollisionEnter2D naming the other object,
                // and the first-named object is always first.
                if (a.isTrigger || b.isTrigger)
                {
                    o.SendMessage("OnTriggerEnter2D", b);
                    other.SendMessage("OnTriggerEnter2D", a);
                }
                else
                {
                    o.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = other });
                    other.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = o });
                }
                return "";
        }
        return "unknown command: " + line;
    }

    /// <summary>
    /// Tries bool, then float, then keeps the word. True gives true, 3 gives 3f rather than an int,
    /// and 1e2 gives 100f.
    /// </summary>
    static object Argument(string word)
    {
        if (bool.TryParse(word, out bool b))
        {
            return b;
        }
        return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : word;
    }

    /// <summary>
    /// Text wins over Slider, and Slider over Toggle. A slider shows at most two decimals, so 0.456
    /// gives 0.46 and 1 gives 1.
    /// </summary>
    static string Value(GameObject g)
    {
        if (g.GetComponent<Text>() != null) return g.GetComponent<Text>().text;
        if (g.GetComponent<Slider>() != null) return g.GetComponent<Slider>().value.ToString("0.##", CultureInfo.InvariantCulture);
        if (g.GetComponent<Toggle>() != null) return g.GetComponent<Toggle>().isOn ? "on" : "off";
        return null;
    }
}
