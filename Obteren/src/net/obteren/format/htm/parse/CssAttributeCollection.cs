/*
 * Holds the CssAttribute objects parsed from one declaration block in insertion order, and looks
 * them up by position or by property name. add drops null, so a null result from
 * CssAttribute.CreateAttribute can be passed straight in. Serialization is handed to IKVM's Java
 * serialization helpers in both directions.
 */
#pragma warning disable 1591

namespace net.obteren.format.htm.parse
{
	using NumberUtils = net.obteren.util.number.NumberUtils;
	using BigDecimal = java.math.BigDecimal;
	using java.lang;
	using java.io;
	using ArrayList = java.util.ArrayList;
	using List = java.util.List;
	using IKVM.Attributes;
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.Serialization;
	using System.Security;


	[Serializable]
	internal class CssAttributeCollection : java.lang.Object, Serializable.__Interface, ISerializable
	{
		[Signature("Ljava/util/List<Lnet/obteren/format/htm/parse/CssAttribute;>;")]
		private List attributes;


		private void initAttrs()
		{
			this.attributes = new ArrayList();
		}


		public virtual int getNumAttrs()
		{
			return this.attributes.size();
		}


		public virtual CssAttribute getAttribute(int i)
		{
			return (CssAttribute)this.attributes.get(i);
		}


		public CssAttributeCollection()
		{
			initAttrs();
		}


		/// <summary>
		/// This is a linear scan with an ordinal, case-insensitive compare. If the same name was
		/// added twice, the first one added wins. It returns null when nothing matches.
		/// </summary>
		public virtual CssAttribute getAttribute(string name)
		{
			for (int i = 0; i < getNumAttrs(); i++)
			{
				if (string.Equals(getAttribute(i).getName(), name, StringComparison.OrdinalIgnoreCase))
					return getAttribute(i);
			}
			return null;
		}


		public virtual void add(CssAttribute cssAttr)
		{
			if (cssAttr != null)
				this.attributes.add(cssAttr);
		}


		[SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.writeObject(this, info);
		}


		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			GetObjectData(info, context);
		}


		/// <summary>
		/// This is the deserialization constructor. It does not call initAttrs, so the attributes
		/// field depends on what readObject restores.
		/// </summary>
		[HideFromJava]
		protected CssAttributeCollection(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
