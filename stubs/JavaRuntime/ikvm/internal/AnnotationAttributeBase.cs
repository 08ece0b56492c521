// Replacement for the Java runtime (IKVM + JDK): ikvm.internal.AnnotationAttributeBase, the base of Java annotations written as .NET attributes.

namespace ikvm.@internal
{
	public abstract class AnnotationAttributeBase : System.Attribute, java.lang.annotation.Annotation
	{
		private readonly java.lang.Class type;

		// The element values as IKVM packs them: a tag, the annotation descriptor, then name/value pairs.
		private object[] definition;

		protected AnnotationAttributeBase(java.lang.Class annotationType)
		{
			this.type = annotationType;
		}

		protected void setDefinition(object[] definition)
		{
			this.definition = definition;
		}
	}
}
