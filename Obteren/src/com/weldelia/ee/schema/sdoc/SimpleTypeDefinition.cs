/*
 * Turns a simple type definition read from a schema document into a concrete working type during
 * schema compilation: a UserListType, UserUnionType or UserAtomicType. fixup is the entry point.
 * It marks the component VALIDATING and resolves the base, item and member type references, fixing
 * up referenced definitions recursively and retargeting those references to their working types.
 * It then calls makeWorkingType, which checks facets and derivation permissions and builds the
 * working type through makeListType, makeUnionType or an inline atomic build. Problems are
 * reported through the compiler and recorded as an INVALID fixup status rather than thrown.
 * Afterwards, validation, typed values, content validation and serialization delegate to the
 * working type, and several of these throw UnsupportedOperationException while it is still null.
 */
using com.weldelia.ee.schema;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using System.Runtime.CompilerServices;

namespace com.weldelia.ee.schema.sdoc
{
    /// <summary>
    /// Holds the declared shape of the type (item type, union members, list separator,
    /// simple-content flag) alongside the working type built from it. The constants below are the
    /// derivation codes and fingerprints that fixup and makeWorkingType compare against.
    /// </summary>
    [Implements(new string[] { "com.weldelia.ee.schema.UserSchemaComponent" })]
    public class SimpleTypeDefinition : UserSimpleType, UserSchemaComponent, net.sf.saxon.type.SchemaComponent
    {
        // Reads the class's assertion status once, when the type is loaded. The result gates the
        // single assertion in makeWorkingType's list-restriction branch.
        static SimpleTypeDefinition()
        {
            assertionsDisabled = !ClassLiteral<com.weldelia.ee.schema.sdoc.SimpleTypeDefinition>.Value.desiredAssertionStatus();
        }

        // Derivation codes, compared with getDerivationMethod() and passed to allowsDerivation().
        // isListType and isUnionType look through to the base type only when the method equals
        // DerivationRestriction.
        private const int DerivationRestriction = 1;

        private const int DerivationUnion = 4;

        private const int DerivationList = 8;

        // Fingerprint given to the default base reference that fixup creates when no base was
        // declared. makeWorkingType also rejects restricting a base with this fingerprint unless
        // this type's own name is in the XML Schema namespace.
        private const int AnySimpleTypeFingerprint = 573;

        // Fingerprint placed in the reference that stands in for a broken list item type or an
        // empty union member list. The working type therefore still carries a reference after an
        // error.
        private const int FallbackTypeFingerprint = 575;

        // makeWorkingType rejects restricting a base whose fingerprint equals this value. Type
        // names in the XML Schema namespace are exempt.
        private const int AnyAtomicTypeFingerprint = 632;

        // Set through setIsSimpleContent. In fixup it decides whether a complex base type is
        // acceptable: only when this flag is set and that base itself has simple content.
        private bool isSimpleContent;

        // A non-null value makes isListType true whatever the derivation method. fixup resolves
        // it, and makeWorkingType hands it to the list working type.
        private com.weldelia.ee.schema.TypeReference itemTypeReference;

        // Passed into every list working type built by makeListType; nothing else here reads it.
        private net.sf.saxon.regex.RegularExpression tokenSeparator;

        // Union member references, created lazily by addMemberType. Null means no members were
        // declared; a non-null list, even an empty one, makes isUnionType true.
        [Signature("Ljava/util/List<Lcom/weldelia/ee/schema/TypeReference;>;")]
        private global::java.util.List members;

        // The concrete type built by makeWorkingType, null until then. After an item-type error in
        // fixup it is a list type with the fallback item reference.
        private com.weldelia.ee.schema.UserSimpleType workingType;

        [Modifiers(Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
        internal static bool assertionsDisabled;

        // Lets fixup of a dependent definition retarget its base, item or member reference from
        // this definition to the built working type. Returns null before makeWorkingType has run.
        public virtual com.weldelia.ee.schema.UserSimpleType getWorkingType()
        {
            return this.workingType;
        }

        // Validation is delegated wholly to the working type. A definition whose fixup never built
        // one reports false without any error being reported here.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "net.sf.saxon.type.SchemaException" })]
        [LineNumberTable(new byte[] { 161, 217, 104, 175 })]
        public override bool validate(com.weldelia.ee.schema.SchemaCompiler compiler)
        {
            return this.workingType != null && workingType.validate(compiler);
        }

        // Every failure path sets the fixup status to INVALID and returns false. Success depends
        // on makeWorkingType, which runs only after the base, item and member references have all
        // resolved without error.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "net.sf.saxon.type.SchemaException" })]
        [LineNumberTable(new byte[]
        {
            118, 109, 141, 162, 104, 114, 107, 231, 70, 103,
            145, 110, 99, 107, 98, 107, 109, 99, 107, 130,
            104, 108, 99, 135, 112, 107, 109, 107, 109, 100,
            106, 105, 107, 162, 104, 133, 113, 63, 18, 165,
            107, 107, 162, 113, 63, 18, 165, 107, 226, 83,
            107, 99, 116, 100, 104, 108, 111, 100, 104, 105,
            110, 100, 141, 107, 99, 114, 63, 18, 229, 69,
            100, 104, 120, 104, 107, 226, 69, 107, 127, 8,
            112, 100, 107, 98, 105, 111, 100, 107, 130, 110,
            100, 137, 107, 114, 48, 133, 107, 130, 197, 105,
            100, 107, 130, 107, 107
        })]
        public override bool fixup(com.weldelia.ee.schema.SchemaCompiler compiler)
        {
            // The body runs at most once per definition: any status other than UNVALIDATED returns
            // true at once. Because the status is VALIDATING while this call is in progress,
            // definitions that refer to each other stop recursing instead of looping.
            if (this.getFixupStatus() == net.sf.saxon.type.SchemaComponent.ValidationStatus.UNVALIDATED)
            {
                this.setFixupStatus(net.sf.saxon.type.SchemaComponent.ValidationStatus.VALIDATING);
            }
            else
            {
                return true;
            }
            // A definition with no base gets a new reference whose target is preset to the
            // AnySimpleType instance. The steps below then treat it like any declared base.
            if (this.getBaseTypeReference() == null)
            {
                com.weldelia.ee.schema.TypeReference theBaseTypeReference = new com.weldelia.ee.schema.TypeReference(AnySimpleTypeFingerprint, compiler.getConfiguration(), this);
                theBaseTypeReference.setTarget(net.sf.saxon.type.AnySimpleType.getInstance());
                this.setBaseTypeReference(theBaseTypeReference);
            }
            com.weldelia.ee.schema.TypeReference baseTypeRef = this.getBaseTypeReference();
            // Only a base that is not yet resolved is looked up. validateReference receives true
            // here, but false for item and member references.
            if (baseTypeRef != null && !baseTypeRef.isResolved())
            {
                net.sf.saxon.type.SchemaType baseTypeDef = (net.sf.saxon.type.SchemaType)(object)PreparedSchema.validateReference(baseTypeRef, compiler, true);
                if (baseTypeDef == null)
                {
                    this.setFixupStatus(net.sf.saxon.type.SchemaComponent.ValidationStatus.INVALID);
                    return false;
                }
                // A user-defined base is fixed up first, recursively, so its working type exists
                // before this type derives from it. If that fixup fails, this definition is marked
                // INVALID as well.
                if (baseTypeDef is com.weldelia.ee.schema.UserSchemaComponent)
                {
                    bool ok = ((com.weldelia.ee.schema.UserSchemaComponent)baseTypeDef).fixup(compiler);
                    if (!ok)
                    {
                        this.setFixupStatus(net.sf.saxon.type.SchemaComponent.ValidationStatus.INVALID);
                        return false;
                    }
                    // A reference to another SimpleTypeDefinition is retargeted to that
                    // definition's working type. Later steps then see a list, union or atomic type
                    // rather than the definition itself.
                    if (baseTypeDef is com.weldelia.ee.schema.sdoc.SimpleTypeDefinition)
                    {
                        com.weldelia.ee.schema.UserSimpleType workingType = ((com.weldelia.ee.schema.sdoc.SimpleTypeDefinition)baseTypeDef).getWorkingType();
                        if (workingType != null)
                        {
                            baseTypeRef.setTarget(workingType);
                        }
                    }
                    else
                    {
                        // A user-defined complex base is allowed only when this definition is
                        // simple content and the base also has simple content. In that case the
                        // base is replaced by the complex type's simple content type reference.
                        if (baseTypeDef.isComplexType())
                        {
                            if (isSimpleContent)
                            {
                                net.sf.saxon.type.ComplexType complexBase = (net.sf.saxon.type.ComplexType)baseTypeDef;
                                if (complexBase.isSimpleContent())
                                {
                                    if (baseTypeDef is com.weldelia.ee.schema.UserComplexType)
                                    {
                                        com.weldelia.ee.schema.TypeReference simpleTypeRef = ((com.weldelia.ee.schema.UserComplexType)complexBase).getSimpleContentTypeReference();
                                        if (simpleTypeRef != null)
                                        {
                                            // The return value is ignored; success is judged by
                                            // whether the reference is resolved afterwards.
                                            PreparedSchema.validateReference(simpleTypeRef, compiler, false);
                                            if (!simpleTypeRef.isResolved())
                                            {
                                                this.setFixupStatus(net.sf.saxon.type.SchemaComponent.ValidationStatus.INVALID);
                                                return false;
                                            }
                                        }
                                        // Swaps the complex base reference for the simple content
                                        // type reference, so the restriction logic in
                                        // makeWorkingType derives from that type.
                                        this.setBaseTypeReference(simpleTypeRef);
                                    }
                                }
                                else
                                {
                                    // This path also sets the validation status to INVALID, as the
                                    // final failure path of this method does; the other failures
                                    // set only the fixup status.
                                    compiler.error(new java.lang.StringBuilder().append("A complex type with simple content ").append(net.sf.saxon.trans.Err.wrap(global::java.lang.CharSequence.Cast(((net.sf.saxon.type.SchemaType)complexBase).getDescription()))).append(" cannot have a type with complex content as its base type").toString(), this);
                                    this.setFixupStatus(net.sf.saxon.type.SchemaComponent.ValidationStatus.INVALID);
                                    this.setValidationStatus(net.sf.saxon.type.SchemaComponent.ValidationStatus.INVALID);
                                    return false;
                                }
                            }
                            else
                            {
                                compiler.error(new java.lang.StringBuilder().append("A simple type cannot have a complex type ").append(net.sf.saxon.trans.Err.wrap(global::java.lang.CharSequence.Cast(baseTypeDef.getDescription()))).append(" as its base type").toString(), this);
                                this.setFixupStatus(net.sf.saxon.type.SchemaComponent.ValidationStatus.INVALID);
                                return false;
                            }
                        }
                    }
                }
            }
            // For the list item type, errors are collected in foundError instead of returning at
            // once, so that a single recovery path builds a placeholder working type.
            if (itemTypeReference != null)
            {
                bool foundError = false;
                net.sf.saxon.type.SchemaType itemTypeDef = (net.sf.saxon.type.SchemaType)(object)PreparedSchema.validateReference(itemTypeReference, compiler, false);
                if (itemTypeDef == null)
                {
                    foundError = true;
                }
                else
                {
                    if (itemTypeDef is com.weldelia.ee.schema.UserSchemaComponent)
                    {
                        bool ok = ((com.weldelia.ee.schema.UserSchemaComponent)itemTypeDef).fixup(compiler);
                        if (!ok)
                        {
                            foundError = true;
                        }
                        else
                        {
                            if (itemTypeDef is com.weldelia.ee.schema.sdoc.SimpleTypeDefinition)
                            {
                                com.weldelia.ee.schema.UserSimpleType workingType = ((com.weldelia.ee.schema.sdoc.SimpleTypeDefinition)itemTypeDef).getWorkingType();
                                if (workingType != null)
                                {
                                    itemTypeReference.setTarget(workingType);
                                }
                            }
                            else
                            {
                                // A complex item type is rejected. An item type that is not a user
                                // component passes here without further checks; makeWorkingType
                                // checks it later.
                                if (itemTypeDef.isComplexType())
                                {
                                    foundError = true;
                                    compiler.error(new java.lang.StringBuilder().append("A list type cannot have a complex type ").append(net.sf.saxon.trans.Err.wrap(global::java.lang.CharSequence.Cast(itemTypeDef.getDescription()))).append(" as its item type").toString(), this);
                                }
                            }
                        }
                    }
                }
                // On error a list working type with the fallback item reference is still
                // installed. getWorkingType, validate and getTypedValue then find a type object
                // instead of null.
                if (foundError)
                {
                    com.weldelia.ee.schema.UserListType workingType = this.makeListType();
                    workingType.setItemTypeReference(new com.weldelia.ee.schema.TypeReference(FallbackTypeFingerprint, this.getConfiguration(), this));
                    this.workingType = workingType;
                    this.setFixupStatus(net.sf.saxon.type.SchemaComponent.ValidationStatus.INVALID);
                    return false;
                }
            }
            // Each union member is resolved and, if it is a SimpleTypeDefinition, fixed up and
            // retargeted to its working type. The first failing member stops the loop and marks
            // this definition INVALID.
            if (members != null)
            {
                global::java.util.Iterator iter = members.iterator();
                while (iter.hasNext())
                {
                    com.weldelia.ee.schema.TypeReference theMemberType = (com.weldelia.ee.schema.TypeReference)iter.next();
                    net.sf.saxon.type.SchemaType theMemberDef = (net.sf.saxon.type.SchemaType)(object)PreparedSchema.validateReference(theMemberType, compiler, false);
                    if (theMemberDef == null)
                    {
                        this.setFixupStatus(net.sf.saxon.type.SchemaComponent.ValidationStatus.INVALID);
                        return false;
                    }
                    // Only members that are SimpleTypeDefinitions are fixed up here. Other user
                    // components are accepted without a fixup call, unlike base and item types,
                    // which are checked as UserSchemaComponent.
                    if (theMemberDef is com.weldelia.ee.schema.sdoc.SimpleTypeDefinition)
                    {
                        bool ok = ((com.weldelia.ee.schema.sdoc.SimpleTypeDefinition)theMemberDef).fixup(compiler);
                        if (!ok)
                        {
                            this.setFixupStatus(net.sf.saxon.type.SchemaComponent.ValidationStatus.INVALID);
                            return false;
                        }
                        com.weldelia.ee.schema.UserSimpleType workingType = ((com.weldelia.ee.schema.sdoc.SimpleTypeDefinition)theMemberDef).getWorkingType();
                        if (workingType != null)
                        {
                            theMemberType.setTarget(workingType);
                        }
                    }
                    else
                    {
                        if (theMemberDef.isComplexType())
                        {
                            compiler.error(new java.lang.StringBuilder().append("A member of a union type cannot be a complex type ").append(theMemberDef.getDescription()).toString(), this);
                            this.setFixupStatus(net.sf.saxon.type.SchemaComponent.ValidationStatus.INVALID);
                            return false;
                        }
                    }
                }
            }
            // All references have resolved by this point, so makeWorkingType can read their
            // targets directly.
            bool madeWorkingType = makeWorkingType(compiler);
            if (madeWorkingType)
            {
                this.setFixupStatus(net.sf.saxon.type.SchemaComponent.ValidationStatus.VALIDATED);
                return true;
            }
            this.setFixupStatus(net.sf.saxon.type.SchemaComponent.ValidationStatus.INVALID);
            this.setValidationStatus(net.sf.saxon.type.SchemaComponent.ValidationStatus.INVALID);
            return false;
        }

        // True when an item type was declared, or when this is a restriction whose base is itself
        // a list. The base type is only fetched and cast once a base reference is known to exist.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 51, 105, 105, 104, 245, 61 })]
        public override bool isListType()
        {
            return itemTypeReference != null || (this.getDerivationMethod() == DerivationRestriction && this.getBaseTypeReference() != null && ((net.sf.saxon.type.SimpleType)getBaseType()).isListType());
        }

        // Mirrors isListType. A non-null members list is enough, even if it is empty.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 66, 105, 105, 104, 245, 61 })]
        public override bool isUnionType()
        {
            return members != null || (this.getDerivationMethod() == DerivationRestriction && this.getBaseTypeReference() != null && ((net.sf.saxon.type.SimpleType)getBaseType()).isUnionType());
        }

        // Builds a UserListType carrying this definition's base, derivation method, name and
        // fingerprint, local facets, final prohibitions, source location, generated id, containing
        // declaration, extended types, redefinition level, document URI and token separator.
        // convertFacetValues runs right after the facet list is set. The caller must still set the
        // item type reference.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "net.sf.saxon.type.SchemaException" })]
        [LineNumberTable(new byte[]
        {
            161, 148, 113, 108, 108, 114, 108, 102, 108, 108, 108, 108, 114, 108, 108, 108,
            108
        })]
        private com.weldelia.ee.schema.UserListType makeListType()
        {
            com.weldelia.ee.schema.UserListType theWorkingType = new com.weldelia.ee.schema.UserListType(this.getConfiguration());
            theWorkingType.setBaseTypeReference(this.getBaseTypeReference());
            theWorkingType.setDerivationMethod(this.getDerivationMethod());
            theWorkingType.setTypeName(this.getTypeName(), this.getFingerprint());
            theWorkingType.setFacetList(this.getLocalFacetList());
            theWorkingType.convertFacetValues();
            theWorkingType.setFinalProhibitions(finalProhibitions);
            theWorkingType.setSystemId(this.getSystemId());
            theWorkingType.setLineNumber(this.getLineNumber());
            theWorkingType.setGeneratedId(this.getGeneratedId());
            theWorkingType.setContainingDeclaration(this.getContainingDeclarationName(), containingDeclarationIsElement());
            theWorkingType.setExtendedTypes(extendedTypes);
            theWorkingType.setRedefinitionLevel(this.getRedefinitionLevel());
            theWorkingType.setSchemaDocumentURI(this.getSchemaDocumentURI());
            theWorkingType.setTokenSeparator(tokenSeparator);
            return theWorkingType;
        }

        // Chooses the variety from the derivation method. Derivation by list builds a list type
        // from itemTypeReference, and derivation by union builds a union from members. Anything
        // else is a restriction whose variety follows the base's working type, falling back to an
        // atomic type. Errors mark the fixup status INVALID, but a working type is still built
        // where possible. The result is false whenever this definition or its working type ends up
        // INVALID.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "net.sf.saxon.type.SchemaException" })]
        [LineNumberTable(new byte[]
        {
            160, 206, 108, 98, 104, 102, 113, 105, 98, 113,
            58, 165, 104, 98, 113, 58, 165, 112, 98, 113,
            58, 165, 98, 130, 103, 103, 99, 119, 130, 172,
            113, 104, 139, 109, 127, 17, 107, 157, 127, 8,
            109, 105, 127, 7, 58, 165, 107, 172, 101, 104,
            99, 139, 104, 109, 104, 241, 70, 104, 111, 113,
            58, 133, 171, 113, 115, 117, 127, 12, 173, 115,
            179, 127, 7, 177, 108, 107, 188, 127, 7, 177, 108, 107,
            188, 140, 255, 17, 70, 226, 59, 98, 110, 107, 171, 122,
            104, 99, 171, 103, 105, 114, 143, 123, 104, 107, 11, 197,
            135, 127, 0, 104, 99, 171, 104, 105, 117, 105, 147, 168,
            107, 114, 109, 109, 115, 109, 103, 109, 109, 109, 109, 115,
            109, 109, 109, 200, 108, 108, 113, 127, 0, 107, 130, 171,
            136, 150
        })]
        private bool makeWorkingType(com.weldelia.ee.schema.SchemaCompiler compiler)
        {
            if (this.getDerivationMethod() == DerivationList)
            {
                bool err = false;
                // Facets are checked before the item type. If they fail, the item-type checks are
                // skipped, but a list type with the fallback item reference is still installed.
                bool facetsOK = this.checkFacetsForListType(compiler);
                if (facetsOK)
                {
                    // The cast relies on fixup having resolved itemTypeReference to a simple type.
                    net.sf.saxon.type.SimpleType itemType = (net.sf.saxon.type.SimpleType)itemTypeReference.getTarget();
                    if (!itemType.allowsDerivation(DerivationList))
                    {
                        err = true;
                        compiler.error(new java.lang.StringBuilder().append("The item type of the list type ").append(this.getDescription()).append(" disallows derivation by list").toString(), this);
                    }
                    // All three checks run, so each problem is reported rather than only the
                    // first.
                    if (itemType is net.sf.saxon.type.ListType)
                    {
                        err = true;
                        compiler.error(new java.lang.StringBuilder().append("The item type of the list type ").append(this.getDescription()).append(" is itself a list type").toString(), this);
                    }
                    if ((object)itemType == net.sf.saxon.type.BuiltInAtomicType.ANY_ATOMIC || (object)itemType == net.sf.saxon.type.AnySimpleType.getInstance())
                    {
                        err = true;
                        compiler.error(new java.lang.StringBuilder().append("The item type of the list type ").append(this.getDescription()).append(" must not be xs:anySimpleType or xs:anyAtomicType").toString(), this);
                    }
                }
                else
                {
                    err = true;
                }
                com.weldelia.ee.schema.UserListType listType = this.makeListType();
                this.workingType = listType;
                if (err)
                {
                    // Returns false without setting the fixup status. When fixup is the caller, it
                    // marks the definition INVALID on a false result.
                    listType.setItemTypeReference(new com.weldelia.ee.schema.TypeReference(FallbackTypeFingerprint, this.getConfiguration(), this));
                    return false;
                }
                listType.setItemTypeReference(itemTypeReference);
            }
            else
            {
                if (this.getDerivationMethod() == DerivationUnion)
                {
                    // A missing member list is treated like an empty one. The error is reported
                    // and a fallback reference is added, so a union declared with zero members
                    // ends with exactly one member.
                    if (members == null)
                    {
                        members = new global::java.util.ArrayList();
                    }
                    if (members.isEmpty())
                    {
                        compiler.error(new java.lang.StringBuilder().append("The union type ").append(this.getDescription()).append(" has no members").toString(), this);
                        this.setFixupStatus(net.sf.saxon.type.SchemaComponent.ValidationStatus.INVALID);
                        members.add(new com.weldelia.ee.schema.TypeReference(FallbackTypeFingerprint, this.getConfiguration(), this));
                    }
                    global::java.util.Iterator iter = members.iterator();
                    while (iter.hasNext())
                    {
                        com.weldelia.ee.schema.TypeReference memberRef = (com.weldelia.ee.schema.TypeReference)iter.next();
                        net.sf.saxon.type.SimpleType member = (net.sf.saxon.type.SimpleType)memberRef.getTarget();
                        // A member that forbids union derivation is reported and its reference is
                        // retargeted to ErrorType. The member count stays the same and the loop
                        // carries on with the remaining members.
                        if (!member.allowsDerivation(DerivationUnion))
                        {
                            compiler.error(new java.lang.StringBuilder().append("The member type ").append(member.getDescription()).append(" of the type ").append(this.getDescription()).append(" disallows derivation by union").toString(), this);
                            this.setFixupStatus(net.sf.saxon.type.SchemaComponent.ValidationStatus.INVALID);
                            memberRef.setTarget(net.sf.saxon.type.ErrorType.getInstance());
                        }
                    }
                    bool valid = checkFacetsForUnionType(compiler);
                    if (!valid)
                    {
                        this.setFixupStatus(net.sf.saxon.type.SchemaComponent.ValidationStatus.INVALID);
                    }
                    com.weldelia.ee.schema.UserUnionType unionType = this.makeUnionType();
                    unionType.setMemberTypeReferences(members);
                    this.workingType = unionType;
                    // The union path returns here. It skips the enumeration merge, the
                    // extended-facet step and the anonymous-type registration at the end of this
                    // method.
                    return !(this.getFixupStatus() == net.sf.saxon.type.SchemaComponent.ValidationStatus.INVALID);
                }
                // Restriction path. The base's permission is checked on the base as fetched. If
                // the base is a SimpleTypeDefinition, it is then swapped for its working type, and
                // that working type is built on demand when the base has none yet and is not
                // INVALID.
                net.sf.saxon.type.SchemaType wbase = getBaseType();
                if (!wbase.allowsDerivation(DerivationRestriction))
                {
                    compiler.error(new java.lang.StringBuilder().append("The base type of the type ").append(this.getDescription()).append(" disallows derivation by restriction").toString(), this);
                    this.setFixupStatus(net.sf.saxon.type.SchemaComponent.ValidationStatus.INVALID);
                }
                if (wbase is com.weldelia.ee.schema.sdoc.SimpleTypeDefinition)
                {
                    if (((com.weldelia.ee.schema.sdoc.SimpleTypeDefinition)wbase).workingType != null)
                    {
                        wbase = ((com.weldelia.ee.schema.sdoc.SimpleTypeDefinition)wbase).workingType;
                    }
                    else
                    {
                        // If the base is INVALID, wbase keeps the base definition itself, and this
                        // type is marked INVALID while processing continues.
                        if (wbase.getValidationStatus() == net.sf.saxon.type.SchemaComponent.ValidationStatus.INVALID || ((com.weldelia.ee.schema.sdoc.SimpleTypeDefinition)wbase).getFixupStatus() == net.sf.saxon.type.SchemaComponent.ValidationStatus.INVALID)
                        {
                            this.setFixupStatus(net.sf.saxon.type.SchemaComponent.ValidationStatus.INVALID);
                        }
                        else
                        {
                            ((com.weldelia.ee.schema.sdoc.SimpleTypeDefinition)wbase).makeWorkingType(compiler);
                            // The result of the base's makeWorkingType is not checked; wbase
                            // becomes whatever working type that call left behind.
                            wbase = ((com.weldelia.ee.schema.sdoc.SimpleTypeDefinition)wbase).workingType;
                        }
                    }
                }
                if (wbase != null)
                {
                    // Restricting a base with the AnySimpleTypeFingerprint is allowed only for
                    // types named in the XML Schema namespace. Otherwise the error is reported and
                    // the base reference is replaced with one to xs:string's fingerprint, while
                    // the local wbase keeps the original base for the steps below.
                    if (wbase.getFingerprint() == AnySimpleTypeFingerprint && !getTypeName().hasURI("http://www.w3.org/2001/XMLSchema"))
                    {
                        compiler.error("A simple type cannot be derived by restricting xs:anySimpleType", this);
                        this.setFixupStatus(net.sf.saxon.type.SchemaComponent.ValidationStatus.INVALID);
                        setBaseTypeReference(new com.weldelia.ee.schema.TypeReference(net.sf.saxon.type.BuiltInAtomicType.STRING.getFingerprint(), this.getConfiguration(), this));
                    }
                }
                if (wbase != null)
                {
                    // The same rule and replacement apply to a base with the
                    // AnyAtomicTypeFingerprint.
                    if (wbase.getFingerprint() == AnyAtomicTypeFingerprint && !getTypeName().hasURI("http://www.w3.org/2001/XMLSchema"))
                    {
                        compiler.error("A simple type cannot be derived by restricting xs:anyAtomicType", this);
                        this.setFixupStatus(net.sf.saxon.type.SchemaComponent.ValidationStatus.INVALID);
                        setBaseTypeReference(new com.weldelia.ee.schema.TypeReference(net.sf.saxon.type.BuiltInAtomicType.STRING.getFingerprint(), this.getConfiguration(), this));
                    }
                }
                // Facet restriction errors of either exception kind are reported and clear the
                // local facet list. The working type is then built without facets instead of the
                // method stopping.
                if (wbase is net.sf.saxon.type.SimpleType)
                {
                    try
                    {
                        checkFacetsForRestrictedType((net.sf.saxon.type.SimpleType)wbase, compiler);
                    }
                    catch (net.sf.saxon.type.SchemaException e)
                    {
                        compiler.error(e.getMessage(), this);
                        this.setFixupStatus(net.sf.saxon.type.SchemaComponent.ValidationStatus.INVALID);
                        setFacetList(global::java.util.Collections.emptyList());
                    }
                    catch (net.sf.saxon.type.ValidationException e)
                    {
                        compiler.error(e.getMessage(), this);
                        this.setFixupStatus(net.sf.saxon.type.SchemaComponent.ValidationStatus.INVALID);
                        setFacetList(global::java.util.Collections.emptyList());
                    }
                    // A list base makes this a list. The facets are checked for list use. A
                    // UserListType base passes on its item type reference and separator; any other
                    // ListType base gets a fresh reference built from its item type's fingerprint.
                    if (wbase is net.sf.saxon.type.ListType || ((net.sf.saxon.type.SimpleType)wbase).isListType())
                    {
                        bool valid = checkFacetsForListType(compiler);
                        if (!valid)
                        {
                            this.setFixupStatus(net.sf.saxon.type.SchemaComponent.ValidationStatus.INVALID);
                        }
                        com.weldelia.ee.schema.UserListType nlt = this.makeListType();
                        if (wbase is com.weldelia.ee.schema.UserListType)
                        {
                            nlt.setItemTypeReference(((com.weldelia.ee.schema.UserListType)wbase).getItemTypeReference());
                            nlt.inheritSeparator((com.weldelia.ee.schema.UserListType)wbase);
                        }
                        else
                        {
                            // With assertions enabled, a base that reports isListType but is not a
                            // ListType instance throws here. With them disabled, execution goes
                            // straight to the cast on the next line.
                            if (!assertionsDisabled && !(wbase is net.sf.saxon.type.ListType))
                            {
                                throw new global::java.lang.AssertionError();
                            }
                            nlt.setItemTypeReference(new com.weldelia.ee.schema.TypeReference(((net.sf.saxon.type.ListType)wbase).getItemType().getFingerprint(), compiler.getConfiguration(), this));
                        }
                        this.workingType = nlt;
                    }
                    else
                    {
                        // A union base makes this a union. Members come from a UserUnionType base,
                        // or directly from a SimpleTypeDefinition base's member list; any other
                        // union base leaves the member references unset.
                        if (wbase is com.weldelia.ee.schema.UserUnionType || ((net.sf.saxon.type.SimpleType)wbase).isUnionType())
                        {
                            bool valid = checkFacetsForUnionType(compiler);
                            if (!valid)
                            {
                                this.setFixupStatus(net.sf.saxon.type.SchemaComponent.ValidationStatus.INVALID);
                            }
                            com.weldelia.ee.schema.UserUnionType nlt = this.makeUnionType();
                            if (wbase is com.weldelia.ee.schema.UserUnionType)
                            {
                                nlt.setMemberTypeReferences(((com.weldelia.ee.schema.UserUnionType)wbase).getMemberTypeReferences());
                            }
                            else
                            {
                                if (wbase is com.weldelia.ee.schema.sdoc.SimpleTypeDefinition)
                                {
                                    nlt.setMemberTypeReferences(((com.weldelia.ee.schema.sdoc.SimpleTypeDefinition)wbase).members);
                                }
                            }
                            this.workingType = nlt;
                        }
                    }
                }
                // When neither list nor union applies, an atomic working type is built, copying
                // the same properties as makeListType except the token separator.
                if (workingType == null)
                {
                    com.weldelia.ee.schema.UserAtomicType atomicType = new com.weldelia.ee.schema.UserAtomicType(this.getConfiguration());
                    atomicType.setBaseTypeReference(this.getBaseTypeReference());
                    atomicType.setDerivationMethod(this.getDerivationMethod());
                    atomicType.setTypeName(this.getTypeName(), this.getFingerprint());
                    atomicType.setFacetList(this.getLocalFacetList());
                    atomicType.convertFacetValues();
                    atomicType.setFinalProhibitions(finalProhibitions);
                    atomicType.setSystemId(this.getSystemId());
                    atomicType.setLineNumber(this.getLineNumber());
                    atomicType.setGeneratedId(this.getGeneratedId());
                    atomicType.setContainingDeclaration(this.getContainingDeclarationName(), containingDeclarationIsElement());
                    atomicType.setExtendedTypes(extendedTypes);
                    atomicType.setRedefinitionLevel(this.getRedefinitionLevel());
                    atomicType.setSchemaDocumentURI(this.getSchemaDocumentURI());
                    this.workingType = atomicType;
                }
            }
            // Only the list and restriction paths reach this point. Enumeration facets are merged,
            // and getExtendedFacetList is called with its result discarded.
            workingType.mergeEnumerationFacets(compiler);
            workingType.getExtendedFacetList();
            workingType.setContextComponent(getContextComponent());
            // The result is false if either the working type's validation status or this
            // definition's fixup status is INVALID.
            if (workingType.getValidationStatus() == net.sf.saxon.type.SchemaComponent.ValidationStatus.INVALID || this.getFixupStatus() == net.sf.saxon.type.SchemaComponent.ValidationStatus.INVALID)
            {
                this.setFixupStatus(net.sf.saxon.type.SchemaComponent.ValidationStatus.INVALID);
                return false;
            }
            this.setFixupStatus(net.sf.saxon.type.SchemaComponent.ValidationStatus.VALIDATED);
            // An anonymous type, one with no name, is registered with the configuration's super
            // schema once it has validated.
            if (getName() == null)
            {
                getConfiguration().getSuperSchema().addAnonymousType(workingType);
            }
            return true;
        }

        // Rejects any local facet whose exact class is one of the six range or digit facet
        // classes. Classes are compared by identity, so subclasses of those facet classes are not
        // matched. The first bad facet is reported and ends the check; an empty facet list passes.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "net.sf.saxon.type.SchemaException" })]
        [LineNumberTable(new byte[]
        {
            161, 168, 103, 126, 103, 115, 109, 109, 109, 109,
            103, 159, 2, 16, 165, 130, 101
        })]
        private bool checkFacetsForListType(com.weldelia.ee.schema.SchemaCompiler compiler)
        {
            global::java.util.List facetList = getLocalFacetList();
            global::java.util.Iterator f = facetList.iterator();
            while (f.hasNext())
            {
                com.weldelia.ee.schema.Facet facet = (com.weldelia.ee.schema.Facet)f.next();
                global::java.lang.@Class fc = ikvm.runtime.Util.getClassFromObject(facet);
                if (fc == ClassLiteral<com.weldelia.ee.schema.MaxExclusiveFacet>.Value || fc == ClassLiteral<com.weldelia.ee.schema.MaxInclusiveFacet>.Value || fc == ClassLiteral<com.weldelia.ee.schema.MinExclusiveFacet>.Value || fc == ClassLiteral<com.weldelia.ee.schema.MinInclusiveFacet>.Value || fc == ClassLiteral<com.weldelia.ee.schema.TotalDigitsFacet>.Value || fc == ClassLiteral<com.weldelia.ee.schema.FractionDigitsFacet>.Value)
                {
                    compiler.error(new java.lang.StringBuilder().append("The ").append(fc).append(" facet is not allowed on the list type ").append(this.getDescription()).toString(), this);
                    return false;
                }
            }
            return true;
        }

        // Allow-list check: only pattern, enumeration and assertion facets, matched by exact
        // class, may appear on a union. The first other facet is reported by name and the method
        // returns false.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "net.sf.saxon.type.SchemaException" })]
        [LineNumberTable(new byte[]
        {
            161, 188, 103, 126, 103, 191, 10, 127, 7, 48,
            133, 130, 101
        })]
        private bool checkFacetsForUnionType(com.weldelia.ee.schema.SchemaCompiler compiler)
        {
            global::java.util.List facetList = getLocalFacetList();
            global::java.util.Iterator f = facetList.iterator();
            while (f.hasNext())
            {
                com.weldelia.ee.schema.Facet facet = (com.weldelia.ee.schema.Facet)f.next();
                global::java.lang.@Class fc = ikvm.runtime.Util.getClassFromObject(facet);
                if (!(fc == ClassLiteral<com.weldelia.ee.schema.PatternFacet>.Value || fc == ClassLiteral<com.weldelia.ee.schema.EnumerationFacet>.Value || fc == ClassLiteral<com.weldelia.ee.schema.AssertionFacet>.Value))
                {
                    compiler.error(new java.lang.StringBuilder().append("The ").append(facet.getName()).append(" facet is not allowed on the union type ").append(this.getDescription()).toString(), this);
                    return false;
                }
            }
            return true;
        }

        // Copies the same properties as makeListType except the token separator. The caller sets
        // the member references afterwards.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "net.sf.saxon.type.SchemaException" })]
        [LineNumberTable(new byte[]
        {
            161, 130, 113, 108, 108, 114, 108, 102, 108, 108, 108, 108, 114, 108, 108, 108
        })]
        private com.weldelia.ee.schema.UserUnionType makeUnionType()
        {
            com.weldelia.ee.schema.UserUnionType theWorkingType = new com.weldelia.ee.schema.UserUnionType(this.getConfiguration());
            theWorkingType.setBaseTypeReference(this.getBaseTypeReference());
            theWorkingType.setDerivationMethod(this.getDerivationMethod());
            theWorkingType.setTypeName(this.getTypeName(), this.getFingerprint());
            theWorkingType.setFacetList(this.getLocalFacetList());
            theWorkingType.convertFacetValues();
            theWorkingType.setFinalProhibitions(finalProhibitions);
            theWorkingType.setSystemId(this.getSystemId());
            theWorkingType.setLineNumber(this.getLineNumber());
            theWorkingType.setGeneratedId(this.getGeneratedId());
            theWorkingType.setContainingDeclaration(this.getContainingDeclarationName(), containingDeclarationIsElement());
            theWorkingType.setExtendedTypes(extendedTypes);
            theWorkingType.setRedefinitionLevel(this.getRedefinitionLevel());
            theWorkingType.setSchemaDocumentURI(this.getSchemaDocumentURI());
            return theWorkingType;
        }

        // Asks each local facet to check itself against the given base type. The first facet that
        // throws ends the loop, and makeWorkingType catches both exception kinds.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[]
        {
            "net.sf.saxon.type.SchemaException",
            "net.sf.saxon.type.ValidationException"
        })]
        [LineNumberTable(new byte[]
        {
            161, 204, 103, 123, 105, 98
        })]
        private void checkFacetsForRestrictedType(net.sf.saxon.type.SimpleType baseType, com.weldelia.ee.schema.SchemaCompiler compiler)
        {
            global::java.util.List facetList = getLocalFacetList();
            global::java.util.Iterator f = facetList.iterator();
            while (f.hasNext())
            {
                com.weldelia.ee.schema.Facet facet = (com.weldelia.ee.schema.Facet)f.next();
                facet.checkFacetRestriction(this, baseType, compiler);
            }
        }

        // Builds the message used when an operation needs a working type that does not exist yet.
        // It includes this object, its description, its fingerprint and the Clark name from the
        // name pool.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            162, 47, 127, 22, 63, 18
        })]
        private string getUnresolvedMessage()
        {
            return new java.lang.StringBuilder().append("SimpleTypeDefinition ").append((object)this).append(" should have been resolved by now (").append(this.getDescription()).append(") #").append(this.getFingerprint()).append(": ").append(getNamePool().getClarkName(this.getFingerprint())).toString();
        }

        // Starts with no item type, separator, members or working type, so the definition counts
        // as atomic until setItemTypeReference or addMemberType is called.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            18, 232, 34, 231, 70, 231, 71, 231, 71, 135,
            231, 73, 105
        })]
        public SimpleTypeDefinition(com.weldelia.config.EnterpriseConfiguration config)
        {
            isSimpleContent = false;
            itemTypeReference = null;
            tokenSeparator = null;
            members = null;
            workingType = null;
            this.setConfiguration(config);
        }

        // Setting any non-null item type makes isListType true, whatever the derivation method.
        public virtual void setItemTypeReference(com.weldelia.ee.schema.TypeReference itemType)
        {
            this.itemTypeReference = itemType;
        }

        // Derived purely from the other two variety tests. A restriction of a list or union base
        // therefore counts as non-atomic.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable((ushort)89)]
        public override bool isAtomicType()
        {
            return !isListType() && !isUnionType();
        }

        public virtual void setIsSimpleContent(bool b)
        {
            isSimpleContent = b;
        }

        // Creates the list on first use with capacity 5. Duplicates are kept, and the order of
        // calls becomes the member order.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 89, 104, 140, 109 })]
        public virtual void addMemberType(com.weldelia.ee.schema.TypeReference memberType)
        {
            if (members == null)
            {
                members = new global::java.util.ArrayList(5);
            }
            members.add(memberType);
        }

        // Stored only so that makeListType can pass it to list working types.
        public virtual void setTokenSeparator(net.sf.saxon.regex.RegularExpression separator)
        {
            tokenSeparator = separator;
        }

        // Delegates to the working type. Until fixup has built one, this throws with the
        // unresolved message.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "net.sf.saxon.type.ValidationException" })]
        [LineNumberTable(new byte[] { 158, 247, 170, 104, 159, 8 })]
        public override global::net.sf.saxon.om.AtomicSequence getTypedValue(global::java.lang.CharSequence value, global::net.sf.saxon.om.NamespaceResolver resolver, global::net.sf.saxon.lib.ConversionRules rules)
        {
            if (workingType != null)
            {
                return workingType.getTypedValue(value, resolver, rules);
            }
            throw new global::java.lang.UnsupportedOperationException(this.getUnresolvedMessage());
        }

        // A definition read from a schema document always reports itself as not built-in.
        public override bool isBuiltInType()
        {
            return false;
        }

        // Always throws, even after fixup; it does not delegate to the working type.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable((ushort)631)]
        public override bool isNamespaceSensitive()
        {
            throw new global::java.lang.UnsupportedOperationException(this.getUnresolvedMessage());
        }

        // Three outcomes: delegation once a working type exists, a ValidationFailure when this
        // definition was marked INVALID without one, and an exception otherwise.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 158, 237, 170, 104, 127, 8, 109, 141 })]
        public override global::net.sf.saxon.type.ValidationFailure validateContent(global::java.lang.CharSequence value, global::net.sf.saxon.om.NamespaceResolver nsResolver, global::net.sf.saxon.lib.ConversionRules rules)
        {
            if (workingType != null)
            {
                return workingType.validateContent(value, nsResolver, rules);
            }
            if (this.getValidationStatus() == net.sf.saxon.type.SchemaComponent.ValidationStatus.INVALID)
            {
                return new net.sf.saxon.type.ValidationFailure("Cannot validate value, because simple type definition is invalid");
            }
            throw new global::java.lang.UnsupportedOperationException(this.getUnresolvedMessage());
        }

        // Serializes the working type in place of this definition, and throws if fixup has not
        // built one.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "net.sf.saxon.trans.XPathException" })]
        [LineNumberTable(new byte[] { 162, 35, 104, 145, 142 })]
        public override void serialize(com.weldelia.ee.schema.SchemaModelSerializer serializer)
        {
            if (workingType == null)
            {
                throw new global::java.lang.UnsupportedOperationException(this.getUnresolvedMessage());
            }
            workingType.serialize(serializer);
        }

        // Always throws. The serialize override above delegates to the working type and never
        // calls this.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable((ushort)669)]
        protected internal override void serializeVariety(com.weldelia.ee.schema.SchemaModelSerializer serializer)
        {
            throw new global::java.lang.UnsupportedOperationException(this.getUnresolvedMessage());
        }
    }
}
