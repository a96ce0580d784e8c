// Stand-in for Android.App and AndroidX.AppCompat.App: the activity, which builds its views from
// Resources/layout in the output as Android inflates a layout.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
	[AttributeUsage (AttributeTargets.Class)]
	public class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public string Theme { get; set; }
		public bool MainLauncher { get; set; }
		public string Icon { get; set; }
	}

	public class Activity : Context
	{
		static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
		internal readonly List<View> Views = new List<View> ();

		protected virtual void OnCreate (Bundle savedInstanceState)
		{
		}

		internal void Create ()
		{
			OnCreate (null);
		}

		public void SetContentView (int layoutResID)
		{
			Inflate (XElement.Load (Path.Combine (AppContext.BaseDirectory, "Resources", "layout", ResourceName ("Layout", layoutResID) + ".xml")), null);
		}

		void Inflate (XElement element, View parent)
		{
			var view = (View) Activator.CreateInstance (Type.GetType ("Android.Widget." + element.Name.LocalName) ?? typeof (View));
			view.Parent = parent;
			view.Name = ((string) element.Attribute (android + "id"))?.Replace ("@+id/", "");
			if (view.Name != null)
				view.Id = (int) ResourceClass ("Id").GetField (view.Name).GetValue (null);
			if (view is Android.Widget.TextView textView)
				textView.Text = (string) element.Attribute (android + "text") ?? "";
			Views.Add (view);
			foreach (var child in element.Elements ())
				Inflate (child, view);
		}

		public T FindViewById<T> (int id) where T : View
		{
			return (T) Views.FirstOrDefault (v => v.Id == id);
		}

		// The UI thread is whoever holds Device.UiThread.
		public void RunOnUiThread (Action action)
		{
			// Android runs the action at once only when called on the UI thread and otherwise
			// queues it for later. This stub always runs it at once on the calling thread while
			// holding the lock.
			lock (Device.UiThread)
				action ();
		}

		public void StartActivity (Intent intent)
		{
			// This only prints the intent, while Android would start an activity for it.
			Console.WriteLine ("intent: " + intent.Action + " " + intent.Data);
		}

		public virtual void OnRequestPermissionsResult (int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
		{
		}
	}
}

namespace AndroidX.AppCompat.App
{
	public class AppCompatActivity : Android.App.Activity
	{
	}
}
