using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using IKVM.Attributes;
using ikvm.@internal;
using ikvm.lang;
using java.io;
using java.lang;
using java.util;
using net.obteren.util;

namespace net.obteren.format.pptx
{
	/// <summary> <b>GraphicFrame</b> holds a PPTX GraphicFrame.
	/// </summary>
	[System.Serializable]
	public class GraphicFrame:ShapeBase
	{
		public virtual Graphic getGraphic()
		{
			return graphic;
		}
		private Graphic graphic;
		
		/// <summary> copy constructor for GraphicFrame</summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 175, 233, 54, 235, 75, 101, 124 })]
		public GraphicFrame(GraphicFrame src) : base(src)
		{

            // This first assignment is always replaced two lines down; only the value from the
            // source decides the result.
            graphic = new Graphic();
            net.obteren.env.TRAP.trap();
            // Makes a deep copy of the graphic, so changes to the copy don't reach the source; a
            // null graphic stays null.
            graphic = src.graphic != null ? new Graphic(src.graphic) : null;
		}
		
		/// <summary> constructor creates a new GraphicFrame.</summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 167, 8, 139 })]
		public GraphicFrame():base()
		{

            // A new frame always starts with an empty graphic, never null.
            graphic = new Graphic();
		}
		
		
		/// <summary> duplicates this object into a new one that is returned.</summary>
		/// <returns> a new object that is a copy of this one; not linked.
		/// </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(29)]
		public override ShapeBase duplicate()
		{
			// Goes through the copy constructor, so the graphic is copied deeply and not shared.
			return new GraphicFrame(this);
		}

        /// <summary>
        /// return the Presentation ML tag based on the type of shape this is.
        /// </summary>
        /// <returns></returns>
        protected internal override  string getPresentationMLTag()
		{
			// The element name written out for this shape when the presentation is generated.
			return "p:graphicFrame";
		}
		
		[HideFromJava]
		protected GraphicFrame(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
        }
	}
}
