/*
 * Holds the parsing state of one content control, a mode from 0 to 3 and a multi-line flag. A new
 * instance starts at mode 0 with multiLine false, and the copy constructor duplicates both fields.
 */
using java.lang;


namespace net.obteren.format.wordml
{
	public partial class WordMLParser
	{
		internal class SdtStatus : Object
		{
			private const int MODE_SDT_NONE = 0;

			private const int MODE_SDT_RUN = 1;

			private const int MODE_SDT_PARA_BODY = 2;

			private const int MODE_SDT_CELL_BODY = 3;

			/// <summary>
			/// sdtControl.startElement sets 1 for a control inside a run, 3 inside a table cell and
			/// 2 otherwise.
			/// </summary>
			internal int mode;

			internal static int getMode(SdtStatus s) { return s.mode; }
			internal static int setMode(SdtStatus s, int v) { s.mode = v; return v; }

			internal bool multiLine;

			internal SdtStatus(SyntheticAccess unused) : this()
			{
			}

			internal SdtStatus(SdtStatus status, SyntheticAccess unused) : this(status)
			{
			}

			private SdtStatus(SdtStatus status)
			{
				mode = status.mode;
				multiLine = status.multiLine;
			}

			private SdtStatus()
			{
				mode = 0;
				multiLine = false;
			}
		}
	}
}
