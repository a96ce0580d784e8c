// The app's resource ids, in the form that aapt gives them.

namespace onyankoslot
{
	public partial class Resource
	{
		public partial class Id
		{
			public const int frmTitle = 0x7f070000;
			public const int SelectedGameTitle = 0x7f070001;
			public const int rad1 = 0x7f070002;
			public const int rad2 = 0x7f070003;
			public const int rad3 = 0x7f070004;
			public const int rad4 = 0x7f070005;
			public const int StartButton = 0x7f070006;
			public const int HelpButton = 0x7f070007;
			public const int frmMain = 0x7f070008;
			public const int MainTitle = 0x7f070009;
			public const int txSei = 0x7f07000a;
			public const int txMei = 0x7f07000b;
			public const int txMochi = 0x7f07000c;
			public const int txKake = 0x7f07000d;
			public const int kbn1 = 0x7f07000e;
			public const int kbn2 = 0x7f07000f;
			public const int kbn3 = 0x7f070010;
			public const int btnBetStart = 0x7f070011;
		}

		public partial class Layout
		{
			public const int Main = 0x7f030000;
		}

		public partial class Raw
		{
			public const int bomb1 = 0x7f040000;
			public const int runcall = 0x7f040001;
		}
	}
}
