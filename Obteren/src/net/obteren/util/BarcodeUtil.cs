namespace net.obteren.util
{
	/// <summary>
	/// Text helpers for barcodes.
	/// </summary>
	public class BarcodeUtil : java.lang.Object
	{
		// The Code 39 characters of ASCII 0 to 127 in full ASCII (extended) Code 39.
		private static readonly string[] CODE39_EXTENDED =
		{
			"%U", "$A", "$B", "$C", "$D", "$E", "$F", "$G", "$H", "$I", "$J", "$K", "$L", "$M", "$N", "$O",
			"$P", "$Q", "$R", "$S", "$T", "$U", "$V", "$W", "$X", "$Y", "$Z", "%A", "%B", "%C", "%D", "%E",
			" ", "/A", "/B", "/C", "/D", "/E", "/F", "/G", "/H", "/I", "/J", "/K", "/L", "-", ".", "/O",
			"0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "/Z", "%F", "%G", "%H", "%I", "%J",
			"%V", "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O",
			"P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z", "%K", "%L", "%M", "%N", "%O",
			"%W", "+A", "+B", "+C", "+D", "+E", "+F", "+G", "+H", "+I", "+J", "+K", "+L", "+M", "+N", "+O",
			"+P", "+Q", "+R", "+S", "+T", "+U", "+V", "+W", "+X", "+Y", "+Z", "%P", "%Q", "%R", "%S", "%T"
		};

		/// <summary>
		/// Rewrites ASCII text into the characters of standard Code 39 that encode it in extended Code
		/// 39, e.g. "a$" becomes "+A/D".
		/// </summary>
		public static string encodeCode39Extended(string text)
		{
			java.lang.StringBuilder result = new java.lang.StringBuilder();
			foreach (char ch in text)
			{
				if (ch > 127)
				{
					throw new java.lang.IllegalArgumentException("Code 39 extended takes only ASCII characters: " + text);
				}
				result.append(CODE39_EXTENDED[ch]);
			}
			return result.toString();
		}
	}
}
