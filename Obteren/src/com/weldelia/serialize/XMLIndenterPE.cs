/*
 * Configures an XML indenter from serialization properties: the indent width, the line length, and
 * a set of element names that get double spacing. setOutputProperties reads three properties in
 * Saxon's namespace and falls back to 3 spaces and 80 columns when a value is missing or not a
 * number. It builds the double-space set from whitespace-separated names. The three overridden
 * getters pass these values to the base XMLIndenter.
 */
using IKVM.Attributes;
using java.lang;
using java.util;
using net.sf.saxon.om;
using net.sf.saxon.serialize;
using net.sf.saxon.value;

namespace com.weldelia.serialize
{
    [SourceFile("XMLIndenterPE.java")]
    public class XMLIndenterPE : net.sf.saxon.serialize.XMLIndenter
    {
        [LineNumberTable(new byte[] { 159, 165, 233, 59, 103, 104, 199 })]
        public XMLIndenterPE(XMLEmitter next) : base(next)
        {
            // These defaults match the fallbacks in setOutputProperties: 3 spaces, 80 columns and
            // no double-spaced elements until properties say otherwise.
            this.indentSpaces = 3;
            this.lineLength = 80;
            this.doubleSpacedElements = null;
        }


        [LineNumberTable(new byte[] {
                159, 175, 103, 108, 99, 169, 191, 13, 2, 97, 199, 108, 131, 191, 13, 2, 97, 200, 108, 99, 108, 108, 104, 104,
                115, 162
            })]
        public override void setOutputProperties(Properties props)
        {
            // The base class takes its own settings first, and the indent width, line length and
            // double-space set are then overwritten here.
            base.setOutputProperties(props);
            string text = props.getProperty("{http://saxon.sf.net/}indent-spaces");
            if (text == null)
            {
                this.indentSpaces = 3;
            }
            else
            {
                try
                {
                    this.indentSpaces = Integer.parseInt(Whitespace.trim(text));
                }
                catch (NumberFormatException)
                {
                    // A non-numeric value such as "three" falls back to 3 instead of failing
                    // serialization.
                    this.indentSpaces = 3;
                }
            }
            text = props.getProperty("{http://saxon.sf.net/}line-length");
            // Unlike indent-spaces, an absent line-length leaves the current value unchanged,
            // which is 80 from the constructor or whatever an earlier call set.
            if (text != null)
            {
                try
                {
                    this.lineLength = Integer.parseInt(Whitespace.trim(text));
                }
                catch (NumberFormatException)
                {
                    this.lineLength = 80;
                }
            }
            text = props.getProperty("{http://saxon.sf.net/}double-space");
            if (text != null)
            {
                // A fresh set replaces any earlier one, so names do not build up across calls; for
                // example, "Q{}chapter Q{}section" yields two entries.
                this.doubleSpacedElements = new HashSet(8);
                StringTokenizer stringTokenizer = new StringTokenizer(text, " \t\r\n");
                while (stringTokenizer.hasMoreTokens())
                {
                    string name = stringTokenizer.nextToken();
                    this.doubleSpacedElements.add(FingerprintedQName.fromEQName(name));
                }
            }
        }


        [LineNumberTable(68)]
        protected internal override bool isDoubleSpaced(NodeName name)
        {
            // A null set means no double-space property was given, so no element is double spaced.
            return this.doubleSpacedElements != null && this.doubleSpacedElements.contains(name);
        }


        protected internal override int getIndentation()
        {
            return this.indentSpaces;
        }


        protected internal override int getLineLength()
        {
            return this.lineLength;
        }


        [Signature("Ljava/util/Set<Lnet/sf/saxon/om/NodeName;>;")]
        private Set doubleSpacedElements;


        private int indentSpaces;


        private int lineLength;


    }
}
