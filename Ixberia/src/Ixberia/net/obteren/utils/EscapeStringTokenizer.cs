/*
 * Splits a string into tokens on any character of a delimiter set, where a backslash makes the
 * next character part of the token, so an escaped delimiter never splits. One token is always read
 * ahead: the constructor and each NextToken read refill nextToken through ReadNextToken, which
 * calls GetNext until it gets a non-empty piece or input runs out.
 */
using System;

namespace Ixberia.net.obteren.utils
{
    public class EscapeStringTokenizer
    {
        // it is your responsiblity to put back any escape chars you need
        // this does remove delimiter and empty tokens

        private readonly string str;
        private readonly string delim;
        private int index;
        /// <summary>
        /// Lookahead token; empty means the input is exhausted, which is what HasMoreTokens tests.
        /// </summary>
        private string nextToken;

        public EscapeStringTokenizer(string str, string delim)
        {
            this.str = str;
            this.delim = delim;
            ReadNextToken();
        }

        public bool HasMoreTokens {get {return nextToken.Length > 0; }}

        public string NextToken
        {
            get
            {
                string tk = nextToken;
                ReadNextToken();
                return tk;
            }
        }

        private void ReadNextToken()
        {
            while (true)
            {
                nextToken = GetNext();
                while (nextToken.Length > 0 && delim.IndexOf(nextToken[0]) != -1)
                    nextToken = nextToken.Substring(1);

                if (nextToken.Length > 0)
                    return;
                // Empty pieces from adjacent delimiters are skipped: for "a,,b" with delimiter ","
                // the second piece is empty, so the loop reads again and gets "b".
                if (index >= str.Length)
                    return;
                Trap.trap();
            }
        }

        private string GetNext()
        {
            int ss = index;
            bool hitDelim = false;
            while (index < str.Length)
            {
                char c = str[index];
                ++index;
                if (c == '\\')
                {
                    // Skips the escaped character; a trailing backslash can push index one past
                    // the end, which the end-of-string branch still handles.
                    ++index;
                    continue;
                }

                if (delim.IndexOf(c) != -1)
                {
                    hitDelim = true;
                    break;
                }
            }

            // hit end of string
            if (index >= str.Length)
            {
                // At end of input, a last character that is an unescaped delimiter is left off the
                // final token.
                if (hitDelim && str.Length > 0 && delim.IndexOf(str[str.Length - 1]) != -1)
                {
                    if (str.Length - ss - 1 <= 0)
                        return String.Empty;

                    return str.Substring(ss, str.Length - ss - 1);
                }
                return str.Substring(ss);
            }

            return str.Substring(ss, index - ss - 1);
        }
    }
}
