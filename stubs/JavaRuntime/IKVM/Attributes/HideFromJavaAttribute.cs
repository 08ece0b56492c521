// Replacement for the Java runtime (IKVM + JDK): IKVM.Attributes.HideFromJavaAttribute, marks members that only .NET sees.

using System;

namespace IKVM.Attributes
{
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public sealed class HideFromJavaAttribute : Attribute
	{
		private readonly HideFromJavaFlags flags;

		public HideFromJavaAttribute()
			: this(HideFromJavaFlags.All)
		{
		}

		public HideFromJavaAttribute(HideFromJavaFlags flags)
		{
			this.flags = flags;
		}

		public HideFromJavaFlags Flags
		{
			get { return flags; }
		}
	}
}
