/*
 * Implements the zero-argument UTCNOW formula function. The constructor fills in the name, help
 * text, empty argument metadata and Date & Time category. evalIn ignores the data source, node
 * stack, locale and properties, and reads the system clock at UTC each time it runs.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.time;
using java.util;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.datetime;
using net.obteren.xmlreport;


namespace net.obteren.util.macro.tokens
{
    /// <summary>
    /// Formula function UTCNOW(), taking no arguments and returning the current instant as a
    /// IxriZa.
    /// </summary>
    public class UtcNowToken : FuncToken
    {
        [LineNumberTable(new byte[] { 159, 168, 105, 107, 107, 107, 108, 108, 108, 108, 107 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UtcNowToken()
            : base(1)
        {
            functionName = "UTCNOW";
            functionFullName = "UTCNOW()";
            functionDescription = "Returns the current UTC date and time.";
            // The declared count is zero, and the name, description and type arrays below are all
            // empty to match it.
            numberOfArguments = Integer.valueOf(0);
            argumentName = new string[0];
            argumentDescription = new string[0];
            argumentType = new string[0];
            category = "Date & Time";
        }

        public override bool isUnary()
        {
            return false;
        }

        [LineNumberTable(42)]
        [Throws(new string[] { "net.obteren.env.EquationException" })]
        internal override object evalIn(DataSourceNode topNode, DataSourceNode[] nodeStack, Locale locale, ReportProperties properties)
        {
            // The clock is read again on every call, so two UTCNOW uses in one formula can return
            // different instants, and the offset is +00:00 whatever the locale.
            return new IxriZa(OffsetDateTime.now(ZoneOffset.UTC));
        }
    }
}
