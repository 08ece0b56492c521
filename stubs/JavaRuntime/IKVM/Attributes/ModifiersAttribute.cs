// Replacement for the Java runtime (IKVM + JDK): IKVM.Attributes.ModifiersAttribute, the Java modifiers of a converted type or member.

using System;

namespace IKVM.Attributes
{
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public sealed class ModifiersAttribute : Attribute
	{
		private readonly Modifiers modifiers;

		public ModifiersAttribute(Modifiers modifiers)
		{
			this.modifiers = modifiers;
		}

		public Modifiers Modifiers
		{
			get { return modifiers; }
		}
	}
}
