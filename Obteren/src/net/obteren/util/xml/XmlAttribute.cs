namespace net.obteren.util.xml
{
	using System;
	
	/// <summary> This object encapsulates an XML atribute (class=item, id=LK97ac, etc). It has a name and a value.  
	///
	/// </summary>
	[Serializable]
    [IKVM.Attributes.Implements(new System.String[] { "java.io.Serializable" })]
    public class XmlAttribute:java.lang.Object, java.io.Serializable.__Interface, System.Runtime.Serialization.ISerializable
	{
		/// <summary>
		/// Name of attribute ("class", "id", etc)
		/// </summary>
		private System.String name;
		
		/// <summary>
		/// Value string associated with the attribute. 
		/// </summary>
		private System.String value;
		
		/// <summary> Returns the server-side data for this datum.
		///  
		/// </summary>
		/// <returns> the server-side data for this datum
		/// </returns>
		public virtual System.String getValue()
		{
			return value;
		}
		
		/// <summary> Atributes consist of name and value.
		/// 
		/// </summary>
		/// <param name="_name">The attribute name. </param>
		/// <param name="_value">The attribute value.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 159, 163, 104, 103, 103 })]
        public XmlAttribute(System.String _name, System.String _value)
		{
			this.name = _name;
			value = _value;
		}
		
		/// <summary> Create an attribute with and int value.
		/// 
		/// </summary>
		/// <param name="_name">name of attribute. 
		/// </param>
		/// <param name="_value">integer value of attribute 
		/// </param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 159, 158, 104, 103, 108 })]
        public XmlAttribute(System.String _name, int _value)
		{
			name = _name;
			value = global::java.lang.Integer.toString(_value);
		}
		
		/// <summary> Create an attribute that's a deep copy. 
		///  
		/// </summary>
		/// <param name="src">the attribute to copy. 
		/// </param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 159, 168, 104, 108, 108 })]
        public XmlAttribute(XmlAttribute src)
		{
			name = src.name;
			value = src.value;
		}
		
		/// <summary> Return the server-side name for this datum.
		/// 
		/// </summary>
		/// <returns> The server-side name for this datum.
		/// </returns>
		public virtual System.String getName()
		{
			return name;
		}
		
		/// <summary> Sets the server-side data for this datum.
		/// 
		/// </summary>
		/// <param name="value">The server-side data for this datum.
		/// </param>
		public virtual void  setValue(System.String value)
		{
			this.value = value;
		}
		
		/// <summary> Sets the server-side data for this datum.
		/// 
		/// </summary>
		/// <param name="value">The server-side data for this datum.
		/// </param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 159, 190, 108 })]
        public virtual void  setValue(int value)
		{
			this.value = global::java.lang.Integer.toString(value);
		}
		
		/// <summary>
        /// Returns <code>true</code> if this is an XML namespace attribute or <code>false</code> if it is not.
        /// </summary>
        /// <returns> A <code>boolean</code> indicating if the attribute is an XML Namespace attribute.        </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable((ushort)52)]
		public virtual System.Boolean isNamespace()
		{
			return (global::java.lang.String.instancehelper_startsWith(name, "xmlns:") || global::java.lang.String.instancehelper_equals(name, "xmlns"))?true:false;
		}
		
		/// <summary> Returns the local name of this attribute. This is useful when outputing the XhtmlController to XML. 
		/// 
		/// </summary>
		/// <returns> A <code>String</code> containing the local name of this attribute.
		/// 
		/// </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 6, 114, 102, 127, 3, 125 })]
        public virtual System.String getLocalName()
		{
			
			if (global::java.lang.String.instancehelper_equals(this.name, "xmlns"))
			{
				return "";
			}
			else if (global::java.lang.String.instancehelper_contains(this.name, ":"))
			{
				return global::java.lang.String.instancehelper_substring(this.name, global::java.lang.String.instancehelper_indexOf(this.name, ':') + 1);
			}
			else
			{
				return this.name;
			}
		}
		
		/* START OF EQUALS METHOD AND HELPERS */

		/// <summary> Returns <code>true</code> if the datum passed is an exact match (client and server side)
		/// of the datum in this node.
		///
		/// </summary>
		/// <param name="toTest">the datum to test against this one.
		/// </param>
		/// <returns>  <code>true</code> if the datum and this instance of the datum hold the same attributes
		/// and values.
		/// </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 22, 99, 130, 100, 130 })]
        public virtual System.Boolean equals(XmlAttribute toTest)
		{
			
			if (toTest == null)
			{
				return false;
			}
			if (toTest == this)
			{
				return true;
			}
			
			if (global::java.lang.String.instancehelper_equals(toTest.name, name) && global::java.lang.String.instancehelper_equals(toTest.value, value))
			{
				return true;
			}
			return false;
		}
		
		/// <summary> Returns true if the specified attribute has the same name as this attribute.
		/// </summary>
		/// <param name="toTest">The datum to test.
		/// </param>
		/// <returns>  True if the datum passed has the same name as this datum.
		/// </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable((ushort)82)]
        public virtual System.Boolean nameEquals(XmlAttribute toTest)
		{
			return global::java.lang.String.instancehelper_equals(toTest.name, name);
		}
		
		/// <summary> Return this attribute as XML text: a space followed by name="value".  
		/// 
		/// </summary>
		/// <returns> a description of the attribute.
		/// </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable((ushort)86)]
        public override System.String toString()
		{
			return new java.lang.StringBuilder().append(" ").append(name).append("=\"").append(value).append("\"").toString();
		}

        [IKVM.Attributes.HideFromJava]
        public static implicit operator java.io.Serializable(XmlAttribute value)
        {
            return java.io.Serializable.Cast(value);
        }
        [System.Security.SecurityCritical]
        [IKVM.Attributes.HideFromJava]
        protected virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            ikvm.@internal.Serialization.writeObject(this, info);
        }
        void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo arg0, System.Runtime.Serialization.StreamingContext arg1)
        {
            GetObjectData(arg0, arg1);
        }
        [IKVM.Attributes.HideFromJava]
        protected XmlAttribute(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            ikvm.@internal.Serialization.readObject(this, info);
        }
    }
}
