/*
 * Wraps a Saxon Sequence inside an ObjectValue, so that a whole sequence can be carried as one
 * external-object item. The constructor only hands the sequence to the base class.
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
/// <summary>
/// Records the generic form ObjectValue&lt;Sequence&gt;, so the wrapped object is typed as a
/// Sequence.
/// </summary>
[Signature("Lnet/sf/saxon/value/ObjectValue<Lnet/sf/saxon/om/Sequence;>;")]
public class ArrayMemberValue : ObjectValue
{
    [LineNumberTable(new byte[] { 159, 157, 105 })]
    public ArrayMemberValue(Sequence sequence)
        : base(sequence)
    {
    }
}

}
