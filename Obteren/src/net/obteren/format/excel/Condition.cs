/*
 * Parses a numeric condition such as ">=100" into one of six comparison operators and a threshold,
 * then tests values against it. The constructor reads one or two leading operator characters and
 * parses the rest as a double. Bad syntax is reported as `IllegalArgumentException`.
 */
using System;


namespace net.obteren.format.excel
{
    public class Condition : java.lang.Object
    {
        private const int OP_EQ = 0;
        private const int OP_GT = 1;
        private const int OP_GTE = 2;
        private const int OP_LT = 3;
        private const int OP_LTE = 4;
        private const int OP_NEQ = 5;
        private int @operator;
        private double value;

        /// <summary>
        /// Examples: "=5" gives EQ 5, "&lt;3.5" gives LT 3.5, "&lt;=0" gives LTE 0, "&lt;&gt;0"
        /// gives NEQ 0. The spec needs at least two characters; a spec such as "&lt;" fails at
        /// `charAt(1)` with an index exception, not `IllegalArgumentException`.
        /// </summary>
        public Condition(string conditionSpec)
        {
            char c = global::java.lang.String.instancehelper_charAt(conditionSpec, 0);
            switch (c)
            {
            case '=':
                @operator = OP_EQ;
                break;
            case '>':
                @operator = OP_GT;
                break;
            case '<':
                @operator = OP_LT;
                break;
            default:
                throw new global::java.lang.IllegalArgumentException("Invalid condition.");
            }
            // Two-character operators are chosen from the second character. "==" and "=>" are
            // rejected. For ">>5" the start stays at 1, so ">5" fails to parse.
            char next = global::java.lang.String.instancehelper_charAt(conditionSpec, 1);
            int start = 1;
            if (next == '=')
            {
                switch (@operator)
                {
                case OP_GT:
                    @operator = OP_GTE;
                    start = 2;
                    break;
                case OP_LT:
                    @operator = OP_LTE;
                    start = 2;
                    break;
                default:
                    throw new global::java.lang.IllegalArgumentException("Invalid condition.");
                }
            }
            else if (next == '>' && @operator == OP_LT)
            {
                @operator = OP_NEQ;
                start = 2;
            }
            // Everything after the operator must parse as a double; ">=" leaves "" and is
            // rejected, with the `NumberFormatException` kept as the cause.
            string number = global::java.lang.String.instancehelper_substring(conditionSpec, start);
            try
            {
                value = global::java.lang.Double.parseDouble(number);
            }
            catch (global::java.lang.NumberFormatException ex)
            {
                throw new global::java.lang.IllegalArgumentException("Invalid condition.", ex);
            }
        }

        /// <summary>
        /// Compares with exact double equality for EQ and NEQ, so 0.1 + 0.2 does not satisfy
        /// "=0.3". The default branch cannot be reached from the constructor, which sets only the
        /// six operators.
        /// </summary>
        public virtual bool isSatisfied(double v)
        {
            switch (@operator)
            {
            case OP_EQ:
                return v == value;
            case OP_GT:
                return v > value;
            case OP_GTE:
                return v >= value;
            case OP_LT:
                return v < value;
            case OP_LTE:
                return v <= value;
            case OP_NEQ:
                return v != value;
            default:
                string message = "An internal error lead to an illegal operator for condition.";
                throw new global::java.lang.RuntimeException(message);
            }
        }
    }
}
