/*
 * Level-1 signature type with no fields of its own. It lets SQIsignSignLvl1.protocolsSign require
 * a level-1 signature by type.
 */
using System.Runtime;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using System.Reflection.Emit;
namespace org.bouncycastle.pqc.crypto.sqisign
{
	[global::IKVM.Attributes.SourceFile(null)]
	internal sealed class SQIsignSignatureLvl1 : global::org.bouncycastle.pqc.crypto.sqisign.SQIsignSignature
	{
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SQIsignSignatureLvl1()
		{
		}
	}
}
