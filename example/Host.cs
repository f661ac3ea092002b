/*
 * Takes one typed line, splits it into words, and lets the first word pick an action on the scene.
 * The actions are calling a script's method, setting a member, tapping, pressing, releasing or
 * dragging, moving the mouse, waiting, reading a saved preference, or printing the object tree.
 * Objects are looked up by Find, and Convert turns text arguments into parameter or member values,
 * resolving object and component names along the way. Pointer and drag actions first require the
 * target to be shown, then deliver events through Send to the nearest handlers up the parent
 * chain. Every command that does not throw ends by running frames until idle, so downloads, timers
 * and coroutines it started have finished before the next command.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The host's part: runs the typed commands on the scene, one a line, then runs the frames until
/// nothing waits for a download or a timer.
/// </summary>
public static class Host
{
    /// <summary>
    /// Length in seconds of every frame the host runs; wait, drag and the idle loop all advance
    /// time in steps of this size.
    /// </summary>
    public const float Frame = 0.05f;

    /// <summary>
    /// Returns the command's text, or an empty string for a blank line and for commands that print
    /// nothing. Word counts are not checked, so a command with too few words fails with the list's
    /// index exception, which Program prints like any other error.
    /// </summary>
    public static string Execute(string line)
    {
        List<string> words = Split(line);
        if (words.Count == 0)
        {
            return "";
        }
        string output = "";
        switch (words[0])
        {
            case "call":
                output = Call(words[1], words[2], words.Skip(3).ToArray());
                break;
            case "set":
                Set(Find(words[1]), words[2], words[3]);
                break;
            case "tap":
                Pointer(Find(words[1]), true, true);
                break;
            case "press":
                Pointer(Find(words[1]), true, false);
                break;
            case "release":
                Pointer(Find(words[1]), false, true);
                break;
            case "drag":
                Drag(Find(words[1]), new Vector2(Number(words[2]), Number(words[3])));
                break;
            case "mouse":
                Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                break;
            case "wait":
                // Runs whole frames until the requested time is covered; the small tolerance keeps
                // accumulated float error from adding one frame too many. For wait 0.1 the loop
                // runs at t = 0 and t = 0.05, so two frames; wait 0 runs none here, though
                // RunUntilIdle below still runs at least one.
                for (float t = 0; t < Number(words[1]) - 0.0001f; t += Frame)
                {
                    Engine.RunFrame(Frame);
                }
                break;
            case "pref":
                // Reads the value as a string whatever was saved; GbValue.SaveData stores byte
                // arrays as Base64, so those print in that form.
                output = words[1] + " = " + PlayerPrefs.GetString(words[1]);
                break;
            case "show":
                // With a name, prints only that object's subtree; without one, every root in the
                // order roots were made.
                output = Show(words.Count > 1 ? new[] { Find(words[1]) } : Engine.Roots);
                break;
            default:
                throw new ArgumentException("unknown command " + words[0]);
        }
        // Runs at least one frame after every command, so effects that need a frame (Start,
        // Update, a coroutine's next step) have happened before the next line is read. The output
        // was taken before these frames.
        Engine.RunUntilIdle(Frame);
        return output;
    }

    /// <summary>
    /// Splits on spaces and tabs. A word that starts with a double quote runs to the next quote and
    /// loses both quotes, so arguments can hold spaces; an unclosed quote takes the rest of the
    /// line, and a pair of quotes with nothing between gives an empty word. Example: call X m "a b"
    /// 3 gives call, X, m, a b, 3.
    /// </summary>
    static List<string> Split(string line)
    {
        List<string> words = new List<string>();
        for (int i = 0; i < line.Length; i++)
        {
            if (char.IsWhiteSpace(line[i]))
            {
                continue;
            }
            int end = line[i] == '"' ? line.IndexOf('"', i + 1) : line.IndexOfAny(new[] { ' ', '\t' }, i);
            end = end < 0 ? line.Length : end;
            words.Add(line[i] == '"' ? line.Substring(i + 1, end - i - 1) : line.Substring(i, end - i));
            // Jumps to the closing quote or separator; the loop's increment then steps past it.
            i = end;
        }
        return words;
    }

    /// <summary>
    /// Parses with the invariant culture, so a decimal point is accepted whatever the machine's
    /// locale.
    /// </summary>
    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>An object by name (the first in the hierarchy, inactive ones too), or by path from a root.</summary>
    public static GameObject Find(string name)
    {
        // A name with a slash must begin with a root's name, and the rest is walked child by
        // child; the first root that yields a match wins. A plain name searches depth first from
        // the roots and includes inactive objects, unlike GameObject.Find, which skips them.
        GameObject found = name.Contains('/')
            ? Engine.Roots.Select(r => name.StartsWith(r.name + "/") ? r.transform.Find(name.Substring(r.name.Length + 1)) : null).FirstOrDefault(t => t != null)?.gameObject
            : Engine.AllObjects().FirstOrDefault(g => g.name == name);
        if (found == null)
        {
            throw new ArgumentException("no object " + name);
        }
        return found;
    }

    /// <summary>
    /// Object parameters take an object name, and component parameters take the first component of
    /// that type on the named object, or null if it has none. Anything else goes through
    /// Convert.ChangeType with the invariant culture, so "2.5" becomes a float 2.5 and "true" a
    /// bool.
    /// </summary>
    static object Convert(string text, Type type)
    {
        if (type == typeof(GameObject))
        {
            return Find(text);
        }
        if (typeof(Component).IsAssignableFrom(type))
        {
            return Find(text).GetComponent(type);
        }
        return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Calls a script's method as a listener or the band's message does: private ones too; an
    /// IEnumerator runs as a coroutine. A class of the app that is no script (SecurityHelper) is
    /// named by its class name. What the method returns is shown.
    /// </summary>
    static string Call(string name, string method, string[] args)
    {
        // The name is first looked up as a class in the app's own assembly. Only a class that is
        // not a component is called statically, so a script class and a scene object with the same
        // name still resolve to the object.
        Type type = typeof(SecurityHelper).Assembly.GetType(name);
        object[] targets = type != null && !typeof(Component).IsAssignableFrom(type) ? new object[] { type } : Find(name).GetComponents<MonoBehaviour>();
        foreach (object script in targets)
        {
            // Uses the first script, in component order, that has a method of this name with this
            // many parameters; overloads are told apart only by parameter count.
            MethodInfo m = Engine.FindMethod(script as Type ?? script.GetType(), method, args.Length);
            if (m != null)
            {
                // Converts each text argument to its parameter's declared type; for example, a
                // Button parameter takes an object name.
                object[] values = m.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
                object result;
                try
                {
                    result = Engine.Invoke(script, method, values);
                }
                catch (Exception e)
                {
                    // A throwing method is logged rather than reported as a command error, and the
                    // command prints nothing.
                    Debug.LogException(e);
                    return "";
                }
                // An IEnumerator result is started as a coroutine on the script; the frames
                // Execute runs afterwards drive it.
                if (result is IEnumerator routine)
                {
                    ((MonoBehaviour)script).StartCoroutine(routine);
                    return "";
                }
                return result == null ? "" : result.ToString();
            }
        }
        throw new ArgumentException("no method " + method + " with " + args.Length + " arguments on " + name);
    }

    /// <summary>Sets a field or property of a component of the object, as the scene's inspector does.</summary>
    static void Set(GameObject target, string member, string value)
    {
        // Tries the components in order and stops at the first one that has a public field or
        // writable public property by this name. On the same component a field wins over a
        // property.
        foreach (Component c in target.GetComponents<Component>())
        {
            FieldInfo field = c.GetType().GetField(member);
            PropertyInfo property = c.GetType().GetProperty(member);
            if (field != null)
            {
                field.SetValue(c, Convert(value, field.FieldType));
                return;
            }
            if (property != null && property.CanWrite)
            {
                property.SetValue(c, Convert(value, property.PropertyType));
                return;
            }
        }
        throw new ArgumentException("no member " + member + " on " + target.name);
    }

    /// <summary>Only what is shown can be touched.</summary>
    static void Shown(GameObject target)
    {
        // Counts as shown only if the object and every ancestor are active; the enabled flag of a
        // canvas or script is not checked.
        if (!target.activeInHierarchy)
        {
            throw new ArgumentException(target.name + " is not shown");
        }
    }

    /// <summary>Sends an event to the handlers on the object, or else on its nearest parent that has one.</summary>
    static void Send<T>(GameObject target, Action<T> call)
    {
        // Walks from the target up through its parents and stops at the first level that has at
        // least one matching handler, so a parent's handlers never run when the target has its
        // own. Disabled behaviours are skipped, while components that are not behaviours always
        // count; if no level has a handler, nothing happens.
        for (Transform t = target.transform; t != null; t = t.parent)
        {
            T[] handlers = t.gameObject.GetComponents<T>().Where(h => !(h is Behaviour b) || b.enabled).ToArray();
            if (handlers.Length > 0)
            {
                foreach (T handler in handlers)
                {
                    call(handler);
                }
                return;
            }
        }
    }

    static void Pointer(GameObject target, bool down, bool up)
    {
        Shown(target);
        // Only pointerEnter is set on the event data here.
        PointerEventData data = new PointerEventData { pointerEnter = target };
        if (down)
        {
            // RunFrame clears this flag at the end of every frame, so a press counts as held only
            // until the next frame ends.
            Input.pressed = true;
            Send<IPointerDownHandler>(target, h => h.OnPointerDown(data));
        }
        if (up)
        {
            // Up comes before click, and a release command on its own also sends the click, just
            // as a tap does.
            Send<IPointerUpHandler>(target, h => h.OnPointerUp(data));
            Send<IPointerClickHandler>(target, h => h.OnPointerClick(data));
        }
    }

    /// <summary>A press, a drag in five moves, the release (the finger still in its last frame), then the drag's end.</summary>
    static void Drag(GameObject target, Vector2 delta)
    {
        Shown(target);
        PointerEventData data = new PointerEventData { pointerEnter = target };
        Input.pressed = true;
        Send<IPointerDownHandler>(target, h => h.OnPointerDown(data));
        // Each of the five moves carries a fifth of the total as delta, while position is the
        // running total from the origin. For drag X 100 -50 the moves report positions (20,-10),
        // (40,-20) up to (100,-50), each with delta (20,-10), and a frame runs after each move.
        data.delta = new Vector2(delta.x / 5, delta.y / 5);
        for (int i = 1; i <= 5; i++)
        {
            data.position = new Vector2(delta.x * i / 5, delta.y * i / 5);
            Send<IDragHandler>(target, h => h.OnDrag(data));
            Engine.RunFrame(Frame);
        }
        // Delta is cleared so OnPointerUp and OnEndDrag report the final position with no
        // movement.
        data.delta = Vector2.zero;
        Send<IPointerUpHandler>(target, h => h.OnPointerUp(data));
        Send<IEndDragHandler>(target, h => h.OnEndDrag(data));
    }

    static string Show(IEnumerable<GameObject> tops)
    {
        StringBuilder text = new StringBuilder();
        foreach (GameObject top in tops)
        {
            Show(top, "", text);
        }
        // Adds every label that OnGUI drew in the last frame; the prefix is repeated on each line
        // of a multi-line label.
        foreach (string label in GUILayout.Shown)
        {
            text.AppendLine("GUI: " + label.TrimEnd('\n').Replace("\n", "\nGUI: "));
        }
        if (TouchScreenKeyboard.visible)
        {
            text.AppendLine("keyboard open");
        }
        return text.ToString().TrimEnd('\n');
    }

    static void Show(GameObject g, string indent, StringBuilder text)
    {
        Vector3 p = g.transform.position;
        // Marks only objects switched off themselves, not those hidden by a parent. The world
        // position is added only when x or y is non-zero, so a z offset alone never prints.
        text.Append(indent + g.name + (g.activeSelf ? "" : " [inactive]") + (p.x != 0 || p.y != 0 ? " @" + p : ""));
        // Transforms describe as null and are left out, so an object with no other component ends
        // its line without a colon.
        string parts = string.Join(", ", g.GetComponents<Component>().Select(Describe).Where(d => d != null));
        text.AppendLine(parts.Length > 0 ? ": " + parts : "");
        for (int i = 0; i < g.transform.childCount; i++)
        {
            Show(g.transform.GetChild(i).gameObject, indent + "  ", text);
        }
    }

    static string Describe(Component c)
    {
        string d;
        switch (c)
        {
            case Transform _:
                return null;
            case Text t:
                d = "Text \"" + t.text + "\"";
                break;
            case Image i:
                d = "Image " + (i.sprite == null ? "-" : i.sprite.name);
                break;
            case Toggle t:
                d = "Toggle " + (t.isOn ? "on" : "off");
                break;
            case Slider s:
                d = "Slider " + s.value + "/" + s.maxValue;
                break;
            case Scrollbar s:
                d = "Scrollbar " + s.value.ToString("0.###", CultureInfo.InvariantCulture);
                break;
            case InputField f:
                // Password fields show one star per character, which gives the length but not the
                // text.
                d = "InputField \"" + (f.inputType == InputField.InputType.Password ? new string('*', f.text.Length) : f.text) + "\" " + f.inputType;
                break;
            case LinePoints l:
                d = "Line " + string.Join(" ", l.points.Select(v => "(" + v.x + "," + v.y + ")"));
                break;
            default:
                d = c.GetType().Name;
                break;
        }
        // Disabled behaviours get an off mark, so a hidden canvas or a disabled chart is still
        // listed but can be told apart.
        return c is Behaviour b && !b.enabled ? d + " (off)" : d;
    }
}
