/*
 * Represents a field element of unrecognized kind. It adds a copy method that refuses body copies,
 * a labelled string form and serialization support, and leaves equality entirely to the base
 * field.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using IKVM.Attributes;
using java.lang;
using net.obteren.util;

namespace net.obteren.document.element.field;

[Serializable]
public class ElementFieldUnknown : ElementField
{
	[LineNumberTable(new byte[] { 159, 187, 106 })]
	public ElementFieldUnknown(ElementField src, int copyMode)
		: base(src, copyMode)
	{
	}

	[LineNumberTable(new byte[] { 7, 108 })]
	public virtual ElementFieldUnknown duplicate(int copyProps, int copyBody)
	{
		// Only a copyBody of zero is accepted. copyProps is ignored, and that zero becomes the
		// copy mode passed to the base constructor.
		AssertException._assert(copyBody == 0);
		return new ElementFieldUnknown(this, copyBody);
	}

	[LineNumberTable(68)]
	public override string toString()
	{
		return new StringBuilder().append("field-unknown{").append(base.toString()).append("}").toString();
	}

	[LineNumberTable(81)]
	public override bool equals(object obj)
	{
		return base.equals(obj);
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
	[LineNumberTable(24)]
	public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
	{
		// Lets callers holding a plain Element reach the typed duplicate, under the same zero-body
		// rule.
		return duplicate(i1, i2);
	}

	[HideFromJava]
	protected ElementFieldUnknown(SerializationInfo a, StreamingContext b)
		: base(a, b)
	{
	}
}
