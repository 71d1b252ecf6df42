// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject, AndroidJNI) and the
// Java side it reaches: the current activity (with the app's own makeToast), intents and URIs.
// Nothing runs on a phone here: a toast is printed as "toast: <text>", and startActivity prints
// the intent it is given. The app's Bluetooth plugin (stubs/Bluetooth.cs) adds its methods to the
// activity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal readonly string className;
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        readonly List<KeyValuePair<string, string>> extras = new List<KeyValuePair<string, string>>();

        /// <summary>Methods of the app's own activity beyond makeToast and startActivity (its plugins), by name.</summary>
        internal static readonly Dictionary<string, Action<object[]>> activityMethods = new Dictionary<string, Action<object[]>>();
        static AndroidJavaObject activity;

        static AndroidJavaObject()
        {
            BluetoothPlugin.Register(activityMethods);
        }

        /// <summary>
        /// The arguments are ignored in this stub, unlike Unity, which passes them to the Java
        /// constructor.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(methodName, args);
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return (ReturnType)Invoke(methodName, args);
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return (ReturnType)Invoke(methodName, args);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            // Static fields are not read from Java in this stub: currentActivity is one shared
            // object, and any other name is turned into an intent constant string.
            if (fieldName == "currentActivity") return (FieldType)(object)(activity ?? (activity = new AndroidJavaObject("activity")));
            // Intent constants: ACTION_VIEW -> android.intent.action.VIEW, EXTRA_TEXT -> android.intent.extra.TEXT
            string[] parts = fieldName.Split(new[] { '_' }, 2);
            return (FieldType)(object)("android.intent." + parts[0].ToLowerInvariant() + "." + parts[1]);
        }

        object Invoke(string method, object[] args)
        {
            switch (className + "." + method)
            {
                case "activity.makeToast":
                    Console.WriteLine("toast: " + args[0]);
                    return null;
                case "activity.startActivity":
                    Console.WriteLine("start activity: " + args[0]);
                    return null;
                case "android.net.Uri.parse":
                    var uri = new AndroidJavaObject("android.net.Uri");
                    uri.values["uri"] = args[0];
                    return uri;
                case "android.content.Intent.createChooser":
                    var chooser = new AndroidJavaObject("android.content.Intent");
                    chooser.values["chooser"] = args[1];
                    chooser.values["intent"] = args[0];
                    return chooser;
                case "android.content.Intent.putExtra":
                    extras.Add(new KeyValuePair<string, string>((string)args[0], (string)args[1]));
                    return this;
            }
            if (className == "android.content.Intent" && method.StartsWith("set"))
            {
                values[method.Substring(3).ToLowerInvariant()] = args[0];
                return this;
            }
            if (className == "activity" && activityMethods.TryGetValue(method, out Action<object[]> plugin))
            {
                plugin(args);
                return null;
            }
            throw new InvalidOperationException("java.lang.NoSuchMethodError: " + className + "." + method);
        }

        public override string ToString()
        {
            if (className == "android.net.Uri") return (string)values["uri"];
            if (values.ContainsKey("chooser")) return "chooser \"" + values["chooser"] + "\" for " + values["intent"];
            IEnumerable<string> parts = values.Select(v => v.Key + "=" + v.Value)
                .Concat(extras.Select(e => "extra " + e.Key + "=" + e.Value));
            return "intent " + string.Join(", ", parts);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public static class AndroidJNI
    {
        /// <summary>
        /// Returns 0 without attaching anything in this stub, unlike Unity, which attaches the
        /// thread to the Java VM.
        /// </summary>
        public static int AttachCurrentThread() { return 0; }
    }
}
