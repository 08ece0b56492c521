/*
 * Writes a compiled stylesheet package, and each package it uses, as a nested tree of export
 * elements through an ExpressionPresenter, and holds the package's streaming fallback and
 * just-in-time compilation flags. The public export checks a license feature, gives the presenter
 * fresh component and package maps, registers this package as id 0, and hands over to a private
 * recursive export. That recursive export writes, in this order: attributes, used packages,
 * components, keys, accumulators, outputs, character maps, strip rules and decimal formats. The
 * packageMap shared across the recursion gives each package one id and keeps a package reached
 * twice from being written twice. Switching on non-streaming fallback also clears streamability on
 * the modes and accumulators.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using net.sf.saxon;
using net.sf.saxon.style;
using net.sf.saxon.trace;
using net.sf.saxon.expr;
using net.sf.saxon.expr.accum;
using net.sf.saxon.om;
using net.sf.saxon.serialize;
using net.sf.saxon.trans;
using net.sf.saxon.functions;
using com.weldelia.ee.extfn.js;
namespace com.weldelia.ee.trans
{
    /// <summary>
    /// Adds export, streaming fallback and just-in-time settings to the base package; the two flags
    /// are private fields read and written through the overrides below.
    /// </summary>
    public class StylesheetPackageEE : StylesheetPackage
    {
        [LineNumberTable(new byte[] { 159, 173, 233, 60, 103, 199 }), MethodImpl(MethodImplOptions.NoInlining)]
        public StylesheetPackageEE(Configuration config)
            : base(config)
        {
            // Both flags start false; fallbackToNonStreaming turns true through
            // setFallbackToNonStreaming, and nothing in this class sets it back to false.
            fallbackToNonStreaming = false;
            justInTimeCompilation = false;
        }

        [LineNumberTable(new byte[]
            {
                159, 116, 66, 108, 103, 103, 108, 115, 102, 117, 112, 112,
                112, 112, 114, 100, 141, 114, 114, 173, 127, 7, 113, 127,
                11, 127, 0, 150, 104, 144, 104, 144, 104, 150, 104, 144,
                127, 23, 112, 117, 123, 127, 21, 127, 0, 127, 0, 127,
                5, 106, 116, 142, 98, 107, 140, 103, 127, 10, 106, 138,
                98, 127, 5, 106, 138, 98, 108, 127, 10, 106, 98, 103,
                109, 104, 103, 103, 104, 140, 103, 103
            })]
        [Throws(new[]
            {
                "net.sf.saxon.trans.XPathException"
            }), MethodImpl(MethodImplOptions.NoInlining)]
        private void export(ExpressionPresenter @out, bool topLevel)
        {
            // Only the outermost package (topLevel true) writes the timestamp, namespace
            // declarations, license attributes and global context requirement; packages written by
            // the recursion over getUsedPackages skip them.
            int ownPackage = topLevel ? 1 : 0;
            ExpressionPresenter.ExportOptions exportOptions =
                (ExpressionPresenter.ExportOptions) @out.getOptions();
            java.util.Map componentMap = exportOptions.componentMap;
            java.util.Map packageMap = exportOptions.packageMap;
            @out.startElement("package");
            // The package must already be in packageMap: the public export enters this package as
            // 0, and the loop below adds each used package before recursing into it, so on these
            // paths the lookup finds an entry.
            int packageId = ((java.lang.Integer) packageMap.get(this)).intValue();
            if (ownPackage != 0)
            {
                @out.emitAttribute("when", net.sf.saxon.value.DateTimeValue.now().
                    getStringValue());
                @out.@namespace("fn", "http://www.w3.org/2005/xpath-functions");
                @out.@namespace("xs", "http://www.w3.org/2001/XMLSchema");
                @out.@namespace("vv", "http://saxon.sf.net/generated-variable");
                @out.@namespace("java-type", "http://saxon.sf.net/java-type");
                string dmk = getConfiguration().getLicenseFeature("DMK");
                if (dmk != null)
                    @out.emitAttribute("dmk", dmk);
                string expiry = getConfiguration().
                    getLicenseFeature("Expiration");
                if (expiry != null && !java.lang.String.instancehelper_equals(expiry, "never"))
                    @out.emitAttribute("expiry", expiry);
            }

            // Appending "" to a StringBuilder turns the integer id into its decimal string, so id
            // 2 becomes "2"; the version on the next line is formatted the same way.
            @out.emitAttribute("id", new java.lang.StringBuilder().append(packageId).append("").toString());
            @out.emitAttribute("name", getPackageName());
            @out.emitAttribute("version", new java.lang.StringBuilder().append(getVersion()).append("").toString());
            // The default mode is written only when it exists and is not the unnamed mode, so a
            // package whose default is the unnamed mode carries no defaultMode attribute.
            if (getDefaultMode() != null && !getDefaultMode().
                    getStructuredQName().equals(net.sf.saxon.trans.Mode.UNNAMED_MODE_NAME))
                @out.emitAttribute("defaultMode", getDefaultMode().
                    getStructuredQName());
            if (isDeclaredModes())
                @out.emitAttribute("declaredModes", "1");
            if (isStripsTypeAnnotations())
                @out.emitAttribute("stripType", "1");
            if (getPackageVersion() != null)
                @out.emitAttribute("packageVersion", getPackageVersion().toString());
            if (isSchemaAware())
                @out.emitAttribute("schemaAware", "1");
            @out.emitAttribute("saxonProduct",
                               new java.lang.StringBuilder().append(net.sf.saxon.Version.getProductName())
                                   .append('-').append(config.getEditionCode()).toString());
            @out.emitAttribute("saxonVersion", net.sf.saxon.Version.getProductVersion());
            @out.emitAttribute("buildDateTime", net.sf.saxon.value.DateTimeValue.now().getStringValue());
            @out.emitAttribute("target", ((ExpressionPresenter.ExportOptions) @out.getOptions()).
                target);
            @out.emitAttribute("targetVersion",
                               new java.lang.StringBuilder().append(((ExpressionPresenter.ExportOptions)
                                   @out.getOptions()).targetVersion).append("").toString());
            @out.emitAttribute("relocatable", !isRelocatable() ? "false" : "true");
            @out.emitAttribute("implicit", !isImplicitPackage() ? "false" : "true");
            // Each used package not yet in packageMap gets the next id, equal to the map size
            // before insertion, and is written at once as a package element nested inside this
            // one. Example: top package 0 uses A and B, and A uses C; A gets 1, C gets 2 while A
            // is being written, then B gets 3. A package that is already mapped is skipped, so a
            // package used by two others appears once.
            var usedPackages = getUsedPackages().iterator();
            while (usedPackages.hasNext())
            {
                StylesheetPackage used = (StylesheetPackage) usedPackages.next();
                if (packageMap.get(used) == null)
                {
                    // The id is stored before the recursive call, so a package reached again
                    // inside that recursion is found in the map and not written twice. The cast
                    // requires every used package to be a StylesheetPackageEE.
                    packageMap.put(used, java.lang.Integer.valueOf(packageMap.size()));
                    ((StylesheetPackageEE) used).export(@out, false);
                }
            }

            if (ownPackage != 0 && globalContextRequirement != null)
                globalContextRequirement.export(@out);
            exportSchemaNamespaces(@out);
            // Indexed components and hidden components both pass through needToExport; the
            // overridden ones below are written without that filter.
            var componentIterator = getComponentIndex().values().iterator();
            Component component;
            while (componentIterator.hasNext())
            {
                component = (Component) componentIterator.next();
                if (needToExport(component))
                {
                    component.export(@out, componentMap, packageMap);
                }
            }

            componentIterator = hiddenComponents.iterator();
            while (componentIterator.hasNext())
            {
                component = (Component) componentIterator.next();
                if (needToExport(component))
                {
                    component.export(@out, componentMap, packageMap);
                }
            }

            // The overridden element is always written, and it stays empty when
            // overriddenComponents has no values.
            @out.startElement("overridden");
            componentIterator = overriddenComponents.values().iterator();
            while (componentIterator.hasNext())
            {
                component = (Component) componentIterator.next();
                component.export(@out, componentMap, packageMap);
            }

            @out.endElement();
            // After the components, the sections follow in a fixed order: keys, accumulators,
            // outputs, character maps, strip rules only when stripperRules is set, and decimal
            // formats. The package element is closed after these.
            keyManager.exportKeys(@out, componentMap);
            exportAccumulators(@out, componentMap);
            exportOutputProperties(@out);
            exportCharacterMaps(@out);
            if (stripperRules != null)
            {
                stripperRules.export(@out);
            }

            exportDecimalFormats(@out);
            @out.endElement();
        }

        [LineNumberTable(new byte[] { 160, 84, 127, 1, 108, 108, 103, 98 }), MethodImpl(MethodImplOptions.NoInlining)]
        private void exportSchemaNamespaces(ExpressionPresenter @out)
        {
            // Writes one empty schema element per namespace in schemaIndex, with the namespace in
            // its ns attribute; nothing is written when the index is empty.
            var iterator = schemaIndex.iterator();
            while (iterator.hasNext())
            {
                string ns = (string) iterator.next();
                @out.startElement("schema");
                @out.emitAttribute("ns", ns);
                @out.endElement();
            }
        }

        [LineNumberTable(new byte[] { 160, 72, 109, 111, 120, 98, 109, 142 }), MethodImpl(MethodImplOptions.NoInlining)]
        private bool needToExport(Component c)
        {
            // A private component with a base follows that base; a chain of private components
            // is followed down to its first non-private base or to one without a base.
            if (
                c.getVisibility().
                    Equals(net.sf.saxon.trans.Visibility.PRIVATE) && c.getBaseComponent() != null)
                return needToExport(c.getBaseComponent());
            // A component whose actor's symbolic name is a key of overriddenComponents is always
            // exported, even when it is abstract.
            if (overriddenComponents.containsKey(c.getActor().
                                                     getSymbolicName()))
                return true;
            // Otherwise every non-abstract component is exported, and an abstract one only when
            // its actor reports itself exportable; an abstract component with a non-exportable
            // actor is dropped.
            return !c.getVisibility().
                       Equals(net.sf.saxon.trans.Visibility.ABSTRACT) ||
                   c.getActor().isExportable();
        }

        [Signature("(Lnet/sf/saxon/trace/ExpressionPresenter;Ljava/util/Map<Lnet/sf/saxon/expr/Component;Ljav" +
                   "a/lang/Integer;>;)V")]
        [LineNumberTable(new byte[] { 160, 137, 127, 6, 136, 98 }), Throws(new[]
            {
                "net.sf.saxon.trans.XPathException"
            }), MethodImpl(MethodImplOptions.NoInlining)]
        private void exportAccumulators(ExpressionPresenter @out, java.util.Map componentMap)
        {
            // Each registered accumulator writes itself, with componentMap passed along as for the
            // components.
            var iterator = getAccumulatorRegistry().getAllAccumulators().
                iterator();
            while (iterator.hasNext())
            {
                Accumulator accumulator = (Accumulator) iterator.next();
                accumulator.export(@out, componentMap);
            }
        }

        [LineNumberTable(new byte[]
            {
                160, 92, 108, 109, 103, 127, 6, 108, 108, 108, 114, 103,
                98
            }), MethodImpl(MethodImplOptions.NoInlining)]
        private void exportOutputProperties(ExpressionPresenter @out)
        {
            // The default output definition goes first, as an output element with no name
            // attribute; after it comes one named output element per entry of
            // namedOutputProperties.
            @out.startElement("output");
            exportOutputDefinition(defaultOutputProperties, @out);
            @out.endElement();
            var iterator = namedOutputProperties.entrySet().iterator();
            while (iterator.hasNext())
            {
                java.util.Map.Entry entry = (java.util.Map.Entry) iterator.
                    next();
                StructuredQName outputName = (StructuredQName) entry.getKey();
                @out.startElement("output");
                @out.emitAttribute("name", outputName);
                exportOutputDefinition((java.util.Properties) entry.getValue(),
                                       @out);
                @out.endElement();
            }
        }

        [LineNumberTable(new byte[] { 160, 105, 127, 1, 103, 98 }), MethodImpl(MethodImplOptions.NoInlining)]
        private void exportCharacterMaps(ExpressionPresenter @out)
        {
            var iterator = getCharacterMapIndex().iterator();
            while (iterator.hasNext())
            {
                CharacterMap map = (CharacterMap) iterator.next();
                map.export(@out);
            }
        }

        [LineNumberTable(new byte[]
            {
                160, 128, 103, 109, 127, 1, 104, 104, 98
            }), MethodImpl(MethodImplOptions.NoInlining)]
        private void exportDecimalFormats(ExpressionPresenter @out)
        {
            DecimalFormatManager formatter = getDecimalFormatManager();
            // The default decimal format is exported first with a null name; each named format
            // follows, exported under its own name.
            formatter.getDefaultDecimalFormat().export(null, @out);
            var iterator = formatter.getDecimalFormatNames().iterator();
            while (iterator.hasNext())
            {
                StructuredQName formatName = (StructuredQName) iterator.next();
                DecimalSymbols symbols = formatter.
                    getNamedDecimalFormat(formatName);
                symbols.export(formatName, @out);
            }
        }

        [LineNumberTable(new byte[]
            {
                160, 111, 127, 4, 108, 108, 109, 155, 108, 108, 109, 159,
                26, 108, 103, 101
            }), MethodImpl(MethodImplOptions.NoInlining)]
        private void exportOutputDefinition(java.util.Properties props,
                                            ExpressionPresenter @out)
        {
            // Properties derives from Hashtable, so the cast exposes entrySet; each entry becomes
            // one property element carrying name and value attributes.
            var entryIterator = ((java.util.Hashtable) props).entrySet().
                iterator();
            while (entryIterator.hasNext())
            {
                java.util.Map.Entry entry = (java.util.Map.Entry) entryIterator.
                    next();
                @out.startElement("property");
                string key = entry.getKey().ToString();
                // A key beginning with "{" gets a leading Q, so a key "{u}x" is written as
                // "Q{u}x"; other keys are written unchanged.
                if (key.StartsWith("{", StringComparison.Ordinal))
                    key = "Q" + key;
                @out.emitAttribute("name", key);
                string value = entry.getValue().ToString();
                // Every "{" in this value gets the same Q prefix, so "{u}a {u}b" becomes "Q{u}a
                // Q{u}b". The test sees the key after any Q prefix, which leaves this plain key
                // unchanged.
                if (key.Equals("use-character-maps"))
                {
                    value = value.Replace("{", "Q{");
                }
                @out.emitAttribute("value", value);
                @out.endElement();
            }
        }

        [LineNumberTable(new byte[]
            {
                159, 177, 127, 6, 103, 98, 113, 127, 6, 103, 98, 103
            }), MethodImpl(MethodImplOptions.NoInlining)]
        public override void setFallbackToNonStreaming()
        {
            // Marks every named mode, then the unnamed mode, as non-streamable, and clears
            // declared streamability on each accumulator. The flag is set only after both loops
            // finish, so an exception inside them leaves it false.
            var iterator = getRuleManager().getAllNamedModes().iterator();
            while (iterator.hasNext())
            {
                Mode mode = (Mode) iterator.next();
                mode.setStreamable(false);
            }

            getRuleManager().getUnnamedMode().setStreamable(false);
            iterator = getAccumulatorRegistry().getAllAccumulators().iterator();
            while (iterator.hasNext())
            {
                Accumulator accumulator = (Accumulator) iterator.next();
                accumulator.setDeclaredStreamable(false);
            }

            fallbackToNonStreaming = true;
        }

        public override bool isFallbackToNonStreaming()
        {
            return fallbackToNonStreaming;
        }

        public override bool isJustInTimeCompilation()
        {
            return justInTimeCompilation;
        }

        public override void setJustInTimeCompilation(bool justInTimeCompilation)
        {
            this.justInTimeCompilation = justInTimeCompilation;
        }

        [LineNumberTable(new byte[]
            {
                34, 110, 144, 107, 108, 107, 107, 115, 104, 104
            }), Throws(new[]
            {
                "net.sf.saxon.trans.XPathException"
            }), MethodImpl(MethodImplOptions.NoInlining)]
        public override void export(ExpressionPresenter presenter)
        {
            // The license check comes first, so an unlicensed configuration throws before the
            // presenter's namespace or options are touched.
            if (!config.isLicensedFeature(2))
            {
                const string text = "Exporting a package requires a Saxon-EE license";
                throw new net.sf.saxon.trans.XPathException(text);
            }

            presenter
                .setDefaultNamespace("http://ns.weldelia.com/xslt/export");
            ExpressionPresenter.ExportOptions options =
                (ExpressionPresenter.ExportOptions) presenter.getOptions();
            // Fresh maps on every call keep ids from an earlier export from carrying over. This
            // package is entered as 0 before the recursive export, which reads its own id from
            // packageMap.
            options.componentMap = new java.util.HashMap();
            options.packageMap = new java.util.HashMap();
            options.packageMap.put(this, java.lang.Integer.valueOf(0));
            export(presenter, true);
            // The presenter is closed only after the whole tree, nested used packages included,
            // has been written.
            presenter.close();
        }

        [LineNumberTable(new byte[] { 49, 108, 108 }), MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void addIxslFunctionLibrary(FunctionLibraryList functionLibrary)
        {
            // The IXSL function set is added before JSFunctionLibrary, so it comes first in the
            // function library list.
            functionLibrary.addFunctionLibrary(IXSLFunctionSet.getInstance());
            functionLibrary.addFunctionLibrary(new JSFunctionLibrary());
        }

        private bool fallbackToNonStreaming;

        private bool justInTimeCompilation;
    }
}
