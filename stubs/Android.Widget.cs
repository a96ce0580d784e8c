// Stand-in for Android.Views and Android.Widget: views that hold their text, visibility and focus, and
// printed toasts.
using System;
using System.Threading;

namespace Android.Views
{
	public enum ViewStates
	{
		Visible = 0,
		Invisible = 4,
		Gone = 8
	}

	public class View
	{
		internal View Parent;
		internal string Name;

		public int Id { get; set; }
		ViewStates visibility;
		public ViewStates Visibility { get => visibility; set => visibility = Touch (value); }
		public bool Focusable { get; set; } = true;
		public bool FocusableInTouchMode { get; set; }
		public event EventHandler Click;

		// Hidden by itself or by a parent.
		internal bool Shown => Visibility == ViewStates.Visible && (Parent == null || Parent.Shown);

		// Android refuses a view change off the UI thread.
		internal static T Touch<T> (T value)
		{
			if (!Monitor.IsEntered (Device.UiThread))
				throw new InvalidOperationException ("Called from the wrong thread.");
			return value;
		}

		public bool PerformClick ()
		{
			Click?.Invoke (this, EventArgs.Empty);
			return Click != null;
		}
	}
}

namespace Android.Widget
{
	public class TextView : Android.Views.View
	{
		string text;
		public string Text { get => text; set => text = Touch (value); }
	}

	public class Button : TextView
	{
	}

	public class RadioButton : Button
	{
	}

	public class EditText : TextView
	{
	}

	public class RelativeLayout : Android.Views.View
	{
	}

	public enum ToastLength
	{
		Short,
		Long
	}

	public class Toast
	{
		string text;

		public static Toast MakeText (Android.Content.Context context, string text, ToastLength duration)
		{
			return new Toast { text = text };
		}

		public void Show ()
		{
			Console.WriteLine ("toast: " + text);
		}
	}
}
