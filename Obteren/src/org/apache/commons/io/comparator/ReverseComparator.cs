/*
 * Reverses the order of any File comparator by calling the wrapped comparator with its two
 * arguments swapped. The wrapped comparator is fixed at construction, and instances can be
 * serialized through the IKVM serialization helpers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using java.io;
using java.lang;
using java.util;
using IKVM.Attributes;
namespace org.apache.commons.io.comparator {
	[Implements(new string[] { "java.io.Serializable" })]
	[Serializable]
	internal class ReverseComparator : AbstractFileComparator, Serializable.__Interface, ISerializable {
		private const long serialVersionUID = -4808255005272229056L;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("Ljava/util/Comparator<Ljava/io/File;>;")]
		private Comparator @delegate;

		[Signature("(Ljava/util/Comparator<Ljava/io/File;>;)V")]
		[LineNumberTable(new byte[] {
			159, 181, 104, 99, 144, 103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ReverseComparator(Comparator delegate_) {
			// A null delegate is refused at once, so compare never has to check for one later.
			if (delegate_ == null) {
				string msg = "Delegate comparator is missing";
				throw new IllegalArgumentException(msg);
			}
			@delegate = delegate_;
		}

		[LineNumberTable(56)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(File file1, File file2) {
			// Swapping the arguments inverts the sign, so a delegate result of -1 for (a, b) here
			// becomes the result for (b, a).
			return @delegate.compare(file2, file1);
		}

		[LineNumberTable(66)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString() {
			// Produces the base text followed by the delegate's text in square brackets.
			return new java.lang.StringBuilder().append(base.toString()).append("[")
				.append(java.lang.Object.instancehelper_toString(@delegate))
				.append("]")
				.toString();
		}

		[LineNumberTable(29)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
		public override int compare(object obj, object obj2) {
			// Untyped entry point; arguments that are not File instances fail the cast with
			// ClassCastException.
			return compare((File)obj, (File)obj2);
		}

		[HideFromJava]
		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context) {
			// Writes the object's fields, including the delegate, into the serialization info.
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) {
			GetObjectData(info, context);
		}

		[HideFromJava]
		protected ReverseComparator(SerializationInfo info, StreamingContext context) {
			// Rebuilds the fields from the serialization info, bypassing the null check in the
			// public constructor.
			ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
