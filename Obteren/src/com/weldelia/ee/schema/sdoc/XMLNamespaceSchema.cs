/*
 * Builds the schema for the XML namespace in code, as a single-namespace PreparedSchema, rather
 * than reading it from a schema document. buildSchema creates a Saxon-named type restricted to the
 * empty string, a union of that type with built-in type 555 for xml:lang, and an enumeration type
 * of default and preserve. It then declares four attributes in the namespace and returns the
 * schema. Each call builds a new schema object, and nothing is kept in the class.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using com.weldelia.config;
using com.weldelia.ee.bytecode;
using com.weldelia.ee.schema;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.om;
using net.sf.saxon.trace;
using net.sf.saxon.type;
using net.sf.saxon.pattern;

namespace com.weldelia.ee.schema.sdoc
{
	/// <summary>
	/// This class represents the built-in XML namespace schema: it provides a PreparedSchema object representing
	/// the built-in schema for the XML namespace.
	/// </summary>
	public class XMLNamespaceSchema : java.lang.Object
	{
		/// <summary>
		/// Build the XML schema for the http://www.w3.org/XML/1998/namespace namespace. This
		/// defines the predefined attributes of that namespace, among them xml:space and xml:lang.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 172, 103, 204, 103, 147, 103, 
			114, 150, 20, 165, 135, 104, 103, 104, 
			106, 104, 148, 104, 104, 118, 136, 
			110, 123, 105, 200, 104, 115, 110, 
			104, 103, 108, 103, 108, 106, 106, 
			137, 188, 2, 98, 146, 136, 110, 113, 
			105, 200, 110, 113, 108, 200, 110, 
			113, 108, 136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static PreparedSchema buildSchema(EnterpriseConfiguration config)
		{
			// Needed only for mergeEnumerationFacets below; a SchemaException from it is rethrown
			// as an AssertionError that carries its message.
			SchemaCompiler schemaCompiler = new SchemaCompiler((EnterpriseConfiguration)config);
			SingleNamespaceSchema singleNamespaceSchema = new SingleNamespaceSchema(config, "http://www.w3.org/XML/1998/namespace");
			// The union members, in order: built-in type 555, then the zero-length string type
			// built next.
			java.util.ArrayList arrayList = new java.util.ArrayList(2);
			((java.util.List)arrayList).@add(new TypeReference(555, (EnterpriseConfiguration)config, null));
			UserAtomicType userAtomicType = new UserAtomicType((EnterpriseConfiguration)config);
			userAtomicType.setBaseTypeReference(new TypeReference(513, (EnterpriseConfiguration)config, null));
			// The type gets a Saxon-namespace name and a fingerprint allocated in the
			// configuration's name pool, and the second union member reference uses that
			// fingerprint.
			userAtomicType.setTypeName(new net.sf.saxon.om.StructuredQName("saxon", "http://saxon.sf.net/", "zero-length-string"), ((NamePool)config.getNamePool()).allocateFingerprint("http://saxon.sf.net/", "zero-length-string"));
			((PreparedSchema)singleNamespaceSchema).addType(userAtomicType);
			java.util.ArrayList arrayList2 = new java.util.ArrayList(1);
			LengthFacet lengthFacet = new LengthFacet();
			// A length of 0 allows only the empty string.
			lengthFacet.setNumericValue(0);
			((java.util.List)arrayList2).@add(lengthFacet);
			userAtomicType.setFacetList(arrayList2);
			((java.util.List)arrayList).@add(new TypeReference(userAtomicType.getFingerprint(), (EnterpriseConfiguration)config, null));
			UserUnionType userUnionType = new UserUnionType((EnterpriseConfiguration)config);
			userUnionType.setMemberTypeReferences(arrayList);
			// The union is named by standard fingerprint 389 and registered as a schema type.
			userUnionType.setTypeName(net.sf.saxon.om.StandardNames.getStructuredQName(389), 389);
			((PreparedSchema)singleNamespaceSchema).addType((SimpleType)userUnionType);
			AttributeDecl attributeDecl = new AttributeDecl(((PreparedSchema)singleNamespaceSchema).getConfiguration(), true);
			attributeDecl.setAttributeName(new net.sf.saxon.om.StructuredQName("xml", "http://www.w3.org/XML/1998/namespace", "lang"));
			// xml:lang therefore accepts either a value of type 555 or an empty string.
			attributeDecl.setSimpleType((SimpleType)userUnionType);
			((PreparedSchema)singleNamespaceSchema).addAttributeDecl(attributeDecl);
			UserAtomicType userAtomicType2 = new UserAtomicType((EnterpriseConfiguration)config);
			// An enumeration type derived from built-in type 559 and named by standard fingerprint
			// 6.
			userAtomicType2.setBaseTypeReference(new TypeReference(559, (EnterpriseConfiguration)config, null));
			userAtomicType2.setTypeName(net.sf.saxon.om.StandardNames.getStructuredQName(6), 6);
			arrayList2 = new java.util.ArrayList(1);
			EnumerationFacet enumerationFacet = new EnumerationFacet();
			enumerationFacet.setValue("default");
			EnumerationFacet enumerationFacet2 = new EnumerationFacet();
			enumerationFacet2.setValue("preserve");
			((java.util.List)arrayList2).@add(enumerationFacet);
			((java.util.List)arrayList2).@add(enumerationFacet2);
			userAtomicType2.setFacetList(arrayList2);
			try
			{
				((SimpleType)userAtomicType2).mergeEnumerationFacets(schemaCompiler);
			}
			catch (SchemaException error)
			{
				string __message = error.getMessage();
				java.lang.Throwable.__n350b49d78442d68bfb57f494();
				throw new java.lang.AssertionError((object)__message);
			}
			((PreparedSchema)singleNamespaceSchema).addType((SimpleType)userAtomicType2);
			AttributeDecl attributeDecl2 = new AttributeDecl(((PreparedSchema)singleNamespaceSchema).getConfiguration(), true);
			attributeDecl2.setAttributeName(net.sf.saxon.om.StandardNames.getStructuredQName(386));
			// Attribute 386 is limited to the values default and preserve.
			attributeDecl2.setSimpleType((SimpleType)userAtomicType2);
			((PreparedSchema)singleNamespaceSchema).addAttributeDecl(attributeDecl2);
			AttributeDecl attributeDecl3 = new AttributeDecl(((PreparedSchema)singleNamespaceSchema).getConfiguration(), true);
			attributeDecl3.setAttributeName(net.sf.saxon.om.StandardNames.getStructuredQName(385));
			// The remaining two attributes use built-in atomic types directly, with no derived
			// type.
			attributeDecl3.setSimpleType((SimpleType)BuiltInAtomicType.aqbk);
			((PreparedSchema)singleNamespaceSchema).addAttributeDecl(attributeDecl3);
			AttributeDecl attributeDecl4 = new AttributeDecl(((PreparedSchema)singleNamespaceSchema).getConfiguration(), true);
			attributeDecl4.setAttributeName(net.sf.saxon.om.StandardNames.getStructuredQName(388));
			attributeDecl4.setSimpleType((SimpleType)BuiltInAtomicType.aqcm);
			((PreparedSchema)singleNamespaceSchema).addAttributeDecl(attributeDecl4);
			// The schema now holds three named types and four attribute declarations.
			return singleNamespaceSchema;
		}

		[LineNumberTable((ushort)19)]
		public XMLNamespaceSchema() : base()
		{
		}
	}
}
