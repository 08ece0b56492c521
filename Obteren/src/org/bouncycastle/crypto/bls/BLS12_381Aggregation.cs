/*
 * Combines BLS12-381 G2 points by point addition and checks an aggregate pairing equation over G1
 * keys and G2 points. aggregate sums a non-empty signature array. aggregateVerifyHashed first
 * rejects a null, infinite or out-of-subgroup hashedMsg and mismatched or empty arrays. It then
 * calls groupAndCheckIdentity to merge keys that share an equal msg point before building the
 * pairing input. The class holds no state and cannot be instantiated.
 */
using System;
using org.bouncycastle.math.ec;
namespace org.bouncycastle.crypto.bls
{
	[global::IKVM.Attributes.SourceFile(null)]
	public class BLS12_381Aggregation : global::java.lang.Object
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static object[] groupAndCheckIdentity(org.bouncycastle.math.ec.ECPoint[] pk, BLS12_381G2Point[] msg)
		{
			// Groups keys by equal msg point, in order of first appearance, and adds the keys of
			// repeats; e.g. msg [A,B,A] with pk [p0,p1,p2] gives [p0+p2, p1] and [A,B]. Each entry
			// is searched linearly against earlier groups, so the cost is quadratic. Expects msg
			// to be at least as long as pk.
			int num = pk.Length;
			BLS12_381G2Point[] array = new BLS12_381G2Point[num];
			org.bouncycastle.math.ec.ECPoint[] array2 = new org.bouncycastle.math.ec.ECPoint[num];
			bool[] array3 = new bool[num];
			int num2 = 0;
			for (int i = 0; i < num; i++)
			{
				int num3 = -1;
				for (int j = 0; j < num2; j++)
				{
					bool flag = array[j].equals(msg[i]);
					if (flag)
					{
						num3 = j;
						break;
					}
				}
				if (num3 < 0)
				{
					array[num2] = msg[i];
					array2[num2] = pk[i];
					num2++;
				}
				else
				{
					array2[num3] = array2[num3].add(pk[i]);
					// Marks groups built from two or more keys; only these are tested for infinity
					// below, so a single key at infinity passes this method.
					array3[num3] = true;
				}
			}
			for (int i = 0; i < num2; i++)
			{
				bool flag2 = array3[i] && array2[i].normalize().isInfinity();
				if (flag2)
				{
					// A merged key sum at infinity fails the whole call; the caller turns null
					// into false.
					return null;
				}
			}
			org.bouncycastle.math.ec.ECPoint[] array4 = new org.bouncycastle.math.ec.ECPoint[num2];
			BLS12_381G2Point[] array5 = new BLS12_381G2Point[num2];
			// Trims both working arrays to the group count num2.
			global::IKVM.Runtime.ByteCodeHelper.arraycopy(array2, 0, array4, 0, num2);
			global::IKVM.Runtime.ByteCodeHelper.arraycopy_fast(array, 0, array5, 0, num2);
			return new object[]
			{
				array4,
				array5
			};
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private BLS12_381Aggregation()
		{
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static BLS12_381G2Point aggregate(BLS12_381G2Point[] blsgparr)
		{
			// Null, empty and null-element inputs throw IllegalArgumentException instead of
			// returning a point.
			bool flag = blsgparr == null || blsgparr.Length == 0;
			if (flag)
			{
				string message = "signatures must be non-empty";
				global::java.lang.Throwable.__n350b49d78442d68bfb57f494();
				throw new global::java.lang.IllegalArgumentException(message);
			}
			for (int i = 0; i < blsgparr.Length; i++)
			{
				bool flag2 = blsgparr[i] == null;
				if (flag2)
				{
					string message2 = "signatures must not contain null";
					global::java.lang.Throwable.__n350b49d78442d68bfb57f494();
					throw new global::java.lang.IllegalArgumentException(message2);
				}
			}
			// Sums left to right from the first point; a one-element array returns that same
			// instance.
			BLS12_381G2Point bls12_381G2Point = blsgparr[0];
			for (int i = 1; i < blsgparr.Length; i++)
			{
				bls12_381G2Point = bls12_381G2Point.add(blsgparr[i]);
			}
			return bls12_381G2Point;
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool aggregateVerifyHashed(org.bouncycastle.math.ec.ECPoint[] pk, BLS12_381G2Point[] msg, BLS12_381G2Point hashedMsg)
		{
			// Each check below returns false rather than throwing, in this order: hashedMsg,
			// subgroup, array lengths, grouping.
			bool flag = hashedMsg == null || hashedMsg.isInfinity();
			bool result;
			if (flag)
			{
				result = false;
			}
			else
			{
				bool flag2 = !BLS12_381SubgroupCheck.isInG2Subgroup(hashedMsg);
				if (flag2)
				{
					result = false;
				}
				else
				{
					bool flag3 = pk.Length != msg.Length || pk.Length == 0;
					if (flag3)
					{
						result = false;
					}
					else
					{
						object[] array = BLS12_381Aggregation.groupAndCheckIdentity(pk, msg);
						bool flag4 = array == null;
						if (flag4)
						{
							result = false;
						}
						else
						{
							org.bouncycastle.math.ec.ECPoint[] array2 = (org.bouncycastle.math.ec.ECPoint[])array[0];
							BLS12_381G2Point[] array3 = (BLS12_381G2Point[])array[1];
							org.bouncycastle.math.ec.ECCurve curve = BLS12_381G1.createCurve();
							// Slot 0 pairs the negated G1 generator with hashedMsg; slots 1..n
							// hold each grouped key with its msg point, so both arrays are one
							// longer than the group count.
							org.bouncycastle.math.ec.ECPoint negate = BLS12_381G1.getGenerator(curve).negate();
							org.bouncycastle.math.ec.ECPoint[] array4 = new org.bouncycastle.math.ec.ECPoint[array2.Length + 1];
							BLS12_381G2Point[] array5 = new BLS12_381G2Point[array2.Length + 1];
							array4[0] = negate;
							array5[0] = hashedMsg;
							for (int i = 0; i < array2.Length; i++)
							{
								array4[i + 1] = array2[i];
								array5[i + 1] = array3[i];
							}
							// Verification passes only when multiPair over all slots equals
							// Fp12Element.oam.
							result = Fp12Element.oam.equals(BLS12_381Pairing.multiPair(array4, array5));
						}
					}
				}
			}
			return result;
		}
	}
}
