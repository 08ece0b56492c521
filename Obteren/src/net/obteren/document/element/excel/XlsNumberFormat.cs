using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using ikvm.@internal;
using ikvm.runtime;
using Object = java.lang.Object;

namespace net.obteren.document.element.excel
{
	/// <summary>
	/// access to XLS number formatter.
	/// </summary>
	[Implements(new string[]{"java.io.Serializable"})]
	[Serializable]
	public class XlsNumberFormat : Object, global::java.io.Serializable.__Interface, ISerializable
	{
		/// <summary>
		/// Construct a XlsNumberFormat object that has the specified Format.
		/// </summary>
		/// <param name="id">format id</param>
		/// <param name="format">format</param>
		[LineNumberTable(new byte[] { 159, 156, 104, 103, 103 })]
		public XlsNumberFormat(int id, string format)
		{
			XlsNumberFormat xlsNumberFormat = this;
			this.id = id;
			this.format = format;
		}
		
		/// <summary>
		/// Return the format for this format Id.
		/// </summary>
		/// <returns> format </returns>
		public virtual string getFormat()
		{
			return format;
		}
		
		/// <summary>
		/// Return the Id the format refers to.
		/// </summary>
		/// <returns> Id of format </returns>
		public virtual int getId()
		{
			return id;
		}
		
		/// <summary>
		/// copy constructor.
		/// </summary>
		/// <param name="src">source</param>
		[LineNumberTable(new byte[] { 159, 161, 104, 108, 108 })]
		public XlsNumberFormat(XlsNumberFormat src)
		{
			XlsNumberFormat xlsNumberFormat = this;
			// Copies both fields; the pattern string is shared, not duplicated.
			id = src.id;
			format = src.format;
		}
		
		/// <summary>
		/// Method to format with this constructor.
		/// </summary>
		/// <param name="num">record to format</param>
		/// <returns> formatted number</returns>
		[LineNumberTable(33)]
		public virtual string formatNumber(java.lang.Number num)
		{
			// The pattern is not applied; the result is the number's own string form, the same for
			// every id and pattern.
			return Object.instancehelper_toString(num);
		}
		
		[LineNumberTable(new byte[] { 159, 179, 102, 147, 135, 112, 149 })]
		public override bool equals(object o)
		{
			if (this == o)
			{
				return true;
			}
			// Exact runtime type is required, so a subclass instance never equals a base instance
			// even with the same fields.
			if (o == null || GetType() != o.GetType())
			{
				return false;
			}
			XlsNumberFormat xlsNumberFormat = (XlsNumberFormat)o;
			if (id != xlsNumberFormat.id)
			{
				return false;
			}
			// Patterns compare by content, so two instances built separately with equal id and
			// pattern are equal.
			if (!java.lang.String.instancehelper_equals(format, xlsNumberFormat.format))
			{
				return false;
			}
			return true;
		}
		
		[LineNumberTable(49)]
		public override int hashCode()
		{
			// Must stay consistent with equals: id and pattern are the only inputs. For example,
			// id 3 with a pattern whose hash is 5 gives 3 ^ 5 = 6.
			return id ^ java.lang.String.instancehelper_hashCode(format);
		}
		
		[HideFromJava]
		public static implicit operator global::java.io.Serializable(XlsNumberFormat xlsNumberFormat)
		{
			global::java.io.Serializable result = default(global::java.io.Serializable);
			// Wraps this instance so it can be passed where a Java Serializable is expected.
			result.__n419d09ce27d40ccf8a2fb2a7 = xlsNumberFormat;
			return result;
		}
		
		[HideFromJava]
		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Serialization.writeObject(this, info);
		}
		
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			GetObjectData(info, context);
		}
		
		[HideFromJava]
		protected XlsNumberFormat(SerializationInfo info, StreamingContext context)
		{
			// Restores the fields written by GetObjectData, so both must change together.
			Serialization.readObject(this, info);
		}
		
		private int id;
		
		private string format;
	}
}
