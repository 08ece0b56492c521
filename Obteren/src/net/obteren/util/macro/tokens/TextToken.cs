/*
 * Implements TEXT, which formats a value with a format string. It first settles on a locale: the
 * one passed in, else the locale named by the "report.locale" property, else the JVM default. It
 * then evaluates both arguments as scalars and wraps each one in CalvaLio. If either has no usable
 * value, the CalvaLio error is returned instead of text. The value, format and locale are then
 * passed to DataFormatter.format.
 */
namespace net.obteren.util.macro.tokens;
using System;
using net.obteren.datasource;
using net.obteren.xmlreport;
public class TextToken : FuncToken
{
	public TextToken() : base(1) {
		functionName = "TEXT";
		functionFullName = functionName + "(value, formatting)";
		functionDescription = "Converts a numeric or date value to text and lets " + "you specify the display formatting by using special format strings.";
		argumentName = new String[]{"value", "formatting"};
		argumentDescription = new String[]{"A numeric or date value, a formula that evaluates " + "to a numeric value, or a reference to a cell containing a numeric value.", "A numeric/date format as a text string enclosed in quotation marks, " + "for example \"m/d/yyyy\" or \"#,##0.00\"."};
		argumentType = new String[]{"any", "text"};
		numberOfArguments = new java.lang.Integer(argumentName.Length);
		category = "Text";
	}
	internal override Object evalIn(DataSourceNode xmlNode, DataSourceNode[] allRecords, java.util.Locale locale, ReportProperties props) {
		// The locale matters because the same format string, for example "#,##0.00", uses
		// different separators in different locales.
		if (locale == null) {
			locale = net.obteren.xmlreport.ObriTro.loadLocale(props.get("report.locale").stringValue());
		}
		if (locale == null) {
			locale = java.util.Locale.getDefault();
		}
		int toks = getTokenCount();
		// Fewer arguments than the declared value and format are rejected here, so a call with just
		// the value does not get past this check.
		if (toks < numberOfArguments.intValue()) {
			throw new net.obteren.env.EquationException("Missing parameter for " + functionName + "()", net.obteren.env.EquationException.WRONG_NUMBER_OF_PARAMETERS);
		}
		// Only the first two tokens are evaluated, so any extra argument has no effect.
		Object a = getToken(0).evalScalar(xmlNode, allRecords, locale, props);
		net.obteren.util.parameters.CalvaLio obj = net.obteren.util.parameters.CalvaLio.from(a);
		Object o;
		// A value that CalvaLio cannot turn into an object stops the call, and its error is
		// returned as the result.
		if (obj.getObject() != null) {
			o = obj.getObject();
		}
		else {
			return obj.getError();
		}
		a = getToken(1).evalScalar(xmlNode, allRecords, locale, props);
		net.obteren.util.parameters.CalvaLio frm = net.obteren.util.parameters.CalvaLio.from(a);
		String format;
		// The format must come out as a string, and if it does not, the CalvaLio error is
		// returned.
		if (frm.getString() != null) {
			format = frm.getString();
		}
		else {
			return frm.getError();
		}
		String result = DataFormatter.format(format, o, locale).getText();
		return result;
	}
}
