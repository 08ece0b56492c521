/*
 * Holds an SRP-6 group's N and g exactly as passed, with no validation or copying; both getters
 * return the stored references.
 */
using System;
using System.Runtime.CompilerServices;

using @java.lang;
using @java.math;

namespace org.bouncycastle.crypto.@params
{
	[global::IKVM.Attributes.SourceFile("org/bouncycastle/crypto/params/SRP6GroupParameters.java")]
	public class SRP6GroupParameters : java.lang.Object
	{
		private global::java.math.BigInteger N;

		private global::java.math.BigInteger g;
		
		public virtual global::java.math.BigInteger getG()
		{
			return g;
		}
		
		public virtual global::java.math.BigInteger getN()
		{
			return N;
		}
		
		/// <summary>
		/// bi1 becomes N and bi2 becomes g, so argument order matters.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SRP6GroupParameters(global::java.math.BigInteger bi1, global::java.math.BigInteger bi2)
		{
			SRP6GroupParameters sRP6GroupParameters = this;
			N = bi1;
			g = bi2;
		}
	}
}
