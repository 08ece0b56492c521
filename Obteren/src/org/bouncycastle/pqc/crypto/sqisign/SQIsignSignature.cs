/*
 * Holds the fields of one SQIsign signature as public, mutable state: an Fp2 value, int counters
 * and hints, a 2x2 BigInteger matrix and a BigInteger coefficient. The constructor zeroes
 * everything, so the signing code receives a fully defined object before it writes its result.
 */
using System;
using System.Runtime;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using System.Reflection.Emit;
using IKVM.Attributes;
namespace org.bouncycastle.pqc.crypto.sqisign
{
	[global::IKVM.Attributes.SourceFile(null)]
	internal class SQIsignSignature : global::java.lang.Object
	{
		
		[Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final)]
		public global::org.bouncycastle.pqc.crypto.sqisign.Fp2 eAuxA;
		
		public int backtracking;
		
		public int twoRespLength;
		
		/// <summary>
		/// The readonly modifier fixes only the outer array reference; the constructor allocates a
		/// 2x2 array, and its entries can still be replaced.
		/// </summary>
		[Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final)]
		public java.math.BigInteger[][] matBchallCanToBChall;
		
		public java.math.BigInteger challCoeff;
		
		public int hintAux;
		
		public int hintChall;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal SQIsignSignature()
		{
			this.eAuxA = org.bouncycastle.pqc.crypto.sqisign.Fp2.zero();
			this.backtracking = 0;
			this.twoRespLength = 0;
			// Every entry starts as BigInteger.ZERO rather than null, so code that reads the
			// matrix before setting it gets zeros.
			this.matBchallCanToBChall = new java.math.BigInteger[2][];
			for (int num2 = 0; num2 < 2; num2++)
			{
				this.matBchallCanToBChall[num2] = new java.math.BigInteger[2];
				for (int num3 = 0; num3 < 2; num3++)
				{
					this.matBchallCanToBChall[num2][num3] = java.math.BigInteger.ZERO;
				}
			}
			this.challCoeff = java.math.BigInteger.ZERO;
			this.hintAux = 0;
			this.hintChall = 0;
		}
	}
}
