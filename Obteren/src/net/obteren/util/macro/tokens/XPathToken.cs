/*
 * Implements the two-argument XPath(xml, xpath) macro function. Both arguments are evaluated to
 * scalars. The XML text is loaded as a data source, and the XPath is run by building an out tag
 * and asking that data source's root node for its output. Bad argument types return
 * spreadsheet-style error strings, and data source failures surface as EquationException.
 */
namespace net.obteren.util.macro.tokens
{
	using DataSourceNode = net.obteren.datasource.DataSourceNode;
	using DataSourceProvider = net.obteren.datasource.DataSourceProvider;
	using EquationException = net.obteren.env.EquationException;
	using ObterenException = net.obteren.env.ObterenException;
	using ObterenWrapper = net.obteren.env.ObterenWrapper;
	using OutTag = net.obteren.tags.OutTag;
	using ReportProperties = net.obteren.xmlreport.ReportProperties;
	using Locale = java.util.Locale;
	using NotSupportedException = java.lang.UnsupportedOperationException;
	using IKVM.Attributes;
	using IKVM.Runtime;
    
	public class XPathToken : FuncToken
	{
		public XPathToken() : base(1)
		{
			functionName = "XPath";
			functionFullName = "XPath(xml,xpath)";
			functionDescription = "Performs an XPath select.";
            numberOfArguments = java.lang.Integer.valueOf(2);
			argumentName = new string[]{"XML","XPath"};
			argumentDescription = new string[]{"the XML data","the XPath select"};
			argumentType = new string[]{"text","text"};
			category = "Text";
		}
		
		public override bool isUnary()
		{
			return false;
		}
		
		/// <param name="locale">the locale of the values (en-US, fr-CA, etc)
		/// <param name="properties">the report properties
		/// </param>
		/// <summary> The value of this equation.
		/// </summary>
		/// <exception cref="EquationException">If there is a problem evaluating the equation.
		/// </exception>
		internal override System.Object evalIn(DataSourceNode evalNode, DataSourceNode[] fixedNodes, Locale locale, ReportProperties properties)
		{
			// Fewer than two arguments is an error, but extra arguments are ignored because only
			// tokens 0 and 1 are read.
			if (this.tokens.size() < 2)
			{
				System.String mess = "Missing parameter for XPath()";
				int errorId = 1;
				throw new EquationException(mess, errorId);
			}
			
			System.Object xml = getToken(0).evalScalar(evalNode, fixedNodes, locale, properties),
                xpathToken = getToken(1).evalScalar(evalNode, fixedNodes, locale, properties);
			// A non-null string from isErrorParams becomes the function's value, and no XPath is
			// run.
			System.String err = isErrorParams(xml, xpathToken);
			if (err != null)
				return err;
            // Both arguments must already be strings, so a number or date argument yields
            // "#VALUE!" rather than being converted.
            if (!(xml is System.String) || !(xpathToken is System.String))
				return "#VALUE!";

            try
            {
                DataSourceProvider ds = ObterenWrapper.createXml20Datasource((string)xml);
                DataSourceNode[] clip = new DataSourceNode[] { ds.getRootNode() };
                // The XPath is placed inside a double-quoted select attribute, so each quote must
                // become &quot; or it would end the attribute early. For example, //a[@b="x"]
                // becomes //a[@b=&quot;x&quot;].
                System.String xpath = ((System.String)xpathToken).Replace("\"", "&quot;");
                OutTag tag = (OutTag)net.obteren.tags.BaseTag.factory("<wr:out select=\"" + xpath + "\"/>", 0,
                    true);
                // The clip array holds only the root node, so the select is evaluated from the
                // root of the parsed XML.
                System.Object result = ds.getRootNode().getOut(tag, clip, locale, macroState);
                if (result == null)
                    return null;
                // A null output is returned as null rather than as text. Any other result is
                // unboxed and then turned into its string form.
                return ObterenWrapper.unbox(result).ToString();
            }
            catch (ObterenException ex)
            {
                // Parse and evaluation failures are rethrown with the same message and error id 1,
                // so callers only handle EquationException.
                int errorId = 1;
                throw new EquationException(ex.getMessage(), errorId);
            }
		}
	}
}
