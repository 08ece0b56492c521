/*
 * Evaluates a link tag. eval runs the shared TagEval evaluation through _eval and returns the
 * result as a string, while get is the override that supplies the link value from top.getLink with
 * this evaluator's tag and node stack.
 */
namespace net.obteren.report.data {
    using global::java.lang;
    using global::net.obteren.@env;
    using global::net.obteren.tags;
    using global::net.obteren.xmlreport.xsnv;
    using global::IKVM.Attributes;


    [SourceFile("TagEval.java")]
    internal class LinkEval : TagEval {

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] {
            160, 217, 107
        })]
        internal LinkEval(BaseTag tag, NodeStack nodes, Context context)
            : base(tag, nodes, context) {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(339)]
        [global::IKVM.Attributes.Throws(new string[] {
            "net.obteren.env.DataSourceException",
            "net.obteren.tags.TagException"
        })]
        internal virtual string eval() {
            // A null result passes through the cast as null; any other non-string result makes the
            // cast throw InvalidCastException.
            return (string) _eval();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(347)]
        [global::IKVM.Attributes.Throws("net.obteren.env.DataSourceException")]
        protected internal override object get() {
            // top resolves the link for this tag against the node stack, and a DataSourceException
            // from that lookup propagates to the caller.
            return top.getLink(tag, nodes);
        }
    }
}
