/*
 * Records a union's member types on the containing SimpleTypeDefinition. prepareAttributes marks
 * the derivation as union and adds one TypeReference per name in memberTypes. validate checks the
 * children and requires at least one member type. postValidate adds a reference, with its target
 * already set, for each inline type child. numberOfMemberTypes is counted across prepareAttributes
 * and validate, and postValidate uses the typeDefinition set by prepareAttributes, so that call
 * order is needed.
 */
using System;
using System.Runtime.CompilerServices;
using java.util;
using net.sf.saxon.om;
using net.sf.saxon.type;
using net.sf.saxon.z;

namespace com.weldelia.ee.schema.sdoc
{
	/// <summary>
	/// An XML representation of union definition &lt;xs:union> within a simpleType::  Maps to a
	/// SimpleTypeDefinition object which may be a stepping stone towards the construction of a real SimpleType
	/// </summary>
	public class XSDUnion : SchemaElement
	{

		private SimpleTypeDefinition typeDefinition;

		/// <summary>
		/// Counts attribute member types plus inline type children; for example, memberTypes="a b"
		/// with one inline child gives 3.
		/// </summary>
		private int numberOfMemberTypes = 0;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public XSDUnion()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void processMemberTypes(string memberTypesAttribute)
		{
			if (memberTypesAttribute == null || memberTypesAttribute.Length == 0)
			{
				return;
			}
			// Splits on space, tab, newline and carriage return, and false keeps the delimiters
			// out of the tokens, so runs of whitespace yield no empty names.
			StringTokenizer st = new StringTokenizer(memberTypesAttribute, " \t\n\r", false);
			while (st.hasMoreTokens())
			{
				string s = st.nextToken();
				int fp;
				try
				{
					fp = getFingerprint(s, false);
				}
				catch (SchemaException e)
				{

					// Stops at the first name that cannot be resolved; names before it stay added.
					error(e.getMessage());
					return;
				}
				switch (fp)
				{
					// Fingerprints 633 and 634 only warn, and only under XSD version 10; they are
					// still added.
					case 633:
					case 634:
					{
						if (getConfiguration().getXsdVersion() == 10)
						{
							warning("Type " + s + " is recognized by Saxon but is not interoperable");
						}
						break;
					}
					case 573:
					case 630:
					case 631:
					case 632:
					{
						// For 573 and 630 to 632, version 10 warns and other versions report an
						// error, yet the member type is added either way.
						if (getConfiguration().getXsdVersion() == 10)
						{
							warning("In XSD 1.1, type " + s + " cannot be used as a member type of a union");
						}
						else
						{

							error("In XSD 1.1, type " + s + " cannot be used as a member type of a union");
						}
						break;
					}
				}
				TypeReference tr = new TypeReference(fp, typeDefinition.getConfiguration(), this);
				typeDefinition.addMemberType(tr);
				numberOfMemberTypes++;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void prepareAttributes()
		{
			typeDefinition = getContainingSimpleType();
			AttributeMap atts = attributes();
			string[] permitted = new string[]{"id", "memberTypes"};
			allowAttributes(atts, permitted);
			processId();
			typeDefinition.setDerivationMethodName("union");
			string memberTypesAttribute = atts.getValue("", "memberTypes");
			processMemberTypes(memberTypesAttribute);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void validate(SchemaCompiler compiler)
		{
			bool foundAnnotation = false;
			bool foundSimpleType = false;
			for (Iterator it = children().iterator(); it.hasNext(); )
			{
				NodeInfo child = (NodeInfo)it.next();
				int fp = child.getFingerprint();
				// 578 may occur once and only before any 621 child; any other fingerprint is
				// reported as illegal.
				if (fp == 578)
				{
					if (foundAnnotation)
					{
						duplicateElement("annotation");
					}
					if (foundSimpleType)
					{
						mustBeFirstElement("annotation");
					}
					foundAnnotation = true;
				}
				else
				{
					if (fp == 621)
					{
						foundSimpleType = true;
						// Inline types are counted here, but their references are added in
						// postValidate.
						++numberOfMemberTypes;
					}
					else
					{
						illegalElement(child);
					}
				}
			}
			if (numberOfMemberTypes == 0)
			{
				string message = "A union type must have at least one member type";
				error(message);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void postValidate(SchemaCompiler compiler)
		{
			for (Iterator it = children().iterator(); it.hasNext(); )
			{
				NodeInfo child = (NodeInfo)it.next();
				if (child.getFingerprint() == 621)
				{
					SimpleTypeDefinition def = ((XSDSimpleType)child).getSimpleTypeDefinition();
					int actualFp = ((XSDSimpleType)child).getSimpleTypeDefinition().getFingerprint();
					// The child element, not this union, is passed as the owner of the reference.
					TypeReference tr = new TypeReference(actualFp, compiler.getConfiguration(), (SchemaElement)child);
					tr.setTarget(def);
					typeDefinition.addMemberType(tr);
				}
			}
		}
	}
}
