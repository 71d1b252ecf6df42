/*
 * Reads typed actions on a background thread and hands each to the engine, which runs it on the
 * main loop between frames. Act parses an action and uses reflection to find a component on an
 * active object, then calls one of its public methods or sets the text of one of its InputField
 * fields. Main registers the scenes, loads CS_Loading, starts the reader, then runs the engine
 * while inputOpen stays true. Dump and Path print the shown text of each active object under its
 * hierarchy path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts the game: registers the scenes, loads CS_Loading and runs the loop in real time until
/// Application.Quit or the end of the input. Each line typed is a user's action, carried out on
/// the main thread between frames.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.LoadSceneNow("CS_Loading");
        bool inputOpen = true;
        var reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string action = line.Trim();
                if (action.Length > 0) Engine.Post(() => Act(action));
            }
            // End of input is posted like an action, so inputOpen changes on the main loop's
            // thread rather than the reader's.
            Engine.Post(() => inputOpen = false);
        });
        // A background thread does not keep the process alive, so a ReadLine still blocked does
        // not hold the program open after the loop ends.
        reader.IsBackground = true;
        reader.Start();
        Engine.Run(() => inputOpen, true);
    }

    /// <summary>Carries out one typed action: [NAME/]Component.method [argument], [NAME/]Component.field = text, press NAME, dump, scene NAME.</summary>
    public static void Act(string action)
    {
        if (action == "dump")
        {
            Dump();
            return;
        }
        if (action.StartsWith("scene "))
        {
            SceneManager.LoadScene(action.Substring(6).Trim());
            return;
        }
        if (action.StartsWith("press "))
        {
            string pressed = action.Substring(6).Trim();
            // Takes the first Button among the components of all active objects with that name.
            Button button = Loaded(pressed).OfType<Button>().FirstOrDefault();
            if (button == null) Console.WriteLine("no active button " + pressed);
            else Engine.Guard(() => button.onClick.Invoke(), action);
            return;
        }
        // NAME/Component...: the component on the active object of that name.
        int headEnd = action.IndexOfAny(new[] { ' ', '=' });
        // The slash is searched for only up to the first space or '=', so a slash in an argument
        // is not read as an object name. For "Panel/Menu.go2online", headEnd is -1 and the slash
        // is at 5, giving "Panel". For "Menu.load a/b", headEnd is 9, and searching back from 9
        // finds no slash.
        int slash = action.LastIndexOf('/', headEnd < 0 ? action.Length - 1 : headEnd);
        string objectName = slash < 0 ? null : action.Substring(0, slash);
        // With no slash, slash + 1 is 0 and the whole action is kept.
        action = action.Substring(slash + 1);
        int dot = action.IndexOf('.');
        int eq = action.IndexOf('=');
        if (dot < 0)
        {
            Console.WriteLine("unknown action: " + action);
            return;
        }
        string typeName = action.Substring(0, dot);
        Component target = Loaded(objectName).FirstOrDefault(c => c.GetType().Name == typeName);
        if (target == null)
        {
            Console.WriteLine("no loaded component " + (slash < 0 ? "" : objectName + "/") + typeName);
            return;
        }
        // An '=' after the dot makes this an assignment: the named field must hold an InputField,
        // whose text is set.
        if (eq > dot)
        {
            string field = action.Substring(dot + 1, eq - dot - 1).Trim();
            ((InputField)target.GetType().GetField(field).GetValue(target)).text = action.Substring(eq + 1).Trim();
            return;
        }
        string rest = action.Substring(dot + 1);
        int space = rest.IndexOf(' ');
        string name = space < 0 ? rest : rest.Substring(0, space);
        string argument = space < 0 ? null : rest.Substring(space + 1).Trim();
        // A method is matched by name and parameter count. Text after the name means one
        // parameter, and none means zero.
        int count = argument == null ? 0 : 1;
        MethodInfo method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
            .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == count);
        if (method == null)
        {
            Console.WriteLine("no public method " + typeName + "." + name + " taking " + count + " argument(s)");
            return;
        }
        object[] args = count == 0 ? new object[0] : new[] { Argument(target, method.GetParameters()[0].ParameterType, argument) };
        Engine.Guard(() => method.Invoke(target, args), typeName + "." + name);
    }

    /// <summary>The components of the active objects (of that name, unless it is null), in creation order.</summary>
    static IEnumerable<Component> Loaded(string objectName)
    {
        return Engine.Objects.Where(o => o.activeInHierarchy && (objectName == null || o.name == objectName)).SelectMany(Engine.ComponentsOf);
    }

    static object Argument(Component target, Type type, string text)
    {
        // Only int, bool and InputField parameters are converted. An InputField argument names a
        // field on the target, and that field's value is passed. Any other parameter gets the raw
        // text.
        if (type == typeof(int)) return int.Parse(text);
        if (type == typeof(bool)) return bool.Parse(text);
        if (type == typeof(InputField)) return target.GetType().GetField(text).GetValue(target);
        return text;
    }

    /// <summary>Prints every active object that holds a non-empty Text or InputField, as path: text.</summary>
    public static void Dump()
    {
        foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            Text text = Engine.ComponentsOf(go).OfType<Text>().FirstOrDefault();
            InputField input = Engine.ComponentsOf(go).OfType<InputField>().FirstOrDefault();
            // When an object has both, its Text is shown, not its InputField.
            string shown = text != null ? text.text : input?.text;
            if (!string.IsNullOrEmpty(shown)) Console.WriteLine(Path(go) + ": " + shown);
        }
    }

    static string Path(GameObject go)
    {
        Transform parent = Engine.ParentOf(go.transform);
        // Builds the path recursively from the root down, as in "Canvas/Panel/Title".
        return parent == null ? go.name : Path(parent.gameObject) + "/" + go.name;
    }
}
