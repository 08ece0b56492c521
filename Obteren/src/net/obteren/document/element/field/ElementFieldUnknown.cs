/*
 * Represents a field element that adds nothing to the state of its base. It can be built from a
 * simplicity flag, instruction text and body, copied from another field, built from a fields
 * object, or restored by serialization. `duplicate` copies through the copy constructor, and the
 * bridge method sends base-typed duplicate calls to it. `toString` wraps the base text, and
 * `equals` defers to the base.
 */
#pragma warning disable 1591
#pragma warning disable 1633
#pragma warning disable 1573
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using ikvm.@internal;
using ikvm.runtime;
using java.lang;
using IKVM.Attributes;
using net.obteren.document.atweb;
using net.obteren.util;

namespace net.obteren.document.element.field
{

[SourceFile("ElementFieldUnknown.java")]
[Serializable]
public class ElementFieldUnknown : ElementField
{
    /// <summary>
    /// A field of a kind the engine does not evaluate; its result is kept as it is.
    /// </summary>
    public ElementFieldUnknown(bool isSimple, string instrText, net.obteren.document.ListBody body) : base(isSimple, null, instrText, body)
    {
    }

    [LineNumberTable(new byte[] { 159, 187, 106 })]
[MethodImpl(MethodImplOptions.NoInlining)]
public ElementFieldUnknown(ElementField src, int copyMode) : base(src, copyMode)
    {
    }

    [LineNumberTable(new byte[] { 7, 108 })]
[MethodImpl(MethodImplOptions.NoInlining)]
public virtual ElementFieldUnknown duplicate(int copyProps, int copyBody)
    {
        // Passes only when `copyBody` is zero, so the copy constructor below always gets a copy
        // mode of zero; `copyProps` is not used.
        AssertException._assert((copyBody != 0 ? 0 : 1) != 0);
        return new ElementFieldUnknown(this, copyBody);
    }

[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Bridge)]
public override global::net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
{
	// Lets callers holding a plain `Element` reach `duplicate` here, with `i1` as `copyProps` and
	// `i2` as `copyBody`.
	return duplicate(i1, i2);
}

    [LineNumberTable(68)]
[MethodImpl(MethodImplOptions.NoInlining)]
public override string toString()
    {
        // For example, a base text of "X" yields "field-unknown{X}".
        return new StringBuilder().append("field-unknown{" + (base.toString() + "}")).toString();
    }

    [LineNumberTable(81)]
[MethodImpl(MethodImplOptions.NoInlining)]
public override bool equals(object obj)
    {
        // No state of its own is compared.
        return base.equals(obj);
    }

    [LineNumberTable(new byte[]
    {
        35, 105
    })]
[MethodImpl(MethodImplOptions.NoInlining)]
public ElementFieldUnknown(ElementFieldUnknownFields fields) : base(fields)
    {
    }

    [HideFromJava]
    protected ElementFieldUnknown(SerializationInfo serializationInfo, StreamingContext streamingContext) : base(serializationInfo, streamingContext)
    {
    }
}
}
