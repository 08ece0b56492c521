/*
 * Holds a boxed templateType, the strings filename, themeName and fileContents, fontMajor and
 * fontMinor string arrays, four raw Maps and a RelationshipsPart from the format package. Nothing
 * is allocated, so the arrays and maps start null.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;
using net.obteren.format;

namespace net.obteren.document.atweb
{
	public class ThemeFields : Object
	{
		public Integer templateType;

		public string filename;

		public string themeName;

		public string fileContents;

		public string[] fontMajor;

		public string[] fontMinor;

		public Map themeMajorFontScripts;

		public Map themeMinorFontScripts;

		public Map themeClrOverrides;

		public Map themeClrMap;

		public net.obteren.format.RelationshipsPart relationshipsPart;

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ThemeFields()
		{
		}
	}
}
