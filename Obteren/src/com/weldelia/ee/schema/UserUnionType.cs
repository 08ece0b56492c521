/*
 * Models a user-defined union simple type for a schema processor built on Saxon. It holds an
 * ordered list of TypeReference members whose targets are resolved lazily through getTarget.
 * Validation and typed-value conversion try the members in list order and take the first whose
 * validateContent accepts the string; when the base type is itself a union, the value is also
 * checked against this type's extended facets. Schema compilation runs validate, which marks the
 * type VALIDATING and then walks the members through lookForCycles with a shared stack to report
 * circular definitions. Most queries, such as plainness, ID-ness and namespace sensitivity, are
 * derived by scanning the members, with nested unions handled recursively.
 */
using com.weldelia.config;
using com.weldelia.ee.schema.sdoc;
using IKVM.Attributes;
using net.sf.saxon.lib;
using net.sf.saxon.om;
using net.sf.saxon.trans;
using net.sf.saxon.tree.util;
using net.sf.saxon.type;
using net.sf.saxon.value;

namespace com.weldelia.ee.schema
{
	using List = java.util.List;
	using ArrayList = java.util.ArrayList;
	using Collections = java.util.Collections;
	using Iterator = java.util.Iterator;
	using Stack = java.util.Stack;
	using Iterable = java.lang.Iterable;
	using CharSequence = java.lang.CharSequence;
	using Optional = java.util.Optional;
	using StringBuilder = java.lang.StringBuilder;
	using UnsupportedOperationException = java.lang.UnsupportedOperationException;

	/// <summary>
	/// The ItemType and PlainType methods below answer for the union as a whole, reporting an
	/// atomic genre and xs:anyAtomicType as its primitive item type, while isPlainType decides
	/// whether it really behaves as a plain type.
	/// </summary>
	[Implements(new string[] { "net.sf.saxon.type.PlainType", "net.sf.saxon.type.UnionType" })]
	public class UserUnionType : UserSimpleType, PlainType, ItemType, UnionType, CastingTarget
	{
		// Caches the result of isPlainType: -1 means not yet computed, 0 means not plain and 1
		// means plain.
		private int isPlainUnion = -1;

		// Starts with an empty member list, so getMemberTypeReferences only inherits from a union
		// base type after setMemberTypeReferences has set the list to null.
		public UserUnionType(EnterpriseConfiguration config)
		{
			this.setConfiguration(config);
			this.memberTypeReferences = new ArrayList(3);
		}

		// Replaces the member list wholesale; passing null makes the next getMemberTypeReferences
		// call inherit from the base type.
		[Signature("(Ljava/util/List<Lcom/weldelia/ee/schema/TypeReference;>;)V")]
		public virtual void setMemberTypeReferences(List members)
		{
			this.memberTypeReferences = members;
		}

		// Ordered member references; their order decides which member wins in validation and
		// typed-value conversion.
		[Signature("Ljava/util/List<Lcom/weldelia/ee/schema/TypeReference;>;")]
		private List memberTypeReferences;

		public virtual void addMemberTypeReference(TypeReference member)
		{
			// Recreates a list if it was set to null, so after this call the type no longer
			// inherits its members from the base.
			if (this.memberTypeReferences == null)
			{
				this.memberTypeReferences = new ArrayList(5);
			}
			this.memberTypeReferences.add(member);
		}

		[Signature("()Ljava/util/List<Lcom/weldelia/ee/schema/TypeReference;>;")]
		public virtual List getMemberTypeReferences()
		{
			if (this.memberTypeReferences == null)
			{
				// A restriction of another union takes over the base's member list object itself,
				// so later additions through either type show up in both.
				if (this.getBaseType() is UserUnionType)
				{
					this.memberTypeReferences = ((UserUnionType)this.getBaseType()).getMemberTypeReferences();
				}
				else
				{
					// A non-union base gives an empty member list, and every member scan below
					// then finds nothing.
					this.memberTypeReferences = Collections.emptyList();
				}
			}

			return this.memberTypeReferences;
		}

		// Searches depth-first for a list member, descending into union members; resolving any
		// target may throw MissingComponentException, which passes to the caller.
		[Throws(new string[] { "net.sf.saxon.type.MissingComponentException" })]
		public virtual bool containsListType()
		{
			Iterator iterator = this.getMemberTypeReferences().iterator();
			while (iterator.hasNext())
			{
				TypeReference typeReference = (TypeReference)iterator.next();
				SimpleType simpleType = (SimpleType) typeReference.getTarget();
				if (simpleType.isListType())
				{
					return true;
				}
				// A union member is searched recursively, so a list nested two unions deep still
				// counts.
				if (simpleType.isUnionType() && ((UserUnionType)simpleType).containsListType())
				{
					return true;
				}
			}

			return false;
		}

		public virtual bool isPlainType()
		{
			// The first call computes the answer; later calls read the cached flag.
			if (this.isPlainUnion == -1)
			{
				// A union derived by restriction from another union is never treated as plain.
				if (((SimpleType) this.getBaseType()).isUnionType())
				{
					this.isPlainUnion = 0;
					return false;
				}
				Iterator iterator = this.getMemberTypeReferences().iterator();
				while (iterator.hasNext())
				{
					try
					{
						TypeReference typeReference = (TypeReference)iterator.next();
						SimpleType simpleType;
						// Each member must be an ItemType that is itself plain; one non-plain
						// member makes the whole union non-plain.
						if (!((simpleType = (SimpleType)typeReference.getTarget()) is ItemType) || !((ItemType)simpleType).isPlainType())
						{
							this.isPlainUnion = 0;
							return false;
						}
					}
					catch (MissingComponentException)
					{
						// Unlike the other exits, this one leaves the flag at -1, so a later call
						// tries again once the missing component may be available.
						return false;
					}
				}
				this.isPlainUnion = 1;
			}
			return this.isPlainUnion == 1;
		}

		public virtual SequenceType getResultTypeOfCast()
		{
            SequenceType result;
            SequenceType result2;
            try
			{
                // A union that is not plain and has no list members takes its result from a union
                // base type, or else is a sequence of atomic values. A MissingComponentException
                // anywhere in these steps falls back to a sequence of atomic values.
                if (this.isPlainType())
                {
                    // A plain union casts to a sequence whose item type is this union itself.
                    result = SequenceType.makeSequenceType(this, 24576);
                    return result;
                }
                if (this.containsListType())
                {
                    result2 = SequenceType.ATOMIC_SEQUENCE;
                    return result2;
                }
                if (this.getBaseType() is UserUnionType)
                {
                    result = ((UserUnionType)this.getBaseType()).getResultTypeOfCast();
                }
                else
                {
                    result = SequenceType.ATOMIC_SEQUENCE;
                }
            }
			catch (MissingComponentException)
			{
                return SequenceType.ATOMIC_SEQUENCE;
            }
			SequenceType ____result = result;
			return ____result;
            
		}

		public override string getDescription()
		{
			// Anonymous unions have no name, so they are described by their member list, for
			// example union(xs:int, xs:date).
			if (this.isAnonymousType())
			{
				return this.toString();
			}
			return base.getDescription();
		}

		// Depth-first check for circular union definitions. references holds the union types on
		// the current path; finding this type already there means the path has looped back, which
		// is reported to the compiler and then thrown as SchemaException. This type is pushed
		// before its members are visited and popped afterwards, so sibling members never see each
		// other on the stack.
		[Throws(new string[] { "net.sf.saxon.type.SchemaException" })]
		public override void lookForCycles(Stack references, SchemaCompiler compiler)
		{
			Iterator iterator = references.iterator();
			while (iterator.hasNext())
			{
				if (((SchemaType)iterator.next()).isSameType(this))
				{
					compiler.error(new StringBuilder().append("The definition of the union type ").append(this.getDescription()).append(" is circular").toString(), this);
					throw new SchemaException("Circular definition found");
				}
			}
			references.push(this);
			iterator = this.getMemberTypeReferences().iterator();
			while (iterator.hasNext())
			{
				TypeReference typeReference = (TypeReference)iterator.next();
				// Resolution is attempted here because cycle checking can run before all
				// references are resolved; members that stay unresolved are skipped.
				typeReference.tryToResolve(compiler, false);
				if (typeReference.isResolved())
				{
					SchemaType schemaType = (SchemaType) typeReference.getTarget();
					if (schemaType is SimpleTypeDefinition)
					{
						((SimpleTypeDefinition)((SchemaType)schemaType)).fixup(compiler);
						schemaType = ((SimpleTypeDefinition)((SchemaType)schemaType)).getWorkingType();
					}

					if (schemaType is UserUnionType)
					{
						((UserUnionType)schemaType).lookForCycles(references, compiler);
						SchemaType schemaType2;
						while ((schemaType2 = ((SchemaType)schemaType).getBaseType()) is UserUnionType)
						{
							((UserUnionType)schemaType2).lookForCycles(references, compiler);
							schemaType = schemaType2;
						}
					}
					else if (schemaType is UserListType)
					{
						// For a list member only the item type matters; a list whose items are
						// this very union is circular.
						SchemaType schemaType2 = ((UserListType)schemaType).getItemType();
						if ((object)(SimpleType)schemaType2 is SimpleTypeDefinition)
						{
							((SimpleTypeDefinition)(SimpleType)schemaType2).fixup(compiler);
							schemaType2 = (SchemaType) ((SimpleTypeDefinition)(SimpleType)schemaType2).getWorkingType();
						}
						if (((SchemaType)schemaType2).isSameType(this))
						{
							compiler.error(new StringBuilder().append("The definition of the union type ").append(this.getDescription()).append(" is circular").toString(), this);
							throw new SchemaException("Circular definition found");
						}
						// A union item type is followed the same way as a union member, including
						// its chain of union base types.
						if (schemaType2 is UserUnionType)
						{
							((UserUnionType)schemaType2).lookForCycles(references, compiler);
							SchemaType schemaType3;
							while ((schemaType3 = ((SchemaType)schemaType2).getBaseType()) is UserUnionType)
							{
								((UserUnionType)schemaType3).lookForCycles(references, compiler);
								schemaType2 = (SchemaType) (UserUnionType) schemaType3;
							}
						}
					}
				}
			}
			// Popping restores the stack for the caller's next member; this line is not reached
			// when a cycle throws.
			references.pop();
		}

		// Converts the string using the first member, in list order, whose validateContent returns
		// null, and returns that member's typed value. With members xs:int then xs:string, "12"
		// becomes an xs:int and "ab" an xs:string. An unresolvable member aborts the whole
		// conversion with a ValidationException.
		[Throws(new string[] { "net.sf.saxon.type.ValidationException" })]
		public override AtomicSequence getTypedValue(CharSequence value, NamespaceResolver resolver, ConversionRules rules)
		{
			CharSequence sequence = value;
            AtomicSequence result = null;
			Iterator iterator = this.getMemberTypeReferences().iterator();
			while (iterator.hasNext())
			{
				var typeReference = (TypeReference)iterator.next();
				SimpleType simpleType;
				try
				{
                    simpleType = (SimpleType)typeReference.getTarget();
                }
				catch (MissingComponentException exception)
				{
                    MissingComponentException e = exception;
                    ValidationFailure failure = new ValidationFailure(new StringBuilder().append("Cannot validate against union type because the schema is incomplete. ").append(e.getMessage()).toString());
					failure.setSchemaType(this);
					throw failure.makeException();
				}
				try
				{
					
					// Both a returned failure and a thrown ValidationException move on to the next
					// member.
					if (simpleType.validateContent(sequence, resolver, rules) == null)
					{
						result = simpleType.getTypedValue(sequence, resolver, rules);
						break;
					}
                    
				}
                catch (ValidationException) { }
			}
            if (result != null)
            {
                // When the base type is a union, this restriction's facets are checked too; the
                // value checked is the one typed by the base union, while the value returned is
                // the matching member's.
                SchemaType schemaType = this.getBaseType();
                if (schemaType is UserUnionType)
                {
                    AtomicSequence typedValue = ((UserUnionType)schemaType).getTypedValue(sequence, resolver, rules);
                    ValidationFailure validationFailure = this.checkAgainstFacets(typedValue, sequence, this.getExtendedFacetList(), rules);
                    if (validationFailure != null)
                    {
                        throw validationFailure.makeException();
                    }
                }
                return result;
            }
            else
            {
                // Reached when no member accepted the value, including when the member list is
                // empty.
                ValidationFailure failure = new ValidationFailure(new StringBuilder().append("Value ").append(Err.wrap(sequence, 4)).append(" does not match any member of union type ").append(this.getDescription()).toString());
                failure.setSchemaType(this);
                throw failure.makeException();
			}
		}

		// Adds each member that is a PlainType and, for a member union, also that union's own
		// members, flattening nested unions. Since this class is a PlainType, a member union is
		// added itself and then followed by its members: members xs:int and union U(xs:string,
		// xs:date) give [xs:int, U, xs:string, xs:date].
		[Throws(new string[] { "net.sf.saxon.type.MissingComponentException" }), Signature("(Ljava/util/List<Lnet/sf/saxon/type/PlainType;>;)V")]
		private void gatherPlainMemberTypes(List lst)
		{
			Iterator iterator = this.getMemberTypeReferences().iterator();
			while (iterator.hasNext())
			{
				var typeReference = (TypeReference)iterator.next();
				var simpleType = (SimpleType)typeReference.getTarget();
				if (simpleType is PlainType)
				{
					lst.add((PlainType)simpleType);
				}
				if (simpleType is UserUnionType)
				{
					((UserUnionType)simpleType).gatherPlainMemberTypes(lst);
				}
			}
		}

		// Builds a new list on each call, so callers can change it without affecting this type.
		[Throws(new string[] { "net.sf.saxon.type.MissingComponentException" }), Signature("()Ljava/lang/Iterable<Lnet/sf/saxon/type/PlainType;>;")]
		public virtual Iterable getPlainMemberTypes()
		{
			ArrayList arrayList = new ArrayList(10);
			this.gatherPlainMemberTypes(arrayList);
			return arrayList;
		}

		public override string toString()
		{
			if (this.isAnonymousType())
			{
				FastStringBuffer fastStringBuffer = new FastStringBuffer(256);
				fastStringBuffer.append("union(");
				Iterator iterator = this.getMemberTypeReferences().iterator();
				while (iterator.hasNext())
				{
					var typeReference = (TypeReference)iterator.next();
					// Display names come from the references themselves, so no member target has
					// to be resolved here.
					string displayName = typeReference.getTargetComponentName().getDisplayName();
					fastStringBuffer.append(displayName);
					fastStringBuffer.append(", ");
				}
				// Trims the final ", " separator; for xs:int and xs:string the buffer ends as
				// union(xs:int, xs:string).
				fastStringBuffer.setLength(fastStringBuffer.length() - 2);
				fastStringBuffer.append(")");
				return fastStringBuffer.ToString();
			}
			return this.getDisplayName();
		}

		// Every union reports xs:anyAtomicType as its primitive item type, whatever its members.
		public virtual AtomicType getPrimitiveItemType()
		{
			return BuiltInAtomicType.ANY_ATOMIC;
		}

		public virtual Genre getGenre()
		{
			return Genre.ATOMIC;
		}

		public override StructuredQName getStructuredQName()
		{
			return getTypeName();
		}

		// Although getGenre says ATOMIC, a union is never an atomic type itself.
		public override bool isAtomicType()
		{
			return false;
		}

		// Only a plain union can stand as an item type.
		public virtual bool isTrueItemType()
		{
			return this.isPlainType();
		}

		// True when any direct member is an ID type; nested unions answer through their own
		// isIdType.
		[Throws(new string[] { "net.sf.saxon.type.MissingComponentException" })]
		public override bool isIdType()
		{
			Iterator iterator = this.getMemberTypeReferences().iterator();
			while (iterator.hasNext())
			{
				TypeReference typeReference = (TypeReference)iterator.next();
				SimpleType simpleType = (SimpleType)typeReference.getTarget();
				if (simpleType.isIdType())
				{
					return true;
				}
			}
			return false;
		}

		[Throws(new string[] { "net.sf.saxon.type.MissingComponentException" })]
		public override bool isIdRefType()
		{
			Iterator iterator = this.getMemberTypeReferences().iterator();
			while (iterator.hasNext())
			{
				TypeReference typeReference = (TypeReference)iterator.next();
				SimpleType simpleType = (SimpleType)typeReference.getTarget();
				if (simpleType.isIdRefType())
				{
					return true;
				}
			}
			return false;
		}

		public override bool isBuiltInType()
		{
			return false;
		}

		public override bool isListType()
		{
			return false;
		}

		public override bool isUnionType()
		{
			return true;
		}

		// Combines member UTypes by union starting from VOID, so an empty union gives VOID. A
		// non-plain or unresolvable member makes this throw UnsupportedOperationException rather
		// than return a partial answer.
		public virtual UType getUType()
		{
            UType result = UType.VOID;
			Iterator iterator = this.getMemberTypeReferences().iterator();
			while (iterator.hasNext())
			{
				
				TypeReference typeReference = (TypeReference)iterator.next();

				try
				{
					
					var simpleType = (SimpleType)typeReference.getTarget();
					if (simpleType is PlainType)
					{
                        result = result.union(((PlainType)simpleType).getUType());
					}
					else
					{
						throw new UnsupportedOperationException("Union type is not a plain type");
					}
				}
				catch (MissingComponentException exception)
				{
                    MissingComponentException e = exception;
                    throw new UnsupportedOperationException("Union type is not a plain type. " + e.getMessage());
				}
				
			}
			return result;
		}

		public virtual string getBasicAlphaCode()
		{
			return "A";
		}

		public override bool isNamespaceSensitive()
		{
			try
			{
				Iterator iterator = this.getMemberTypeReferences().iterator();
				while (iterator.hasNext())
				{
					TypeReference typeReference = (TypeReference)iterator.next();
					SimpleType simpleType = (SimpleType)typeReference.getTarget();
					if (simpleType.isNamespaceSensitive())
					{
						return true;
					}
				}
			}
			catch (MissingComponentException)
			{
				// A member that cannot be resolved is treated as namespace-sensitive.
				return true;
			}
			return false;
		}

		// Components already VALIDATED or INVALID return true without rechecking. Finding
		// VALIDATING means validation has re-entered this type while it was in progress, which is
		// reported as a circular definition.
		[Throws(new string[] { "net.sf.saxon.type.SchemaException" })]
		public override bool validate(SchemaCompiler compiler)
		{
            bool result = true;

			SchemaComponent.ValidationStatus status = this.getValidationStatus();
			if (status == SchemaComponent.ValidationStatus.VALIDATED || status == SchemaComponent.ValidationStatus.INVALID)
			{
				return true;
			}
			if (status == SchemaComponent.ValidationStatus.VALIDATING)
			{
                compiler.error(new StringBuilder().append("The definition of the union type ").append(this.getDescription()).append(" is circular").toString(), this);
				return false;
			}
			result = base.validate(compiler);
			// The status is set only after base validation; members are then materialised so
			// inherited ones are present before the cycle walk starts with a fresh stack.
			this.setValidationStatus(SchemaComponent.ValidationStatus.VALIDATING);
			this.getMemberTypeReferences();
			this.lookForCycles(new Stack(), compiler);
			// The final status follows the base validation result; a cycle found by lookForCycles
			// throws instead of reaching here.
			this.setValidationStatus(result ? SchemaComponent.ValidationStatus.VALIDATED : SchemaComponent.ValidationStatus.INVALID);
            return result;
		}

		[Throws(new string[] { "net.sf.saxon.type.SchemaException" })]
		public override void elaborate(SchemaCompiler compiler)
		{
			// Member user types are elaborated before this type's own base elaboration.
			Iterator iterator = this.getMemberTypeReferences().iterator();
			while (iterator.hasNext())
			{
				TypeReference typeReference = (TypeReference)iterator.next();
				SimpleType simpleType = (SimpleType)typeReference.getTarget();
				if (simpleType is UserSimpleType)
				{
					((UserSimpleType)simpleType).elaborate(compiler);
				}
			}
			base.elaborate(compiler);
		}

		// Same member search as getTypedValue but returns a ValidationFailure, or null on success,
		// instead of throwing. An unresolvable member records an incomplete-schema failure and the
		// search continues; if a later member matches, that failure is replaced.
		public override ValidationFailure validateContent(CharSequence value, NamespaceResolver nsResolver, ConversionRules rules)
		{
			CharSequence sequence = value;
			ValidationFailure failure = null;
			SimpleType simpleType = null;
			Iterator iterator = this.getMemberTypeReferences().iterator();
			while (iterator.hasNext())
			{
				TypeReference typeReference = (TypeReference)iterator.next();
				SimpleType simpleType2 = null;
				try
				{
                    
					simpleType2 = (SimpleType)typeReference.getTarget();
				}
				catch (MissingComponentException exception)
				{
					MissingComponentException e = exception;
					failure = new ValidationFailure(new StringBuilder().append("Cannot validate against union type because the schema is incomplete. ").append(e.getMessage()).toString());
				}
				if (simpleType2 != null && simpleType2.validateContent(sequence, nsResolver, rules) == null)
				{
					simpleType = simpleType2;
					break;
				}
			}
			if (simpleType != null)
			{
                SchemaType schemaType = getBaseType();
                if (schemaType is UserUnionType)
                {
                    try
                    {
                        // The matching member's whitespace rule is applied before typing the
                        // value, so the facets are checked on the normalized form.
                        int whitespaceAction = simpleType.getWhitespaceAction();
                        sequence = Whitespace.applyWhitespaceNormalization(whitespaceAction, sequence);
                        AtomicSequence typedValue = simpleType.getTypedValue(sequence, nsResolver, rules);
                        failure = this.checkAgainstFacets(typedValue, sequence, this.getExtendedFacetList(), rules);
                    }
                    catch (XPathException)
                    {
                        // Any XPathException while typing or checking facets is reported as a
                        // mismatch with the base type.
                        failure = new ValidationFailure(new StringBuilder().append("Value ").append(Err.wrap(sequence, 4)).append(" does not match base type of union type ").append(this.getDescription()).toString());
                    }
                }
                else
                {
                    failure = null;
                }
            }
			else if (failure == null)
			{
				// When no member matched, an earlier incomplete-schema failure is returned in
				// preference to this generic message.
				failure = new ValidationFailure(new StringBuilder().append("Value ").append(Err.wrap(sequence, 4)).append(" does not match any member of union type ").append(this.getDescription()).toString());
			}
			return failure;
		}

		public virtual ValidationFailure checkAgainstFacets(AtomicValue value, ConversionRules rules)
		{
			// The facets are checked against the value's canonical lexical form, not the text it
			// was parsed from.
			return this.checkAgainstFacets(value, value.getCanonicalLexicalRepresentation(), this.getExtendedFacetList(), rules);
		}

		// Returns the first member, in list order, that accepts the string, skipping members that
		// cannot be resolved; null when none does.
		private SimpleType getMatchingMemberType(CharSequence sequence, NamespaceResolver resolver, ConversionRules rules)
        {
            CharSequence sequence2 = sequence;
			Iterator iterator = this.getMemberTypeReferences().iterator();
			while (iterator.hasNext())
			{
                TypeReference typeReference = (TypeReference)iterator.next();
				try
				{
                    SimpleType simpleType = (SimpleType)typeReference.getTarget();
					if (simpleType.validateContent(sequence2, resolver, rules) == null)
					{
						return simpleType;
					}
				}
				catch (MissingComponentException)
				{
				}
			}
			return null;
		}

        [Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
		protected override internal void serializeVariety(SchemaModelSerializer serializer)
		{
			// Writes the variety and a space-separated memberTypes list of type links, in member
			// order.
			serializer.emitAttribute("variety", "union");
			FastStringBuffer fastStringBuffer = new FastStringBuffer(64);
			Iterator iterator = this.getMemberTypeReferences().iterator();
			while (iterator.hasNext())
			{
				TypeReference typeReference = (TypeReference)iterator.next();
				SimpleType simpleType = (SimpleType)typeReference.getTarget();
				if (!fastStringBuffer.isEmpty())
				{
					fastStringBuffer.append(" ");
				}
				fastStringBuffer.append(serializer.getTypeLink(simpleType));
			}
			serializer.emitAttribute("memberTypes", fastStringBuffer.ToString());
		}

		public virtual bool matches(Item item, TypeHierarchy th)
		{
			// Only atomic values can match; any other kind of item is rejected at once.
			if (!(item is AtomicValue))
			{
				return false;
			}
			Iterator iterator = this.getMemberTypeReferences().iterator();
			while (iterator.hasNext())
			{
				TypeReference typeReference = (TypeReference)iterator.next();
				try
				{
					// Each member is cast to PlainType; an unresolvable member ends the search
					// with false even if a later member would match.
					PlainType plainType = (PlainType)typeReference.getTarget();
					if (plainType.matches(item, th))
					{
						return true;
					}
				}
				catch (MissingComponentException)
				{
					return false;
				}
			}
			return false;
		}

		public virtual int getPrimitiveType()
		{
			return 632;
		}

		public virtual PlainType getAtomizedItemType()
		{
			return this;
		}

		public virtual bool isAtomizable(TypeHierarchy th)
		{
			return true;
		}

		// Multiplies the default priorities of all types gathered by getPlainMemberTypes; two
		// members each with priority 0.5 give 0.25. With no members the product stays 1, and a
		// missing component gives -1.
		public virtual double getDefaultPriority()
		{
			
            double result;
            try
            {
                result = 1;
                var iterator = (getPlainMemberTypes()).iterator();
                while (iterator.hasNext())
                {
                    var memberType = (PlainType)iterator.next();
                    result *= memberType.getDefaultPriority();
                }
                return result;
            }
            catch (MissingComponentException)
            {
                return -1.0D;
            }
        }

		// Anonymous unions export as union(...) of the members' export strings, with
		// xs:anyAtomicType written for any member that cannot be resolved; named unions export
		// their EQName.
		public virtual string toExportString()
		{
			if (this.isAnonymousType())
			{
				FastStringBuffer fastStringBuffer = new FastStringBuffer(256);
				fastStringBuffer.append("union(");
				Iterator iterator = this.getMemberTypeReferences().iterator();
				while (iterator.hasNext())
				{
					var typeReference = (TypeReference)iterator.next();
					try
					{
						var simpleType = (PlainType)typeReference.getTarget();
						fastStringBuffer.append(simpleType.toExportString());
					}
					catch (MissingComponentException)
					{
						fastStringBuffer.append("xs:anyAtomicType");
					}
					fastStringBuffer.append(", ");
				}
				fastStringBuffer.setLength(fastStringBuffer.length() - 2);
				fastStringBuffer.append(")");
				return fastStringBuffer.ToString();
			}
			return ((UserSimpleType)this).getEQName();
		}

		// Explicit implementation that routes ItemType callers to the public method, which returns
		// the narrower AtomicType.
		ItemType ItemType.getPrimitiveItemType()
		{
			return this.getPrimitiveItemType();
		}

		[HideFromJava]
		public virtual double getNormalizedDefaultPriority()
		{
			// Delegates to the interface's default implementation through its __DefaultMethods
			// class.
			return ItemType.__DefaultMethods.getNormalizedDefaultPriority(this);
		}

		[HideFromJava]
		public virtual string getFullAlphaCode()
		{
			return ItemType.__DefaultMethods.getFullAlphaCode(this);
		}

		[HideFromJava]
		public virtual Optional explainMismatch(Item item, TypeHierarchy typeHierarchy)
		{
			return UnionType.__DefaultMethods.explainMismatch(this, item, typeHierarchy);
		}
	}
}
