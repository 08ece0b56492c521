// Replacement for the Java runtime (IKVM + JDK): IKVM.Attributes.ModifiersAttribute, the Java modifiers of a converted type or member.

using System;

namespace IKVM.Attributes
{
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public sealed class ModifiersAttribute : Attribute
	{
		public ModifiersAttribute(Modifiers modifiers)
		{
		}
	}
}
