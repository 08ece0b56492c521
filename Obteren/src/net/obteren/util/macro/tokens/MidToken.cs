using System.Linq;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.datetime;
using net.obteren.util.number;
using ReportProperties = net.obteren.xmlreport.ReportProperties;
namespace net.obteren.util.macro.tokens
{
	/// <summary>
	/// The Mid Token takes three arguments and is replaced in the evaluation with a string value of that part of the string (first param)
	/// defined by the start position and length (2nd and 3rd params).
	/// </summary>
	/// <seealso cref= Token#finish() </seealso>
	public class MidToken : FuncToken
	{

		public MidToken() : base(1)
		{
            functionName = "MID";
			functionFullName = "MID(text,start_num,num_chars)";
			functionDescription = "Returns the characters from the middle of a text string, given a starting position and length.";
			numberOfArguments = java.lang.Integer.valueOf(3);
			argumentName = new string[] {"Text", "Start_num", "Num_chars"};
			argumentDescription = new string[] {"is the text string from which you want to extract characters.", "is the position of the first character you want to extract. The first character in Text is 1.", "specifies how many characters to return from Text."};
			argumentType = new string[] {"text", "number", "number"};
			category = "Text";
		}

		public override bool isUnary()
		{
			return false;
		}

		/// <summary>
		/// Returns the value of this expression on the given data set.
		/// </summary>
        /// <param name="rootContext">Root context we're in.</param>
        /// <param name="docNode">Node (eg, field in top level that this script is associated with) we're on.</param>
		/// <returns> the reference node for this object, or null if none.</returns>
		/// <exception cref="net.obteren.env.EquationException"> an equation error occurred. </exception>
        internal override object evalIn(DataSourceNode rootContext, DataSourceNode[] docNode, java.util.Locale locale, ReportProperties props)
        {
			if (tokens.size() == 0)
			{
				string err = "Missing parameter for substring()";
				throw new EquationException(err, EquationException.WRONG_NUMBER_OF_PARAMETERS);
			}
			// A wrong argument count does not throw. It returns a one-element array holding
			// "#N/A", unlike the plain "#N/A" string returned further down.
			if (tokens.size() != 3)
			{
                return new object[] {"#N/A"};
			}
			object parameter = getToken(0).evalScalar(rootContext, docNode, locale, props);
			if (parameter == null)
			{
				return new object[] {"#N/A"};
			}
			string sSrch = parameter.ToString();
			object objFrom = getToken(1).evalScalar(rootContext, docNode, locale, props);
			if (!(objFrom is java.lang.Number))
			{
				return new object[] {"#N/A"};
			}
			java.lang.Number numFrom = (java.lang.Number) objFrom;
			object objTo = getToken(2).evalScalar(rootContext, docNode, locale, props);
			if (!(objTo is java.lang.Number))
			{
				return new object[] {"#N/A"};
			}
			java.lang.Number numTo = (java.lang.Number) objTo;
            // Start and length are truncated with intValue. A start beyond the text gives an empty
            // string. For example, MID("abc",5,1) returns "".
            if (numFrom.intValue() > sSrch.Length)
            {
			  return "";
            }
		    // When the requested range runs past the end, the result is the rest of the text. For
		    // example, MID("abcdef",4,10) returns "def".
		    if (numFrom.intValue() >= 1 && numFrom.intValue() <= sSrch.Length && numFrom.intValue() + numTo.intValue() > sSrch.Length)
            {
                return sSrch.Substring(numFrom.intValue() - 1);
            }
            else if (numFrom.intValue() < 1 || numTo.intValue() < 0)
            {
			  return "#N/A";
            }
            
            // Start is 1-based. For example, MID("abcdef",2,3) returns "bcd".
            return sSrch.Substring(numFrom.intValue() - 1, numTo.intValue());
        }
    }
}
