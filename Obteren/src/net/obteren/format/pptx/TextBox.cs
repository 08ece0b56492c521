/*
 * Holds a text box shape whose text body is kept as an XML element and writes the shape back out
 * as PresentationML. The copy constructor, which duplicate uses, gives the copy its own duplicate
 * of the text-body element instead of sharing the source's reference. toString wraps the
 * non-visual properties, the shape properties and, when present, the text body in one element
 * named by getPresentationMLTag. The list-style element is only stored and returned through its
 * accessors.
 */
using IKVM.Attributes;
using net.obteren;
using System;
using System.Resources;
using System.Runtime.CompilerServices;

namespace net.obteren.format.pptx
{
	/// <summary>
	/// A PowerPoint text box.
	/// </summary>
	/// <seealso cref= ShapeNonTable </seealso>
	[Serializable]
	public class TextBox : ShapeNonTable
	{
		 /// <summary>
		 /// Text-body element returned by getTxBody; when null, toString writes no text body.
		 /// </summary>
		 private net.obteren.env.xml.TinyElement ndTxBody;

		 /// <summary>
		 /// Only set and read through setLstStyle and getLstStyle; toString does not write it.
		 /// </summary>
		 private net.obteren.env.xml.TinyElement lstStyle;

		 [LineNumberTable(new byte[] {159, 168, 105, 124}), MethodImpl(MethodImplOptions.NoInlining)]
		 public TextBox(TextBox src) : base(src)
		 {
			 // A null text body stays null; otherwise the copy holds a duplicate of the element
			 // rather than the source's reference.
			 ndTxBody = src.ndTxBody != null ? src.ndTxBody.duplicate() : null;
		 }

		 protected internal override string getPresentationMLTag()
		 {
			 // Used for both the opening and the closing tag in toString.
			 return "p:sp";
		 }

		 [LineNumberTable(new byte[] {159, 164, 104}), MethodImpl(MethodImplOptions.NoInlining)]
		 public TextBox()
		 {
		 }

		 [LineNumberTable(32), MethodImpl(MethodImplOptions.NoInlining)]
		 public override ShapeBase duplicate()
		 {
			 return new TextBox(this);
		 }

		 public virtual net.obteren.env.xml.TinyElement getTxBody()
		 {
			 return ndTxBody;
		 }

		 /// <summary>
		 /// Return the PPT XML for this shape.
		 /// </summary>
		 [LineNumberTable(new byte[] {159, 186, 159, 11, 108, 119, 108, 119, 104, 108, 151, 127, 17}), MethodImpl(MethodImplOptions.NoInlining)]
		 public override string toString()
		 {
			 // The parts are appended in a fixed order, giving "<p:sp>\n", then the nvSpPr XML,
			 // the spPr XML, the txBody XML if any, and finally "</p:sp>\n".
			 string text = (new java.lang.StringBuilder()).append("<").append(getPresentationMLTag()).append(">\n").toString();
			 string partXml = getNdNvSpPr().toString();
			 text = (new java.lang.StringBuilder()).append(text).append(partXml).toString();
			 partXml = getNdSpPr().toString();
			 text = (new java.lang.StringBuilder()).append(text).append(partXml).toString();
			 if (ndTxBody != null)
			 {
				 partXml = ndTxBody.toString();
				 text = (new java.lang.StringBuilder()).append(text).append(partXml).toString();
			 }
			 text = (new java.lang.StringBuilder()).append(text).append("</").append(getPresentationMLTag()).append(">\n").toString();
			 return text;
		 }

		 public virtual void setLstStyle(net.obteren.env.xml.TinyElement lstStyle1)
		 {
			 lstStyle = lstStyle1;
		 }

		 public virtual net.obteren.env.xml.TinyElement getLstStyle()
		 {
			 return lstStyle;
		 }

		 [HideFromJava]
		 protected TextBox(System.Runtime.Serialization.SerializationInfo arg0, System.Runtime.Serialization.StreamingContext arg1) : base(arg0, arg1)
		 {
		 }
	}

}
