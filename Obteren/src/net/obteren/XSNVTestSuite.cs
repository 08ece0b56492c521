/*
 * Declares a JUnit Platform suite through the annotations on the class, plus one static setup hook
 * that the BeforeSuite annotation runs before the suite's tests.
 */
using IKVM.Attributes;

namespace net.obteren
{
	/// <summary>
	/// Runs every JUnit Jupiter test under net.obteren, except those tagged tp2.
	/// </summary>
	[DynamicAnnotation(new object[] { (byte)64, "Lorg/junit/platform/suite/api/Suite;" })]
	[DynamicAnnotation(new object[] { (byte)64, "Lorg/junit/platform/suite/api/SelectPackages;", "value", new object[] { (byte)91, "net.obteren" } })]
	[DynamicAnnotation(new object[] { (byte)64, "Lorg/junit/platform/suite/api/IncludeEngines;", "value", new object[] { (byte)91, "junit-jupiter" } })]
	[DynamicAnnotation(new object[] { (byte)64, "Lorg/junit/platform/suite/api/ExcludeTags;", "value", new object[] { (byte)91, "tp2" } })]
	public class XSNVTestSuite : java.lang.Object
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(20)]
		public XSNVTestSuite()
		{
		}
		
		// Runs before any selected test, so every test in the suite can rely on the property
		// already being set.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,171,112
		})]
		[DynamicAnnotation(new object[] { (byte)64, "Lorg/junit/platform/suite/api/BeforeSuite;" })]
		public static void setUp()
		{
			// A system property is JVM-wide, so every test in the same process sees this class
			// name, and nothing here clears it after the suite.
			java.lang.System.setProperty("data.processor", "net.obteren.xmlreport.XmlSubNodeVisitor");
		}
	}
}
