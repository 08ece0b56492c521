/*
 * Stores one character code for vertical alignment in the base AlignProperty and converts it to
 * and from the attribute strings of Word and Excel. The two parse methods turn names into codes,
 * and the justify methods switch on the stored code to give names back. The two formats share top,
 * center and bottom. Word adds absolute, inside and outside, while Excel adds distributed. A code
 * read from one format may therefore have no name in the other. Unmatched input reaches
 * AssertException._assert(false), and if that returns, top is used.
 */
using System;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using net.obteren.util;
using String = java.lang.String;
namespace net.obteren.document
{
	[Serializable]
	public sealed class VertAlignProperty : AlignProperty
	{
		/// <summary>
		/// These characters are the whole state; every parse method returns one of them and every
		/// justify method switches on them.
		/// </summary>
		public const char ALIGN_VERT_TOP = 't';
		
		public const char ALIGN_VERT_CENTER = 'c';
		
		public const char ALIGN_VERT_BOTTOM = 'b';
		
		public const char ALIGN_VERT_BOTH = 'j';
		
		public const char ALIGN_VERT_DISTRIBUTE = 'd';
		
		public const char ALIGN_VERT_ABSOLUTE = 'a';
		
		public const char ALIGN_VERT_INSIDE = 'i';
		
		public const char ALIGN_VERT_OUTSIDE = 'o';
		
		/// <summary>
		/// Defaults to top alignment.
		/// </summary>
		[LineNumberTable(new byte[]
			{
				12, 106
			})]
		public VertAlignProperty() : base(ALIGN_VERT_TOP)
		{
		}
		
		/// <summary>
		/// Copies only the code, which AlignProperty holds.
		/// </summary>
		[LineNumberTable(new byte[]
			{
				30, 105
			})]
		public VertAlignProperty(VertAlignProperty src) : base(src)
		{
		}

		/// <summary>
		/// An alignment with one of the ALIGN_VERT_* codes (or ALIGN_NOT_SPECIFIED).
		/// </summary>
		public VertAlignProperty(char value) : base(value)
		{
		}

        [LineNumberTable(new byte[]
            {
                40, 109, 131, 109, 131, 109, 131, 109, 131, 109, 
                131, 109, 131, 109, 163, 102
            })]
		public static char parseDocxVertAlign(string val)
		{
			// Word's "both" maps to 'j'; there is no "distributed" entry, so Word text never
			// yields 'd'.
			if (String.instancehelper_equals(val, "top"))
				return 't';
			if (String.instancehelper_equals(val, "center"))
				return 'c';
			if (String.instancehelper_equals(val, "bottom"))
				return 'b';
			if (String.instancehelper_equals(val, "both"))
				return 'j';
			if (String.instancehelper_equals(val, "absolute"))
				return 'a';
			if (String.instancehelper_equals(val, "inside"))
				return 'i';
			if (String.instancehelper_equals(val, "outside"))
				return 'o';
			// Reached by any name not listed above; the 't' return only matters if the assertion
			// returns.
			AssertException._assert(false);
			return 't';
		}
		
		[LineNumberTable(new byte[]
			{
				71, 159, 65, 134, 134, 134, 134, 134, 134, 166, 
				102
			})]
		public string getDocxJustify()
		{
			// 'd' has no Word name and falls to the asserting default.
			switch (value)
			{
				
				case 'j':
				{
					return "both";
				}
				
				case 'b':
				{
					return "bottom";
				}
				
				case 'c':
				{
					return "center";
				}
				
				case 't':
				{
					return "top";
				}
				
				case 'a':
				{
					return "absolute";
				}
				
				case 'i':
				{
					return "inside";
				}
				
				case 'o':
				{
					return "outside";
				}
				
				default:
				{
					AssertException._assert(false);
					return "top";
				}
				
			}
		}
		
		[LineNumberTable(new byte[]
			{
				99, 109, 131, 109, 131, 109, 131, 109, 131, 109, 
				163, 102
			})]
		public static char parseXlsxVertAlign(string val)
		{
			if (String.instancehelper_equals(val, "top"))
				return 't';
			if (String.instancehelper_equals(val, "center"))
				return 'c';
			if (String.instancehelper_equals(val, "bottom"))
				return 'b';
			// Excel's "justify" shares code 'j' with Word's "both", so a value read from one
			// format is written as "both" to Word and "justify" to Excel.
			if (String.instancehelper_equals(val, "justify"))
				return 'j';
			// 'd' is only ever produced here, so it comes from Excel input or the char
			// constructor.
			if (String.instancehelper_equals(val, "distributed"))
				return 'd';
			AssertException._assert(false);
			return 't';
		}
		
		[LineNumberTable(new byte[]
			{
				124, 159, 18, 134, 134, 134, 134, 166, 102
			})]
		public string getXlsxJustify()
		{
			// Codes 'a', 'i' and 'o' have no Excel name and fail the assertion.
			switch (getValue())
			{
				
				case 'b':
				{
					return "bottom";
				}
				
				case 'c':
				{
					return "center";
				}
				
				case 'd':
				{
					return "distributed";
				}
				
				case 'j':
				{
					return "justify";
				}
				
				case 't':
				{
					return "top";
				}
				
				default:
				{
					AssertException._assert(false);
					return "top";
				}
				
			}
		}
		
		/// <summary>
		/// Non-asserting variant: both, absolute and distribute quietly become top.
		/// </summary>
		public string getDocxJustifyBasic()
		{
			// Only 'b', 'c', 't', 'i' and 'o' keep their own name here.
			switch (value)
			{
				
				case 'b':
				{
					return "bottom";
				}
				
				case 'c':
				{
					return "center";
				}
				
				case 't':
				{
					return "top";
				}
				
				case 'i':
				{
					return "inside";
				}
				
				case 'o':
				{
					return "outside";
				}
				
				default:
				{
					return "top";
				}
				
			}
		}
		
		/// <summary>
		/// Has no fields of its own, so all restored state belongs to AlignProperty.
		/// </summary>
		[HideFromJava]
		protected VertAlignProperty(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
    }
}
