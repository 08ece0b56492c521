/*
 * Deprecated subclass of MTCCosignedSubtree with a private constructor, so it can't be
 * instantiated; its static encode methods come from the base class.
 */
using IKVM.Attributes;
using System;
using System.Runtime.CompilerServices;

namespace org.bouncycastle.cert.plants
{
	[global::java.lang.Deprecated]
	[Obsolete]
	public class MTCCosignedMessage : global::org.bouncycastle.cert.plants.MTCCosignedSubtree
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		private MTCCosignedMessage()
		{
		}
	}
}
