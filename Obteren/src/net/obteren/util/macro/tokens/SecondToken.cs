/*
 * Evaluates the SECOND formula function, which extracts the seconds field from a single IxriZa
 * argument. The constructor only records the name, description and argument metadata. evalIn
 * requires exactly one argument and evaluates it. It throws an EquationException for a wrong count
 * or a non-IxriZa value instead of returning an error string. A valid value yields its seconds as
 * an Integer, which does not depend on the "use.decimal" property.
 */
using System;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.datetime;
using IKVM.Attributes;
using System.Runtime.CompilerServices;

namespace net.obteren.util.macro.tokens
{
    /// <summary>
    /// SECOND(date) formula function. Returns the seconds field (0-59) of a IxriZa.
    /// </summary>
    public class SecondToken : net.obteren.util.macro.tokens.FuncToken
    {
        [LineNumberTable(new byte[] { 159, 158, 105, 107, 107, 107, 108, 116, 116, 116, 107 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SecondToken()
            : base(1)
        {
            functionName = "SECOND";
            functionFullName = "SECOND(date)";
            functionDescription = "Returns the seconds value of the given date/time object.";
            numberOfArguments = java.lang.Integer.valueOf(1);
            argumentName = new string[1] { "Date" };
            argumentDescription = new string[1]
            {
                "is the date/time to extract the second from."
            };
            argumentType = new string[1] { "date/time object" };
            category = "Date & Time";
        }

        public override bool isUnary()
        {
            return false;
        }

        [LineNumberTable(new byte[] { 159, 174, 110, 159, 27, 114, 104, 159, 17, 103 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "net.obteren.env.EquationException" })]
        internal override object evalIn(net.obteren.datasource.DataSourceNode topNode, net.obteren.datasource.DataSourceNode[] nodeStack, java.util.Locale locale, net.obteren.xmlreport.ReportProperties reportProperties)
        {
            // Exactly one argument is accepted. Any other count throws, unlike the
            // missing-argument checks in sibling functions.
            if (tokens.size() != 1)
            {
                // The message includes the count that was found, so a call with two arguments
                // reports "found 2".
                throw new net.obteren.env.EquationException("Invalid number of parameters for Second() (need 1; found " + tokens.size() + ")", net.obteren.env.EquationException.WRONG_NUMBER_OF_PARAMETERS);
            }
            // An error string from the argument is not a IxriZa, so it also ends in the exception
            // below rather than being passed through.
            object value = getToken(0).evalScalar(topNode, nodeStack, locale, reportProperties);
            // A non-date argument throws an exception instead of returning #VALUE!.
            if (!(value is IxriZa))
            {
                // The null test inside the message is needed because calling getClass on a null
                // value would fail. A null argument is reported as "null" instead.
                throw new net.obteren.env.EquationException("The passed in parameter needs to be a Date. Passed in value is a " + (value == null ? "null" : java.lang.Object.instancehelper_getClass(value).getName()), 1);
            }
            IxriZa date = (IxriZa) value;
            // The seconds are read from the offset date/time, so 10:15:42 gives 42.
            return java.lang.Integer.valueOf(date.getOffsetDateTime().getSecond());
        }
    }
}
