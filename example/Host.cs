/*
 * Reads commands from the console and turns each into a simulated player action or a query. The
 * actions cover presses on named objects, key, touch and axis input, text and position edits, and
 * waiting; the queries print an object's state or the active scene's name. Start subscribes
 * Scenes.Build to sceneLoaded and then loads Menu, so each scene's objects are built when it
 * loads. Do splits a line into a verb and its remainder. On finds the target object by name, and
 * Press adds a visibility check on that object and its parents before acting. Show, Name and Plain
 * format an object and its components as text, with numbers in invariant culture.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    /// <summary>The host: starts the game on the scene "Menu" and carries out typed commands.</summary>
    public static class Host
    {
        public static void Start()
        {
            Engine.Reset();
            // Subscribing before LoadScene lets the Menu load, and every later load, reach
            // Scenes.Build, which creates the objects that each scene's scripts look up.
            SceneManager.sceneLoaded += Scenes.Build;
            SceneManager.LoadScene("Menu");
            Engine.Step(0f);
        }

        public static void Main()
        {
            Start();
            string line;
            // Input ends at end of stream (ReadLine returns null) or at a line that trims to
            // exactly quit; quit itself is never passed to Do.
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                Do(line);
            }
        }

        /// <summary>Carries out one command line.</summary>
        public static void Do(string line)
        {
            // Only spaces separate words, and RemoveEmptyEntries drops the gaps from repeated
            // spaces; a tab stays inside a word.
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return;
            // The trimmed line starts with words[0], so cutting its length leaves the remainder
            // with inner spaces kept: "axis Mouse X 0.5" gives rest "Mouse X 0.5".
            string rest = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : "";
            // An unknown verb matches no case and does nothing, with no message.
            switch (words[0])
            {
                case "click":
                    // Invokes each Button's onClick directly, without pointer events; an object
                    // with no Button gets nothing.
                    Press(rest, go => { foreach (Button b in go.GetComponents<Button>()) b.onClick.Invoke(); });
                    break;
                case "down":
                    // Each pointer handler gets its own new PointerEventData, and each call is
                    // wrapped in Engine.Guard.
                    Press(rest, go => { foreach (IPointerDownHandler h in go.GetComponents<IPointerDownHandler>()) Engine.Guard(() => h.OnPointerDown(new PointerEventData())); });
                    break;
                case "up":
                    Press(rest, go => { foreach (IPointerUpHandler h in go.GetComponents<IPointerUpHandler>()) Engine.Guard(() => h.OnPointerUp(new PointerEventData())); });
                    break;
                case "mouse":
                    // Goes by message name through Engine.SendMessage rather than through Button
                    // or handler components, but still refuses hidden objects.
                    Press(rest, go => Engine.SendMessage(go, "OnMouseDown"));
                    break;
                case "key":
                    KeyCode key;
                    // Enum.TryParse is case-sensitive here, so "Space" parses and "space" is
                    // ignored without a message.
                    if (Enum.TryParse(rest, out key)) Input.SetKeyDown(key);
                    break;
                case "touch":
                    // "touch 10 20" sets one touch at (10, 20); with fewer than two numbers
                    // SetTouches is called with no arguments, and extra words are ignored.
                    if (words.Length >= 3) Input.SetTouches(new Vector2(Number(words[1]), Number(words[2])));
                    else Input.SetTouches();
                    break;
                case "axis":
                    // The axis name is everything before the last space and the value is the last
                    // word: "axis Mouse X 0.5" gives name "Mouse X" and value 0.5.
                    if (words.Length >= 3) Input.SetAxis(rest.Substring(0, rest.LastIndexOf(' ')), Number(words[words.Length - 1]));
                    break;
                case "type":
                    // The object name is the second word only, and the text is everything after
                    // it: "type NICK Hero One" sets "Hero One"; with no text every Text becomes
                    // empty.
                    string name = words.Length > 1 ? words[1] : "";
                    string text = rest.Length > name.Length ? rest.Substring(name.Length).Trim() : "";
                    // Uses On, not Press, so text can be set on hidden objects too.
                    On(name, go => { foreach (Text t in go.GetComponents<Text>()) t.text = text; });
                    break;
                case "move":
                    if (words.Length >= 5)
                    {
                        // Sets the world position, not the local one, and hidden objects can be
                        // moved; each coordinate that fails to parse becomes 0.
                        On(words[1], go => go.transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4])));
                    }
                    break;
                case "wait":
                    // A missing or unparsable duration becomes 0 through Number.
                    if (words.Length >= 2) Engine.Run(Number(words[1]));
                    break;
                case "show":
                    // Show's output already ends with a newline, so Write is used instead of
                    // WriteLine.
                    On(rest, go => Console.Write(Show(go)));
                    break;
                case "scene":
                    Console.WriteLine(SceneManager.GetActiveScene().name);
                    break;
            }
        }

        static float Number(string s)
        {
            float f;
            // Invariant culture makes "0.5" read the same on every machine; anything unparsable,
            // such as "abc" or "1,5", silently becomes 0.
            return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0f;
        }

        static void On(string name, Action<GameObject> act)
        {
            GameObject go = GameObject.Find(name);
            // A missing object prints a message, and the action is skipped.
            if (go == null) Console.WriteLine("no object " + name);
            else act(go);
        }

        /// <summary>A player can't touch what isn't shown: a hidden object (its own scale or a parent's is zero) is not pressed.</summary>
        static void Press(string name, Action<GameObject> act)
        {
            On(name, go =>
            {
                // Walks from the object up to the root; a scale of (0, 1, 1) does not count as
                // hidden, only a scale equal to Vector3.zero.
                for (Transform t = go.transform; t != null; t = t.parent)
                {
                    if (t.localScale == Vector3.zero)
                    {
                        Console.WriteLine("hidden " + name);
                        return;
                    }
                }
                act(go);
            });
        }

        /// <summary>
        /// One line for the object, then one per component: its type and its public fields of
        /// plain type, or what the engine component holds.
        /// </summary>
        public static string Show(GameObject go)
        {
            StringBuilder s = new StringBuilder();
            // The header line gives the local scale and the world position.
            s.AppendLine(go.name + ": scene " + go.scene.name + ", scale " + go.transform.localScale + ", position " + go.transform.position);
            foreach (Component c in go.GetComponents<Component>())
            {
                // Transform is skipped because the header already shows its values.
                if (c is Transform) continue;
                s.Append("  " + c.GetType().Name + ":");
                // The first matching type wins, so Camera is caught before the generic Behaviour
                // case, and MonoBehaviour scripts fall through to the reflection branch.
                if (c is Text) s.Append(" text=\"" + ((Text)c).text + "\"");
                else if (c is Image) s.Append(" sprite=" + Name(((Image)c).sprite) + " fill=" + Plain(((Image)c).fillAmount));
                else if (c is AudioSource) s.Append(" clip=" + Name(((AudioSource)c).clip) + " playing=" + ((AudioSource)c).isPlaying);
                else if (c is Animation) s.Append(" playing=" + (((Animation)c).playing ?? "none"));
                else if (c is Animator) s.Append(" state=" + ((Animator)c).state);
                else if (c is Renderer) s.Append(" enabled=" + ((Renderer)c).enabled);
                else if (c is Camera) s.Append(" farClipPlane=" + Plain(((Camera)c).farClipPlane));
                else if (c is Behaviour && !(c is MonoBehaviour)) s.Append(" enabled=" + ((Behaviour)c).enabled);
                else
                {
                    if (c is Behaviour) s.Append(" enabled=" + ((Behaviour)c).enabled);
                    // Reaches both scripts and non-Behaviour components such as colliders;
                    // DeclaredOnly leaves out fields inherited from base classes, and IsPrimitive
                    // leaves out enums, vectors and references.
                    foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    {
                        Type t = f.FieldType;
                        if (t.IsPrimitive || t == typeof(string)) s.Append(" " + f.Name + "=" + Plain(f.GetValue(c)));
                    }
                }
                s.AppendLine();
            }
            return s.ToString();
        }

        static string Name(UnityEngine.Object o) { return o == null ? "none" : o.name; }

        static string Plain(object v)
        {
            // Strings are quoted so an empty string shows as "" rather than nothing; numbers use
            // invariant culture, so 0.5 prints as 0.5 on every machine.
            if (v == null) return "null";
            if (v is string) return "\"" + v + "\"";
            return Convert.ToString(v, CultureInfo.InvariantCulture);
        }
    }
}
