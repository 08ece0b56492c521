/*
 * Models a user-defined atomic simple type, and turns lexical strings into typed values or
 * validation failures using its base types and facets. Instance state is shared across calls: a
 * cached string converter, a cached namespace-sensitivity flag, and the counter, threshold,
 * uncompilable flag and compiled validator that decide when validateContent moves from
 * converter-based checking to a compiled validator. At schema-compile time
 * validate(SchemaCompiler) checks each extended facet against one of five static facet-class sets,
 * chosen by the fingerprint of the primitive item type. Many members hand the question to the
 * immediate base type, the built-in base type or the primitive item type, so results depend on the
 * base chain being resolved first.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using IKVM.Attributes;
namespace com.weldelia.ee.schema
{
    using System.Runtime.CompilerServices;
    
    [Implements(new[]
                {
                    "net.sf.saxon.type.AtomicType"
                })]
    public partial class UserAtomicType : UserSimpleType, net.sf.saxon.type.AtomicType, net.sf.saxon.type.SimpleType, net.sf.saxon.type.SchemaType, net.sf.saxon.type.SchemaComponent, net.sf.saxon.type.PlainType, net.sf.saxon.type.ItemType, net.sf.saxon.type.CastingTarget
    {
        // Decides whether validateContent may try a compiled validator. The answer is false when
        // the built-in base type is namespace-sensitive or when any extended facet is a
        // PreprocessFacet; otherwise it is true, including when the facet list is empty.
        [LineNumberTable(new byte[]
                            {
                                160, 242, 108, 104, 130, 127, 1, 104, 130, 98
                            })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool isCompilable()
        {
            // The cast assumes getBuiltInBaseType returns a BuiltInAtomicType; any other type
            // makes this line throw InvalidCastException.
            net.sf.saxon.type.BuiltInAtomicType builtInAtomicType = (net.sf.saxon.type.BuiltInAtomicType)this.getBuiltInBaseType();
            if (builtInAtomicType.isNamespaceSensitive())
            {
                return false;
            }
            // Stops at the first PreprocessFacet, so later facets are not inspected once one is
            // found.
            java.util.Iterator iterator = this.getExtendedFacetList().iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                Facet facet = (Facet)iterator.next();
                if (facet is PreprocessFacet)
                {
                    return false;
                }
            }
            return true;
        }
        
        // Finds the primitive type code by recursion up the base chain: each atomic base hands the
        // call to its own base, and the first base that is not atomic ends the walk, so the type
        // directly above it reports its own fingerprint.
        [LineNumberTable(new byte[]
                            {
                                161, 113, 103, 104, 142
                            })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int getPrimitiveType()
        {
            net.sf.saxon.type.SchemaType baseType = this.getBaseType();
            if (baseType.isAtomicType())
            {
                return ((net.sf.saxon.type.AtomicType)baseType).getPrimitiveType();
            }
            int fingerprint = this.getFingerprint();
            return fingerprint;
        }
        
        // The compile counter starts at zero, and the threshold defaults to 100 until the
        // configuration value below replaces it.
        [LineNumberTable(new byte[]
                            {
                                56, 232, 159, 186, 103, 104, 231, 160, 69, 103, 
                                123
                            })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UserAtomicType(com.weldelia.config.EnterpriseConfiguration config)
        {
            this.counter = 0;
            this.thresholdForCompilation = 100;
            this.uncompilable = false;
            // Stores the configuration so that getConfiguration in validateContent and
            // getPrimitiveItemType can reach the feature flags, logger and error output.
            this.setConfiguration(config);
            // The property value is cast to java.lang.Integer, so the configuration must hold an
            // Integer for this feature or construction fails with a cast exception.
            this.thresholdForCompilation = ((java.lang.Integer)config.getConfigurationProperty(net.sf.saxon.lib.Feature.THRESHOLD_FOR_COMPILING_TYPES)).intValue();
        }
        
        // Walks up through plain base types to the primitive atomic type; a base that is not plain
        // ends the walk with this type itself. For example, a type whose base is a plain atomic
        // type gets that base's primitive item type.
        [LineNumberTable(new byte[]
                            {
                                161, 85, 108, 104, 142, 158, 129, 109, 162, 109, 
                                130, 127, 16
                            })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual net.sf.saxon.type.AtomicType getPrimitiveItemType()
        {
            try
            {
                // The cast fails when the base type does not implement ItemType, and the catch
                // block below handles that case.
                net.sf.saxon.type.ItemType baseType = (net.sf.saxon.type.ItemType)this.getBaseType();
                if (baseType.isPlainType())
                {
                    net.sf.saxon.type.AtomicType primitiveItemType = (net.sf.saxon.type.AtomicType)baseType.getPrimitiveItemType();
                    return primitiveItemType;
                }
                return this;
            }
            catch (Exception ex)
            {
                // Only cast failures are recovered here; every other exception is rethrown
                // unchanged.
                if (!(ex is InvalidCastException) && !(ex is java.lang.ClassCastException))
                {
                    throw;
                }
                // A type that sits directly on AnySimpleType, or whose own fingerprint is a
                // primitive atomic type, is treated as its own primitive.
                if (this.getBaseType() == net.sf.saxon.type.AnySimpleType.getInstance())
                {
                    return this;
                }
                if (net.sf.saxon.type.Type.isPrimitiveAtomicType(this.getFingerprint()))
                {
                    return this;
                }
                // Writes a diagnostic to the configuration's standard error output and then
                // rethrows the original cast exception, so the caller still receives it.
                this.getConfiguration().getStandardErrorOutput().println("Internal failure on type " + this.getDescription());
                throw;
            }
        }
        
        // Builds and caches the converter used by getTypedValue and validateContent. Once the
        // field is set, the converter built from the first cached rules is returned for every
        // later rules argument.
        [LineNumberTable(new byte[]
                            {
                                160, 132, 139, 103, 109, 141, 170, 202, 109, 104, 
                                136, 149, 130, 167
                            })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual net.sf.saxon.type.StringConverter getStringConverter(net.sf.saxon.lib.ConversionRules rules)
        {
            if (this.stringConverter == null)
            {
                net.sf.saxon.type.AtomicType primitiveItemType = this.getPrimitiveItemType();
                net.sf.saxon.type.StringConverter converter;
                // When the primitive item type has fingerprint 513, a string-subtype converter is
                // used. Otherwise the primitive type's own converter is chained with a
                // DownCastingConverter for this type, so a value is first parsed as the primitive
                // and then cast down.
                if (primitiveItemType.getFingerprint() == 513)
                {
                    // The choice turns on whether the built-in base is exactly
                    // BuiltInAtomicType.STRING or some type derived from it.
                    if (this.getBuiltInBaseType() == net.sf.saxon.type.BuiltInAtomicType.STRING)
                    {
                        converter = new net.sf.saxon.type.StringConverter.StringToStringSubtype(rules, this);
                    }
                    else
                    {
                        converter = new net.sf.saxon.type.StringConverter.StringToDerivedStringSubtype(rules, this);
                    }
                }
                else
                {
                    // getPrimitiveItemType is called again here, giving the same primitive as the
                    // local variable above.
                    net.sf.saxon.type.StringConverter primitiveConverter = this.getPrimitiveItemType().getStringConverter(rules);
                    net.sf.saxon.type.Converter.DownCastingConverter downCastingConverter = new net.sf.saxon.type.Converter.DownCastingConverter(this, rules);
                    converter = new net.sf.saxon.type.StringConverter.StringToNonStringDerivedType(primitiveConverter, downCastingConverter);
                }
                // A ValidationContext that carries validation parameters gets a fresh converter,
                // returned without being cached, so later calls with other rules do not receive
                // it.
                if (rules is com.weldelia.ee.validate.ValidationContext)
                {
                    com.weldelia.ee.validate.ValidationContext validationContext = (com.weldelia.ee.validate.ValidationContext)rules;
                    if (validationContext.hasValidationParams())
                    {
                        return converter;
                    }
                }
                this.stringConverter = converter;
            }
            return this.stringConverter;
        }
        
        // Works out namespace sensitivity once and caches it as a boxed Boolean, where null means
        // not yet computed.
        [LineNumberTable(new byte[]
                            {
                                161, 130, 103, 102, 98, 108, 107, 122, 136, 183, 
                                2, 97, 162, 135, 108, 133, 117, 140
                            })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool isNamespaceSensitive()
        {
            java.lang.Boolean sensitive = this.namespaceSensitive;
            if (sensitive == null)
            {
                net.sf.saxon.type.SchemaType schemaType = this;
                int fingerprint = schemaType.getFingerprint();
                // Follows base types while the fingerprint is above 1023. A complex base adds its
                // simple content type to the walk; any other base is cast to SimpleType.
                while (fingerprint > 1023)
                {
                    net.sf.saxon.type.SchemaType baseType = schemaType.getBaseType();
                    if (baseType is net.sf.saxon.type.ComplexType)
                    {
                        try
                        {
                            schemaType = ((net.sf.saxon.type.ComplexType)baseType).getSimpleContentType();
                        }
                        catch (net.sf.saxon.type.MissingComponentException)
                        {
                            // A missing component answers true without caching, so the next call
                            // tries the walk again.
                            return true;
                        }
                    }
                    else
                    {
                        // A base that is neither complex nor simple makes this cast throw
                        // InvalidCastException.
                        schemaType = (net.sf.saxon.type.SimpleType)baseType;
                    }
                    fingerprint = schemaType.getFingerprint();
                }
                // The cached answer is true only when the walk ends at fingerprint 530 or 531. For
                // example, a chain that reaches fingerprint 530 after two steps caches TRUE.
                this.namespaceSensitive = sensitive = java.lang.Boolean.valueOf(fingerprint == 530 || fingerprint == 531);
            }
            return sensitive.booleanValue();
        }
        
        // Forwards to the SchemaType interface's default implementation; the interface's other
        // default-method forwarders further down follow the same pattern.
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        public override net.sf.saxon.type.SchemaType getNearestNamedType()
        {
            return net.sf.saxon.type.SchemaType.__DefaultMethods.getNearestNamedType(this);
        }
        
        // The EQName of the type name is used for display and, for named types, by toExportString.
        [LineNumberTable(571)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string toString()
        {
            return this.getTypeName().getEQName();
        }
        
        // Converts a lexical value into an atomic value through the converter from
        // getStringConverter.
        [LineNumberTable(new byte[]
                            {
                                159, 33, 106, 104, 117, 104, 141
                            })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[]
                            {
                                "net.sf.saxon.type.ValidationException"
                            })]
        public virtual net.sf.saxon.value.AtomicValue getTypedValue(java.lang.CharSequence value, net.sf.saxon.om.NamespaceResolver resolver, net.sf.saxon.lib.ConversionRules rules)
        {
            net.sf.saxon.type.StringConverter converter = this.getStringConverter(rules);
            Debug.Assert(converter != null);
            // Only namespace-sensitive types attach the resolver. The converter that
            // setNamespaceResolver returns replaces the local reference, and the cached field is
            // not reassigned.
            if (this.isNamespaceSensitive())
            {
                converter = (net.sf.saxon.type.StringConverter)converter.setNamespaceResolver(resolver);
            }
            return converter.convertString(value).asAtomic();
        }
        
        // An atomic type has exactly one plain member type, namely itself.
        [LineNumberTable(640)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("()Ljava/util/Set<+Lnet/sf/saxon/type/PlainType;>;")]
        public virtual java.util.Set getPlainMemberTypes()
        {
            return java.util.Collections.singleton(this);
        }
        
        // Atomizing values of this type yields values of this same type.
        public virtual net.sf.saxon.type.AtomicType getAtomizedItemType()
        {
            return this;
        }
        
        public override bool isAtomicType()
        {
            return true;
        }
        
        public virtual bool isPlainType()
        {
            return true;
        }
        
        // ID-ness comes from the built-in base type, whereas isIdRefType below asks the immediate
        // base type.
        [LineNumberTable(140)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool isIdType()
        {
            return this.getBuiltInBaseType().isIdType();
        }
        
        // Asks the immediate base type and may throw MissingComponentException if that type cannot
        // be resolved.
        [LineNumberTable(150)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[]
                            {
                                "net.sf.saxon.type.MissingComponentException"
                            })]
        public override bool isIdRefType()
        {
            return this.getBaseType().isIdRefType();
        }
        
        // Always false for this class, whatever its base types are.
        public override bool isBuiltInType()
        {
            return false;
        }
        
        // Uses the built-in base's code, so two user types over the same built-in base report the
        // same basic alpha code.
        [LineNumberTable(172)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getBasicAlphaCode()
        {
            return ((net.sf.saxon.type.AtomicType)this.getBuiltInBaseType()).getBasicAlphaCode();
        }
        
        public virtual bool isPrimitiveType()
        {
            return false;
        }
        
        // The UType is that of the primitive item type, so it is settled by the end of the base
        // chain rather than by this type.
        [LineNumberTable(209)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual net.sf.saxon.type.UType getUType()
        {
            return this.getPrimitiveItemType().getUType();
        }
        
        [LineNumberTable(223)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool isOrdered(bool optimistic)
        {
            // The optimistic flag is passed through to the primitive type.
            return this.getPrimitiveItemType().isOrdered(optimistic);
        }
        
        // Always false for this class.
        public virtual bool isAbstract()
        {
            return false;
        }
        
        // Schema-compile check. It runs the base class check first, then confirms that every
        // extended facet is allowed for the primitive type; it reports the first facet that is not
        // allowed and returns false.
        [LineNumberTable(new byte[]
                            {
                                160, 167, 105, 130, 109, 113, 140, 103, 130, 255, 
                                160, 201, 71, 102, 130, 102, 226, 70, 102, 226, 73, 
                                102, 162, 166, 127, 2, 114, 127, 8, 48, 133, 130, 101
                            })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[]
                            {
                                "net.sf.saxon.type.SchemaException"
                            })]
        public override bool validate(SchemaCompiler compiler)
        {
            if (!base.validate(compiler))
            {
                return false;
            }
            // When the base is a SimpleTypeDefinition, the base type reference is retargeted to
            // that definition's working type, and this happens before the primitive type is
            // computed below.
            if (this.getBaseType() is com.weldelia.ee.schema.sdoc.SimpleTypeDefinition)
            {
                UserSimpleType workingType = ((com.weldelia.ee.schema.sdoc.SimpleTypeDefinition)this.getBaseType()).getWorkingType();
                this.getBaseTypeReference().setTarget(workingType);
            }
            net.sf.saxon.type.AtomicType primitiveItemType = this.getPrimitiveItemType();
            java.util.Set set = null;
            // Groups of primitive fingerprints map to facet sets. Any fingerprint not listed
            // leaves the set null, so every facet is then rejected, while a type with no facets
            // still passes.
            int fingerprint = primitiveItemType.getFingerprint();
            switch (fingerprint)
            {
                case 513:
                case 527:
                case 528:
                case 529:
                case 530:
                case 531:
                {
                    set = UserAtomicType.STRING_FACETS;
                    break;
                }
                case 514:
                {
                    set = UserAtomicType.BOOLEAN_FACETS;
                    break;
                }
                case 516:
                case 517:
                case 518:
                case 633:
                case 634:
                {
                    set = UserAtomicType.ORDERED_FACETS;
                    break;
                }
                case 519:
                case 520:
                case 521:
                case 522:
                case 523:
                case 524:
                case 525:
                case 526:
                {
                    set = UserAtomicType.CALENDAR_FACETS;
                    break;
                }
                case 515:
                case 533:
                {
                    set = UserAtomicType.DECIMAL_FACETS;
                    break;
                }
            }
            // Membership is tested on the facet's exact runtime class, so a facet subclass that is
            // not itself in the set is rejected. For example, fingerprint 514 with a
            // MinInclusiveFacet yields "The <name> facet is not applicable to types derived from
            // <primitive>" and a false result.
            java.util.Iterator iterator = this.getExtendedFacetList().iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                Facet facet = (Facet)iterator.next();
                if (set == null || !set.contains(java.lang.Object.instancehelper_getClass(facet)))
                {
                    compiler.error("The " + facet.getName() + " facet is not applicable to types derived from " + primitiveItemType.getDisplayName(), this);
                    return false;
                }
            }
            return true;
        }
        
        // The item matches only when it is an atomic value whose item type is a subtype of this
        // type; the TypeHierarchy argument is not consulted.
        [LineNumberTable(345)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool matches(net.sf.saxon.om.Item item, net.sf.saxon.type.TypeHierarchy th)
        {
            return item is net.sf.saxon.value.AtomicValue && net.sf.saxon.type.Type.isSubType(((net.sf.saxon.value.AtomicValue)item).getItemType(), this);
        }
        
        // Validates a lexical value, with a path that switches to a compiled validator when the
        // type is hot enough. Calls are counted while the type is still compilable, and once the
        // count reaches the threshold compilation is tried. Failure, or a missing licence or
        // feature flag, marks the type uncompilable, so later calls go straight to the string
        // converter.
        [LineNumberTable(new byte[]
                            {
                                159, 46, 138, 104, 105, 157, 104, 146, 127, 15, 
                                104, 116, 138, 126, 103, 104, 110, 159, 12, 255, 19, 
                                70, 226, 60, 129, 107, 103, 130, 167, 105, 104, 99, 
                                144, 143
                            })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override net.sf.saxon.type.ValidationFailure validateContent(java.lang.CharSequence value, net.sf.saxon.om.NamespaceResolver nsResolver, net.sf.saxon.lib.ConversionRules rules)
        {
            if (this.compiledValidator != null)
            {
                // The compiled validator is reused only for the very same ConversionRules object,
                // compared by reference. With other rules, control falls through, and because the
                // counter is already past the threshold a new validator is compiled for those
                // rules and replaces the old one.
                if (rules == this.compiledConversionRules)
                {
                    return this.compiledValidator.validate(value);
                }
            }
            else
            {
                if (!this.uncompilable)
                {
                    // isCompilable is evaluated only while no compiled validator exists and the
                    // type has not yet been marked uncompilable; a true flag is never cleared
                    // here.
                    this.uncompilable = !isCompilable();
                }
            }
            if (!this.uncompilable)
            {
                // Post-increment: with a threshold of 100, calls that read counts 0 to 99 use the
                // converter, and the call that reads 100 tries to compile.
                int num = this.counter;
                this.counter = num + 1;
                if (num >= this.thresholdForCompilation)
                {
                    com.weldelia.config.EnterpriseConfiguration configuration = this.getConfiguration();
                    // Compilation needs licensed feature 1 and the GENERATE_BYTE_CODE property.
                    // Without either one, the type is marked uncompilable at the first call past
                    // the threshold.
                    if (configuration.isLicensedFeature(1) && configuration.getBooleanProperty(net.sf.saxon.lib.Feature.GENERATE_BYTE_CODE))
                    {
                        try
                        {
                            this.compiledValidator = new com.weldelia.ee.bytecode.util.CompilerService(configuration, net.sf.saxon.s9api.HostLanguage.XPATH).compileAtomicValidator(this, rules);
                            // The rules are recorded whether or not a validator came back. A null
                            // result falls through to the converter path, and the next call tries
                            // compiling again.
                            this.compiledConversionRules = rules;
                            if (this.compiledValidator != null)
                            {
                                if (configuration.getBooleanProperty(net.sf.saxon.lib.Feature.TRACE_COMPILING_TYPES))
                                {
                                    configuration.getLogger().info("Compiled bytecode for type " + this.getDescription());
                                }
                                return this.compiledValidator.validate(value);
                            }
                        }
                        catch (com.weldelia.ee.bytecode.util.CannotCompileException)
                        {
                            // After a failed compilation, no further attempts are made for this
                            // instance: the threshold can no longer be reached and the flag blocks
                            // the compile branch.
                            this.thresholdForCompilation = int.MaxValue;
                            this.uncompilable = true;
                        }
                    }
                    else
                    {
                        this.uncompilable = true;
                    }
                }
            }
            // Converter path, used when there is no usable compiled validator. isCompilable
            // rejects types whose built-in base is namespace-sensitive, and only this path uses
            // the resolver.
            net.sf.saxon.type.StringConverter converter = this.getStringConverter(rules);
            if (this.isNamespaceSensitive())
            {
                // A namespace-sensitive value cannot be checked without a resolver, so a null
                // resolver throws UnsupportedOperationException rather than returning a
                // ValidationFailure.
                if (nsResolver == null)
                {
                    throw new java.lang.UnsupportedOperationException("Cannot validate a QName without a namespace resolver");
                }
                converter = (net.sf.saxon.type.StringConverter)converter.setNamespaceResolver(nsResolver);
            }
            return converter.validate(value);
        }
        
        // Values of an atomic type can always be atomized, whatever TypeHierarchy is passed.
        public virtual bool isAtomizable(net.sf.saxon.type.TypeHierarchy th)
        {
            return true;
        }
        
        // Maps a string to the instance held by the enumeration facet set, if one exists.
        [LineNumberTable(new byte[]
                            {
                                161, 186, 113, 99, 130
                            })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getSharedInstance(string value)
        {
            // The lookup is keyed by the EnumerationFacet class, but the result is cast to
            // EnumerationFacetSet, so a stored facet of any other class throws an
            // InvalidCastException here.
            EnumerationFacetSet enumerationFacetSet = (EnumerationFacetSet)this.getFacet(ikvm.@internal.ClassLiteral<EnumerationFacet>.Value);
            if (enumerationFacetSet == null)
            {
                // Without enumeration facets, the input string is returned as it stands.
                return value;
            }
            return enumerationFacetSet.getSharedInstance(value);
        }
        
        [LineNumberTable(new byte[]
                            {
                                161, 215, 104, 147
                            })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string toExportString()
        {
            // An anonymous type exports under its nearest named type, which must be an AtomicType
            // for the cast to hold; a named type exports its own EQName through toString.
            if (this.isAnonymousType())
            {
                net.sf.saxon.type.SchemaType nearestNamedType = this.getNearestNamedType();
                return ((net.sf.saxon.type.AtomicType)nearestNamedType).toExportString();
            }
            return this.toString();
        }
        
        // The hash is the fingerprint, so two instances with the same fingerprint share a hash
        // code.
        [LineNumberTable(597)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int hashCode()
        {
            return this.getFingerprint();
        }
        
        // Validates an already-parsed primitive value. A non-primitive built-in base checks it
        // first, and its failure is returned at once; otherwise the extended facets of this type
        // decide the result.
        [LineNumberTable(new byte[]
                            {
                                158, 245, 138, 108, 104, 127, 0, 100, 163
                            })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual net.sf.saxon.type.ValidationFailure validate(net.sf.saxon.value.AtomicValue primValue, java.lang.CharSequence lexicalValue, net.sf.saxon.lib.ConversionRules rules)
        {
            net.sf.saxon.type.BuiltInAtomicType builtInBaseType = (net.sf.saxon.type.BuiltInAtomicType)this.getBuiltInBaseType();
            if (!builtInBaseType.isPrimitiveType())
            {
                net.sf.saxon.type.ValidationFailure validationFailure = builtInBaseType.validate(primValue, lexicalValue, rules);
                if (validationFailure != null)
                {
                    return validationFailure;
                }
            }
            return this.checkAgainstFacets(primValue, lexicalValue, this.getExtendedFacetList(), rules);
        }
        
        [LineNumberTable(new byte[]
                            {
                                162, 3, 112, 127, 18
                            })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[]
                            {
                                "net.sf.saxon.trans.XPathException"
                            })]
        protected internal override void serializeVariety(SchemaModelSerializer serializer)
        {
            // Emits the variety as "atomic" and the primitive type as "#" followed by the name of
            // the primitive item type.
            serializer.emitAttribute("variety", "atomic");
            serializer.emitAttribute("primitiveType", "#" + this.getPrimitiveItemType().getName());
        }
        
        // Sets the flag that validateContent reads. True stops any further compile attempts.
        // False, while no compiled validator exists, lets the next call run isCompilable again.
        public virtual void setUncompilable(bool flag)
        {
            this.uncompilable = flag;
        }
        
        // Forwards to getTypedValue. The explicit SimpleType.getTypedValue implementation near the
        // end of the class calls this so that it reaches the same code while keeping the
        // interface's AtomicSequence return type.
        [LineNumberTable(28)]
        [Throws(new string[]
                            {
                                "net.sf.saxon.type.ValidationException"
                            })]
        [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual net.sf.saxon.om.AtomicSequence getTypedValueBridge(java.lang.CharSequence cs, net.sf.saxon.om.NamespaceResolver nr, net.sf.saxon.lib.ConversionRules cr)
        {
            return this.getTypedValue(cs, nr, cr);
        }
        
        // Forwards to getPlainMemberTypes for the explicit PlainType implementation, which returns
        // Iterable.
        [LineNumberTable(28)]
        [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[]
                            {
                                "net.sf.saxon.type.MissingComponentException"
                            })]
        public virtual java.lang.Iterable getPlainMemberTypesBridge()
        {
            return this.getPlainMemberTypes();
        }
        
        // Forwards to getAtomizedItemType for the explicit ItemType implementation, which returns
        // PlainType.
        [LineNumberTable(28)]
        [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual net.sf.saxon.type.PlainType getAtomizedItemTypeBridge()
        {
            return this.getAtomizedItemType();
        }
        
        // Forwards to getPrimitiveItemType for the explicit ItemType implementation, which returns
        // ItemType.
        [LineNumberTable(28)]
        [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual net.sf.saxon.type.ItemType getPrimitiveItemTypeBridge()
        {
            return this.getPrimitiveItemType();
        }
        
        // Fills the five facet-class sets that validate(SchemaCompiler) checks membership against.
        // Pattern, whitespace, assertion and preprocess facets appear in all five. Enumeration
        // appears in all except the boolean set; length facets appear only in the string set;
        // range facets appear in the ordered, calendar and decimal sets; digit facets appear only
        // in the decimal set; the explicit-timezone facet appears only in the calendar set.
        [LineNumberTable(new byte[]
                            {
                                159, 135, 69, 245, 76, 108, 108, 108, 108, 172, 
                                112, 112, 112, 112, 112, 112, 112, 112, 144, 112, 
                                112, 112, 144, 112, 112, 112, 112, 112, 112, 112, 
                                112, 112, 144, 112, 112, 112, 112, 112, 112, 112, 
                                112, 112, 112, 144, 112, 112, 112, 112, 112, 112, 
                                112, 112, 112, 112, 112, 144
                            })]
        static UserAtomicType()
        {
            UserAtomicType.STRING_FACETS = new java.util.HashSet(16);
            UserAtomicType.BOOLEAN_FACETS = new java.util.HashSet(16);
            UserAtomicType.ORDERED_FACETS = new java.util.HashSet(16);
            UserAtomicType.CALENDAR_FACETS = new java.util.HashSet(16);
            UserAtomicType.DECIMAL_FACETS = new java.util.HashSet(16);
            UserAtomicType.STRING_FACETS.add(ikvm.@internal.ClassLiteral<LengthFacet>.Value);
            UserAtomicType.STRING_FACETS.add(ikvm.@internal.ClassLiteral<MinLengthFacet>.Value);
            UserAtomicType.STRING_FACETS.add(ikvm.@internal.ClassLiteral<MaxLengthFacet>.Value);
            UserAtomicType.STRING_FACETS.add(ikvm.@internal.ClassLiteral<PatternFacet>.Value);
            UserAtomicType.STRING_FACETS.add(ikvm.@internal.ClassLiteral<EnumerationFacet>.Value);
            UserAtomicType.STRING_FACETS.add(ikvm.@internal.ClassLiteral<EnumerationFacetSet>.Value);
            UserAtomicType.STRING_FACETS.add(ikvm.@internal.ClassLiteral<WhitespaceFacet>.Value);
            UserAtomicType.STRING_FACETS.add(ikvm.@internal.ClassLiteral<AssertionFacet>.Value);
            UserAtomicType.STRING_FACETS.add(ikvm.@internal.ClassLiteral<PreprocessFacet>.Value);
            // The boolean set has no enumeration or range facets, so a boolean-derived type may
            // carry only pattern, whitespace, assertion or preprocess facets.
            UserAtomicType.BOOLEAN_FACETS.add(ikvm.@internal.ClassLiteral<PatternFacet>.Value);
            UserAtomicType.BOOLEAN_FACETS.add(ikvm.@internal.ClassLiteral<WhitespaceFacet>.Value);
            UserAtomicType.BOOLEAN_FACETS.add(ikvm.@internal.ClassLiteral<AssertionFacet>.Value);
            UserAtomicType.BOOLEAN_FACETS.add(ikvm.@internal.ClassLiteral<PreprocessFacet>.Value);
            UserAtomicType.ORDERED_FACETS.add(ikvm.@internal.ClassLiteral<PatternFacet>.Value);
            UserAtomicType.ORDERED_FACETS.add(ikvm.@internal.ClassLiteral<EnumerationFacet>.Value);
            UserAtomicType.ORDERED_FACETS.add(ikvm.@internal.ClassLiteral<EnumerationFacetSet>.Value);
            UserAtomicType.ORDERED_FACETS.add(ikvm.@internal.ClassLiteral<WhitespaceFacet>.Value);
            UserAtomicType.ORDERED_FACETS.add(ikvm.@internal.ClassLiteral<MinInclusiveFacet>.Value);
            UserAtomicType.ORDERED_FACETS.add(ikvm.@internal.ClassLiteral<MaxInclusiveFacet>.Value);
            UserAtomicType.ORDERED_FACETS.add(ikvm.@internal.ClassLiteral<MinExclusiveFacet>.Value);
            UserAtomicType.ORDERED_FACETS.add(ikvm.@internal.ClassLiteral<MaxExclusiveFacet>.Value);
            UserAtomicType.ORDERED_FACETS.add(ikvm.@internal.ClassLiteral<AssertionFacet>.Value);
            UserAtomicType.ORDERED_FACETS.add(ikvm.@internal.ClassLiteral<PreprocessFacet>.Value);
            UserAtomicType.CALENDAR_FACETS.add(ikvm.@internal.ClassLiteral<PatternFacet>.Value);
            UserAtomicType.CALENDAR_FACETS.add(ikvm.@internal.ClassLiteral<EnumerationFacet>.Value);
            UserAtomicType.CALENDAR_FACETS.add(ikvm.@internal.ClassLiteral<EnumerationFacetSet>.Value);
            UserAtomicType.CALENDAR_FACETS.add(ikvm.@internal.ClassLiteral<WhitespaceFacet>.Value);
            UserAtomicType.CALENDAR_FACETS.add(ikvm.@internal.ClassLiteral<MinInclusiveFacet>.Value);
            UserAtomicType.CALENDAR_FACETS.add(ikvm.@internal.ClassLiteral<MaxInclusiveFacet>.Value);
            UserAtomicType.CALENDAR_FACETS.add(ikvm.@internal.ClassLiteral<MinExclusiveFacet>.Value);
            UserAtomicType.CALENDAR_FACETS.add(ikvm.@internal.ClassLiteral<MaxExclusiveFacet>.Value);
            UserAtomicType.CALENDAR_FACETS.add(ikvm.@internal.ClassLiteral<ExplicitTimezoneFacet>.Value);
            UserAtomicType.CALENDAR_FACETS.add(ikvm.@internal.ClassLiteral<AssertionFacet>.Value);
            UserAtomicType.CALENDAR_FACETS.add(ikvm.@internal.ClassLiteral<PreprocessFacet>.Value);
            UserAtomicType.DECIMAL_FACETS.add(ikvm.@internal.ClassLiteral<TotalDigitsFacet>.Value);
            UserAtomicType.DECIMAL_FACETS.add(ikvm.@internal.ClassLiteral<FractionDigitsFacet>.Value);
            UserAtomicType.DECIMAL_FACETS.add(ikvm.@internal.ClassLiteral<PatternFacet>.Value);
            UserAtomicType.DECIMAL_FACETS.add(ikvm.@internal.ClassLiteral<EnumerationFacet>.Value);
            UserAtomicType.DECIMAL_FACETS.add(ikvm.@internal.ClassLiteral<EnumerationFacetSet>.Value);
            UserAtomicType.DECIMAL_FACETS.add(ikvm.@internal.ClassLiteral<WhitespaceFacet>.Value);
            UserAtomicType.DECIMAL_FACETS.add(ikvm.@internal.ClassLiteral<MinInclusiveFacet>.Value);
            UserAtomicType.DECIMAL_FACETS.add(ikvm.@internal.ClassLiteral<MaxInclusiveFacet>.Value);
            UserAtomicType.DECIMAL_FACETS.add(ikvm.@internal.ClassLiteral<MinExclusiveFacet>.Value);
            UserAtomicType.DECIMAL_FACETS.add(ikvm.@internal.ClassLiteral<MaxExclusiveFacet>.Value);
            UserAtomicType.DECIMAL_FACETS.add(ikvm.@internal.ClassLiteral<AssertionFacet>.Value);
            UserAtomicType.DECIMAL_FACETS.add(ikvm.@internal.ClassLiteral<PreprocessFacet>.Value);
        }
        
        // Genre, priority, alpha code and mismatch explanations all come from the interface
        // default implementations, given this instance.
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        public virtual net.sf.saxon.om.Genre getGenre()
        {
            return net.sf.saxon.type.AtomicType.__DefaultMethods.getGenre(this);
        }
        
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        public virtual bool isTrueItemType()
        {
            return net.sf.saxon.type.ItemType.__DefaultMethods.isTrueItemType(this);
        }
        
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        public virtual double getDefaultPriority()
        {
            return net.sf.saxon.type.AtomicType.__DefaultMethods.getDefaultPriority(this);
        }
        
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        public virtual double getNormalizedDefaultPriority()
        {
            return net.sf.saxon.type.ItemType.__DefaultMethods.getNormalizedDefaultPriority(this);
        }
        
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        public virtual string getFullAlphaCode()
        {
            return net.sf.saxon.type.ItemType.__DefaultMethods.getFullAlphaCode(this);
        }
        
        [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
        public virtual java.util.Optional explainMismatch(net.sf.saxon.om.Item item, net.sf.saxon.type.TypeHierarchy th)
        {
            return net.sf.saxon.type.AtomicType.__DefaultMethods.explainMismatch(this, item, th);
        }
        
        // Explicit interface implementations route through the forwarding methods above, so
        // interface callers and direct callers run the same public methods.
        net.sf.saxon.om.AtomicSequence net.sf.saxon.type.SimpleType.getTypedValue(java.lang.CharSequence value, net.sf.saxon.om.NamespaceResolver resolver, net.sf.saxon.lib.ConversionRules rules)
        {
            return this.getTypedValueBridge(value, resolver, rules);
        }
        
        java.lang.Iterable net.sf.saxon.type.PlainType.getPlainMemberTypes()
        {
            return this.getPlainMemberTypesBridge();
        }
        
        net.sf.saxon.type.ItemType net.sf.saxon.type.ItemType.getPrimitiveItemType()
        {
            return this.getPrimitiveItemTypeBridge();
        }
        
        net.sf.saxon.type.PlainType net.sf.saxon.type.ItemType.getAtomizedItemType()
        {
            return this.getAtomizedItemTypeBridge();
        }
    }
}
