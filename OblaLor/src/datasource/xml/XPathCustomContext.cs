/*
 * Supplies an XPath context that resolves $variables from an XsltArgumentList and adds two
 * extension functions, ends-with and matches, reachable only under a prefix mapped to Namespace.
 * ArgList must be set before any expression with a variable is evaluated, because ResolveVariable
 * reads it without a null check. Because XsltContext is a namespace manager, callers register the
 * prefix with AddNamespace(Prefix, Namespace) before compiling expressions. Both functions reduce
 * their arguments to strings through GetStringFromInvokeArgument.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using net.obteren.env;

namespace OblaLor.net.obteren.datasource.xml
{
    public class XPathCustomContext : XsltContext
    {
        public const string Prefix = "windward";
        public const string Namespace = "http://windward.net";

        /// <summary>
        /// One shared instance of each function; ResolveFunction returns these same objects on
        /// every call, and they hold no fields.
        /// </summary>
        private readonly IWindwardContextFunction[] functions = new IWindwardContextFunction[]
            {
                new EndsWithFunction(),
                new MatchFunction()
            };

        public XPathCustomContext(NameTable table)
            : base(table)
        {
        }

        XsltArgumentList argList;
        /// <summary>
        /// Set-only; supplies the parameter values that ResolveVariable reads.
        /// </summary>
        public XsltArgumentList ArgList
        {
            set { argList = value; }
        }

        /// <summary>
        /// Reports that whitespace nodes are kept.
        /// </summary>
        public override bool Whitespace
        {
            get { return true; }
        }

        /// <summary>
        /// The prefix is ignored and the name is looked up with a null namespace URI; a name not in
        /// the list gives a variable whose value is null.
        /// </summary>
        public override IXsltContextVariable ResolveVariable(string prefix, string name)
        {
            return new XPathExtensionVariable(argList.GetParam(name, null));
        }

        public override int CompareDocument(string baseUri, string nextbaseUri)
        {
            TRAP.trap();
            return baseUri.CompareTo(nextbaseUri);
        }

        public override bool PreserveWhitespace(XPathNavigator node)
        {
            TRAP.trap();
            return true;
        }

        /// <summary>
        /// Returns null, which the XPath engine treats as an unknown function, when the prefix does
        /// not map to Namespace or no function has the requested name. The argument types are not
        /// consulted.
        /// </summary>
        public override IXsltContextFunction ResolveFunction(string prefix, string name,
            XPathResultType[] ArgTypes)
        {
            if (LookupNamespace(prefix) != Namespace)
                return null;

            foreach (IWindwardContextFunction func in functions)
            {
                if (func.FunctionName == name)
                    return func;
            }

            TRAP.trap();
            return null;
        }

        /// <summary>
        /// Wraps the value fetched when the variable was resolved; Evaluate returns it unchanged.
        /// </summary>
        private class XPathExtensionVariable : IXsltContextVariable
        {
            private readonly object value;

            public XPathExtensionVariable(object value)
            {
                this.value = value;
            }

            public object Evaluate(XsltContext xsltContext)
            {
                return value;
            }

            public bool IsLocal
            {
                get
                {
                    TRAP.trap();
                    return false;
                }
            }

            public bool IsParam
            {
                get
                {
                    TRAP.trap();
                    return false;
                }
            }

            public XPathResultType VariableType
            {
                get
                {
                    TRAP.trap();
                    return XPathResultType.Any;
                }
            }
        }

        private static string GetStringFromInvokeArgument(object arg)
        {
            if (arg is string)
                return (string)arg;
            if (arg is XPathNodeIterator)
            {
                XPathNodeIterator iter = (XPathNodeIterator)arg;
                if (iter.MoveNext())
                    return iter.Current.ToString();
                throw new ArgumentException("One of argument doesn't expand as string.");
            }

            throw new ArgumentException("match() only support string or node path");
        }

        private class EndsWithFunction : IWindwardContextFunction
        {
            #region IXsltContextFunction Members

            public XPathResultType[] ArgTypes
            {
                get
                {
                    return new[]
                    {
                        XPathResultType.Any,
                        XPathResultType.Any,
                    };
                }
            }

            public string FunctionName
            {
                get { return "ends-with"; }
            }

            /// <summary>
            /// ends-with('report.xml', '.xml') returns true; the check uses
            /// string.EndsWith(string), which compares with the current culture.
            /// </summary>
            public object Invoke(XsltContext xsltContext, object[] args,
                XPathNavigator docContext)
            {
                if (args.Length != 2)
                    throw new ArgumentException("ends-with() only takes two arguments");

                string arg1 = GetStringFromInvokeArgument(args[0]);
                string arg2 = GetStringFromInvokeArgument(args[1]);

                return arg1.EndsWith(arg2);
            }

            public int Maxargs
            {
                get { return 2; }
            }

            public int Minargs
            {
                get { return 2; }
            }

            public XPathResultType ReturnType
            {
                get
                {
                    return XPathResultType.Boolean;
                }
            }

            #endregion
        }

        private class MatchFunction : IWindwardContextFunction
        {
            #region IXsltContextFunction Members

            public XPathResultType[] ArgTypes
            {
                get
                {
                    return new[]
                    {
                        XPathResultType.Any,
                        XPathResultType.Any,
                    };
                }
            }

            public string FunctionName
            {
                get { return "matches"; }
            }

            public object Invoke(XsltContext xsltContext, object[] args, XPathNavigator docContext)
            {
                if (args.Length != 2)
                    throw new ArgumentException("match() only takes two arguments");

                string arg1 = GetStringFromInvokeArgument(args[0]);
                string arg2 = GetStringFromInvokeArgument(args[1]);

                // The second argument is a .NET regular expression searched anywhere in the first,
                // so matches('abc', 'b') is true; anchor it with ^ and $ for a full match. An
                // invalid pattern throws from Regex.Match.
                var match = Regex.Match(arg1, arg2);

                return match.Success;
            }

            public int Maxargs
            {
                get { return 2; }
            }

            public int Minargs
            {
                get { return 2; }
            }

            public XPathResultType ReturnType
            {
                get
                {
                    return XPathResultType.Boolean;
                }
            }

            #endregion
        }

        /// <summary>
        /// Adds the name that ResolveFunction compares against the requested local name.
        /// </summary>
        private interface IWindwardContextFunction : IXsltContextFunction
        {
            string FunctionName { get; }
        }
    }
}
