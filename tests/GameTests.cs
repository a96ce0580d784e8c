using System;
using System.IO;
using System.Linq;
using System.Threading;
using Android;
using Android.App;
using Android.Views;
using Android.Widget;
using Xunit;

namespace onyankoslot.Tests
{
	// Each test starts MainActivity as the device does and taps its views. One class: the tests
	// share the console.
	public class GameTests
	{
		readonly StringWriter output = new StringWriter ();
		readonly Activity app;

		public GameTests ()
		{
			Console.SetOut (output);
			app = Device.Launch ();
		}

		// What the device printed for these lines.
		string Do (params string[] lines)
		{
			// Clearing first makes the result hold only these lines' output, not the launch print
			// or earlier commands.
			output.GetStringBuilder ().Clear ();
			foreach (var line in lines)
				Device.Do (app, line);
			return output.ToString ();
		}

		string Text (int id)
		{
			return app.FindViewById<TextView> (id).Text;
		}

		// The reels turn on the app's timer: wait a bounded while for the view's text to change.
		string Until (int id, string old = "")
		{
			// At most 200 polls of 10 ms, about two seconds, before the assert fails. The default
			// old of "" fits reels that start empty.
			for (int i = 0; i < 200 && Text (id) == old; i++)
				Thread.Sleep (10);
			Assert.NotEqual (old, Text (id));
			return Text (id);
		}

		// The data row, rate, surname and given name, of a surname or given name.
		static string[] Row (string name)
		{
			// Fields are rate, surname, given name, and lines without exactly three fields are
			// skipped. Contains on the split array matches a whole field, so a name never matches
			// part of a longer one.
			return File.ReadLines (Path.Combine (AppContext.BaseDirectory, "Assets", "onyanko.txt"))
				.Select (l => l.Split (',')).First (r => r.Length == 3 && r.Contains (name));
		}

		// A round: stake, spin, fix the surname and, once the given name has turned, stop.
		// Gives the stop's output.
		string Round (string stake)
		{
			Do ("type txKake " + stake, "tap btnBetStart", "wait 200");
			Until (Resource.Id.txSei);
			var givenName = Text (Resource.Id.txMei);
			// The first tap fixes the surname. The given name captured before it lets Until wait
			// for that reel to turn once more before the stopping tap.
			Do ("tap btnBetStart");
			Until (Resource.Id.txMei, givenName);
			return Do ("tap btnBetStart");
		}

		[Fact]
		public void LaunchShowsTheFourTitles ()
		{
			var shown = output.ToString ();
			// The first line is the launcher label looked up in Strings.xml, then each shown
			// TextView in layout order. The stake button is not shown at launch.
			Assert.StartsWith ("onyankoslot\nSelectedGameTitle: 春の組\nfor Android\n", shown);
			Assert.Contains ("rad1: 春の組\nrad2: 夏の組\nrad3: 秋の組\nrad4: 冬の組\n", shown);
			Assert.DoesNotContain ("btnBetStart", shown);
		}

		[Fact]
		public void ChoosingAGameShowsItsTitle ()
		{
			Assert.Contains ("SelectedGameTitle: 秋の組\nfor Android\n", Do ("tap rad3"));
		}

		[Fact]
		public void HelpOpensTheHelpPage ()
		{
			Assert.Contains ("intent: android.intent.action.VIEW http://help.example/webhelp/onyanko.html\n", Do ("tap HelpButton"));
		}

		[Fact]
		public void StartingAGameLoadsTheChosenTitlesRows ()
		{
			Do ("tap rad2");
			var shown = Do ("tap StartButton");
			Assert.Contains ("MainTitle: 夏の組\ntxSei: \ntxMei: \ntxMochi: 100\ntxKake: 1\n", shown);
			Assert.DoesNotContain ("StartButton", shown);
			Do ("tap btnBetStart");
			// Starting clears both reels and resets coins to 100 and the stake to 1. The reels
			// then turn on the app's timer, so Until waits for each name. The given name must come
			// from 夏の組's rows, which differ from those the last test expects.
			Assert.Contains (Until (Resource.Id.txSei), new[] { "川口", "浜野", "大空" });
			Do ("tap btnBetStart");
			Assert.Contains (Until (Resource.Id.txMei), new[] { "海斗", "渚", "陽菜" });
		}

		[Fact]
		public void QuickStakesTakeAllHalfAndATenth ()
		{
			Do ("tap StartButton");
			// With 100 coins the quick stakes give all 100, half 50 and a tenth 10.
			Assert.Contains ("txKake: 100\n", Do ("tap kbn1"));
			Assert.Contains ("txKake: 50\n", Do ("tap kbn2"));
			Assert.Contains ("txKake: 10\n", Do ("tap kbn3"));
		}

		[Fact]
		public void PlacingAStakeTakesItAndLocksTheControls ()
		{
			var shown = Do ("tap StartButton", "type txKake 30", "tap btnBetStart");
			// Placing 30 of 100 coins leaves 70, and the button turns to fixing the surname.
			Assert.EndsWith ("txMochi: 70\ntxKake: 30\nbtnBetStart: 苗字を決定\n", shown);
			// Device.Do refuses to type into a hidden or unfocusable field, so this line shows the
			// stake is locked.
			Assert.Contains ("cannot: type txKake 5\n", Do ("type txKake 5"));
			Assert.Equal ("30", Text (Resource.Id.txKake));
			Until (Resource.Id.txSei);
		}

		[Fact]
		public void AStakeAboveTheCoinsOrAnEmptyOneIsRefused ()
		{
			Do ("tap StartButton");
			// 101 is one more than the 100 coins held.
			Assert.Contains ("toast: 掛け金が多すぎます\n", Do ("type txKake 101", "tap btnBetStart"));
			Assert.Contains ("toast: 掛け金が少なすぎます\n", Do ("type txKake", "tap btnBetStart"));
			Assert.Equal ("100", Text (Resource.Id.txMochi));
			Assert.Equal ("スタート!", Text (Resource.Id.btnBetStart));
		}

		[Fact]
		public void FixingTheSurnameToastsItsRate ()
		{
			// Taps before a reel has shown a name are not taken.
			Do ("tap StartButton", "tap btnBetStart", "tap btnBetStart");
			Assert.Equal ("苗字を決定", Text (Resource.Id.btnBetStart));
			var surname = Until (Resource.Id.txSei);
			// The second tap comes before the given-name reel has turned, so the button stays at
			// stop.
			Assert.Contains ("toast: 倍率=" + Row (surname) [0] + "\n", Do ("tap btnBetStart", "tap btnBetStart"));
			Assert.Equal ("ストップ!!", Text (Resource.Id.btnBetStart));
			Until (Resource.Id.txMei);
		}

		[Fact]
		public void AStopPaysStakeTimesTheStoppedRowsRateOnlyOnAMatch ()
		{
			Do ("tap StartButton");
			bool won = false, lost = false;
			// Up to 40 one-coin rounds, until both a match and a miss have been seen.
			for (int round = 0; round < 40 && !(won && lost); round++) {
				// The stake is taken at the start, and a match adds the row's rate. With 100 coins
				// and a rate of 5, that gives 99 + 5 = 104.
				int coins = int.Parse (Text (Resource.Id.txMochi)) - 1;
				var shown = Round ("1");
				var row = Row (Text (Resource.Id.txMei));
				if (row [1] == Text (Resource.Id.txSei)) {
					won = true;
					Assert.Contains ("sound: runcall\ntoast: 正解!!\n", shown);
					coins += int.Parse (row [0]);
				} else {
					lost = true;
					Assert.Contains ("sound: bomb1\ntoast: 残念!!\n", shown);
				}
				Assert.EndsWith ("txMochi: " + coins + "\ntxKake: 1\nkbn1: 全額\nkbn2: 半額\nkbn3: 1/10\nbtnBetStart: スタート!\n", shown);
			}
			Assert.True (won && lost);
		}

		[Fact]
		public void LosingAllCoinsEndsTheGameAndANewOneStartsAfresh ()
		{
			Do ("tap StartButton");
			string shown = "";
			// Each round stakes every coin, so a single miss empties the purse; up to 20 rounds
			// are tried.
			for (int round = 0; round < 20 && !shown.Contains ("toast: 持ち金が0になりました。"); round++) {
				Do ("tap kbn1");
				shown = Round (Text (Resource.Id.txKake));
			}
			Assert.Contains ("toast: 持ち金が0になりました。\n", shown);
			var title = app.FindViewById<RelativeLayout> (Resource.Id.frmTitle);
			// The title frame comes back on the app's own timing, so this polls for up to about a
			// second.
			for (int i = 0; i < 100 && title.Visibility != ViewStates.Visible; i++)
				Thread.Sleep (10);
			Assert.Contains ("txMochi: 100\ntxKake: 1\n", Do ("tap StartButton"));
			Do ("tap btnBetStart", "tap btnBetStart");
			// A fresh game takes one coin from 100. The second tap comes before any surname shows,
			// so it is not taken.
			Assert.Equal ("99", Text (Resource.Id.txMochi));
			Assert.Equal ("苗字を決定", Text (Resource.Id.btnBetStart));
			Assert.Contains (Until (Resource.Id.txSei), new[] { "山川", "森田", "石原" });
		}
	}
}
