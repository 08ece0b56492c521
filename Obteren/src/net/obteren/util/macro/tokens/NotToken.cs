/*
 * Implements the unary ! operator. It evaluates its only operand, returns error strings as they
 * are, treats null as false, converts the value through LogicToken.convert and returns the
 * inverted Boolean.
 */
using System;
using net.obteren.xmlreport;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.util.macro;

namespace net.obteren.util.macro.tokens
{
    /// <summary>
    /// Token for performing a logical not on a boolean.
    /// </summary>
	public class NotToken : LogicToken
	{
        /// <summary>
        /// constructor
        /// </summary>
        public NotToken () : base(5)
		{
		}

        public override bool isUnary()
        {
            return true;
        }

        internal override object evalIn(DataSourceNode dataNode, DataSourceNode[] context, java.util.Locale locale, ReportProperties context2) 
		{
			// A second operand is rejected because logical not works on a single operand.
			if (getToken(1) != null)
				throw new EquationException("ObterenMacroEvaluatoruator:NotToken - Can only have 1 operand for not", EquationException.WRONG_NUMBER_OF_PARAMETERS);

            object left = getToken(0).evalScalar(dataNode, context, locale, context2);
            // When isErrorParams yields a non-null string, that string becomes the result and no
            // conversion is attempted.
            String err = isErrorParams(left);
            if (err != null)
                return err;

            // Null counts as false, so !null yields TRUE; this check runs before convert, so
            // convert is never given null.
            if (left == null)
                return java.lang.Boolean.TRUE;
            left = LogicToken.convert(left);

            // Any value that convert does not turn into a Boolean raises INVALID_PARAMETER_TYPE.
            if (!(left is java.lang.Boolean))
				throw new EquationException("ObterenMacroEvaluatoruator:NotToken - Can only perform boolean operation on boolean values", EquationException.INVALID_PARAMETER_TYPE);

            return ((java.lang.Boolean)left).booleanValue() ? java.lang.Boolean.FALSE : java.lang.Boolean.TRUE;
		}


        public override String ToString() 
		{
			return "!";
		}
	}
}
