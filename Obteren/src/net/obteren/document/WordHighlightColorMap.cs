/*
 * Registers named highlight colors and their RGB values in the colors table shared through
 * ColorMap, and trims names passed through use. The static constructor fills the table before the
 * first instance is created or a static member is used.
 */
using System;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using net.obteren.env;
using net.obteren.util;
using String = java.lang.String;
namespace net.obteren.document
{
	[Serializable]
	internal class WordHighlightColorMap : ColorMap
	{
		/// <summary>
		/// Entries go into the shared table colors inherited from ColorMap, so they are added once
		/// per type load and a matching name already there would be replaced.
		/// </summary>
		static WordHighlightColorMap()
		{
            ColorMap.colors.put("black", new RgbColor(0, 0, 0));
            ColorMap.colors.put("blue", new RgbColor(0, 0, 255));
            ColorMap.colors.put("cyan", new RgbColor(0, 255, 255));
            ColorMap.colors.put("darkBlue", new RgbColor(0, 0, 139));
            ColorMap.colors.put("darkCyan", new RgbColor(0, 139, 139));
            ColorMap.colors.put("darkGray", new RgbColor(169, 169, 169));
            ColorMap.colors.put("darkGreen", new RgbColor(0, 100, 0));
            ColorMap.colors.put("darkMagenta", new RgbColor(128, 0, 128));
            ColorMap.colors.put("darkRed", new RgbColor(139, 0, 0));
            ColorMap.colors.put("darkYellow", new RgbColor(128, 128, 0));
            ColorMap.colors.put("green", new RgbColor(0, 255, 0));
            ColorMap.colors.put("lightGray", new RgbColor(211, 211, 211));
            ColorMap.colors.put("magenta", new RgbColor(255, 0, 255));
            ColorMap.colors.put("red", new RgbColor(255, 0, 0));
            ColorMap.colors.put("white", new RgbColor(255, 255, 255));
            ColorMap.colors.put("yellow", new RgbColor(255, 255, 0));
		}

	    /// <summary>
	    /// Nothing to set up here, because the static constructor has already filled the table by
	    /// the time an instance exists.
	    /// </summary>
	    [LineNumberTable((ushort) 17)]
	    internal WordHighlightColorMap()
	    {
	    }

	    /// <summary>
	    /// Strips leading and trailing whitespace, so " darkRed " becomes "darkRed" and matches its
	    /// key in the table.
	    /// </summary>
	    [LineNumberTable((ushort) 40)]
	    internal override string use(string a)
	    {
	        return String.instancehelper_trim(a);
	    }

	    /// <summary>
	    /// Serialization constructor; all restoring of state is left to ColorMap.
	    /// </summary>
	    [HideFromJava]
		protected WordHighlightColorMap(SerializationInfo info, StreamingContext context):base(info, context)
		{
		}
	}
}
