/*
 * Ties HQCCipherSpi to one parameter set by passing HQCParameters.sbp to its constructor. The
 * class adds no members of its own, so all cipher behaviour comes from the base class.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using org.bouncycastle.pqc.crypto.hqc;
using java.security;
using java.security.spec;
using javax.crypto;


#pragma warning disable CS1722, CS0628, CS1057, CS1717

namespace org.bouncycastle.pqc.jcajce.provider.hqc
{
	/// <summary>
	/// These attributes expose the class to Java code as the public static nested class
	/// HQCCipherSpi$HQC128.
	/// </summary>
	[NonNestedOuterClass("org.bouncycastle.pqc.jcajce.provider.hqc.HQCCipherSpi")]
	[InnerClass("org.bouncycastle.pqc.jcajce.provider.hqc.HQCCipherSpi$HQC128", Modifiers.Public | Modifiers.Static)]
	[SourceFile((string) null)]
	public class HQCCipher128 : HQCCipherSpi
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public HQCCipher128()
			: base(HQCParameters.sbp)
		{
		}
	}
}
