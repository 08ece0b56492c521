/*
 * Resolves a named variable at evaluation time. evalIn asks the top data-source node for the
 * variable's values and unboxes each one. It re-parses every string, Integer or BigDecimal element
 * as a formula of its own and stores the evaluated result back in the same slot. The macro state
 * supplies an optional "input" attribute for that nested parsing.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.math;
using java.util;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.xmlreport;
using Runtime_Exception = System.Exception;


namespace net.obteren.util.macro.tokens
{
    public class VariableToken : ValueToken
    {
        /// <summary>
        /// The variable name, used for the lookup and returned by toString.
        /// </summary>
        internal string val;

        public IMacroState macroState;

        [LineNumberTable(new byte[] { 159, 164, 104, 103, 103 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public VariableToken(string val, IMacroState macroState)
        {
            this.val = val;
            this.macroState = macroState;
        }

        /// <summary>
        /// Leaves macroState null, but evalIn reads it for any string, Integer or BigDecimal
        /// element, so it has to be assigned before such values are evaluated.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 160, 104, 103 })]
        public VariableToken(string val)
        {
            this.val = val;
        }

        public override bool isValue()
        {
            return true;
        }

        [Throws(new string[] { "net.obteren.env.EquationException" })]
        [LineNumberTable(new byte[] {
            159, 175, 111, 99, 103, 106, 139, 191, 2, 150,
            104, 127, 0, 159, 15, 155, 147, 110, 229, 47,
            233, 85, 126, 98
        })]
        internal override object evalIn(DataSourceNode topNode, DataSourceNode[] nodeStack, Locale locale, ReportProperties properties)
        {
            object[] objArray;
            try
            {
                // The returned array is modified in place below, and a null result is passed on as
                // null rather than as an error.
                objArray = topNode.getVariableValue(val, nodeStack, locale);
                if (objArray == null)
                    return null;
                for (var index = 0; index < objArray.Length; ++index)
                {
                    objArray[index] = ObterenWrapper.unbox(objArray[index]);
                    // Elements of any other type keep their unboxed value, while an Integer is
                    // turned into its text and parsed as a formula.
                    if (objArray[index] is string || objArray[index] is Integer || objArray[index] is BigDecimal)
                    {
                        Token token;
                        // A string "input" attribute takes precedence over the "${" check, so the
                        // macro state itself is passed only when no such input is set.
                        object input = macroState.getAttributes().get("input");
                        if (input is string)
                            token = MacroEvaluator.createToken(objArray[index].ToString(), true, false, properties, (string)input, null);
                        else if (objArray[index] is string && ((string)objArray[index]).Contains("${"))
                            token = MacroEvaluator.createToken(objArray[index].ToString(), true, false, properties, macroState);
                        else
                            token = MacroEvaluator.createToken(objArray[index].ToString(), true, false, properties);
                        var obj = token.evalScalar(topNode, nodeStack, locale, properties);
                        objArray[index] = obj;
                    }
                }
            }
            catch (DataSourceException ex)
            {
                // Only DataSourceException is wrapped, with the variable name, and an
                // EquationException from a nested evaluation propagates as it is.
                throw new EquationException("Problem evaluating variable: " + val, ex, EquationException.VARIABLE_SUBSTITUTION_ERROR);
            }
            return objArray;
        }

        public override string toString()
        {
            return val;
        }
    }
}
