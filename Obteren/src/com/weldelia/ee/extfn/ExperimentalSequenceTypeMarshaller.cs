/*
 * Converts between sequence-type descriptions held as XDM maps and their string codes, using the
 * AlphaCode helpers in both directions. unmarshal turns a map into a StringValue, and marshal
 * turns a StringValue back into a map. main runs the round trip over a fixed list of sequence-type
 * strings and prints every stage so the results can be compared by eye.
 */
using System;

namespace com.weldelia.ee.extfn
{
	/// <summary>
	/// Holds static conversions only; instances carry no data.
	/// </summary>
	public class ExperimentalSequenceTypeMarshaller : global::java.lang.Object
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(17)]
		public static global::net.sf.saxon.value.StringValue unmarshal(global::net.sf.saxon.ma.map.MapItem type)
		{
			// fromXdmMap reads the whole map, and the result is wrapped so it can be returned as
			// an XDM string.
			string return_type = global::net.sf.saxon.type.AlphaCode.fromXdmMap(type);
			return new global::net.sf.saxon.value.StringValue(return_type);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 163, 103 })]
		public static global::net.sf.saxon.ma.map.MapItem marshal(global::net.sf.saxon.value.StringValue type)
		{
			// Only the string content is used; toXdmMap builds the map from it.
			string return_type = type.getStringValue();
			return global::net.sf.saxon.type.AlphaCode.toXdmMap(return_type);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(14)]
		public ExperimentalSequenceTypeMarshaller()
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] { "java.lang.Exception" })]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 168, 102, 103, 112, 102, 107, 109, 255, 160, 75, 85, 123, 107, 105, 127, 5, 110, 127, 1, 127, 5, 110, 255, 64, 56, 235, 75 })]
		public static void main(string[] args)
		{
			// Creates a fresh configuration and static context. The foo prefix is declared so that
			// test entries such as element(foo:bar) resolve.
			global::com.weldelia.config.EnterpriseConfiguration config = new global::com.weldelia.config.EnterpriseConfiguration();
			global::net.sf.saxon.sxpath.IndependentContext context = new global::net.sf.saxon.sxpath.IndependentContext(config);
			context.declareNamespace("foo", "http://foo.com/");
			global::net.sf.saxon.expr.parser.XPathParser parser = new global::net.sf.saxon.expr.parser.XPathParser();
			// The parser gets the syntax extension and language setting before any type is parsed.
			parser.setParserExtension(new global::com.weldelia.expr.SaxonSyntaxExtension());
			parser.setLanguage(global::net.sf.saxon.expr.parser.XPathParser.ParsedLanguage.XPATH, 31);
			string[] test = new string[] { "item()", "item()*", "xs:anyAtomicType?", "xs:string*", "xs:integer+", "node()", "element(foo)", "element(foo:bar)", "xs:numeric*", "xs:dayTimeDuration", "map(*)", "map(xs:string, node()*)", "array(*)", "array(array(xs:integer*))", "empty-sequence()", "function(*)", "function(xs:int, xs:int) as xs:date", "function(xs:int) as (function() as xs:date*)*", "document-node(element(foo, xs:integer))?" };
			string[] array = test;
			int num = array.Length;
			for (int i = 0; i < num; i++)
			{
				string t = array[i];
				// main declares Exception, so any parse or conversion failure propagates out of it
				// and stops the remaining entries.
				global::net.sf.saxon.value.SequenceType st = parser.parseSequenceType(t, context);
				global::net.sf.saxon.ma.map.MapItem map = global::com.weldelia.ee.extfn.ExperimentalXPathCompiler.makeMap(st);
				string mapText = global::net.sf.saxon.trans.Err.depict(map).toString();
				// Each printed line shows the source text, the map from makeMap, its code, the map
				// rebuilt from that code, and the code of the rebuilt map. Matching first and
				// second codes mean the round trip is stable.
				string unmarshalled = global::com.weldelia.ee.extfn.ExperimentalSequenceTypeMarshaller.unmarshal(map).getStringValue();
				global::net.sf.saxon.ma.map.MapItem remarshalled = global::com.weldelia.ee.extfn.ExperimentalSequenceTypeMarshaller.marshal(new global::net.sf.saxon.value.StringValue(unmarshalled));
				string remarshalledText = global::net.sf.saxon.trans.Err.depict(remarshalled).toString();
				string unmarshalled2 = global::com.weldelia.ee.extfn.ExperimentalSequenceTypeMarshaller.unmarshal(remarshalled).getStringValue();
				global::java.lang.System.@out.println(t + " => " + mapText + " => " + unmarshalled + " => " + remarshalledText + " => " + unmarshalled2);
			}
		}
	}
}
