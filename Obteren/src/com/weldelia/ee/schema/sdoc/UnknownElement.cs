/*
 * Models a schema-document element that the processor did not recognise, so that it can sit in the
 * compiled tree while contributing nothing: attribute preparation and both validation hooks are
 * overridden with empty bodies.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using com.weldelia.config;
using com.weldelia.ee.bytecode;
using com.weldelia.ee.schema;
using net.sf.saxon.expr;
using net.sf.saxon.@event;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.om;
using net.sf.saxon.trace;
using net.sf.saxon.type;
using net.sf.saxon.pattern;
using javax.xml.transform;
using net.sf.saxon.lib;

namespace com.weldelia.ee.schema.sdoc
{
	/// <summary>
	/// Represents an element whose name was not recognised by the schema processor
	/// </summary>
	 public class UnknownElement : SchemaElement
	 {
		public static void akcu()
		{
		}

		[HideFromJava]
		static UnknownElement()
		{
			SchemaElement.akcp();
		}

		 [LineNumberTable(new byte[]
		 {
			 159, 162, 104
		 })]
		 public UnknownElement() : base()
		 {
		 }

		 /// <summary>
		 /// These empty overrides replace the inherited behaviour, so this class never checks the
		 /// element's attributes or its content.
		 /// </summary>
		 public override void prepareAttributes()
		 {
		 }

		 public override void validateSubtree(SchemaCompiler compiler)
		 {
		 }

		 public override void validate(SchemaCompiler compiler)
		 {
		 }
	 }
}
