namespace net.obteren.util.xml
{
	using System;
	
	/// <summary> An easy way of keeping track of XML attributes. This class is basically a hash map of XML attributes.  
	/// 
	/// </summary>
    [Serializable]
    [IKVM.Attributes.Signature("Ljava/lang/Object;Ljava/io/Serializable;Ljava/lang/Iterable<Lnet/obteren/util/xml/XmlAttribute;>;")]
    [IKVM.Attributes.Implements(new System.String[] { "java.io.Serializable", "java.lang.Iterable" })]
    public class XmlAttributeList:java.lang.Object, java.io.Serializable.__Interface, java.lang.Iterable, System.Collections.IEnumerable, System.Runtime.Serialization.ISerializable
	{
		[IKVM.Attributes.Signature("Ljava/util/HashMap<Ljava/lang/String;Lnet/obteren/util/xml/XmlAttribute;>;")]
		private java.util.HashMap attrList;
		
		/// <summary> Returns the attribute with the specified name if it exists. If the attribute has 
		/// not been set during parsing, null will be returned.
		/// 
		/// </summary>
		/// <param name="attrName">The name of the attribute to return.               
		/// </param>
		/// <returns> The attribute, or null if the attribute has not been set.
		/// </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 159, 180, 110, 114 })]
        public virtual XmlAttribute getAttribute(System.String attrName)
		{
			if (attrList.containsKey(attrName))
			{
				return (XmlAttribute) attrList.get(attrName);
			}
			return null;
		}
		
		/// <summary> Returns an iterator over the attributes in this object.
		///  
		/// </summary>
		/// <returns> An iterator over the attributes.                
		/// </returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Signature("()Ljava/util/Iterator<Lnet/obteren/util/xml/XmlAttribute;>;")]
        [IKVM.Attributes.LineNumberTable(53)]
        public virtual java.util.Iterator iterator()
		{
			return attrList.values().iterator();
		}
		
		/// <summary> Create an empty attribute list.
		///  
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 159, 154, 104, 107 })]
        public XmlAttributeList()
		{
			attrList = new java.util.HashMap();
		}
		
		/// <summary> Create a deep copy of an XmlAttributeList.
		/// 
		/// </summary>
		/// <param name="src">The attribute list to copy.                
		/// </param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 159, 158, 104, 104, 97, 107, 127, 6, 127, 5 })]
        public XmlAttributeList(XmlAttributeList src)
		{
			// Make sure we have a non-null and valid attribute list map.
			if (src.attrList == null)
			{
				return ;
			}
			this.attrList = new java.util.HashMap();
			
			// Traverse through the attributes and add copies to our internal list.
			java.util.Iterator i = src.attrList.entrySet().iterator();
			while (i.hasNext())
			{
				java.util.Map.Entry entry = (java.util.Map.Entry) i.next();
				
				// Add a copy in (don't use their reference).
				attrList.put(entry.getKey(), new XmlAttribute((XmlAttribute) entry.getValue()));
			}
		}
		
		/// <summary> Adds the specified attribute (and value) to the AttributeList. If the attribute previously
		/// exists, it's old value is clobbered with the new one.
		/// 
		/// </summary>
		/// <param name="name">The name of the attribute to add.                
		/// </param>
		/// <param name="value">The value of the attribute to add.                
		/// </param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 159, 167, 116 })]
        internal virtual void addAttribute(System.String name, System.String value)
		{
			attrList.put(name, new XmlAttribute(name, value));
		}
		
		/// <summary> Adds the specified attribute (and value) to the AttributeList. If the attribute previously
		/// exists, it's old value is clobbered with the new one.
		/// 
		/// </summary>
		/// <param name="attr">The attribute to add.                
		/// </param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 159, 171, 115 })]
        internal virtual void  addAttribute(XmlAttribute attr)
		{
			attrList.put(attr.getName(), attr);
		}
		
		/// <summary> Lets users check to see if the XmlAttributeList contains the specified attribute.
		///  
		/// </summary>
		/// <param name="attrName">name of attribute to look for.               
		/// </param>
		/// <returns> True if the attribute exists.
		/// </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 49, 127 })]
        internal virtual System.Boolean containsAttribute(System.String attrName)
		{
			if (getAttribute(attrName) == null)
				return false;
			else
				return true;
		}
		
		/// <summary> Return the number of attributes in this attribute list.
		///
		/// </summary>
		/// <returns> The number of attributes in this attribute list.
		/// </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(57)]
        public virtual int size()
		{
			return attrList.size();
		}
		
		/// <summary> Returns a String representation of this attribute list.
		/// 
		/// </summary>
		/// <returns> String version of this attribute list.
		/// </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 11, 102, 123, 103, 119, 98 })]
        public override System.String toString()
		{
			System.String ret = "";
			java.util.Iterator i = iterator();
			while (i.hasNext())
			{
				XmlAttribute a = (XmlAttribute) i.next();
				System.String attr = a.toString();
				ret = new System.Text.StringBuilder().Append(ret).Append(attr).ToString();
			}
			return ret;
		}
		
		/* START OF EQUALS METHOD AND HELPERS */
		// The following code is used for testing two documents for equality.
		
		/// <summary> Returns true if the specified object is an XmlAttributeList and its attributes exactly match
		/// this node's attributes. Note that the order of the attributes don't matter (the XML docs below
		/// are equal):
		/// 
		/// (tag1 attr1="a" attr2="b" attr3="c") and (tag1 attr2="b" attr1="a" attr3="c")
		///
		/// </summary>
		/// <param name="o">other object to compare equality to.
		/// </param>
		/// <returns>  True if the object passed has the same attributes as this XmlAttributeList,
		/// false otherwise.
		/// </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 20, 104, 130, 125, 162, 103, 123, 109, 105, 98, 130 })]
        public override System.Boolean equals(System.Object o)
		{
			
			// If the object is not a XmlAttributeList, or if the attrList sizes are different
			// then they are not exact matches.
			if (! (o is XmlAttributeList))
			{
				return false;
			}
			if (((XmlAttributeList) o).attrList.size() != attrList.size())
			{
				return false;
			}
			
			// Algorithm:  Loop through one attribute list, and check to see if the
			//  same attribute list and the other attribute list both contain the
			//  same attribute. If they do, test for equality.
			XmlAttributeList test = (XmlAttributeList) o;
			
			java.util.Iterator i = iterator();
			while (i.hasNext())
			{
				XmlAttribute attr = (XmlAttribute) i.next();
				XmlAttribute attrt = test.getAttribute(attr.getName());
				if (! attr.equals(attrt))
				{
					return false;
				}
			}
			return true;
		}

        [IKVM.Attributes.HideFromJava(IKVM.Attributes.HideFromJavaFlags.Reflection | IKVM.Attributes.HideFromJavaFlags.StackWalk | IKVM.Attributes.HideFromJavaFlags.StackTrace)]
        public virtual void forEach(java.util.function.Consumer arg0)
        {
            java.lang.Iterable.__DefaultMethods.forEach(this, arg0);
        }
        [IKVM.Attributes.HideFromJava(IKVM.Attributes.HideFromJavaFlags.Reflection | IKVM.Attributes.HideFromJavaFlags.StackWalk | IKVM.Attributes.HideFromJavaFlags.StackTrace)]
        public virtual java.util.Spliterator spliterator()
        {
            return java.lang.Iterable.__DefaultMethods.spliterator(this);
        }
        [IKVM.Attributes.HideFromJava]
        public static implicit operator java.io.Serializable(XmlAttributeList value)
        {
            return java.io.Serializable.Cast(value);
        }
        [System.Runtime.CompilerServices.SpecialName]
        [IKVM.Attributes.HideFromJava]
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return new ikvm.lang.IterableEnumerator(this); 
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
        protected XmlAttributeList(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            ikvm.@internal.Serialization.readObject(this, info);
        }
    }
}
