/*
 * Sets up a mode whose streamability work runs only when the mode is declared streamable.
 * prepareStreamability first computes streamability and then inverts the streamable templates, and
 * other modes skip both steps.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using net.sf.saxon.om;
using net.sf.saxon.trans;

namespace com.weldelia.trans
{
    [SourceFile("ModePE.java")]
    public class ModePE : net.sf.saxon.trans.SimpleMode
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void alfr() { }


        /// <summary>
        /// Only passes the mode name to the base class and sets no state of its own.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 156, 105 })]
        public ModePE(StructuredQName modeName) : base(modeName)
        {
        }


        [LineNumberTable(new byte[] { 159, 166, 104, 102, 136 }), Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
        public override void prepareStreamability()
        {
            if (this.isDeclaredStreamable())
            {
                this.computeStreamability();
                this.invertStreamableTemplates();
            }
        }


        [HideFromJava]
        static ModePE()
        {
            SimpleMode.apuh();
        }
    }
}
