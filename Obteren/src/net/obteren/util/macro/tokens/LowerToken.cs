using System;
using net.obteren.datasource;
using net.obteren.env;
using ReportProperties = net.obteren.xmlreport.ReportProperties;
namespace net.obteren.util.macro.tokens
{
	/// <summary>
	/// The Lower Token takes one argument and is replaced in the evaluation with a string equal to the argument converted to lowercase.
	/// </summary>
	/// <seealso cref= Token#finish() </seealso>
	public class LowerToken : FuncToken 
	{
		public LowerToken() : base(1)
		{
            functionName = "LOWER";
			functionFullName = "LOWER(text)";
			functionDescription = "Converts all letters in a text string to lowercase.";
			numberOfArguments = java.lang.Integer.valueOf(1);
			argumentName = new string[] {"Text"};
			argumentDescription = new string[] {"is the text you want to convert to lowercase."};
			argumentType = new string[] {"text"};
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
		/// <exception cref="EquationException"> an equation error occurred. </exception>
		internal override object evalIn(DataSourceNode rootContext, DataSourceNode[] docNode, java.util.Locale locale, ReportProperties props)
        {
			// Having no argument is a parse-level error and throws. Having a null value is not: it
			// yields an empty string.
			if (tokens.size() == 0)
			{
				string err = "Missing parameter for LOWER()";
				throw new EquationException(err, EquationException.WRONG_NUMBER_OF_PARAMETERS);
			}
			object parameter = getToken(0).evalScalar(rootContext, docNode, locale, props);
			if (parameter == null)
			{
				return "";
			}
			// ToString is applied to any scalar, so numbers and dates are lowercased in their text
			// form. ToLower uses the current culture, not the locale argument.
			string sSrch = parameter.ToString();
            if (sSrch == null)
			{
				return "";
			}
			return sSrch.ToLower();
        }
    }
}
