/*
 * Adds placeholder lookup and a static-content list body to slide parts that carry placeholders.
 * getPlaceholder scans the root shape tree in order, skips ShapeTree and GraphicFrame entries and
 * casts every other entry to ShapeNonTable.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using IKVM.Internal;
using java.util;
using net.obteren.document;
using net.obteren.env.xml;

namespace net.obteren.format.pptx
{
	[Serializable]
	public abstract class SlideWithPH : SlideBase
	{
		private ListBody staticContentBody;

		public virtual ListBody getStaticContentBody()
		{
			return staticContentBody;
		}

		[LineNumberTable(new byte[]
		{
			159, 183, 102, 130, 99, 105, 99, 231, 73, 98, 
			124, 103, 112, 98, 135, 124, 124, 98, 130, 101
		})]
		public virtual ShapeNonTable getPlaceholder(String type, String idx)
		{
			// Two null keys return null without scanning the shapes.
			if (type == null && idx == null)
			{
				return null;
			}
			if (type == null)
			{
				type = "";
			}
			else if (idx == null)
			{
				idx = "";
			}
			ShapeNonTable shapeNonTable = null;
			ListIterator listIterator = getRootShapeTree().getShapes().listIterator();
			while (true)
			{
				if (!listIterator.hasNext())
				{
					break;
				}
				Object obj = listIterator.next();
				if (obj is ShapeTree || obj is GraphicFrame)
				{
					continue;
				}
				ShapeNonTable shape = (ShapeNonTable)obj;
				// A shape matching both idx and type is returned at once. One matching only one
				// key is remembered, and the last such partial match is returned if no full match
				// appears, else null. Example: type "body", idx "1" over shapes (body, 2) then
				// (body, 1) returns the second.
				if (java.lang.String.instancehelper_equals(idx, shape.getPHidx()) || java.lang.String.instancehelper_equals(type, shape.getPHtype()))
				{
					if (java.lang.String.instancehelper_equals(idx, shape.getPHidx()) && java.lang.String.instancehelper_equals(type, shape.getPHtype()))
					{
						return shape;
					}
					shapeNonTable = shape;
				}
			}
			return shapeNonTable;
		}

		[LineNumberTable(new byte[]
		{
			159, 168, 232, 61, 203
		})]
		protected internal SlideWithPH()
		{
			// Created only by this constructor; the deserialization constructor does not create
			// it.
			staticContentBody = new ListBody();
		}

		[HideFromJava]
		protected SlideWithPH(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
