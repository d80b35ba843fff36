using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UIBinding;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Host
{
    // The player's touches, one a line:
    //   tap Page.Method [args]      calls that handler of the shown page, as its button would
    //   tap Page.Path.Method [args] calls it on what the path names from the page: its model, an item of a
    //                               list (Page.List[i].Click, Page.StandardModel.List.0.Click) or a bound command
    //   set Page.Property value     sets the page's bound value, as its toggle or input field would
    //   wait Page                   runs frames until the page is shown (or says it timed out)
    //   wait Seconds                runs frames for that many seconds (at most as long as a page wait)
    //   look Page                   prints the values that the page's bindings show
    //   tilt X Y Z                  holds the device at that gravity reading (as Input.acceleration reads it)
    //   swipe Left|Right|Up|Down    a finger swipes across the screen that way
    public class Touches
    {
        const float WaitSeconds = 60f;

        readonly Dictionary<AbstractPage, bool> _shown = new Dictionary<AbstractPage, bool>();
        readonly HashSet<GameObject> _tips = new HashSet<GameObject>();
        Func<bool> _until;
        string _waitFor;
        float _deadline;
        Action _then;

        // True while a touch waits for its page or for input to be taken again.
        public bool Busy { get { return _until != null; } }

        // Prints each page as it is shown or hidden, and each tip as it appears.
        public void ReportPages()
        {
            foreach (AbstractPage page in Resources.FindObjectsOfTypeAll<AbstractPage>())
            {
                bool shown = page.Shown && page.gameObject.activeInHierarchy;
                if (_shown.TryGetValue(page, out bool was) ? was != shown : shown)
                    Console.WriteLine("[page] " + page.name + (shown ? " shown" : " hidden"));
                _shown[page] = shown;
            }
            foreach (AbstractPage gone in _shown.Keys.Where(p => p == null).ToList())
                _shown.Remove(gone);
            // The game's short messages (TipsMar).
            foreach (UnityEngine.UI.Text tip in Resources.FindObjectsOfTypeAll<UnityEngine.UI.Text>())
                if (tip.name.StartsWith("Tips_") && _tips.Add(tip.gameObject))
                    Console.WriteLine("[tip] " + tip.text);
            _tips.RemoveWhere(t => t == null);
        }

        public void Continue()
        {
            if (_until())
            {
                _until = null;
                Action then = _then;
                _then = null;
                try { then?.Invoke(); }
                catch (ArgumentException e) { Console.WriteLine("[touch] " + e.Message); }
            }
            else if (Time.realtimeSinceStartup > _deadline)
            {
                Console.WriteLine("[wait] " + _waitFor + " timed out");
                _until = null;
                _then = null;
            }
        }

        public void Run(string line)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) return;
            Console.WriteLine("> " + line.Trim());
            string target = words.Length > 1 ? words[1] : "";
            int dot = target.IndexOf('.');
            string pageName = dot < 0 ? target : target.Substring(0, dot), member = dot < 0 ? null : target.Substring(dot + 1);
            string[] args = words.Skip(2).ToArray();
            try
            {
                switch (words[0])
                {
                    case "wait":
                        // "wait 10": runs frames for that many seconds, as a player who waits (a chat's send interval).
                        if (float.TryParse(target, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float seconds))
                        {
                            float until = Time.realtimeSinceStartup + seconds;
                            Wait(target + " s", () => Time.realtimeSinceStartup >= until, () => Console.WriteLine("[wait] " + target + " s"));
                        }
                        else
                            Wait(pageName, () => Shown(pageName) != null, () => Console.WriteLine("[wait] " + pageName + " shown"));
                        break;
                    case "tap":
                        // A button takes no touch while the game blocks input with its BlockPage (a request is on its way).
                        Wait("BlockPage hidden", () => !PageMgr.IsPageActice("BlockPage"), () => Tap(Page(pageName), member, args));
                        break;
                    case "set":
                        Set(Page(pageName), member, string.Join(" ", args));
                        break;
                    case "look":
                        Look(Page(pageName));
                        break;
                    case "tilt":
                        EngineLoop.Acceleration = new Vector3(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture),
                            float.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture), float.Parse(words[3], System.Globalization.CultureInfo.InvariantCulture));
                        break;
                    case "swipe":
                        Swipe((Vector2)(Quaternion.Euler(0, 0, Array.IndexOf(new[] { "Right", "Up", "Left", "Down" }, target) * 90) * Vector3.right));
                        break;
                    default:
                        Console.WriteLine("[touch] unknown: " + words[0]);
                        break;
                }
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is InvalidCastException) { Console.WriteLine("[touch] " + e.Message); }
        }

        // A finger that goes down at the screen's middle and moves 300 points that way, a frame each step.
        void Swipe(Vector2 direction)
        {
            Vector2 from = new Vector2(Screen.width, Screen.height) / 2;
            var steps = new Queue<Touch[]>(new[] { (TouchPhase.Began, 0f), (TouchPhase.Moved, 150f), (TouchPhase.Ended, 300f) }
                .Select(s => new[] { new Touch { phase = s.Item1, position = from + direction * s.Item2 } }).Append(new Touch[0]));
            Wait("swipe", () =>
            {
                if (steps.Count == 0) return true;
                EngineLoop.Touches = steps.Dequeue();
                return false;
            }, null);
        }

        void Wait(string what, Func<bool> until, Action then)
        {
            _waitFor = what;
            _until = until;
            _then = then;
            _deadline = Time.realtimeSinceStartup + WaitSeconds;
            Continue();
        }

        static AbstractPage Shown(string name)
        {
            AbstractPage page = PageMgr.IsPageActice(name) ? PageMgr.GetPage(name, null, false) : null;
            return page != null && page.Shown ? page : null;
        }

        static AbstractPage Page(string name)
        {
            return Shown(name) ?? throw new ArgumentException(name + " is not shown");
        }

        // The handler of that name and number of arguments (a button may call a private one too), on any
        // script of the page's object or of an object in it (a button's own script), or on what a path
        // names from the page: its model, the item of a list ("List[2].Click", "StandardModel.Table.0.Click").
        static void Tap(AbstractPage page, string path, string[] args)
        {
            int dot = path.LastIndexOf('.');
            string method = path.Substring(dot + 1);
            foreach (object script in dot < 0 ? page.GetComponentsInChildren<MonoBehaviour>() : new[] { Follow(page, path.Substring(0, dot)) })
            {
                MethodInfo m = null;
                for (Type t = script.GetType(); m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                if (m == null) continue;
                ParameterInfo[] ps = m.GetParameters();
                object[] values = args.Select((a, i) => Value(a, ps[i].ParameterType)).ToArray();
                Select(page, script);
                try { m.Invoke(script, values); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
                return;
            }
            // Else the command that a button binds there.
            if (args.Length == 0 && dot > 0 && UIBindingHelper.Resolve(Follow(page, path.Substring(0, dot)), method) is Action command)
            {
                Select(page, command.Target);
                try { command(); }
                catch (Exception e) { Debug.LogException(e); }
                return;
            }
            throw new ArgumentException(page.name + " has no handler " + path + " with " + args.Length + " arguments");
        }

        // As a touch does, makes what it presses the selected object of the scene's event system (made where the
        // scene has none): a script's own object, or the object that a list made for the item.
        static void Select(AbstractPage page, object target)
        {
            GameObject pressed = target is Component c ? c.gameObject
                : page.GetComponentsInChildren<MonoBehaviourContext>().FirstOrDefault(x => UIBindingHelper.Resolve(x, "Source") == target)?.gameObject;
            EventSystem system = EventSystem.current;
            if (system == null) system = new GameObject("EventSystem").AddComponent<EventSystem>();
            system.SetSelectedGameObject(pressed);
        }

        // What a path of member names names from the page, as a binding's path does; "Name[i]" or a
        // number names an item of a list.
        static object Follow(AbstractPage page, string path)
        {
            object source = page;
            foreach (string part in path.Split('.'))
            {
                int open = part.IndexOf('['), index;
                string name = open < 0 ? part : part.Substring(0, open);
                if (!int.TryParse(name, out index)) source = UIBindingHelper.Resolve(source, name);
                if (open >= 0) index = int.Parse(part.Substring(open + 1).TrimEnd(']'));
                if (open >= 0 || int.TryParse(name, out _))
                    source = source is Collection items && index < items.ItemsCount ? items.GetBaseItem(index) : null;
                if (source == null) throw new ArgumentException(page.name + " has nothing at " + path);
            }
            return source;
        }

        // The page's bound value at that path, written as a two-way binding writes it.
        static void Set(AbstractPage page, string path, string text)
        {
            if (!(UIBindingHelper.Resolve(page, path) is Property property))
                throw new ArgumentException(page.name + " binds nothing at " + path);
            object now = property.GetRawValue();
            property.SetRawValue(now == null ? text : Value(text, now.GetType()), false);
        }

        // The values that the page's bindings show: its bindable properties and collections, those of
        // its model and of each item, named as a binding's path names them.
        // The models already shown: an item's model that leads back to its page's model is not shown again.
        static readonly HashSet<object> looked = new HashSet<object>();

        static void Look(AbstractPage page)
        {
            looked.Clear();
            Look(page.name + " ", page);
            // The page's parts that are binding contexts of their own (a panel of the page).
            foreach (UGUIMonoContext part in page.GetComponentsInChildren<UGUIMonoContext>())
                if (!(part is AbstractPage)) Look(page.name + "." + part.name + " ", part);
        }

        static void Look(string prefix, object source)
        {
            for (Type t = source.GetType(); t != typeof(AbstractPage) && t != typeof(UGUIMonoContext) && t != typeof(ItemContext) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(source);
                    string name = f.Name.StartsWith("<") ? f.Name.Substring(1, f.Name.IndexOf('>') - 1) : f.Name;
                    if (name.StartsWith("_private")) name = name.Substring(8, name.Length - (name.EndsWith("Property") ? 16 : 8));
                    if (value is Property property)
                        Console.WriteLine("[look] " + prefix + name + " = " + Show(property.GetRawValue()));
                    else if (value is Collection items)
                    {
                        Console.WriteLine("[look] " + prefix + name + " = [" + items.ItemsCount + " items]");
                        for (int i = 0; i < items.ItemsCount; i++) Look(prefix + name + "[" + i + "].", items.GetBaseItem(i));
                    }
                    else if (value is AbstractMode && looked.Add(value)) Look(prefix + name + ".", value);
                }
        }

        static string Show(object value)
        {
            return value == null ? "null" : value is string ? "\"" + value + "\"" : value.ToString();
        }

        static object Value(string text, Type type)
        {
            if (type == typeof(string)) return text;
            // A button's parameters (params object[]): whole numbers as ints, as the inspector gives them.
            if (type == typeof(object[])) return text.Split(',').Select(a => int.TryParse(a, out int n) ? (object)n : a).ToArray();
            if (type.IsEnum) return Enum.Parse(type, text, true);
            return Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
