/*
 * Implements a user-defined XML Schema list type: a lexical string is split into tokens, each
 * token is checked or converted by the item type, and the whole list is then tested against its
 * facets. The item type is held as a reference that is resolved on use, so setItemTypeReference
 * must be called before validation, typed-value or elaboration calls. Tokenizing goes through one
 * shared factory: whitespace splitting by default, replaced by setTokenSeparator or copied from a
 * base type by inheritSeparator. validateContent counts tokens and passes the count to
 * checkAgainstListFacets, while getTypedValue maps each token to atomic values through the nested
 * mapping function.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.weldelia.config;
using net.sf.saxon;
using net.sf.saxon.expr;
using net.sf.saxon.lib;
using net.sf.saxon.om;
using net.sf.saxon.regex;
using net.sf.saxon.trans;
using net.sf.saxon.tree.iter;
using net.sf.saxon.type;
using net.sf.saxon.value;

namespace com.weldelia.ee.schema
{
	/// <summary>
	/// A list variety of simple type: isListType reports true, isAtomicType and isBuiltInType
	/// report false, and ID, IDREF and namespace questions are answered by the item type.
	/// </summary>
	[Implements(new string[] {"net.sf.saxon.type.ListType"})]
	public class UserListType : UserSimpleType, ListType, SimpleType, SchemaType, SchemaComponent, CastingTarget
	{
		// Unresolved link to the item type; getItemType, elaborate and serializeVariety call
		// getTarget on it, and validateContent and getTypedValue reach it through getItemType.
		private TypeReference itemType;

		// Turns the input text into an iterator of StringValue tokens; validateContent and
		// getTypedValue both tokenize through it, so the separator rule is the same for validation
		// and typed values.
		[Signature("Ljava/util/function/Function<Ljava/lang/CharSequence;Lnet/sf/saxon/tree/iter/AtomicIterator<Lnet/sf/saxon/value/StringValue;>;>;")]
		private java.util.function.Function tokenizerFactory;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void ensureClassInitialized()
		{
		}

		public virtual void setItemTypeReference(TypeReference type)
		{
			itemType = type;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 186, 232, 56, 231, 126,
			240, 11, 105
		})]
		public UserListType(EnterpriseConfiguration config)
		{
			// Starts with no item type and whitespace tokenizing, so a list without a declared
			// separator splits on runs of whitespace.
			itemType = null;
			tokenizerFactory = new WhitespaceTokenizerFactory();
			setConfiguration(config);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(163)]
		[Throws(new string[]
		{
			"net.sf.saxon.type.MissingComponentException"
		})]
		public virtual SimpleType getItemType()
		{
			// Resolves the reference on each call and casts the target to SimpleType.
			return (SimpleType)itemType.getTarget();
		}

		// Returns the first facet violation as a failure, or null when every facet passes; count
		// is the number of tokens the caller found.
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 80, 106, 98, 127, 5,
			108, 131, 63, 1, 55, 167,
			103, 112, 127, 9, 127, 14,
			114, 131, 145, 99, 159, 15,
			106, 103, 127, 25, 127, 9,
			105, 159, 10, 105, 114, byte.MaxValue,
			2, 72, 229, 58, 98, 112,
			127, 9, 127, 36, 114, 131,
			149, 99, byte.MaxValue, 35, 72, 229,
			58, 98, 112, 127, 31, 127,
			36, 114, 131, 106, 103, 112,
			127, 41, 114, 131, 145, 99,
			159, 15, 112, 103, 105, 100,
			159, 65, 105, 114, byte.MaxValue, 2,
			72, 229, 58, 98, 112, 127,
			9, 127, 36, 114, 163, 110,
			127, 11, 127, 9, 127, 36,
			116, 131, 101
		})]
		public virtual ValidationFailure checkAgainstListFacets(java.lang.CharSequence value, NamespaceResolver nsResolver, ConversionRules rules, int count)
		{
			// Typed value of the list, computed only when the first enumeration, distinct, order
			// or assertion facet needs it and reused for any later facet.
			AtomicSequence atomicSequence = null;
			java.util.Iterator iterator = getExtendedFacetList().iterator();
			while (iterator.hasNext())
			{
				Facet facet = (Facet)iterator.next();
				ValidationFailure validationFailure;
				if (facet is PatternFacet)
				{
					// The pattern is matched against the whole list with whitespace collapsed, not
					// token by token; for example "  a   b " is tested as "a b".
					if (!facet.testAtomicValue(StringValue.makeStringValue(net.sf.saxon.value.Whitespace.collapseWhitespace(value))))
					{
						java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder().append("List ");
						java.lang.StringBuilder stringBuilder2 = stringBuilder.append(Err.wrap(value)).append(" contravenes the pattern facet ");
						validationFailure = new ValidationFailure(stringBuilder2.append(Err.wrap(facet.getValue())).toString());
						validationFailure.setConstraintReference(2, "cvc-pattern-valid", "1");
						return validationFailure;
					}
				}
				else if (facet is EnumerationFacetSet)
				{
					try
					{
						if (atomicSequence == null)
						{
							// The typed value comes from the base type's getTypedValue, not from
							// this type's own method.
							atomicSequence = ((SimpleType)getBaseType()).getTypedValue(value, nsResolver, rules);
						}
						if (!facet.testListValue(atomicSequence))
						{
							java.lang.StringBuilder stringBuilder3 = new java.lang.StringBuilder().append("List ");
							java.lang.StringBuilder stringBuilder4 = stringBuilder3.append(Err.wrap(value)).append(" does not match any of the values in the enumeration facet ");
							string message = stringBuilder4.append(Err.wrap(facet.getValue())).toString();
							// A message attached to the facet is appended after the standard text
							// instead of replacing it.
							if (facet.getMessage() != null)
							{
								message = new java.lang.StringBuilder().append(message).append(". ").append(facet.getMessage()).toString();
							}
							validationFailure = new ValidationFailure(message);
							validationFailure.setConstraintReference(2, "cvc-enumeration-valid", "1");
							return validationFailure;
						}
					}
					catch (XPathException exception)
					{
						java.lang.StringBuilder stringBuilder11 = new java.lang.StringBuilder().append("List ");
						java.lang.StringBuilder stringBuilder12 = stringBuilder11.append(Err.wrap(value)).append(" cannot be compared against the enumeration facet ");
						validationFailure = new ValidationFailure(stringBuilder12.append(Err.wrap(facet.getValue())).append(": ").append(java.lang.Throwable.instancehelper_getMessage(exception)).toString());
						validationFailure.setConstraintReference(2, "cvc-enumeration-valid", "1");
						return validationFailure;
					}
				}
				else if (facet is DistinctFacet || facet is OrderFacet)
				{
					try
					{
						if (atomicSequence == null)
						{
							// Only the typed-value step is guarded here, so a ValidationException
							// from tokens that cannot be converted becomes a cvc-facet-valid
							// failure before the facet itself is tested.
							atomicSequence = ((SimpleType)getBaseType()).getTypedValue(value, nsResolver, rules);
						}
					}
					catch (ValidationException ex)
					{
						java.lang.StringBuilder stringBuilder7 = new java.lang.StringBuilder().append("List ");
						java.lang.StringBuilder stringBuilder8 = stringBuilder7.append(Err.wrap(value)).append(" cannot be compared against the ").append(facet.getName()).append(" facet ");
						validationFailure = new ValidationFailure(stringBuilder8.append(Err.wrap(facet.getValue())).append(": ").append(ex.getMessage()).toString());
						validationFailure.setConstraintReference(2, "cvc-facet-valid", "1");
						return validationFailure;
					}
					if (!facet.testListValue(atomicSequence))
					{
						java.lang.StringBuilder stringBuilder14 = new java.lang.StringBuilder().append("List ");
						validationFailure = new ValidationFailure(stringBuilder14.append(Err.wrap(value)).append(" does not satisfy the saxon:").append(facet.getName()).append(" facet").toString());
						validationFailure.setConstraintReference(2, "cvc-facet-valid", "1");
						return validationFailure;
					}
				}
				else if (facet is AssertionFacet)
				{
					try
					{
						if (atomicSequence == null)
						{
							atomicSequence = ((SimpleType)getBaseType()).getTypedValue(value, nsResolver, rules);
						}
						if (!((AssertionFacet)facet).testListValue(atomicSequence, rules))
						{
							// For assertions a custom facet message replaces the standard text
							// entirely, unlike the enumeration case.
							string message2 = facet.getMessage();
							if (message2 == null)
							{
								java.lang.StringBuilder stringBuilder5 = new java.lang.StringBuilder().append("List ");
								java.lang.StringBuilder stringBuilder6 = stringBuilder5.append(Err.wrap(value)).append(" does not satisfy the assertion ");
								message2 = stringBuilder6.append(Err.wrap(facet.getValue())).toString();
							}
							validationFailure = new ValidationFailure(message2);
							validationFailure.setConstraintReference(2, "cvc-assertions-valid", "1");
							return validationFailure;
						}
					}
					catch (XPathException exception)
					{
						java.lang.StringBuilder stringBuilder9 = new java.lang.StringBuilder().append("List ");
						java.lang.StringBuilder stringBuilder10 = stringBuilder9.append(Err.wrap(value)).append(" cannot be compared against the assertion facet ");
						validationFailure = new ValidationFailure(stringBuilder10.append(Err.wrap(facet.getValue())).append(": ").append(java.lang.Throwable.instancehelper_getMessage(exception)).toString());
						validationFailure.setConstraintReference(2, "cvc-assertions-valid", "1");
						return validationFailure;
					}
				}
				// Runs for every facet that passed its type-specific test above, including pattern
				// and enumeration facets; the failure names the facet's own constraint, for
				// example a list of 0 tokens against a minLength facet of 1.
				if (!facet.testLength(count))
				{
					java.lang.StringBuilder stringBuilder12 = new java.lang.StringBuilder().append("Length of list ");
					// Appending an empty string only turns the count into text, so for a count of
					// 3 the message shows the count as "3".
					string countText = new java.lang.StringBuilder().append(count).append("").toString();
					java.lang.StringBuilder stringBuilder13 = stringBuilder12.append(Err.wrap(countText)).append(" contravenes the ").append(facet.getName()).append(" facet ");
					validationFailure = new ValidationFailure(stringBuilder13.append(Err.wrap(facet.getValue())).toString());
					validationFailure.setConstraintReference(2, facet.getConstraintName(), "1");
					return validationFailure;
				}
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Static | Modifiers.Private)]
		[LineNumberTable(185)]
		private static AtomicIterator tokenizeWithRegex(RegularExpression regex, java.lang.CharSequence input)
		{
			// Lets the regex act as a separator: the returned iterator yields the pieces between
			// matches.
			return regex.tokenize(input);
		}

		public override bool isAtomicType()
		{
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(67)]
		[Throws(new string[]
		{
			"net.sf.saxon.type.MissingComponentException"
		})]
		public override bool isIdType()
		{
			// A list counts as an ID type only when its item type is one; a missing item type
			// throws MissingComponentException.
			return getItemType().isIdType();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(77)]
		[Throws(new string[]
		{
			"net.sf.saxon.type.MissingComponentException"
		})]
		public override bool isIdRefType()
		{
			return getItemType().isIdRefType();
		}

		public override bool isBuiltInType()
		{
			return false;
		}

		public override bool isListType()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			59, 105, 107, 109, 112, 226,
			61, 230, 71, 98, 99, 122,
			141, 103, 103, 104, 105, 162
		})]
		[Signature("(Ljava/util/List<Lcom/weldelia/ee/schema/Facet;>;)Ljava/util/List<Lcom/weldelia/ee/schema/Facet;>;")]
		protected internal override java.util.List addInheritedFacets(java.util.List localFacets)
		{
			// Adds an implicit minLength of 1 when the type descends from a built-in list type and
			// no length or minLength facet is present, local or inherited.
			localFacets = base.addInheritedFacets(localFacets);
			for (int num = 0; num < localFacets.size(); num++)
			{
				Facet facet = (Facet)localFacets.get(num);
				// An explicit length or minLength facet already bounds the count, so no implicit
				// facet is added.
				if (facet is LengthFacet || facet is MinLengthFacet)
				{
					return localFacets;
				}
			}
			// Walks up the base-type chain starting at this type's base; reaching null means no
			// built-in list ancestor, and the list is returned unchanged.
			SchemaType schemaType = this;
			do
			{
				if (schemaType == null)
				{
					return localFacets;
				}
				schemaType = schemaType.getBaseType();
			}
			while (!(schemaType is BuiltInListType));
			// A copy is extended so the list returned by the base call is left unmodified; for
			// example a restriction of a built-in list type without length facets ends with
			// minLength 1, so an empty value then fails.
			java.util.ArrayList arrayList = new java.util.ArrayList((java.util.Collection)localFacets);
			MinLengthFacet minLengthFacet = new MinLengthFacet();
			minLengthFacet.setNumericValue(1);
			arrayList.add(minLengthFacet);
			return arrayList;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			84, 113, 104, 140, 105
		})]
		[Throws(new string[]
		{
			"net.sf.saxon.type.SchemaException"
		})]
		public override void elaborate(SchemaCompiler compiler)
		{
			// The item type is elaborated before this type's own base elaboration runs; a missing
			// target throws here and stops elaboration.
			SimpleType simpleType = (SimpleType)itemType.getTarget();
			if (simpleType is UserSimpleType)
			{
				((UserSimpleType)simpleType).elaborate(compiler);
			}
			base.elaborate(compiler);
		}

		public virtual TypeReference getItemTypeReference()
		{
			return itemType;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			160, 70, 99, 145
		})]
		public virtual void setTokenSeparator(RegularExpression regex)
		{
			// A null separator leaves the current tokenizer in place, whether the whitespace
			// default or a separator set earlier.
			if (regex != null)
			{
				tokenizerFactory = new RegexTokenizerFactory(regex);
			}
		}

		[LineNumberTable(new byte[]
		{
			160, 76, 108
		})]
		public virtual void inheritSeparator(UserListType @base)
		{
			// Shares the base type's factory object, so this type splits values exactly as the
			// base does.
			tokenizerFactory = @base.tokenizerFactory;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 90, 138, 115, 159, 8,
			130, 188, 2, 98, 141, 115,
			163, 113, 127, 20, 100, 131,
			102, 197
		})]
		public override ValidationFailure validateContent(java.lang.CharSequence value, NamespaceResolver nsResolver, ConversionRules rules)
		{
			// An empty value is an empty list: it goes straight to the facets with count 0,
			// without resolving the item type, so a missing item type is not reported for empty
			// input.
			if (value.length() == 0)
			{
				return checkAgainstListFacets(value, nsResolver, rules, 0);
			}
			SimpleType itemType;
			try
			{
				itemType = getItemType();
			}
			catch (MissingComponentException exception)
			{
				// An unresolved item type is reported as a validation failure instead of
				// propagating the exception.
				return new ValidationFailure(java.lang.Throwable.instancehelper_getMessage(exception));
			}
			AtomicIterator atomicIterator = (AtomicIterator)tokenizerFactory.apply(value.ToObject());
			int num = 0;
			StringValue stringValue;
			// Validates tokens in order and returns the first item failure, so list facets are
			// checked only when every token is valid; for "1 x 3" with integer items the failure
			// comes from "x".
			while ((stringValue = (StringValue)atomicIterator.next()) != null)
			{
				ValidationFailure validationFailure2 = itemType.validateContent(stringValue.getStringValueCS(), nsResolver, rules);
				if (validationFailure2 != null)
				{
					return validationFailure2;
				}
				num++;
			}
			// num is the token count, for example 3 for "a b c" under whitespace splitting, and
			// the facets see the original untokenized value.
			return checkAgainstListFacets(value, nsResolver, rules, num);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 55, 170, 115, 134, 115,
			104, 136, 191, 2, 2, 98,
			141, 136, 127, 15, 130
		})]
		[Throws(new string[]
		{
			"net.sf.saxon.type.ValidationException"
		})]
		public override AtomicSequence getTypedValue(java.lang.CharSequence value, NamespaceResolver resolver, ConversionRules rules)
		{
			// Empty input yields the empty sequence without consulting the item type.
			if (value.length() == 0)
			{
				return EmptyAtomicSequence.getInstance();
			}
			AtomicIterator atomicIterator = (AtomicIterator)tokenizerFactory.apply(value.ToObject());
			// The mapping function carries the resolver, item type and rules that every token
			// conversion needs.
			UserListMappingFunction userListMappingFunction = new UserListMappingFunction((AccessMarker)null);
			userListMappingFunction.resolver = resolver;
			try
			{
				userListMappingFunction.itemType = getItemType();
			}
			catch (MissingComponentException exception)
			{
				// Both failure kinds surface to callers as ValidationException, matching the
				// declared throws.
				throw new ValidationException((java.lang.Exception)exception);
			}
			userListMappingFunction.rules = rules;
			try
			{
				AtomicArray.anib();
				// Each token is mapped lazily to its atomic values; wrapping the mapped iterator
				// in an AtomicArray runs that mapping, so a token that fails conversion raises the
				// XPathException caught below.
				return new AtomicArray(new MappingIterator(atomicIterator, userListMappingFunction));
			}
			catch (XPathException exception2)
			{
				throw new ValidationException((java.lang.Exception)exception2);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			161, 11, 122, 97
		})]
		public override bool isNamespaceSensitive()
		{
			try
			{
				// An unresolved item type is treated as namespace-sensitive rather than failing
				// the call.
				return getItemType().isNamespaceSensitive();
			}
			catch (MissingComponentException)
			{
				return true;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			161, 44, 112, 121
		})]
		[Throws(new string[]
		{
			"net.sf.saxon.trans.XPathException"
		})]
		protected internal override void serializeVariety(SchemaModelSerializer serializer)
		{
			serializer.emitAttribute("variety", "list");
			// Writes the list variety and a link to the resolved item type; a missing item type
			// throws here.
			serializer.emitAttribute("itemType", serializer.getTypeLink(getItemType()));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(428)]
		public override string toString()
		{
			// The type name in EQName form.
			return getTypeName().getEQName();
		}

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public override SchemaType getNearestNamedType()
		{
			return SchemaType.aqhh(this);
		}

		[HideFromJava]
		static UserListType()
		{
			UserSimpleType.akbj();
		}

		[SpecialName]
		[EnclosingMethod(null, null, null)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Super)]
		[InnerClass(null, Modifiers.Synthetic | Modifiers.Static)]
		internal class AccessMarker : java.lang.Object
		{
			internal AccessMarker()
			{
				throw null;
			}
		}

		// Converts one token into the item type's atomic values for the MappingIterator in
		// getTypedValue; the three public fields must be set before mapping starts.
		[Implements(new string[] {"net.sf.saxon.expr.MappingFunction"})]
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		internal class UserListMappingFunction : java.lang.Object, MappingFunction
		{
			public NamespaceResolver resolver;

			public SimpleType itemType;

			public ConversionRules rules;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[Modifiers(Modifiers.Synthetic)]
			[LineNumberTable(387)]
			internal UserListMappingFunction(AccessMarker marker) : this()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(387)]
			private UserListMappingFunction()
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[Throws(new string[]
			{
				"net.sf.saxon.trans.XPathException"
			})]
			[LineNumberTable(new byte[]
			{
				161, 32, 127, 58, 98
			})]
			[Signature("(Lnet/sf/saxon/om/Item;)Lnet/sf/saxon/tree/iter/AtomicIterator<Lnet/sf/saxon/value/AtomicValue;>;")]
			public virtual AtomicIterator map(Item item)
			{
				try
				{
					// The token's atomic values are returned as an iterator, so the mapping
					// iterator flattens all tokens' values into one sequence.
					return itemType.getTypedValue(item.getStringValueCS(), resolver, rules).iterate();
				}
				catch (ValidationException exception)
				{
					// Wrapped as XPathException because MappingFunction.map may throw only that;
					// getTypedValue wraps it back into ValidationException.
					throw new XPathException(exception);
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[Throws(new string[]
			{
				"net.sf.saxon.trans.XPathException"
			})]
			[Modifiers(Modifiers.Synthetic | Modifiers.Bridge | Modifiers.Public)]
			[LineNumberTable(387)]
			SequenceIterator MappingFunction.map(Item item)
			{
				// Interface entry point that forwards to the AtomicIterator-typed map above.
				return map(item);
			}
		}

		// Default tokenizer: one Whitespace.Tokenizer per input, splitting on whitespace.
		[SpecialName]
		private sealed class WhitespaceTokenizerFactory : java.util.function.Function
		{
			internal WhitespaceTokenizerFactory()
			{
			}

			public object apply(object obj0)
			{
				// A new tokenizer per call keeps the factory stateless, so one instance can be
				// shared between types through inheritSeparator.
				return new net.sf.saxon.value.Whitespace.Tokenizer(java.lang.CharSequence.Cast(obj0));
			}

			[SpecialName]
			public java.util.function.Function compose(java.util.function.Function obj0)
			{
				return java.util.function.Function.__DefaultMethods.compose(this, obj0);
			}

			[SpecialName]
			public java.util.function.Function andThen(java.util.function.Function obj0)
			{
				return java.util.function.Function.__DefaultMethods.andThen(this, obj0);
			}
		}

		// Tokenizer used when a list declares a separator regex; the regex is held and applied to
		// each input.
		[SpecialName]
		private sealed class RegexTokenizerFactory : java.util.function.Function
		{
			private readonly RegularExpression regex;

			internal RegexTokenizerFactory(RegularExpression regex)
			{
				this.regex = regex;
			}

			public object apply(object obj0)
			{
				// Delegates to the outer class's static helper, which tokenizes the input with the
				// regex.
				return tokenizeWithRegex(regex, java.lang.CharSequence.Cast(obj0));
			}

			[SpecialName]
			public java.util.function.Function compose(java.util.function.Function obj0)
			{
				return java.util.function.Function.__DefaultMethods.compose(this, obj0);
			}

			[SpecialName]
			public java.util.function.Function andThen(java.util.function.Function obj0)
			{
				return java.util.function.Function.__DefaultMethods.andThen(this, obj0);
			}
		}
	}
}
