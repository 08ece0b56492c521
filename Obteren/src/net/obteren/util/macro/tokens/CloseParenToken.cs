using System;
using net.obteren.datasource;
using net.obteren.xmlreport;
using net.obteren.env;

namespace net.obteren.util.macro.tokens
{
    /**
     * Close Paren token.
     */
    public class CloseParenToken : Token
    {

        /**
         * Create new token.
         */
        public CloseParenToken()
            : base(0)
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
            // A closing parenthesis is consumed by the parser, so reaching evaluation means it was
            // misplaced.
            throw new EquationException("ObterenMacroEvaluatoruator:CloseParenToken - Illegal paranthesis usage", 1);
        }
        /// <summary>
        /// Gives the source text back for display of the expression.
        /// </summary>
        public override string toString()
        {
            return ")";
        }
    }   // class CloseParenToken 
}   // namespace net.obteren.util.macro.tokens
