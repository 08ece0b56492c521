using System;
using System.Text;
using net.obteren.datasource;
using net.obteren.xmlreport;
using net.obteren.util.number;
using net.obteren.env;

using StringBuilder = System.Text.StringBuilder;

namespace net.obteren.util.macro.tokens
{
    /**
     * Base64Decode token
     */
    public class Base64DecodeToken : FuncToken
    {

        /**
         * Create new token.
         */
        public Base64DecodeToken()
            : base(1)
        {
            functionName = "BASE64DECODE";
            functionFullName = "BASE64DECODE(pic)";
            functionDescription = "Decodes base 64 encoded image.";
            numberOfArguments = java.lang.Integer.valueOf(1);
            argumentName = new String[] { "Encoded Image" };
            argumentDescription = new String[] { "Image byte array." };
            argumentType = new String[] { "text" };
            category = "Math & Trig";
        }

        /**
         * True if unary operator.  Not applicable to most functions.
         * (+,-)
         *
         * @return true/false
         */
        public override bool isUnary()
        {
            return false;
        }

        /**
         * Evaluate in the context of the node passed.  Works with DOM document support.
         *
         * @param n        node to get value from.
         * @param attrs  array of node attributes.
         * @param locale  locale for resourceura
         * @param prop  report properties, used in many eval()s
         * @return evaluated object
         * @throws EquationException thrown if any errors occur during evaluation.
         */
        internal override Object evalIn(DataSourceNode n, DataSourceNode[] attrs, java.util.Locale locale, ReportProperties prop)
        {
            // Exactly one argument is declared, so an absent one is a parse-level error rather
            // than a cell error.
            if (tokens.size() == 0)
                throw new EquationException("Missing parameter for BASE64DECODE()", EquationException.WRONG_NUMBER_OF_PARAMETERS);
            Object val = getToken(0).evalScalar(n, attrs, locale, prop);
            // A null input yields the spreadsheet not-available error, not an empty image.
            if (val == null)
                return "#N/A";		    // not available - NA is how Excel returns just this
            string ret = isErrorParams(val);
            if (ret != null)
                return ret;

            // Text and raw byte input are both decoded; the result is always wrapped in a
            // one-element Object array.
            if (val is string)
            {
                byte[] decoded = org.apache.commons.codec.binary.Base64.decodeBase64((String)val);
                return new Object[] { decoded };
            }
            else if (val is byte[])
            {
                byte[] decoded = org.apache.commons.codec.binary.Base64.decodeBase64((byte[])val);
                return new Object[] { decoded };
            }
            else if (val is java.io.InputStream)
            {
                try
                {
                    TRAP.trap();
                    // A stream is read fully into memory before decoding; a read failure becomes
                    // an EquationException with code 4.
                    byte[] bytes = org.apache.commons.io.IOUtils.toByteArray((java.io.InputStream)val);
                    byte[] decoded = org.apache.commons.codec.binary.Base64.decodeBase64(bytes);
                    return new Object[] { decoded };
                }
                catch (java.io.IOException ioe)
                {
                    throw new EquationException("Base64Decode() could not read stream", ioe, 4);
                }   // catch
            }
            else
            {
                String err = "BASE64DECODE() can only decode a String or byte[]. Was passed a parameter of type " + val.GetType().FullName;
                throw new EquationException(err, EquationException.INVALID_PARAMETER_TYPE);
            }
        }   // evalIn()
    }   // class
}   // namespace net.obteren.util.macro.tokens
