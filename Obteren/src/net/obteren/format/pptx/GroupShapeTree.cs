using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using IKVM.Attributes;
using ikvm.@internal;
using ikvm.lang;
using java.io;
using java.lang;
using java.util;
using net.obteren.util.xml;

using XmlElement = net.obteren.util.xml.XmlElement;

namespace net.obteren.format.pptx
{
	/// <summary> <b>GroupShapeTree</b> handles a Group
	/// </summary>
	[System.Serializable]
	public class GroupShapeTree:ShapeTree
	{
		/// <summary>
		/// The tree that directly contains this group; that can be another group, and it differs
		/// from the slide passed to the base class.
		/// </summary>
		private ShapeTree parentTree;
		
		
		public virtual ShapeTree getParentShapeTree()
		{
			return parentTree;
		}
		
		/// <summary> constructor creates a Group with the Slide for the parent.</summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)][LineNumberTable(new byte[]{159, 163, 110, 103})]
		public GroupShapeTree(ShapeTree _parent):base(_parent.getSldParent())
		{
			// Kept so that parsing can return to the enclosing tree once the group ends.
			parentTree = _parent;
		}
		
        /// <summary>
        /// return the Presentation ML tag based on the type of shape this is.
        /// </summary>
        /// <returns></returns>
        protected internal override string getPresentationMLTag()
		{
			// Groups are written out as p:grpSp elements.
			return "p:grpSp";
		}
		
		[HideFromJava]
		protected GroupShapeTree(SerializationInfo info, StreamingContext context) : base(info, context)
		{
        }
	}
}
