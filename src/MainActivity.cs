/*
 * Runs a name-matching slot game. A title screen offers games read from the onyanko.txt asset, and
 * the game screen spins a random surname, then cycles given names, and pays out if the given name
 * it stops on sits in a row with the drawn surname. OnCreate binds views and handlers, fills the
 * menu through SyokiMenuSettei and creates an 80 ms timer; startGame switches screens and
 * MainRoutine loads the chosen game's rows with LoadData. The single bet button moves GamePhase
 * forward in btnClick, while onTimer animates the current phase on the UI thread. Money, stake and
 * reel positions are shared fields, and phase 99 resets them before returning to the title.
 */
using Android.App;
using Android.Widget;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.App;
using Android.Runtime;
using System;
using Java.IO;
using System.Timers;
using Android.Media;

using Xamarin.Essentials;


namespace onyankoslot
{
	[Activity(Label = "@string/app_name",Theme = "@style/AppTheme", MainLauncher = true, Icon = "@drawable/sloticon")]
	public class MainActivity : AppCompatActivity
	{
		private string GameTitle = "";
		private string GameMei;
		private string RandomMyouji;

		/// <summary>
		/// Parallel arrays indexed by data row: row i holds multiplier Bairitu[i], surname
		/// Myouji[i] and given name Namae[i], while Tit holds menu titles; each has room for 100
		/// entries.
		/// </summary>
		private string[] Myouji = new string[100];
		private string[] Namae = new string[100];
		private string[] Tit = new string[100];
		private int[] Bairitu = new int[100];
		private int Mochikin = 100;
		private int Kakekin = 1;
		private int GameKazu;
		/// <summary>
		/// Index of the last loaded row after LoadData; -1 means no rows yet, and LoadData counts
		/// up from here.
		/// </summary>
		private int Ninzuu = -1;
		/// <summary>
		/// Stays -1 until NamaeKurukuru shows the first given name; btnClick phase 2 waits for it
		/// to become non-negative.
		/// </summary>
		private int GenzainoNamae = -1;
		private System.Random rnd = new System.Random();

		// buttons
		private Button kbn1;
		private Button kbn2;
		private Button kbn3;
		private Button StartButton;
		private Button HelpButton;
		private Button btnBetStart;


		// Data SET
		private int GamePhase;
		/// <summary>
		/// Counts timer ticks in phase 2 so that given names advance only every third tick.
		/// </summary>
		private int Timerag;
		private int GenzainoMyouji;

		// audio
		private MediaPlayer mp1;
		private MediaPlayer mp2;

		private RadioButton rad1,rad2,rad3,rad4;
		private RelativeLayout frmMain,frmTitle;
		private EditText txKake;
		private System.Timers.Timer timer;
		private TextView txMochi;


		//DataSet
		private TextView txSei;
		private TextView txMei;

		TextView SelectedGameTitle;
		TextView MainTitle;

		//起動時処理
		protected override void OnCreate (Android.OS.Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			Platform.Init(this, savedInstanceState);
			//set layout by main.xml
			SetContentView (Resource.Layout.Main);

			//1.ゲーム名タイトル
			SelectedGameTitle = FindViewById<TextView> (Resource.Id.SelectedGameTitle);
			MainTitle = FindViewById<TextView> (Resource.Id.MainTitle);

			rad1 = FindViewById<RadioButton> (Resource.Id.rad1);
			rad2 = FindViewById<RadioButton> (Resource.Id.rad2);
			rad3 = FindViewById<RadioButton> (Resource.Id.rad3);
			rad4 = FindViewById<RadioButton> (Resource.Id.rad4);
			rad1.Click += delegate(object e, EventArgs v) { rad_Click(1); };
			rad2.Click += delegate(object e, EventArgs v) { rad_Click(2); };
			rad3.Click += delegate(object e, EventArgs v) { rad_Click(3); };
			rad4.Click += delegate(object e, EventArgs v) { rad_Click(4); };

			StartButton = FindViewById<Button> (Resource.Id.StartButton);
			HelpButton = FindViewById<Button> (Resource.Id.HelpButton);
			StartButton.Click += delegate(object e, EventArgs v) { startGame(); };
			HelpButton.Click += delegate(object e, EventArgs v) { WebHelp(); };

			frmMain =  FindViewById<RelativeLayout> (Resource.Id.frmMain);
			frmTitle = FindViewById<RelativeLayout> (Resource.Id.frmTitle);


			kbn1 = FindViewById<Button> (Resource.Id.kbn1);
			kbn2 = FindViewById<Button> (Resource.Id.kbn2);
			kbn3 = FindViewById<Button> (Resource.Id.kbn3);
			kbn1.Click += delegate(object e, EventArgs v) { ZengakuBet(); };
			kbn2.Click += delegate(object e, EventArgs v) { HangakuBet(); };
			kbn3.Click += delegate(object e, EventArgs v) { ChottoBet(); };


			//------------------------ゲーム画面用

			txKake = FindViewById<EditText> (Resource.Id.txKake);
			btnBetStart = FindViewById<Button> (Resource.Id.btnBetStart);
			btnBetStart.Click += delegate(object e, EventArgs v) { btnClick(); };
			txMochi = FindViewById<TextView> (Resource.Id.txMochi);

			txSei = FindViewById<TextView> (Resource.Id.txSei);
			txMei = FindViewById<TextView> (Resource.Id.txMei);


			//メニュー画面設定
			SyokiMenuSettei ();

			// The timer is enabled at creation, but while GamePhase is 0 the switch in onTimer has
			// no case, so ticks do nothing until a bet moves the phase on.
			timer = new System.Timers.Timer();
			timer.Enabled = true;
			timer.AutoReset = true;
			timer.Interval = 80;// 0.08秒毎
			timer.Elapsed+=new ElapsedEventHandler(onTimer);


			mp1 = MediaPlayer.Create(this, Resource.Raw.runcall);
			mp2 = MediaPlayer.Create(this, Resource.Raw.bomb1);

		}


		/// <summary>
		/// Radio button v (1 to 4) selects title Tit[v-1], which LoadData later searches for to
		/// find that game's rows.
		/// </summary>
		private void rad_Click(int v)
		{
			TitleWrite (Tit [v - 1]);
			GameMei = Tit [v - 1];
		}




		/// <summary>
		/// Takes each line starting with "[" as a game title, strips the brackets, stores it in Tit
		/// and labels the first four radio buttons with the first four titles. The loop handles the
		/// current line and then reads the next, continuing while the reader reports more input.
		/// The first title becomes the default selection, and the title screen is shown.
		/// </summary>
		public void SyokiMenuSettei()
		{
			BufferedReader br = new BufferedReader( new InputStreamReader(Assets.Open("onyanko.txt")));
			string s;
			int c = 0;

		try {
				s = br.ReadLine();

				while (br.Ready ()) {

					if (s.StartsWith ("[")) {
						s = s.Replace ("[", "");
						s = s.Replace ("]", "");
						Tit [c++] = s;
						switch (c) {
						case 1:
							rad1.Text = s;
							break;
						case 2:
							rad2.Text = s;
							break;
						case 3:
							rad3.Text = s;
							break;
						case 4:
							rad4.Text = s;
							break;
						}//end of switch

					}//end of if (s.StartsWith("["))

					s = br.ReadLine ();

				}//end of while

				// c counts the titles found, so GameKazu is the index of the last one; for
				// example, 4 titles give 3.
				GameKazu = c - 1;
				br.Close ();

				TitleWrite (Tit [0]);
				GameMei = Tit [0];

			} catch (IOException e) {
				e.PrintStackTrace ();
			}//end of try

		frmTitle.Visibility = ViewStates.Visible;
		frmMain.Visibility = ViewStates.Invisible;

		}//end of fun


		/// <summary>
		/// Shows the title with a suffix on the menu screen and unchanged on the game screen.
		/// </summary>
		public void TitleWrite(string S)
		{
			SelectedGameTitle.Text = S +"\nfor Android";
			MainTitle.Text = S;
			GameTitle = S;
		}

		public void startGame()
		{
			frmTitle.Visibility = ViewStates.Invisible;
			frmMain.Visibility = ViewStates.Visible;
			MainRoutine ();

		}

		/// <summary>
		/// Resets the displayed reels, money and stake, starts the timer and loads rows for the
		/// selected game; the Mochikin field itself is reset only in phase 99.
		/// </summary>
		public void MainRoutine()
		{

			txSei.Text = "";
			txMei.Text = "";
			txMochi.Text = "100";
			txKake.Text = "1";


			timer.Start();
			//データの読み込み
			LoadData();


		}

		private void onTimer(object sender, ElapsedEventArgs e)
		{
			// The timer ticks on a pool thread; views are the UI thread's.
			RunOnUiThread (delegate {
			// GamePhase: 0 is betting, 1 is the surname spinning, 2 is given names cycling, 99 is
			// game over.
			switch (GamePhase)
			{
			case 1:
				MyoujiKurukuru ();
				break;

			case 2:
				// With the 80 ms interval, given names advance every 240 ms.
				Timerag++;

				if (Timerag >= 3) {
					NamaeKurukuru ();
					Timerag = 0;
				}

				break;


			case 99:

				frmTitle.Visibility = ViewStates.Visible;
				frmMain.Visibility = ViewStates.Invisible;

				// Restores the starting state so that the next startGame and LoadData begin from
				// empty reels and Ninzuu -1.
				Mochikin = 100;
				Kakekin = 1;
				GamePhase = 0;
				Ninzuu = -1;
				Timerag = 0;
				GenzainoNamae = -1;
				GenzainoMyouji = 0;
				RandomMyouji = null;
				timer.Stop();

				break;
			}//end of switch
			});

		}//end of fun



		//乱数で回します
		public void MyoujiKurukuru()
		{
			// rnd.Next(Ninzuu + 1) picks any loaded row from 0 to Ninzuu inclusive.
			GenzainoMyouji = rnd.Next (Ninzuu + 1);
			RandomMyouji = Myouji [GenzainoMyouji];
			txSei.Text = RandomMyouji;
		}


		//名前を回します
		public void NamaeKurukuru()
		{
			// Steps through the rows in order, wrapping to 0 after the last one.
			GenzainoNamae++;

			if (GenzainoNamae > Ninzuu) {
				GenzainoNamae = 0;
			}
			txMei.Text = Namae [GenzainoNamae];
		}

		public void btnClick()
		{
			// A non-numeric entry makes TryParse set Kakekin to 0, which the phase 0 check rejects
			// as too small.
			int.TryParse (txKake.Text, out Kakekin);

			switch (GamePhase) {

			default:
				break;

			case 0:


				if (Mochikin < Kakekin) {
					Toast.MakeText (this, "掛け金が多すぎます", ToastLength.Short).Show ();
					return;
				} else if(Kakekin < 1)
				{
					Toast.MakeText (this, "掛け金が少なすぎます", ToastLength.Short).Show ();
					return;
				}
				// The stake is deducted up front; Hantei adds back stake times multiplier only on
				// a win.
				Mochikin = Mochikin - Kakekin;
				txMochi.Text = Mochikin.ToString ();
				GamePhase = 1;
				btnBetStart.Text = "苗字を決定";
				txKake.Focusable=false;
				kbn1.Visibility = ViewStates.Invisible;
				kbn2.Visibility = ViewStates.Invisible;
				kbn3.Visibility = ViewStates.Invisible;
				break;

			case 1:
				// Nothing to fix until the surname reel has drawn.
				if (RandomMyouji == null) {
					break;
				}
				GamePhase = 2;
				btnBetStart.Text = "ストップ!!";
				// Shows the multiplier of the drawn surname's row.
				Toast.MakeText (this, "倍率=" + Bairitu [GenzainoMyouji].ToString (), ToastLength.Short).Show ();
				break;

			case 2:
				// Nothing to stop until a given name has shown.
				if (GenzainoNamae < 0) {
					break;
				}
				GamePhase = 0;
				btnBetStart.Text = "スタート!";
				Hantei ();
				txKake.Focusable=true;
				kbn1.Visibility = ViewStates.Visible;
				kbn2.Visibility = ViewStates.Visible;
				kbn3.Visibility = ViewStates.Visible;
				txKake.FocusableInTouchMode = true;

				// Phase 99 is handled on the next timer tick, which returns to the title screen.
				if (Mochikin <= 0) {
					GamePhase = 99;
					Toast.MakeText (this, "持ち金が0になりました。", ToastLength.Short).Show ();
				}

				break;

			}//end of switch




		}//end of fun

		/// <summary>
		/// Skips lines until one contains the selected title, then parses each following line as
		/// "multiplier,surname,given name" until a line starting with "//".
		/// </summary>
		public void LoadData()
		{
		BufferedReader br = new BufferedReader( new InputStreamReader(Assets.Open("onyanko.txt")));

			try {
				String s = br.ReadLine ();
				bool boFlag = true;
				while (boFlag) {
					if(s.Contains(GameMei)){
						boFlag = false;
					}else{
						s = br.ReadLine ();
					}
				}

				boFlag = true;
				while (boFlag) {
					// Ninzuu is incremented before each read, so it runs one past the last row
					// when the "//" line arrives; for example, three rows leave it at 3, and the
					// subtraction below makes it 2.
					Ninzuu++;
					s = br.ReadLine ();
					if (s.StartsWith ("//")) {
						boFlag = false;

					} else {
						String[] strArray = s.Split (',');
						Bairitu [Ninzuu] = int.Parse (strArray [0]);
						Myouji [Ninzuu] = strArray [1];
						Namae [Ninzuu] = strArray [2];
					}//end of if
				}//end of while

				br.Close ();
				Ninzuu = Ninzuu - 1;
			} catch (IOException e) {
				e.PrintStackTrace ();
			}//end of try
		}

		public void ZengakuBet()
		{
			Kakekin = Mochikin;
			txKake.Text = Kakekin.ToString();
		}


		public void HangakuBet()
		{
			// Integer division rounds down, so 45 gives a stake of 22.
			Kakekin = Mochikin / 2;
			txKake.Text = Kakekin.ToString();
		}

		public void ChottoBet()
		{
			// With less than 10 money this gives 0, which btnClick then rejects.
			Kakekin = Mochikin / 10;
			txKake.Text = Kakekin.ToString();
		}

		/// <summary>
		/// Wins when the row of the given name it stopped on holds the same surname as the one
		/// drawn. The payout uses that row's multiplier; for example, a stake of 10 at multiplier 5
		/// adds 50, after the 10 was already deducted. One sound plays for a win and another for a
		/// loss.
		/// </summary>
		public void Hantei()
		{

			if (RandomMyouji.Equals(Myouji [GenzainoNamae])) {

				mp1.Start ();
				Mochikin = Mochikin + (Kakekin * Bairitu [GenzainoNamae]);
				txMochi.Text = Mochikin.ToString ();
				Toast.MakeText (this, "正解!!", ToastLength.Short).Show ();

			} else {
				mp2.Start ();
				Toast.MakeText (this, "残念!!", ToastLength.Short).Show ();

			}

		}

		/// <summary>
		/// Opens the help page in whichever app handles view intents for the URI.
		/// </summary>
		public void WebHelp()

		{

			//openUri設定
			Android.Net.Uri openUri = Android.Net.Uri.Parse("http://help.example/webhelp/onyanko.html");
			//Intent生成
			Android.Content.Intent i = new Android.Content.Intent(Android.Content.Intent.ActionView, openUri);
			//Activity起動
			StartActivity(i);

		}

		/// <summary>
		/// Forwards permission results to Xamarin.Essentials, which Platform.Init set up in
		/// OnCreate, before the base handling.
		/// </summary>
		public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
		{
			Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);

			base.OnRequestPermissionsResult(requestCode, permissions, grantResults);

		}

	}

}
