/*
 * Extends a static query context with schema-aware and streaming flags, and with a map of compiled
 * XQuery library modules keyed by module namespace. The Reader and InputStream overloads of
 * compileLibrary read the whole text and pass it to the string overload, which parses, binds and
 * registers the module. copyFrom carries the two flags over only from another instance of this
 * class.
 */
using IKVM.Attributes;

namespace com.weldelia.ee.optim
{
	public class StaticQueryContextEE : com.weldelia.expr.StaticQueryContextPE
	{
		private java.util.Map compiledLibraries;

		private bool schemaAware;

		private bool streaming;

		public StaticQueryContextEE(net.sf.saxon.Configuration config) : base(config)
		{
			// Wrapped with synchronizedMap, so each individual put and get call on the map is
			// synchronized.
			compiledLibraries = java.util.Collections.synchronizedMap(new java.util.HashMap());
		}

		[ThrowsAttribute(new string[] {
            "net.sf.saxon.trans.XPathException"
        })]
		public override void compileLibrary(string query)
		{
			try
			{
				net.sf.saxon.Configuration config = getConfiguration();
				net.sf.saxon.expr.instruct.Executable executable = makeExecutable();
				// The function library is attached to the executable before parsing, so calls
				// inside the module can be resolved against it.
				net.sf.saxon.functions.FunctionLibraryList libraryList = new net.sf.saxon.functions.FunctionLibraryList();
				libraryList.addFunctionLibrary(new net.sf.saxon.functions.ExecutableFunctionLibrary(config));
				executable.setFunctionLibrary(libraryList);
				net.sf.saxon.query.XQueryParser parser = (net.sf.saxon.query.XQueryParser)config.newExpressionParser("XQ", isUpdating(), 31);
				if(getCodeInjector() != null)
				{
					parser.setCodeInjector(getCodeInjector());
				}
				com.weldelia.expr.QueryLibraryImpl library = new com.weldelia.expr.QueryLibraryImpl(this);
				executable.setTopLevelPackage(library.getPackageData());
				library.setExecutable(executable);
				library.setIsMainModule(false);
				parser.parseLibraryModule(query, library);
				// Binding runs only after the whole module has been parsed, so forward references
				// inside the module can resolve.
				library.bindUnboundFunctionCalls();
				library.bindUnboundVariables();
				// The library is registered before fixup. A second library with the same namespace
				// replaces the earlier map entry.
				compiledLibraries.put(library.getModuleNamespace(), library);
				executable.fixupQueryModules(library);
				executable.addQueryLibraryModule(library);
			}
			catch(net.sf.saxon.trans.UncheckedXPathException e)
			{
				// Unchecked wrappers thrown during compilation are turned back into the checked
				// XPathException that callers declare.
				throw e.getXPathException();
			}
		}

		public override void copyFrom(net.sf.saxon.query.StaticQueryContext c)
		{
			base.copyFrom(c);
			// When the source is a plain StaticQueryContext, this instance keeps its own
			// schemaAware and streaming values.
			if(c is StaticQueryContextEE)
			{
				schemaAware = ((StaticQueryContextEE)c).schemaAware;
				streaming = ((StaticQueryContextEE)c).streaming;
			}
		}

		public override void setSchemaAware(bool aware)
		{
			if(aware)
			{
				// The licence check runs before the assignment, so if it throws, the flag keeps
				// its old value.
				getConfiguration().checkLicensedFeature(4, "schema-awareness", -1);
			}
			schemaAware = aware;
		}

		public override bool isSchemaAware()
		{
			return schemaAware;
		}

		public override void setStreaming(bool option)
		{
			// The flag is assigned before the licence check. Turning streaming on also sets the
			// required context item type.
			streaming = option;
			if(option)
			{
				getConfiguration().checkLicensedFeature(4, "streaming", -1);
				setRequiredContextItemType(net.sf.saxon.pattern.NodeKindTest.aoms);
			}
		}

		public override bool isStreaming()
		{
			return streaming;
		}

		[ThrowsAttribute(new string[] {
            "net.sf.saxon.trans.XPathException",
            "java.io.IOException"
        })]
		public override void compileLibrary(java.io.Reader source)
		{
			char[] buffer = new char[4096];
			java.lang.StringBuilder sb = new java.lang.StringBuilder(4096);
			while(true)
			{
				// Reads in 4096-character chunks until read returns zero or less. The reader is
				// not closed here.
				int count = source.read(buffer);
				if(count <= 0)
				{
					break;
				}
				sb.append(buffer, 0, count);
			}
			compileLibrary(sb.toString());
		}

		[ThrowsAttribute(new string[] {
            "net.sf.saxon.trans.XPathException",
            "java.io.IOException"
        })]
		public override void compileLibrary(java.io.InputStream source, string encoding)
		{
			// Decodes the stream with the given encoding and the configuration's valid-character
			// checker before compiling.
			string query = net.sf.saxon.query.QueryReader.readInputStream(source, encoding, getConfiguration().getValidCharacterChecker());
			compileLibrary(query);
		}

		public override net.sf.saxon.query.QueryLibrary getCompiledLibrary(string @namespace)
		{
			// Returns null when no library was compiled for the namespace.
			return (net.sf.saxon.query.QueryLibrary)compiledLibraries.get(@namespace);
		}

		public override java.util.Collection getCompiledLibraries()
		{
			// Returns the map's live values view, so later compilations show up in it.
			return compiledLibraries.values();
		}
	}
}
