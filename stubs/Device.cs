// Stand-in for the Android device: it starts the activity marked MainLauncher, then takes
// `tap ID`, `type ID TEXT` and `wait MS` lines from standard input and prints the shown views after each.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Widget;

namespace Android
{
	public static class Device
	{
		internal static readonly object UiThread = new object ();

		public static void Main ()
		{
			var activity = Launch ();
			string line;
			while ((line = Console.ReadLine ()) != null)
				Do (activity, line);
		}

		public static Activity Launch ()
		{
			var type = typeof (Device).Assembly.GetTypes ().First (t => t.GetCustomAttribute<ActivityAttribute> ()?.MainLauncher == true);
			var label = type.GetCustomAttribute<ActivityAttribute> ().Label.Replace ("@string/", "");
			var strings = XElement.Load (Path.Combine (AppContext.BaseDirectory, "Resources", "values", "Strings.xml"));
			Console.WriteLine (strings.Elements ("string").FirstOrDefault (s => (string) s.Attribute ("name") == label)?.Value ?? label);
			var activity = (Activity) Activator.CreateInstance (type);
			// Only OnCreate runs here, with a null bundle. Android would go on to call OnStart and
			// OnResume.
			activity.RunOnUiThread (activity.Create);
			Print (activity);
			return activity;
		}

		public static void Do (Activity activity, string line)
		{
			var words = line.Split (' ', 3);
			var id = words.Length > 1 ? words [1] : "";
			var view = activity.Views.FirstOrDefault (v => v.Name == id && v.Shown);
			if (words [0] == "wait" && int.TryParse (id, out int ms))
				Thread.Sleep (ms);
			else if (words [0] == "tap" && view != null)
				activity.RunOnUiThread (() => view.PerformClick ());
			else if (words [0] == "type" && view is EditText editText && editText.Focusable)
				activity.RunOnUiThread (() => editText.Text = words.Length > 2 ? words [2] : "");
			else
				Console.WriteLine ("cannot: " + line);
			Print (activity);
		}

		static void Print (Activity activity)
		{
			foreach (var view in activity.Views.OfType<TextView> ().Where (v => v.Name != null && v.Shown))
				Console.WriteLine (view.Name + ": " + view.Text);
		}
	}
}
