using java.lang;
using System.Runtime.CompilerServices;

namespace org.bouncycastle.pqc.crypto.sqisign{

	/// <summary>
	/// An elliptic-curve basis given by three points.
	/// </summary>
	public sealed class EcBasis : Object {
		/// <summary>
		/// x(P_A).
		/// </summary>
		public EcPoint P;

		/// <summary>
		/// x(Q_A).
		/// </summary>
		public EcPoint Q;

		/// <summary>
		/// x(P_A - Q_A).
		/// </summary>
		public EcPoint PmQ;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public EcBasis() {
			P = new EcPoint();
			Q = new EcPoint();
			PmQ = new EcPoint();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void copy(EcBasis a, EcBasis b) {
			EcPoint.copy(a.P, b.P);
			EcPoint.copy(a.Q, b.Q);
			EcPoint.copy(a.PmQ, b.PmQ);
		}
	}
}
