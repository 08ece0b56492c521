/*
 * Binds an image fill: the fillRect element as a stretch rectangle, and the blip element, whose
 * embed attribute names the image by relationship id. Nothing here sets these fields, so each
 * getter returns null when the XML lacks that element, and the inherited colour slots still apply.
 */
using System;
using System.Runtime.CompilerServices;
using java.lang;
using javax.xml.bind.annotation;
using net.obteren.document.xml;
using IKVM.Attributes;
using Debug=System.Diagnostics.Debug;


namespace net.obteren.format.drawingml.color
{
	public class BlipFill : BaseFill
	{
		[XmlElement(name = "fillRect")]
		private net.obteren.format.drawingml.shape.RelativeRect stretchRect;
		
		[XmlElement(name = "blip")]
		private BlipFill.Blip blip;
		
		public virtual net.obteren.format.drawingml.shape.RelativeRect getStretchRect()
		{
			return stretchRect;
		}
		
		public virtual BlipFill.Blip getBlip()
		{
			return blip;
		}
		
		
		public class Blip : java.lang.Object
		{
			/// <summary>
			/// The embed attribute is the relationship id of the image, such as "rId3".
			/// </summary>
			[XmlAttribute(name = "embed")]
			private string embedId;
			
			[LineNumberTable(23)]
			public Blip()
			{
			}

			public virtual string getEmbedId()
			{
				return embedId;
			}
		}
		
		[LineNumberTable(8)]
        public BlipFill()
        {
        }
    }
}
