// Stand-in for Android.Content, Android.Net, Android.OS, Android.Runtime and Android.Media: assets,
// resources by id, intents and sounds. Started intents and sounds are printed.
using System;
using System.IO;
using System.Linq;

namespace Android.Content
{
	public class Context
	{
		public Res.AssetManager Assets { get; } = new Res.AssetManager ();

		// The app's Resource class lives in the activity's own assembly.
		internal Type ResourceClass (string kind)
		{
			return GetType ().Assembly.GetTypes ().First (t => t.FullName.EndsWith (".Resource+" + kind));
		}

		internal string ResourceName (string kind, int id)
		{
			return ResourceClass (kind).GetFields ().First (f => (int) f.GetValue (null) == id).Name;
		}
	}

	public class Intent
	{
		public const string ActionView = "android.intent.action.VIEW";

		public Intent (string action, Android.Net.Uri uri)
		{
			Action = action;
			Data = uri;
		}

		public string Action { get; }
		public Android.Net.Uri Data { get; }
	}
}

namespace Android.Content.Res
{
	public class AssetManager
	{
		public Stream Open (string fileName)
		{
			return File.OpenRead (Path.Combine (AppContext.BaseDirectory, "Assets", fileName));
		}
	}
}

namespace Android.Content.PM
{
	public enum Permission
	{
		Denied = -1,
		Granted = 0
	}
}

namespace Android.Net
{
	public class Uri
	{
		string uriString;

		public static Uri Parse (string uriString)
		{
			return new Uri { uriString = uriString };
		}

		public override string ToString ()
		{
			return uriString;
		}
	}
}

namespace Android.OS
{
	public class Bundle
	{
	}
}

namespace Android.Runtime
{
	[AttributeUsage (AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
	public class GeneratedEnumAttribute : Attribute
	{
	}
}

namespace Android.Media
{
	public class MediaPlayer
	{
		string name;

		// Null where Resources/raw holds no file of that name, as on Android.
		public static MediaPlayer Create (Android.Content.Context context, int resid)
		{
			var name = context.ResourceName ("Raw", resid);
			var raw = Path.Combine (AppContext.BaseDirectory, "Resources", "raw");
			return Directory.Exists (raw) && Directory.GetFiles (raw, name + ".*").Length > 0 ? new MediaPlayer { name = name } : null;
		}

		public void Start ()
		{
			Console.WriteLine ("sound: " + name);
		}
	}
}
