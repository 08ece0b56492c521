/*
 * Splits a string into a lazily evaluated sequence of strings, one per Unicode codepoint. call
 * iterates the codepoints of its first argument, and an ItemMappingIterator passes each codepoint
 * through CodepointMapper to codepointToString. LazySequence defers that work until a consumer
 * reads the items.
 */
using System;
using com.weldelia.functions.extfn;
using net.sf.saxon;
using net.sf.saxon.expr;
using net.sf.saxon.functions;
using net.sf.saxon.om;
using net.sf.saxon.trans;
using net.sf.saxon.value;
using net.sf.saxon.tree.tiny;
using net.sf.saxon.functions.set;
using net.sf.saxon.serialize.charcode;
using ikvm.@internal;
using IKVM.Attributes;
using java.lang;
using java.io;
using net.sf.saxon.tree.jdom;
using net.sf.saxon.type;
using net.sf.saxon.tree.wrapper;
using net.sf.saxon.expr.instruct;
using Math = System.Math;
using RectangularShape = java.awt.geom.RectangularShape;
using org.xml.sax;
using javax.xml.transform;
using net.sf.saxon.tree.@util;
using net.sf.saxon.dom;
namespace com.weldelia.functions.extfn {
public class CharactersFn : SystemFunction
{
    [ModifiersAttribute(Modifiers.Private | Modifiers.Static | Modifiers.Synthetic)]
    [ThrowsAttribute("net.sf.saxon.trans.XPathException")]
    [LineNumberTable(new byte[] { 159, 179, 103, 109, 104, 154, 137 })]
    private static Item codepointToString(Item item)
    {

        // A capacity of two chars covers the largest case, a surrogate pair.
        FastStringBuffer buf = new FastStringBuffer(2);
        // The cast relies on the items coming from CharacterIterator as integer codepoint values.
        int code = (int)((Int64Value)item).longValue();
        // Codepoints above 65535 do not fit in one UTF-16 char, so they are written as a surrogate
        // pair. For example, 0x1F600 becomes 0xD83D followed by 0xDE00.
        if (code > 65535)
        {
            buf.cat(UTF16CharacterSet.highSurrogate(code)).cat(UTF16CharacterSet.lowSurrogate(code));
        }
        else
        {
            buf.cat((char)code);
        }
        return new StringValue((CharSequence)buf);
    }

    [LineNumberTable(20)]
    public CharactersFn()
    {
    }

    [ThrowsAttribute("net.sf.saxon.trans.XPathException")]
    [LineNumberTable(new byte[] { 159, 176, 110, 127, 6, 243, 74 })]
    public override Sequence call(XPathContext context, Sequence[] arguments)
    {

        // Only the first item of the first argument is read.
        StringValue stringValue = (StringValue)arguments[0].head();
        
        StringValue.CharacterIterator chars = new StringValue.CharacterIterator(stringValue.getStringValueCS());
        ItemMappingIterator itemMappingIterator = new ItemMappingIterator(chars, new CharactersFn.CodepointMapper());
        // Returns without evaluating, so no codepoint is converted until it is consumed.
        return new net.sf.saxon.om.LazySequence(itemMappingIterator);
    }

    private sealed class CodepointMapper : ItemMappingFunction
    {
        internal CodepointMapper()
        {
        }

        public Item mapItem(Item item)
        {
            return CharactersFn.codepointToString(item);
        }
    }
}

}
