/*
 * Implements PROPER, which lowercases text and then capitalises each letter that starts a run of
 * letters. evalIn converts its single argument to a string and passes it to toProper. toProper
 * decides what counts as a letter by using a Collator for the report locale.
 */
using System;

using java.text;
using java.util;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.xmlreport;

namespace net.obteren.util.macro.tokens
{
	public class ProperToken : FuncToken
	{

		public static string toProper(string input, Locale locale)
		{
			java.lang.StringBuffer sb = new java.lang.StringBuffer();
			// Lowercasing first means only the first letter of each run ends up uppercase, so
			// "hELLO wORLD" becomes "Hello World".
			input = java.lang.String.instancehelper_toLowerCase(input);
			bool nextIsUpper = true;
			Collator col;
			if (locale != null)
			{
				col = Collator.getInstance(locale);
			}
			else
			{
				col = Collator.getInstance(Locale.getDefault());
			}
			for (int i = 0; i < input.Length; i++)
			{
				int c = input[i];
				string s = java.lang.String.valueOf((char)c);
				// A character counts as a letter when the collator orders it between "a" and "z"
				// inclusive, so which characters qualify depends on the locale's collation.
				if (col.compare(s, "z") <= 0 && col.compare(s, "a") >= 0)
				{
					// This is a-z
					if (nextIsUpper)
					{
						sb.append(java.lang.Character.toUpperCase((char)c));
						nextIsUpper = false;
					}
					else
						sb.append((char)c);
				}
				else
				{
					sb.append((char)c);
					// Any character outside that range makes the next letter uppercase.
					nextIsUpper = true;
				}
			}
			return sb.toString();
		}

		public override bool isUnary()
		{
			return false;
		}

		internal override object evalIn(DataSourceNode ctx, DataSourceNode[] locs, Locale locale, ReportProperties props)
		{
			if (tokens.size() == 0)
			{
				throw new EquationException("Missing parameter for PROPER()", EquationException.WRONG_NUMBER_OF_PARAMETERS);
			}
			object o = getToken(0).evalScalar(ctx, locs, locale, props);
			// A missing value gives #N/A; any other value, numbers included, is used through its
			// string form.
			if (o == null)
			{
				return "#N/A";
			}
			string str = java.lang.Object.instancehelper_toString(o);
			return toProper(str, locale);
		}

		public ProperToken() : base(1)
		{
			functionName = "PROPER";
			functionFullName = "PROPER(text)";
			functionDescription = "Capitalizes the first letter in a text string and any other letters in text that follow any character other than a letter. Converts all other letters to lowercase letters.";
			numberOfArguments = new java.lang.Integer(1);
			argumentName = new string[]
			{
				"Text"
			};
			argumentDescription = new string[]
			{
				"is the text you want to convert."
			};
			argumentType = new string[]
			{
				"text"
			};
			category = "Text";
		}
	}
}
