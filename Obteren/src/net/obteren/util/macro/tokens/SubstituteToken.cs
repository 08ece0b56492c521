using System;
using System.Collections;
using System.Text.RegularExpressions;

using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.macro;
using net.obteren.xmlreport;

namespace net.obteren.util.macro.tokens
{
	/// <summary>
	/// Substitutes
	/// new_text for old_text in a text string. Use SUBSTITUTE when you want to replace
	/// specific text in a text string; use REPLACE when you want to replace any text that
	/// occurs in a specific location in a text string.
	/// Syntax
	/// SUBSTITUTE(text,old_text,new_text,instance_num)
	/// Text is the text or the reference to a cell containing text for which you want to substitute
	/// characters.
	/// Old_text is the text you want to replace.
	/// Note If you use capital letters for Old_text, SUBSTITUTE will not substitute new characters
	/// if you
	/// use lowercase characters in the text you're looking for. If you don't want to replace
	/// the lowercase text, use a different function, such as REPLACE, which does not
	/// distinguish case.
	/// New_text is the text you want to replace old_text with.
	/// Instance_num specifies that you want to replace old_text with new_text only the
	/// instance_num occurrence of the specified old text. If instance_num is specified,
	/// only that instance of old text is replaced. Otherwise, every occurrence of old_text
	/// in text is changed to new_text.
	/// </summary>
	public class SubstituteToken : FuncToken
	{
		public SubstituteToken() : base(1)
		{
			functionName = "SUBSTITUTE";
			functionFullName = functionName + "(text, old_text, new_text, instance_num)";
			functionDescription = "Replaces each substring of the text with the replacement.";
			argumentName = new System.String[]{"Text", "old_text", "new_text", "instance_num"};
			argumentDescription = new System.String[]{"the text to search within", "the text to search for", "the text to replace with", "which occurrence of old_text you want to replace with new_text(optional)."};
			argumentType = new System.String[]{"text", "text", "text", "number"};
			numberOfArguments = java.lang.Integer.valueOf(argumentName.Length);
			category = "Text";
		}

		/// <summary>
		/// This returns the ordinal index of the n-th match of c, or -1 if there are fewer than n.
		/// For n &lt;= 1 it returns the first match. For example, with "a-b-c", "-" and 2 it
		/// returns 3.
		/// </summary>
		public static int nthOccurrence(System.String str, System.String c, int n)
		{
			var pos = str.IndexOf(c, 0, StringComparison.Ordinal);
			while (n-- > 1 && pos != -1)
				pos = str.IndexOf(c, pos + 1, StringComparison.Ordinal);
			return pos;
		}

		/// <exception cref="net.windward.env.EquationException"></exception>
		internal override System.Object evalIn(DataSourceNode curNode, DataSourceNode[] varCurNodes, java.util.Locale locale, ReportProperties rp)
		{
			int numTokens = getTokenCount();
			// Only the fourth argument, instance_num, may be left out. Fewer than three arguments
			// is an error.
			if (numTokens < numberOfArguments.intValue() - 1)
				throw new net.obteren.env.EquationException("Missing parameter for " + functionName + "()", net.obteren.env.EquationException.WRONG_NUMBER_OF_PARAMETERS);

			System.Collections.IList vals = new System.Collections.ArrayList(numTokens);
			for (int i = 0; i < numTokens; i++)
			{
				Token token = getToken(i);
				// The string value is requested so that operands such as numbers are read as text.
				token.setUseStringVal(true);
				System.Object res = token.evalScalar(curNode, varCurNodes, locale, rp);
				if (res == null)
					return "#N/A";
				vals.Add(res);
			}

			System.String text = vals[0].ToString();
			System.String oldText = vals[1].ToString();
			System.String newText = vals[2].ToString();
			int instance = 0;
			if (this.tokens.size() > 3)
				instance = (((java.lang.Number) vals[3]).intValue());

			var ret = "";
			if(instance == 0)
				ret = Regex.Replace(text, Regex.Escape(oldText), newText.Replace("$", "$$"));
			else
			{ 
				// The occurrence is located with a plain ordinal search, while the replacement
				// below uses the regex. oldText is escaped for the regex so the two agree.
				var index = nthOccurrence(text, oldText, instance);
				if (index == -1)
					return new object[] {"#N/A"};
				ret += text.Substring(0, index);
				// Starting the text at index lets the single regex replacement below hit the n-th
				// occurrence, not the first one.
				text = text.Substring(index);
				ret += new Regex(Regex.Escape(oldText)).Replace(text, newText.Replace("$", "$$"), 1);
			}
			return ret;
		}
	}
}
