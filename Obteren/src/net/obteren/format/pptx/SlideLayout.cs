/*
 * Represents a slide layout part. setNdSldLayout stores its XML both as the common slide content
 * and in its own field, and the layout keeps the file name of its master so SlideControl can fetch
 * that master.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using IKVM.Internal;
using net.obteren.env.xml;

namespace net.obteren.format.pptx
{
	[Serializable]
	public class SlideLayout : SlideWithPH
	{
		private TinyDocument sldLayout;

		/// <summary>
		/// Set by SlideLayoutControl to the master relationship target, cut to start at its last
		/// "slideMaster".
		/// </summary>
		private String masterFilename;

		[LineNumberTable(50)]
		public override String ToString()
		{
			return sldLayout.asXML();
		}

		public virtual String getMasterName()
		{
			return masterFilename;
		}

		[LineNumberTable(46)]
		public override TinyDocument generatePresentationML()
		{
			return base.generatePresentationML();
		}

		[LineNumberTable(new byte[]
		{
			159, 167, 104
		})]
		public SlideLayout()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 171, 103, 103
		})]
		public virtual void setNdSldLayout(TinyDocument sldLayout)
		{
			// Both stores receive the same document, so ToString and the base select methods read
			// the same XML.
			setSlideContent(sldLayout);
			this.sldLayout = sldLayout;
		}

		public virtual TinyDocument getNdSldLayout()
		{
			return sldLayout;
		}

		public virtual void setMasterName(String filename)
		{
			masterFilename = filename;
		}

		[HideFromJava]
		protected SlideLayout(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
