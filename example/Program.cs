// The start: does Unity's part for the game's scripts. It builds each scene from its scripts, loads
// "first_page", then reads commands from standard input and prints what a player would see:
//   type FIELD TEXT           types into the InputField of that name, unless it is read-only
//   click METHOD              taps the button bound to that public method (click script.METHOD where two scripts have it),
//                             unless that button is disabled
//   escape                    presses Escape for one frame
//   wait SECONDS              lets the clock run
//   quit
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Host
{
    /// <summary>
    /// Scene name to the script types, each put on a fresh GameObject when that scene loads. A type
    /// listed in several scenes, such as database or sound, is created anew in each, so only its
    /// static fields carry over.
    /// </summary>
    static readonly Dictionary<string, Type[]> Scenes = new Dictionary<string, Type[]>
    {
        ["first_page"] = new[] { typeof(init_games), typeof(gamedata), typeof(database) },
        ["login"] = new[] { typeof(login), typeof(gamedata), typeof(database), typeof(Home) },
        ["sign_up"] = new[] { typeof(sign_up), typeof(database) },
        ["reset_password"] = new[] { typeof(otp), typeof(database) },
        ["main"] = new[] { typeof(coin_details), typeof(mode_choose), typeof(setting), typeof(setting_sound), typeof(sound), typeof(exit), typeof(version_update), typeof(database) },
        ["help"] = new[] { typeof(back) },
        ["help_login"] = new[] { typeof(help_login), typeof(database) },
        ["refer&earn"] = new[] { typeof(refer), typeof(share) },
        ["refer_history"] = new[] { typeof(referal_hist), typeof(database) },
        ["user"] = new[] { typeof(user), typeof(database) },
        ["game_hist"] = new[] { typeof(game_hist2), typeof(database) },
        ["pkt"] = new[] { typeof(pkt_btn), typeof(database) },
        ["purchase_history"] = new[] { typeof(purchase_hist), typeof(database) },
        ["withdraw_history"] = new[] { typeof(withdraw_hist), typeof(database) },
        ["coin_out"] = new[] { typeof(coin_out), typeof(database) },
        ["web"] = new[] { typeof(web), typeof(UniWebView) },
        ["bet select"] = new[] { typeof(coin_set), typeof(test), typeof(vs_details), typeof(name_list), typeof(database) },
        ["PlayScene"] = new[] { typeof(MapLoader), typeof(Opponent_score), typeof(Win), typeof(sound) },
        ["result"] = new[] { typeof(result), typeof(database) },
    };

    // The buttons that a script disables, by the method each is bound to in its scene.
    static readonly Dictionary<string, string> Buttons = new Dictionary<string, string>
    {
        ["coin_set.plus"] = "add",
        ["coin_set.minus"] = "minusb",
    };

    /// <summary>
    /// The current scene's scripts in the order of Scenes; Build empties and refills it, and
    /// Command and Show find fields and methods only through it.
    /// </summary>
    readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();

    /// <summary>
    /// SceneBuilder is set before LoadScene so that first_page can be built by Build; Settle then
    /// runs frames so that its start-up work is done before Main's first Show.
    /// </summary>
    public Host()
    {
        Application.version = "1";
        PlayerLoop.SceneBuilder = Build;
        SceneManager.LoadScene("first_page");
        Settle();
    }

    public static void Main()
    {
        Host host = new Host();
        host.Show();
        string line;
        // Stops at end of input, where ReadLine gives null, or once Command returns false.
        while ((line = Console.ReadLine()) != null && host.Command(line))
        {
        }
    }

    /// <summary>
    /// Returns false for a scene that is not in Scenes, leaving the previous scene's scripts in
    /// place, since the return comes before Clear.
    /// </summary>
    bool Build(string scene)
    {
        if (!Scenes.TryGetValue(scene, out Type[] types))
        {
            return false;
        }
        scripts.Clear();
        foreach (Type type in types)
        {
            // Field initializers run inside AddComponent, so a field that the script sets itself
            // is no longer null and the loop below leaves it alone.
            MonoBehaviour script = (MonoBehaviour)new GameObject(type.Name).AddComponent(type);
            foreach (FieldInfo field in Fields(script).Where(f => f.GetValue(script) == null))
            {
                // A null field gets a new object named after the field; for example, a public Text
                // named Title gets a GameObject named Title that carries a Text.
                field.SetValue(script, Make(field.FieldType, field.Name));
            }
            scripts.Add(script);
        }
        return true;
    }

    // The fields that the editor would show: public or [SerializeField], of an engine type.
    static IEnumerable<FieldInfo> Fields(MonoBehaviour script)
    {
        // Only types deriving from UnityEngine.Object qualify, so public ints, strings and arrays
        // are skipped; private fields declared in a base class are not returned by GetFields.
        return script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType));
    }

    // A GameObject field is a popup, hidden until a script shows it, and carries a Text; a list's
    // prefabButton is a shown row whose children each carry a Text.
    static UnityEngine.Object Make(Type type, string name)
    {
        if (type == typeof(GameObject))
        {
            GameObject gameObject = new GameObject(name);
            gameObject.AddComponent<Text>();
            // Being inactive is what marks a popup as hidden: Show lists a GameObject field under
            // shown only while activeSelf is true.
            gameObject.SetActive(name == "prefabButton");
            if (name == "prefabButton")
            {
                // The five child Texts are a row's columns; Show joins the non-empty ones with " |
                // ", and rows copied from this prefab with Instantiate carry the same five
                // children.
                for (int i = 0; i < 5; i++)
                {
                    new GameObject("column" + i).AddComponent<Text>().transform.SetParent(gameObject.transform);
                }
            }
            return gameObject;
        }
        if (typeof(Component).IsAssignableFrom(type))
        {
            // For a RectTransform, AddComponent replaces the new object's Transform, so the field
            // and the object's transform are the same object.
            return new GameObject(name).AddComponent(type);
        }
        // Other engine objects, such as an AudioClip, are made directly and carry only the field's
        // name; this needs a public parameterless constructor.
        UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type);
        asset.name = name;
        return asset;
    }

    // Runs one command, then frames until the scene has settled, and shows it; false once the app quits.
    public bool Command(string line)
    {
        // Splitting into at most three words keeps the spaces in typed text: "type name Ann Lee"
        // gives type, name and "Ann Lee". An empty line gives "" and falls to the usage message.
        string[] words = line.Trim().Split(' ', 3);
        switch (words[0])
        {
            case "type":
                foreach (MonoBehaviour script in scripts)
                {
                    // Every script whose InputField field has that name is typed into, so a name
                    // shared by two scripts in the scene fills both.
                    foreach (FieldInfo field in Fields(script).Where(f => f.Name == words[1] && f.FieldType == typeof(InputField)))
                    {
                        InputField input = (InputField)field.GetValue(script);
                        if (input.readOnly)
                        {
                            Console.WriteLine(script.GetType().Name + "." + field.Name + " is read-only");
                            continue;
                        }
                        // Without TEXT the field is cleared.
                        input.text = words.Length > 2 ? words[2] : "";
                    }
                }
                break;
            case "click":
                Click(words[1]);
                break;
            case "escape":
                PlayerLoop.Press(KeyCode.Escape);
                break;
            case "wait":
                // Seconds become frames at 60 per second; the loop runs while i < frames, so wait
                // 1.5 runs 90 frames and wait 0.01 (0.6 frames) still runs one.
                float frames = float.Parse(words[1]) * 60;
                for (int i = 0; i < frames; i++)
                {
                    PlayerLoop.Frame();
                }
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("commands: type FIELD TEXT, click METHOD, click script.METHOD, escape, wait SECONDS, quit");
                // An unknown command runs no frame and prints no scene.
                return true;
        }
        // One frame always follows a command, so whatever it started gets at least one tick before
        // Settle checks Busy.
        PlayerLoop.Frame();
        Settle();
        Show();
        // Apart from quit, the session ends only after a script calls Application.Quit, which sets
        // QuitRequested.
        return !PlayerLoop.QuitRequested;
    }

    void Click(string name)
    {
        string[] parts = name.Split('.');
        // With script.METHOD only scripts of that type name are searched. GetMethod with
        // Type.EmptyTypes finds only public methods that take no parameters, so no other method
        // can be clicked.
        List<(MonoBehaviour script, MethodInfo method)> targets = scripts.Where(s => parts.Length == 1 || s.GetType().Name == parts[0])
            .Select(s => (script: s, method: s.GetType().GetMethod(parts.Last(), Type.EmptyTypes))).Where(t => t.method != null).ToList();
        // No match, or a match in more than one script, is reported and nothing runs.
        if (targets.Count != 1)
        {
            Console.WriteLine(targets.Count == 0 ? "no button " + name : "which one: " + string.Join(", ", targets.Select(t => t.script.GetType().Name + "." + name)));
            return;
        }
        (MonoBehaviour script, MethodInfo method) = targets[0];
        string scriptName = script.GetType().Name;
        // Only the methods listed in Buttons are checked: click plus is refused while coin_set's
        // public field add holds a Button whose enabled is false.
        if (Buttons.TryGetValue(scriptName + "." + method.Name, out string button) && !((Button)script.GetType().GetField(button).GetValue(script)).enabled)
        {
            Console.WriteLine(scriptName + "." + button + " is disabled");
            return;
        }
        try
        {
            // An exception thrown by the method arrives wrapped in TargetInvocationException;
            // logging the inner one keeps the command loop running.
            method.Invoke(script, null);
        }
        catch (TargetInvocationException e)
        {
            Debug.LogError(e.InnerException);
        }
    }

    /// <summary>
    /// Stops after 600 frames, ten seconds at 60 per second, even if PlayerLoop is still busy, so a
    /// scene that never settles cannot stall the prompt.
    /// </summary>
    static void Settle()
    {
        for (int i = 0; i < 600 && PlayerLoop.Busy; i++)
        {
            PlayerLoop.Frame();
        }
    }

    // Prints the scene's name, its shown popups, every non-empty text by its field's name and the rows of a list.
    public void Show()
    {
        Console.WriteLine("[" + PlayerLoop.SceneName + "]");
        List<string> shown = new List<string>();
        foreach (MonoBehaviour script in scripts)
        {
            // prefabButton is left out here and printed below among the rows.
            foreach (FieldInfo field in Fields(script).Where(f => f.Name != "prefabButton"))
            {
                string label = script.GetType().Name + "." + field.Name;
                object value = field.GetValue(script);
                // Only the popup's own activeSelf counts; a parent's state is not checked.
                if (value is GameObject gameObject && gameObject.activeSelf)
                {
                    shown.Add(label);
                }
                if (value is Button button && !button.enabled)
                {
                    Console.WriteLine(label + ": disabled");
                }
                // The text comes from the first of these that applies: a GameObject's Text, a Text
                // field or an InputField. A null field gives null and prints nothing.
                string text = (value as GameObject)?.GetComponent<Text>()?.text ?? (value as Text)?.text ?? (value as InputField)?.text;
                if (!string.IsNullOrEmpty(text))
                {
                    Console.WriteLine(label + ": " + text);
                }
            }
            // A script with a public prefabButton is expected to have a public RectTransform field
            // mRect whose children are the list's rows.
            FieldInfo row = script.GetType().GetField("prefabButton");
            if (row != null)
            {
                GameObject prefab = (GameObject)row.GetValue(script);
                RectTransform list = (RectTransform)script.GetType().GetField("mRect").GetValue(script);
                IEnumerable<Transform> rows = Enumerable.Range(0, list.childCount).Select(list.GetChild);
                // The prefab is printed first while it is active, then each child of mRect. Blank
                // cells are dropped, so cells "Ann", "" and "100" print "row: Ann | 100", and a
                // row whose cells are all blank is not printed.
                foreach (string cells in (prefab.activeSelf ? new[] { prefab.transform } : new Transform[0]).Concat(rows)
                    .Select(r => string.Join(" | ", Enumerable.Range(0, r.childCount).Select(i => r.GetChild(i).GetComponent<Text>().text).Where(t => t != ""))).Where(c => c != ""))
                {
                    Console.WriteLine("row: " + cells);
                }
            }
        }
        if (shown.Count > 0)
        {
            Console.WriteLine("shown: " + string.Join(", ", shown));
        }
    }
}
