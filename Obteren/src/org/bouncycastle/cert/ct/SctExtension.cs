/*
 * Holds one extension as a 16-bit type plus an opaque byte string. The constructor checks the
 * type's range and rejects null data. Data is cloned on the way in and on the way out, so callers
 * cannot change a stored instance.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace org.bouncycastle.cert.ct
{
	public class SctExtension : global::java.lang.Object
	{
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
		private int extensionType;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
		private byte[] extensionData;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SctExtension(int extensionType, byte[] extensionData)
		{
			// The type must be 0..65535 because encoders write it as a two-byte field. Negative
			// values fail as well.
			if ((extensionType & -65536) != 0)
			{
				string message = "extensionType must fit in a uint16";
				throw new global::java.lang.IllegalArgumentException(message);
			}
			if (extensionData == null)
			{
				string message = "'extensionData' cannot be null";
				throw new global::java.lang.NullPointerException(message);
			}
			this.extensionType = extensionType;
			this.extensionData = global::org.bouncycastle.util.Arrays.clone(extensionData);
		}
		
		public virtual int getExtensionType()
		{
			return this.extensionType;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual byte[] getExtensionData()
		{
			return global::org.bouncycastle.util.Arrays.clone(this.extensionData);
		}
	}
}
