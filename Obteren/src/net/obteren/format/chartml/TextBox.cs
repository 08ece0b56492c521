/*
 * Reads one relative-size anchor from a chart drawing. The constructor pulls out the from and to
 * corner coordinates and, if present, the shape's text body, and the getters only return what it
 * stored. In the chartDrawing schema these coordinates are fractions of the chart's size.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.@internal;
using net.obteren.@env.xml;
using net.obteren.document.xml;
using net.obteren.format.drawingml.text;

namespace net.obteren.format.chartml
{
	public class TextBox : java.lang.Object
	{
		private TextBody textBody;

		private double fromX;

		private double fromY;

		private double toX;

		private double toY;

		[LineNumberTable(new byte[]
		{
			159,
			156,
			104,
			123,
			109,
			123,
			109,
			123,
			109,
			124,
			142,
			124,
			100,
			124
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TextBox(TinyElement ndRelSizeAnchor)
		{
			// All four coordinate nodes must exist and hold numbers: each node is used directly,
			// and non-numeric text makes parseDouble throw, so construction fails.
			string text = ndRelSizeAnchor.selectSingleNode("cdr", "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing", "cdr:from/cdr:x").getText();
			this.fromX = java.lang.Double.parseDouble(text);
			string text2 = ndRelSizeAnchor.selectSingleNode("cdr", "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing", "cdr:from/cdr:y").getText();
			this.fromY = java.lang.Double.parseDouble(text2);
			string text3 = ndRelSizeAnchor.selectSingleNode("cdr", "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing", "cdr:to/cdr:x").getText();
			this.toX = java.lang.Double.parseDouble(text3);
			string text4 = ndRelSizeAnchor.selectSingleNode("cdr", "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing", "cdr:to/cdr:y").getText();
			this.toY = java.lang.Double.parseDouble(text4);
			TinyElement txBody = (TinyElement)ndRelSizeAnchor.selectSingleNode("cdr", "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing", "cdr:sp/cdr:txBody");
			// The text body is optional; without it getNdTxBody returns null.
			bool flag = txBody != null;
			if (flag)
			{
				// The XML of the txBody subtree is parsed again into a TextBody through
				// BaseXmlProperty.
				this.textBody = (TextBody)BaseXmlProperty.createFromXml(txBody.getXmlString(), ClassLiteral<TextBody>.Value);
			}
		}

		public virtual double getFromX()
		{
			return this.fromX;
		}

		public virtual double getFromY()
		{
			return this.fromY;
		}

		public virtual TextBody getNdTxBody()
		{
			return this.textBody;
		}

		public virtual double getToX()
		{
			return this.toX;
		}

		public virtual double getToY()
		{
			return this.toY;
		}
	}
}
