/*
 * Checks ID uniqueness and IDREF resolution on a stream of typed element and attribute events, and
 * passes every event on to the next receiver. startElement picks a checker for each element type
 * and each attribute type, caches it in checkerMap, and runs attribute values through it at once.
 * Element text is collected in buffer and checked in endElement. The checkers feed processId,
 * which records IDs in idValues and in a per-element set on stack, or they park unmatched
 * references in unresolvedRefs. endDocument reports whatever references are still unmatched, so an
 * ID that appears after its reference still clears it.
 */
using System;
using System.Runtime.CompilerServices;
using com.weldelia.ee.schema;
using IKVM.Attributes;
using ikvm.@internal;
using ikvm.runtime;
using java.lang;
using java.util;
using net.sf.saxon;
using net.sf.saxon.@event;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.expr.number;
using net.sf.saxon.expr.parser;
using net.sf.saxon.lib;
using net.sf.saxon.om;
using net.sf.saxon.s9api;
using net.sf.saxon.tree.util;
using net.sf.saxon.trans;
using net.sf.saxon.type;
using net.sf.saxon.value;
using Object = java.lang.Object;

namespace com.weldelia.ee.validate
{
	public class IdValidator : ValidatingFilter
	{
		/// <summary>
		/// One set per open element, pushed in startElement and popped in endElement;
		/// stack.get(level - 1) is the innermost one, because the stack size equals level.
		/// </summary>
		[Signature("Ljava/util/Stack<Ljava/util/Set<Ljava/lang/String;>;>;")]
		private Stack stack;

		/// <summary>
		/// Count of open elements; processId treats zero as an ID value with no enclosing element.
		/// </summary>
		private int level;

		/// <summary>
		/// Every distinct ID value seen so far; used both for the uniqueness test and to decide
		/// whether an IDREF is already matched.
		/// </summary>
		[Signature("Ljava/util/HashSet<Ljava/lang/String;>;")]
		private HashSet idValues;

		/// <summary>
		/// IDREF values seen before any matching ID; processId removes a value when its ID arrives
		/// later, and what remains at endDocument is reported.
		/// </summary>
		[Signature("Ljava/util/HashSet<Ljava/lang/String;>;")]
		private HashSet unresolvedRefs;

		/// <summary>
		/// Checker for the text of the element most recently started, or null when its type needs
		/// none; only simple-content types get one, and such elements have no child elements, so
		/// one field is enough.
		/// </summary>
		private IdValueChecker currentElementChecker;

		/// <summary>
		/// Filled only while currentElementChecker is non-null, and emptied at every endElement.
		/// </summary>
		private FastStringBuffer buffer;

		/// <summary>
		/// Overwritten by each characters event, so the buffered text is reported at the location
		/// of its last chunk.
		/// </summary>
		private Location textLocationId;

		/// <summary>
		/// One checker per schema type, filled lazily so allocateChecker runs once per type; types
		/// without ID meaning map to the shared no-op checker.
		/// </summary>
		[Signature("Ljava/util/Map<Lnet/sf/saxon/type/SchemaType;Lcom/weldelia/ee/validate/IdValidator$IdValueChecker;>;")]
		private Map checkerMap;

		/// <summary>
		/// Shared no-op checker; startElement compares against this exact instance to decide that
		/// an element's text needs no buffering.
		/// </summary>
		private static NonIdChecker SINGLETON_NON_ID_CHECKER;

		[Modifiers(Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		internal static bool assertionsDisabled;

		/// <summary>
		/// Starts with no open elements and empty sets; the numbers passed are only initial
		/// capacities.
		/// </summary>
		[LineNumberTable(new byte[] { 6, 233, 48, 107, 103, 109, 109, 103, 109, 107, 237, 74 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public IdValidator(Receiver next)
			: base(next)
		{
			stack = new Stack();
			level = 0;
			idValues = new HashSet(100);
			unresolvedRefs = new HashSet(100);
			currentElementChecker = null;
			buffer = new FastStringBuffer(64);
			textLocationId = Loc.NONE;
			checkerMap = new HashMap(10);
		}

		/// <summary>
		/// Registers one ID value. At level 0 the failure is reported and thrown. A value already
		/// in idValues is reported as a duplicate but not thrown, so validation goes on. When
		/// getXsdVersion is not 10, a value already in the innermost element's own set is not
		/// reported, for example the same ID arriving twice for one element. In every case that
		/// does not throw, the value leaves unresolvedRefs, so an earlier forward reference now
		/// counts as matched.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			160, 183, 168, 139, 127, 0, 113, 104, 140, 145,
			121, 120, 127, 11, 127, 0, 113, 168, 98, 109,
			137, 191, 0, 109
		})]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		private void processId(string s, Location locationId)
		{
			if (level == 0)
			{
				ValidationFailure err = new ValidationFailure("An element of type xs:ID must have a parent element within the tree being validated");
				err.setErrorCode((!getPipelineConfiguration().isXSLT()) ? "XQDY0027" : "XTTE1555");
				err.setConstraintReference(1, "cvc-id", "2");
				reportValidationError(err, locationId);
				throw err.makeException();
			}
			if (idValues.contains(s))
			{
				Set set = (Set)stack.get(level - 1);
				if (getConfiguration().getXsdVersion() == 10 || !set.contains(s))
				{
					ValidationFailure err2 = new ValidationFailure(new StringBuilder().append("ID value '").append(s).append("' is not unique").toString());
					err2.setErrorCode((!getPipelineConfiguration().isXSLT()) ? "XQDY0027" : "XTTE1555");
					err2.setConstraintReference(1, "cvc-id", "2");
					reportValidationError(err2, locationId);
				}
			}
			else
			{
				// Recorded both globally and in the innermost open element's set, which the
				// version test above consults.
				idValues.add(s);
				if (level >= 1)
				{
					((Set)stack.get(level - 1)).add(s);
				}
			}
			// Runs for duplicates too; removing a value that is absent changes nothing.
			unresolvedRefs.remove(s);
		}

		/// <summary>
		/// Chooses the checker for a type. Three fingerprints map straight to fixed checkers, and
		/// any other fingerprint below 1023 gets the no-op checker without further inspection.
		/// Other complex types count only when they have simple content, which is then examined.
		/// Atomic types are judged by their ID and IDREF flags, lists by their item type, and
		/// anything else still flagged ID or IDREF goes to UnionChecker, which types each value.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			98, 103, 154, 138, 138, 170, 104, 166, 103, 135,
			104, 205, 108, 149, 166, 135, 104, 104, 106, 104,
			138, 134, 107, 109, 125, 106, 125, 106, 112, 138,
			166, 112, 138
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "net.sf.saxon.type.MissingComponentException" })]
		private IdValueChecker allocateChecker(SchemaType type)
		{
			int fingerprint = type.getFingerprint();
			switch (fingerprint)
			{
			case 560:
				return new SimpleIdChecker(this);
			case 561:
				return new SimpleIdrefChecker(this);
			case 562:
				return new IdrefListChecker(this);
			default:
				if (fingerprint < 1023)
				{
					return SINGLETON_NON_ID_CHECKER;
				}
				Configuration configuration = getConfiguration();
				TypeHierarchy typeHierarchy = configuration.getTypeHierarchy();
				SimpleType simpleType;
				if (type.isComplexType())
				{
					if (((ComplexType)type).isSimpleContent())
					{
						simpleType = ((ComplexType)type).getSimpleContentType();
						if (!assertionsDisabled && simpleType == null)
						{
							throw new AssertionError();
						}
					}
					else
					{
						return SINGLETON_NON_ID_CHECKER;
					}
				}
				else
				{
					simpleType = (SimpleType)type;
				}
				// The atomic test looks at type itself, while the list tests below look at
				// simpleType.
				if (type.isAtomicType())
				{
					if (type.isIdType())
					{
						return new SimpleIdChecker(this);
					}
					return (!type.isIdRefType()) ? SINGLETON_NON_ID_CHECKER : new SimpleIdrefChecker(this);
				}
				if (simpleType.isListType())
				{
					SimpleType itemType = ((ListType)simpleType).getItemType();
					// A subtype test, so a list whose item type is derived from xs:ID by
					// restriction still gets IdListChecker.
					if (itemType is AtomicType && typeHierarchy.isSubType((AtomicType)itemType, BuiltInAtomicType.ID))
					{
						return new IdListChecker(this);
					}
					if (itemType is AtomicType && typeHierarchy.isSubType((AtomicType)itemType, BuiltInAtomicType.IDREF))
					{
						return new IdrefListChecker(this);
					}
					// The list's items are neither ID nor IDREF subtypes, but the type still
					// reports one of them, so each value is typed one by one.
					if (type.isIdType() || type.isIdRefType())
					{
						return new UnionChecker(this, simpleType);
					}
					return SINGLETON_NON_ID_CHECKER;
				}
				if (type.isIdType() || type.isIdRefType())
				{
					return new UnionChecker(this, simpleType);
				}
				return SINGLETON_NON_ID_CHECKER;
			}
		}

		/// <summary>
		/// Called from endDocument, when every ID in the stream is known, so anything left in
		/// unresolvedRefs has no match. Builds one message listing up to ten of the values, reports
		/// it, then throws.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			160, 110, 112, 172, 100, 102, 136, 102, 107, 127,
			4, 134, 159, 28, 101, 143, 138, 99, 127, 5,
			109, 106, 108, 130, 98, 110, 127, 1, 114, 109,
			141
		})]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		private void checkUnresolvedRefs()
		{
			if (!unresolvedRefs.isEmpty())
			{
				int count = unresolvedRefs.size();
				string ncounter;
				string str;
				// With one value the message reads "There is one IDREF value with no corresponding
				// ID:". Other counts are spelled out in words with '-' between tens and units, for
				// example 23 gives "There are twenty-three IDREF values ...".
				if (count == 1)
				{
					ncounter = " is one";
					str = "value";
				}
				else
				{
					Numberer_en numberer_en = new Numberer_en();
					numberer_en.setTensUnitsSeparatorCardinal("-");
					ncounter = new StringBuilder().append(" are ").append(numberer_en.toWords((long)count, 1)).toString();
					str = "values";
				}
				StringBuilder stringBuilder = new StringBuilder(new StringBuilder().append("There").append(ncounter).append(" IDREF ").append(str)
					.append(" with no corresponding ID")
					.toString());
				// "First ten" appears only when values will be left out, matching the cap in the
				// loop.
				if (count > 10)
				{
					stringBuilder.append(". First ten:");
				}
				else
				{
					stringBuilder.append(':');
				}
				int num = 0;
				Iterator iterator = unresolvedRefs.iterator();
				while (true)
				{
					if (!iterator.hasNext())
					{
						break;
					}
					string s = (string)iterator.next();
					stringBuilder.append("\n    ");
					stringBuilder.append(s);
					// num is compared before it is incremented, so the loop stops after appending
					// with num 0 through 9; with 12 values, 10 are listed. HashSet order is
					// unspecified, so which ten appear can vary.
					if (num++ >= 9)
					{
						break;
					}
				}
				// Unlike duplicates, unmatched references end processing with an exception after
				// the report.
				ValidationFailure exception = new ValidationFailure(stringBuilder.toString());
				exception.setErrorCode((!getPipelineConfiguration().isXSLT()) ? "XQDY0027" : "XTTE1555");
				exception.setConstraintReference(1, "cvc-id", "1");
				reportValidationError(exception, Loc.NONE);
				throw exception.makeException();
			}
		}

		/// <summary>
		/// Each report from this class comes through here, so the code always follows the
		/// pipeline's XSLT flag; callers that set it first get the same value.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 160, 168, 103, 122, 139 })]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		protected internal virtual void reportValidationError(ValidationFailure err, Location locationId)
		{
			PipelineConfiguration pipelineConfiguration = getPipelineConfiguration();
			err.setErrorCode((!pipelineConfiguration.isXSLT()) ? "XQDY0027" : "XTTE1555");
			base.reportValidationError(err, false, locationId);
		}

		/// <summary>
		/// The new set is pushed and level is raised before attributes are checked, so an ID
		/// attribute lands in this element's own set and level is at least 1; an ID attribute on
		/// the outermost element is therefore accepted. Attribute values are checked right away,
		/// while the element's own text waits for endElement. The event is forwarded only after the
		/// checks.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			17, 119, 104, 109, 147, 109, 135, 114, 142, 126,
			103, 114, 99, 104, 142, 127, 9, 133, 118
		})]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override void startElement(NodeName elemName, SchemaType typeCode, AttributeMap attributes, NamespaceMap namespaces, Location location, int properties)
		{
			currentElementChecker = (IdValueChecker)checkerMap.get(typeCode);
			if (currentElementChecker == null)
			{
				currentElementChecker = allocateChecker(typeCode);
				checkerMap.put(typeCode, currentElementChecker);
			}
			// Null stops text buffering, while the cache keeps the singleton so the type is not
			// examined again.
			if (currentElementChecker == SINGLETON_NON_ID_CHECKER)
			{
				currentElementChecker = null;
			}
			stack.push(new HashSet(4));
			level++;
			Iterator iterator = attributes.iterator();
			while (iterator.hasNext())
			{
				AttributeInfo attributeInfo = (AttributeInfo)iterator.next();
				SimpleType type = attributeInfo.getType();
				IdValueChecker idValueChecker = (IdValueChecker)checkerMap.get(type);
				if (idValueChecker == null)
				{
					idValueChecker = allocateChecker(type);
					checkerMap.put(type, idValueChecker);
				}
				string value = attributeInfo.getValue();
				Location location2 = attributeInfo.getLocation();
				// The no-op checker is still called for ordinary attributes, and its call does
				// nothing.
				idValueChecker.checkValue(CharSequence.Cast(value), location2);
			}
			nextReceiver.startElement(elemName, typeCode, attributes, namespaces, location, properties);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 118, 74, 104, 157, 127, 7, 103
		})]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override void characters(CharSequence chars, Location locationId, int properties)
		{
			// Text is kept only when the current element's content needs checking, but it is
			// always forwarded.
			if (currentElementChecker != null)
			{
				buffer.cat(chars);
			}
			nextReceiver.characters(chars, locationId, properties);
			textLocationId = locationId;
		}

		/// <summary>
		/// level and stack are unwound before the content check, so processId sees the parent's
		/// level and set. An ID in an element's text is recorded in the parent's set, and the text
		/// of the outermost element reaches processId at level 0 and is rejected. The buffer and
		/// checker are then cleared so the next element starts fresh.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			58, 110, 108, 104, 159, 10, 108, 103, 109
		})]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override void endElement()
		{
			level--;
			stack.pop();
			if (currentElementChecker != null)
			{
				IdValueChecker idValueChecker = currentElementChecker;
				idValueChecker.checkValue(CharSequence.Cast(buffer), textLocationId);
			}
			buffer.setLength(0);
			currentElementChecker = null;
			nextReceiver.endElement();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			160, 99, 102, 109
		})]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override void endDocument()
		{
			// The check comes first, so a document with unmatched references throws before the end
			// event reaches nextReceiver.
			checkUnresolvedRefs();
			nextReceiver.endDocument();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 160, 106, 109 })]
		[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override void close()
		{
			// Only forwards; no check runs and no set is cleared here.
			nextReceiver.close();
		}

		/// <summary>
		/// Declares that this filter depends on the types passed to startElement, since they select
		/// its checkers.
		/// </summary>
		public override bool usesTypeAnnotations()
		{
			return true;
		}

		/// <summary>
		/// Reads the assertion status used by the null check in allocateChecker and builds the
		/// shared no-op checker.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 171, 245, 161, 155 })]
		static IdValidator()
		{
			assertionsDisabled = !ClassLiteral<IdValidator>.Value.desiredAssertionStatus();
			SINGLETON_NON_ID_CHECKER = new NonIdChecker();
		}

		/// <summary>
		/// Splits on space, tab, newline and carriage return and registers each token as an ID; "a
		/// b" gives "a" and "b", and text made only of whitespace gives no calls.
		/// </summary>
		[InnerClass(null, Modifiers.Private)]
		internal class IdListChecker : Object, IdValueChecker
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal IdValidator validator;

			[LineNumberTable(370)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal IdListChecker(IdValidator outer)
			{
				validator = outer;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 49, 74, 115, 111, 105, 105, 110, 98
			})]
			[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
			public virtual void checkValue(CharSequence charSequence, Location location)
			{
				string @string = charSequence.toString();
				StringTokenizer stringTokenizer = new StringTokenizer(@string, " \t\n\r", false);
				while (true)
				{
					if (!stringTokenizer.hasMoreTokens())
					{
						break;
					}
					string s = stringTokenizer.nextToken();
					validator.processId(s, location);
				}
			}
		}

		/// <summary>
		/// Same split, but each token is a reference: one not yet in idValues is parked in
		/// unresolvedRefs until processId sees its ID, and repeated tokens are kept once by the
		/// set.
		/// </summary>
		[InnerClass(null, Modifiers.Private)]
		internal class IdrefListChecker : Object, IdValueChecker
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal IdValidator validator;

			[LineNumberTable(386)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal IdrefListChecker(IdValidator outer)
			{
				validator = outer;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 45, 74, 115, 111, 105, 105, 116, 147, 98
			})]
			public virtual void checkValue(CharSequence charSequence, Location location)
			{
				string @string = charSequence.toString();
				StringTokenizer stringTokenizer = new StringTokenizer(@string, " \t\n\r", false);
				while (true)
				{
					if (!stringTokenizer.hasMoreTokens())
					{
						break;
					}
					string text = stringTokenizer.nextToken();
					if (!validator.idValues.contains(text))
					{
						validator.unresolvedRefs.add(text);
					}
				}
			}
		}

		/// <summary>
		/// Has no link to a validator, so one static instance serves every type without ID meaning.
		/// </summary>
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class NonIdChecker : Object, IdValueChecker
		{
			[LineNumberTable(434)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal NonIdChecker()
			{
			}

			public virtual void checkValue(CharSequence charSequence, Location location)
			{
			}
		}

		/// <summary>
		/// Trims surrounding whitespace and registers the whole remaining value as one ID.
		/// </summary>
		[InnerClass(null, Modifiers.Private)]
		internal class SimpleIdChecker : Object, IdValueChecker
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal IdValidator validator;

			[LineNumberTable(344)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal SimpleIdChecker(IdValidator outer)
			{
				validator = outer;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 56, 138, 127, 18, 112
			})]
			[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
			public virtual void checkValue(CharSequence charSequence, Location location)
			{
				CharSequence charSequence2 = Whitespace.trimWhitespace(charSequence);
				string @string = charSequence2.toString();
				validator.processId(@string, location);
			}
		}

		/// <summary>
		/// Trims the value and ignores an empty result; otherwise a reference with no ID seen yet
		/// waits in unresolvedRefs.
		/// </summary>
		[InnerClass(null, Modifiers.Private)]
		internal class SimpleIdrefChecker : Object, IdValueChecker
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal IdValidator validator;

			[LineNumberTable(355)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal SimpleIdrefChecker(IdValidator outer)
			{
				validator = outer;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(new byte[]
			{
				159, 53, 106, 159, 18, 125, 147
			})]
			public virtual void checkValue(CharSequence charSequence, Location location)
			{
				CharSequence charSequence2 = Whitespace.trimWhitespace(charSequence);
				string @string = charSequence2.toString();
				if (@string.Length != 0 && !validator.idValues.contains(@string))
				{
					validator.unresolvedRefs.add(@string);
				}
			}
		}

		/// <summary>
		/// Converts the lexical value with the type's own rules into atomic values, then handles
		/// each one by its actual item type. ID subtypes go to processId, IDREF subtypes are parked
		/// if unmatched, and all others are ignored.
		/// </summary>
		[InnerClass(null, Modifiers.Private)]
		internal class UnionChecker : Object, IdValueChecker
		{
			private SimpleType type;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal IdValidator validator;

			[LineNumberTable(new byte[] { 161, 37, 111, 103 })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal UnionChecker(IdValidator outer, SimpleType type)
			{
				validator = outer;
				this.type = type;
			}

			[LineNumberTable(new byte[]
			{
				159, 39, 74, 108, 103, 103, 43, 159, 2, 127,
				4, 105, 111, 117, 111, 105, 116, 179, 101
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
			public virtual void checkValue(CharSequence charSequence, Location location)
			{
				Configuration configuration = validator.getConfiguration();
				TypeHierarchy typeHierarchy = configuration.getTypeHierarchy();
				SimpleType simpleType = type;
				DummyNamespaceResolver instance = DummyNamespaceResolver.getInstance();
				ConversionRules conversionRules = configuration.getConversionRules();
				AtomicSequence atomicSequence = simpleType.getTypedValue(charSequence, (NamespaceResolver)instance, conversionRules);
				Iterator iterator = atomicSequence.iterator();
				while (iterator.hasNext())
				{
					AtomicValue atomicValue = (AtomicValue)iterator.next();
					AtomicType itemType = atomicValue.getItemType();
					// ID is tested first, and continue skips the IDREF test for that value.
					if (typeHierarchy.isSubType(itemType, BuiltInAtomicType.ID))
					{
						validator.processId(atomicValue.getStringValue(), location);
						continue;
					}
					if (typeHierarchy.isSubType(itemType, BuiltInAtomicType.IDREF))
					{
						string stringValue = atomicValue.getStringValue();
						if (!validator.idValues.contains(stringValue))
						{
							validator.unresolvedRefs.add(stringValue);
						}
					}
				}
			}
		}

		/// <summary>
		/// Each checker receives one raw lexical value plus the location to report problems
		/// against.
		/// </summary>
		[InnerClass(null, Modifiers.Private | Modifiers.Static | Modifiers.Interface | Modifiers.Abstract)]
		internal interface IdValueChecker
		{
			[Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
			void checkValue(CharSequence charSequence, Location location);
		}
	}
}
