/*
 * Turns a restriction element into settings on the containing SimpleTypeDefinition over three
 * calls. prepareAttributes turns the base attribute into a base type reference. validate checks
 * the child order against the state tables and requires either a base attribute or an inline type,
 * but not both. postValidate walks the children again to set an inline base type and to add
 * facets, assertions and preprocess facets. The typeDefinition and foundBase fields carry results
 * from prepareAttributes into the later calls, so prepareAttributes must run first.
 */
using System.Runtime.CompilerServices;
using java.util;
using net.sf.saxon;
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.type;
using net.sf.saxon.z;

namespace com.weldelia.ee.schema.sdoc
{
	/// <summary>
	/// An XML representation of a simple type definition &lt;xs:restriction> within a simpleType::  Maps to a
	/// SimpleTypeDefinition object which may be a stepping stone towards the construction of a real SimpleType
	/// </summary>
	public class XSDSimpleTypeRestriction : SchemaElement
	{

		/// <summary>
		/// Definition of the containing simple type, filled in by prepareAttributes; while it is
		/// null, postValidate adds nothing to it.
		/// </summary>
		private SimpleTypeDefinition typeDefinition;

		/// <summary>
		/// Set to true whenever a base attribute is present, even if resolving its name fails;
		/// validate uses it for the base versus inline type rule.
		/// </summary>
		private bool foundBase = false;

		/// <summary>
		/// Content model as a state machine for checkContentModel: in state N, child fingerprint
		/// stateNterms[i] moves to state stateNtargets[i]. From state 0, 578 goes to 3, 621 goes to
		/// 2, and every other listed child goes to 1. State 3 still allows 621, but states 1 and 2
		/// list neither 578 nor 621, so 578 may only come first and 621 only before any other
		/// child. For example, children 578, 621, 609 run through states 0, 3, 2, 1.
		/// </summary>
		private static int[] state0terms = new int[]{609, 595, 605, 621, 578, 614, 592, 604, 608, 601, 626, 603, 607, 622, 623, 583, 277, 278, 279, 610, 606};

		private static int[] state0targets = new int[]{1, 1, 1, 2, 3, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1};

		private static int[] state1terms = new int[]{609, 595, 605, 614, 592, 604, 608, 601, 626, 603, 607, 622, 623, 583, 610, 606, 277, 278, 279};

		private static int[] state1targets = new int[]{1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1};

		private static int[] state2terms = new int[]{609, 595, 605, 614, 592, 604, 608, 601, 626, 603, 607, 622, 623, 583, 610, 606, 277, 278, 279};

		private static int[] state2targets = new int[]{1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1};

		private static int[] state3terms = new int[]{609, 595, 605, 621, 614, 592, 604, 608, 601, 626, 603, 607, 622, 623, 583, 610, 606, 277, 278, 279};

		private static int[] state3targets = new int[]{1, 1, 1, 2, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1};

		/// <summary>
		/// Indexed by state number, so the order of these arrays must match the state numbers used
		/// as targets.
		/// </summary>
		private static int[][] stateTerms = new int[][]{state0terms, state1terms, state2terms, state3terms};

		private static int[][] stateTargets = new int[][]{state0targets, state1targets, state2targets, state3targets};

		[MethodImpl(MethodImplOptions.NoInlining)]
		public XSDSimpleTypeRestriction()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void prepareAttributes()
		{
			typeDefinition = getContainingSimpleType();
			AttributeMap atts = attributes();
			string[] permitted = new string[]{"base", "id"};
			allowAttributes(atts, permitted);
			processId();
			// An empty namespace URI selects the unprefixed base attribute.
			string baseAtt = atts.getValue("", "base");
			foundBase = baseAtt != null;
			if (foundBase)
			{
				int fp;
				try
				{
					fp = getFingerprint(baseAtt, false);
				}
				catch (SchemaException e)
				{

					// The error is reported and no base type reference is set, although foundBase
					// has already been set to true.
					error(e.getMessage());
					return;
				}
				checkPermittedType(fp, baseAtt, "a base type");
				// This reference carries only the fingerprint and no target, unlike the inline
				// case in postValidate, which calls setTarget.
				TypeReference st = new TypeReference(fp, typeDefinition.getConfiguration(), this);
				typeDefinition.setBaseTypeReference(st);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void validate(SchemaCompiler compiler)
		{
			// Child order is checked against the state tables before the base rule below.
			checkContentModel(stateTerms, stateTargets, false);
			int numberOfSimpleTypeChildren = 0;
			for (Iterator it = children().iterator(); it.hasNext(); )
			{
				NodeInfo child = (NodeInfo)it.next();
				int fp = child.getFingerprint();
				if (fp == 621)
				{
					// Only presence matters here, so this is a flag and not a count; the state
					// tables already allow at most one such child.
					numberOfSimpleTypeChildren = 1;
					if (foundBase)
					{
						// A base attribute together with an inline type child is rejected, and the
						// missing-base check below is skipped.
						mutuallyExclusiveElementAndAttribute("simpleType", "base");
						return;
					}
				}
			}
			if (!foundBase && numberOfSimpleTypeChildren == 0)
			{
				error("A restriction element must either have a \'base\' attribute or contain a \'simpleType\' definition");
				return;
			}
		}

		/// <summary>
		/// Every state is accepting, so any sequence the tables allow passes, including no children
		/// at all; a missing base is caught in validate instead.
		/// </summary>
		protected internal override bool isFinalState(int state)
		{
			return state == 0 || state == 1 || state == 2 || state == 3;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void postValidate(SchemaCompiler compiler)
		{
			// Fingerprints of facets seen so far, used to report a repeat of any facet except 614
			// and 592, which may appear several times.
			IntHashSet seenFacets = new IntHashSet();
			for (Iterator it = children().iterator(); it.hasNext(); )
			{
				NodeInfo node = (NodeInfo)it.next();
				if (typeDefinition != null)
				{
					int nodeFingerprint = node.getFingerprint();

					switch (nodeFingerprint)
					{
						case 621:
							XSDSimpleType st = (XSDSimpleType)node;
							SimpleTypeDefinition def = st.getSimpleTypeDefinition();
							// The inline type child becomes the base type, and its definition is
							// set as the reference target directly.
							TypeReference newRef = new TypeReference(def.getFingerprint(), compiler.getConfiguration(), this);
							newRef.setTarget(def);
							typeDefinition.setBaseTypeReference(newRef);
							break;

						// These children add nothing to the definition.
						case 580:
						case 584:
						case 585:
						case 578:
							break;
						case 583:
							// With language version 10 the error is reported, but the assertion is
							// still added below.
							if (compiler.getLanguageVersion() == 10)
							{
								error("To use xs:assertion, you must set xsdversion=1.1");
							}
							Assertion assertion = ((XSDAssert)node).getAssertion();
							AssertionFacet af = new AssertionFacet(assertion);
							af.setMessage(assertion.getMessage());
							typeDefinition.addFacet(af);
							break;

						case 601:
						case 603:
						case 604:
						case 605:
						case 606:
						case 607:
						case 608:
						case 609:
						case 610:
						case 622:
						case 623:
						case 626:
						case 595:
						case 614:
						case 592:
							if (nodeFingerprint != 614 && nodeFingerprint != 592)
							{
								if (seenFacets.contains(nodeFingerprint))
								{
									// The repeat is reported, but its facet is still added below.
									error("The " + node.getDisplayName() + " facet must not appear more than once");
								}
								seenFacets.add(nodeFingerprint);
							}
							Facet facet = ((XSDFacet)node).getFacet();
							// A facet child that yields no Facet is skipped without error.
							if (facet == null)
							{
								break;
							}
							typeDefinition.addFacet(facet);
							break;

						case 277:
						case 278:
						case 279:
							// As with assertions, version 10 reports an error but the preprocess
							// facet is still added.
							if (compiler.getLanguageVersion() == 10)
							{
								error("To use saxon:preprocess, you must set xsdversion=1.1");
							}
							Assertion action = ((SaxonPreprocess)node).getAction();
							Assertion reverseAction = ((SaxonPreprocess)node).getReverseAction();
							PreprocessFacet preprocessFacet = new PreprocessFacet(action, reverseAction);
							typeDefinition.addFacet(preprocessFacet);
							break;

						default:
							break;
					}
				}
			}
		}
	}
}
