/*
 * Abstract base for vectors. Subclasses supply permutation, addition, encoding, zero test,
 * equality and text, while the length is held here and read through getLength.
 */
using System.Runtime;
using System.Runtime.CompilerServices;

using IKVM.Attributes;
using IKVM.Runtime;

using org.bouncycastle.pqc.math.linearalgebra;

namespace org.bouncycastle.pqc.math.linearalgebra
{
	[SourceFile(null)]
	public abstract class Vector : object
	{
		
		/// <summary>
		/// Nothing in this class assigns length, so it reads 0 until a subclass sets it.
		/// </summary>
		protected internal int length;
		
		public abstract global::org.bouncycastle.pqc.math.linearalgebra.Vector multiply(global::org.bouncycastle.pqc.math.linearalgebra.Permutation p);
		
		public abstract global::org.bouncycastle.pqc.math.linearalgebra.Vector add(org.bouncycastle.pqc.math.linearalgebra.Vector v);
		
		public abstract byte[] getEncoded();
		
		public abstract bool equals(object obj);
		
		public abstract bool isZero();
		
		public abstract int hashCode();
		
		public abstract string toString();
		
		public int getLength()
		{
			return this.length;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Vector()
		{
		}
		
	}
}
