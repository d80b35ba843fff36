using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UIBinding;
using UnityEngine;

namespace Host
{
    // The player's touches, one a line:
    //   tap Page.Method [args]      calls that public handler of the shown page, as its button would
    //                               (or the command a button binds: Page.StandardModel.X, Page.StandardModel.List.0.X)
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
        Func<bool> _until;
        string _waitFor;
        float _deadline;
        Action _then;

        // True while a touch waits for its page or for input to be taken again.
        public bool Busy { get { return _until != null; } }

        // Prints each page as it is shown or hidden.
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
        }

        public void Continue()
        {
            if (_until())
            {
                _until = null;
                Action then = _then;
                _then = null;
                then?.Invoke();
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
                        if (float.TryParse(target, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float seconds))
                        {
                            float until = Time.realtimeSinceStartup + seconds;
                            Wait(target + " s", () => Time.realtimeSinceStartup >= until, null);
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
            catch (ArgumentException e) { Console.WriteLine("[touch] " + e.Message); }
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

        // The page's public method of that name and number of arguments, on any script of the page's object.
        static void Tap(AbstractPage page, string method, string[] args)
        {
            foreach (MonoBehaviour script in page.GetComponents<MonoBehaviour>())
            {
                MethodInfo m = script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                if (m == null) continue;
                ParameterInfo[] ps = m.GetParameters();
                object[] values = args.Select((a, i) => Value(a, ps[i].ParameterType)).ToArray();
                try { m.Invoke(script, values); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
                return;
            }
            // Else the command that a button binds, by its path from the page; a list item by its index
            // ("StandardModel.CareerClick", "StandardModel.CareerTable.0.Click").
            object source = page;
            foreach (string name in method.Split('.'))
                source = source is Collection items && int.TryParse(name, out int i) && i < items.ItemsCount
                    ? items.GetBaseItem(i) : source == null ? null : UIBindingHelper.Resolve(source, name);
            if (args.Length == 0 && source is Action command)
            {
                try { command(); }
                catch (Exception e) { Debug.LogException(e); }
                return;
            }
            throw new ArgumentException(page.name + " has no handler " + method + " with " + args.Length + " arguments");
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
        static void Look(AbstractPage page)
        {
            Look(page.name + " ", page);
        }

        static void Look(string prefix, object source)
        {
            for (Type t = source.GetType(); t != typeof(AbstractPage) && t != typeof(ItemContext) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(source);
                    string name = f.Name.StartsWith("<") ? f.Name.Substring(1, f.Name.IndexOf('>') - 1) : f.Name;
                    if (name.StartsWith("_private") && name.EndsWith("Property")) name = name.Substring(8, name.Length - 16);
                    if (value is Property property)
                        Console.WriteLine("[look] " + prefix + name + " = " + Show(property.GetRawValue()));
                    else if (value is Collection items)
                    {
                        Console.WriteLine("[look] " + prefix + name + " = [" + items.ItemsCount + " items]");
                        for (int i = 0; i < items.ItemsCount; i++) Look(prefix + name + "[" + i + "].", items.GetBaseItem(i));
                    }
                    else if (value is AbstractMode) Look(prefix + name + ".", value);
                }
        }

        static string Show(object value)
        {
            return value == null ? "null" : value is string ? "\"" + value + "\"" : value.ToString();
        }

        static object Value(string text, Type type)
        {
            if (type == typeof(string)) return text;
            if (type.IsEnum) return Enum.Parse(type, text, true);
            return Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
