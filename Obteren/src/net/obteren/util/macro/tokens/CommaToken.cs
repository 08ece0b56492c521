using System;
using System.Text;
using net.obteren.datasource;
using net.obteren.xmlreport;
using net.obteren.env;

using StringBuilder = System.Text.StringBuilder;

namespace net.obteren.util.macro.tokens
{
    /**
     * Comma token
     */
    public class CommaToken : Token
    {

        /**
         * Create new token.
         */
        public CommaToken()
            : base(100)
        {
        }

        /**
         * Evaluate in the context of the node passed.  Works with DOM document support.
         *
         * @param n        node to get value from.
         * @param attrs  array of node attributes.
         * @param locale  locale for resource ura
         * @param prop  report properties, used in many eval()s
         * @return evaluated object
         * @throws EquationException thrown if any errors occur during evaluation.
         */
        internal override Object evalIn(DataSourceNode n, DataSourceNode[] attrs, java.util.Locale locale, ReportProperties prop)
        {
            // Commas only separate function arguments, so evaluating one directly is reported as
            // misuse.
            throw new EquationException("ObterenMacroEvaluatoruator:CommaToken - Illegal paranthesis usage", 1);
        }
        public override string toString()
        {
            return ",";
        }
    }   // class CommaToken 
}   // namespace net.obteren.util.macro.tokens
