/*
 * Provides the XPath static context for expressions inside a schema element, at XPath language
 * level 20 and schema-aware. Namespace bindings come from the owning element's in-scope
 * namespaces, and the executable comes from its enclosing xs:schema.
 */
using net.sf.saxon;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.functions;
using net.sf.saxon.functions.registry;
using net.sf.saxon.om;
using net.sf.saxon.sxpath;
using net.sf.saxon.type;

namespace com.weldelia.ee.schema.sdoc
{
	public abstract partial class SchemaElement
	{
		public class XPathStaticContext : IndependentContext
		{
			public XPathStaticContext(SchemaElement outer, Configuration config)
				: base(config)
			{
				this.outer = outer;
				setXPathLanguageLevel(20);
				getPackageData().setSchemaAware(true);
				// Builds the function library list that setFunctionLibrary installs: standard
				// functions, built-in extensions, constructor functions and integrated functions,
				// followed by any extension binders the configuration adds.
				FunctionLibraryList functionLibraryList = new FunctionLibraryList();
				functionLibraryList.addFunctionLibrary(XPath20FunctionSet.getInstance());
				functionLibraryList.addFunctionLibrary(getConfiguration().getBuiltInExtensionLibraryList());
				functionLibraryList.addFunctionLibrary(new ConstructorFunctionLibrary(getConfiguration()));
				functionLibraryList.addFunctionLibrary(config.getIntegratedFunctionLibrary());
				config.addExtensionBinders(functionLibraryList);
				setFunctionLibrary(functionLibraryList);
			}

			public override NamespaceResolver getNamespaceResolver()
			{
				return outer.getAllNamespaces();
			}

			public override Executable getExecutable()
			{
				try
				{
					return outer.getXSDSchema().getExecutable();
				}
				catch (SchemaException)
				{
					// There is no xs:schema ancestor, so this context has no executable.
					return null;
				}
			}

			/// <summary>
			/// The schema element this context serves; both overrides go through it.
			/// </summary>
			internal SchemaElement outer;
		}
	}
}
