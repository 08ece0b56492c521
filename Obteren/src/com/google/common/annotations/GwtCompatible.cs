/*
 * Declares a Java annotation type, as a .NET interface, that marks types and methods and has two
 * boolean members, serializable and emulated. The attributes on the interface record its Java
 * retention, targets and documented flag. Each member's AnnotationDefault gives false when a use
 * of the annotation leaves that member unset.
 */
using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;
using IKVM.Runtime;

using ikvm.@internal;
using ikvm.extensions;

using java.lang.annotation;

namespace com.google.common.annotations
{
	/// <summary>
	/// Under Java's retention rules, CLASS keeps the annotation in class files but not at run time.
	/// The Target list allows only TYPE and METHOD, so fields and parameters cannot carry it.
	/// </summary>
	[Modifiers(Modifiers.Public | Modifiers.Interface | Modifiers.Abstract | Modifiers.Annotation)]
	[RetentionAttribute(new object[] { (byte)64, "Ljava/lang/annotation/Retention;", "value", new object[] { (byte)101, "Ljava/lang/annotation/RetentionPolicy, IKVM/OpenJDK/Core, Version=8/5/0/2, Culture=neutral, PublicKeyToken=00d957d768bec828;", "CLASS" } })]
	[TargetAttribute(new object[] { (byte)64, "Ljava/lang/annotation/Target;", "value", new object[] { (byte)91, new object[] { (byte)101, "Ljava/lang/annotation/ElementType, IKVM/OpenJDK/Core, Version=8/5/0/2, Culture=neutral, PublicKeyToken=00d957d768bec828;", "TYPE" }, new object[] { (byte)101, "Ljava/lang/annotation/ElementType, IKVM/OpenJDK/Core, Version=8/5/0/2, Culture=neutral, PublicKeyToken=00d957d768bec828;", "METHOD" } } })]
	[DocumentedAttribute(new object[] { (byte)64, "Ljava/lang/annotation/Documented;" })]
	[Implements(new string[] {
			"java.lang.annotation.Annotation"
		})]
	public interface GwtCompatible : Annotation
	{
		
		[AnnotationDefault(false)]
		bool serializable();

		
		[AnnotationDefault(false)]
		bool emulated();
	}
}
