/*
 * Bundles a tag's XML type and attribute map with the event handler that macro code works with, so
 * all three travel as one state object. Each field can be replaced later through its setter.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace net.obteren.xmlreport
{
	public class ObterenMacroState : java.lang.Object, net.obteren.util.macro.IMacroState
	{
		private ObterenEventHandler eventHandler;

		private int xmlType;

		private java.util.Map attributes;

		[LineNumberTable(new byte[]
		{
			159,
			169,
			104,
			103,
			171,
			99,
			108,
			140
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ObterenMacroState(net.obteren.tags.BaseTag tag, ObterenEventHandler eventHandler)
		{
			this.eventHandler = eventHandler;
			// With a null tag this empty map stays in place and xmlType keeps its default of 0.
			// Otherwise both are overwritten with what the tag returns, and the tag's map is
			// stored as returned.
			this.attributes = new java.util.HashMap();
			if (tag != null)
			{
				this.xmlType = tag.getXmlType();
				this.attributes = tag.getAttributes();
			}
		}

		public virtual ObterenEventHandler getEventHandler()
		{
			return this.eventHandler;
		}

		public virtual int getXmlType()
		{
			return this.xmlType;
		}

		public virtual java.util.Map getAttributes()
		{
			return this.attributes;
		}

		public virtual void setEventHandler(ObterenEventHandler handler)
		{
			this.eventHandler = handler;
		}

		public virtual void setXmlType(int type)
		{
			this.xmlType = type;
		}

		public virtual void setAttributes(java.util.Map attributes)
		{
			this.attributes = attributes;
		}
	}
}
