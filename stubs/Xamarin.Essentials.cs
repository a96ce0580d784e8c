// Stand-in for Xamarin.Essentials.Platform, which the served Xamarin.Essentials package has only on
// Android. No permission is ever requested here, so no result has a request to complete.
using Android.App;
using Android.Content.PM;
using Android.OS;

namespace Xamarin.Essentials
{
	public static class Platform
	{
		internal static Activity Activity;

		public static void Init (Activity activity, Bundle bundle)
		{
			Activity = activity;
		}

		public static void OnRequestPermissionsResult (int requestCode, string[] permissions, Permission[] grantResults)
		{
		}
	}
}
