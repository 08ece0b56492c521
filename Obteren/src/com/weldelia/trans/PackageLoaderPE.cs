using System;
using System.Collections;
using System.Collections.Generic;
using com.weldelia.config;
using com.weldelia.expr;
using com.weldelia.parser;
using com.weldelia.xsltextn.instruct;
using net.sf.saxon;
using net.sf.saxon.expr;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.functions;
using net.sf.saxon.functions.hof;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.sxpath;
using net.sf.saxon.trans;
using net.sf.saxon.type;
using net.sf.saxon.value;
using java.lang;
using Console = System.Console;
using Exception = System.Exception;
using Type = System.Type;
using com.weldelia.expr.sort;
using com.weldelia.update;
using java.util;
using javax.xml.transform;
using javax.xml.transform.stream;
using net.sf.saxon.dom;
using net.sf.saxon.evpull;
using net.sf.saxon.lib;
using net.sf.saxon.regex;
using net.sf.saxon.style;
using net.sf.saxon.sxpath;
using net.sf.saxon.tinytree;
using net.sf.saxon.tree.iter;
using net.sf.saxon.z;


namespace com.weldelia.trans{
	/// <summary>
	/// A PackageLoaderPE extends the PackageLoader functionality by allowing
	/// proprietary expressions
	/// </summary>

	public class PackageLoaderPE : PackageLoaderHE  {

		/// <summary>
		/// Create a PackageLoader
		/// </summary>
		/// <param name="config">the Configuration initiating the load</param>
		public PackageLoaderPE(ProfessionalConfiguration config) : base(config){ }

		/// <summary>
		/// Registers the extra element names in the shared static table of expression loaders, so
		/// that every loader instance can resolve them. Each name must match the element name used
		/// in the export file exactly.
		/// </summary>
		static PackageLoaderPE()
		{
			expressionLoaders.put("acFnRef", new DelegatingExpressionLoader(loadAcFnRef));
			expressionLoaders.put("assign", new DelegatingExpressionLoader(loadAssign));
			expressionLoaders.put("coercedFn", new DelegatingExpressionLoader(loadCoercedFn));
			expressionLoaders.put("deepUpdate", new DelegatingExpressionLoader(loadDeepUpdate));
			expressionLoaders.put("do", new DelegatingExpressionLoader(loadDo));
			expressionLoaders.put("forMember", new DelegatingExpressionLoader(loadForMember));
			expressionLoaders.put("javaCall", new DelegatingExpressionLoader(loadJavaCall));
			expressionLoaders.put("while", new DelegatingExpressionLoader(loadWhile));
		}

		/// <summary>
		/// Load a <code>saxon:deep-update</code> expression.
		/// </summary>
		/// <param name="element">the saxon:deep-update element in the export file</param>
		/// <returns>the constructed DeepUpdate expression instance</returns>
		/// <exception cref="XPathException">if processing fails, for example a missing mandatory attribute</exception>
		private static Expression loadDeepUpdate(PackageLoaderHE loader, NodeInfo element)
		{
			// The licence check comes before any child is read, so an unlicensed load fails
			// without building part of the expression.
			loader.needsPELicense("saxon:deep-update");
			Expression root = loader.getExpressionWithRole(element, "root");
			Expression select = loader.getExpressionWithRole(element, "select");
			Expression action = loader.getExpressionWithRole(element, "action");
			return new DeepUpdate(root, select, action);
		}

		/// <summary>
		/// Load an <code>xsl:do</code> expression.
		/// </summary>
		/// <param name="element">the xsl:do element in the export file</param>
		/// <returns>the constructed DoInstr instance</returns>
		/// <exception cref="XPathException">if processing fails, for example a missing mandatory attribute</exception>
		private static Expression loadDo(PackageLoaderHE loader, NodeInfo element)
		{
			// An xsl:do element carries exactly one child, its action. No licence check is made
			// here, unlike saxon:while and saxon:assign.
			Expression action = loader.getFirstChildExpression(element);
			return new DoInstr(action);
		}

		/// <summary>
		/// Load a <code>saxon:while</code> expression.
		/// </summary>
		/// <param name="element">the saxon:while element in the export file</param>
		/// <returns>the constructed While expression instance</returns>
		/// <exception cref="XPathException">if processing fails, for example a missing mandatory attribute</exception>
		private static Expression loadWhile(PackageLoaderHE loader, NodeInfo element)
		{
			loader.needsPELicense("saxon:while");
			// Child order is significant: the first child is the loop condition and the second is
			// the body.
			Expression condition = loader.getFirstChildExpression(element);
			Expression action = loader.getSecondChildExpression(element);
			return new While(condition, action);
		}

        /// <summary>
        /// Load a <code>saxon:assign</code> expression.
        /// </summary>
        /// <param name="element">the saxon:assign element in the export file</param>
        /// <returns>the constructed Assign expression instance</returns>
        /// <exception cref="XPathException">if processing fails, for example a missing mandatory attribute</exception>
        private static Expression loadAssign(PackageLoaderHE loader, NodeInfo element)
        {
            loader.needsPELicense("saxon:assign");
            StructuredQName name = loader.getQNameAttribute(element, "name");
            Expression select = loader.getFirstChildExpression(element);
            // The Assign is returned without its target variable. The binding is supplied later,
            // when the fixup action runs.
            Assign assign = new Assign(select);
            // The global variable may or may not be defined yet in this package: register a fixup request
            loader.actions.add(new FixupAction(() =>
            {
                // The fixup looks up the variable by its symbolic name in this package. It assumes
                // that the component exists by the time the deferred actions run; if it does not,
                // the getComponent result is dereferenced.
                SymbolicName varName = new SymbolicName(206, name);
                GlobalVariable binding = (GlobalVariable)loader.getPackage().getComponent(varName).getActor();
                assign.fixup(binding);
            }));
            return assign;
        }

        /// <summary>
        /// Load an <code>acFnRef</code> literal (for an atomic constructor function).
        /// </summary>
        /// <param name="element">the acFnRef element in the export file</param>
        /// <returns>the constructed FunctionLiteral instance</returns>
        /// <exception cref="XPathException">if processing fails, for example a missing mandatory attribute</exception>
        private static Expression loadAcFnRef(PackageLoaderHE loader, NodeInfo element)
        {
            StructuredQName name = loader.getQNameAttribute(element, "name");
            SchemaType st = loader.getConfiguration().getSchemaType(name);
            if (!(st is AtomicType))
            {
                string msg = "No atomic type " + name.getEQName() + " found";
                throw new XPathException(msg);
            }
            // Only an AtomicType reaches this point. Any other schema type, or no type at all, has
            // already raised the error above.
            AtomicConstructorFunction acf = new AtomicConstructorFunction((AtomicType)st, null);
            return new FunctionLiteral(acf);
        }

        private static readonly string TYPE = "type";
        /// <summary>
        /// Load a <code>coercedFn</code>.
        /// </summary>
        /// <param name="element">the coercedFn element in the export file</param>
        /// <returns>the constructed CoercedFunction instance</returns>
        /// <exception cref="XPathException">if processing fails, for example a missing mandatory attribute</exception>
        private static Expression loadCoercedFn(PackageLoaderHE loader, NodeInfo element)
        {
            ItemType type = loader.parseItemTypeAttribute(element, TYPE);
            Expression body = loader.getFirstChildExpression(element);
            CoercedFunction cf;
            // A reference to a user function cannot be resolved until all functions in the package
            // are loaded. A function literal already holds its target and is bound immediately.
            if (body is UserFunctionReference)
            {
                // The item type read from the type attribute is cast to SpecificFunctionType, so
                // the attribute must describe a specific function type. Any other kind of type
                // fails with a cast exception.
                cf = new CoercedFunction((SpecificFunctionType)type);
                CoercedFunction finalCf = cf;
                SymbolicName symbolicName = ((UserFunctionReference)body).getSymbolicName();
                // At this stage the target function may not yet have been loaded; register a fixup request
                loader.actions.add(new FixupAction(() =>
                {
                    setCoercedTarget(finalCf, loader, symbolicName);
                }));
            }
            else if (body is FunctionLiteral)
            {
                Function targetFunction = (Function)((Literal)body).getValue();
                cf = new CoercedFunction(targetFunction, (SpecificFunctionType)type);
            }
            else
            {
                // Only the two body forms above are expected in a coercedFn element. Anything else
                // is treated as an internal error rather than a data error.
                throw new AssertionError();
            }
            return Literal.makeLiteral(cf);
        }
        private static void setCoercedTarget(CoercedFunction function, PackageLoaderHE loader, SymbolicName targetName)
		{
			// The target is taken from the loader's table of user functions. This runs only as a
			// deferred action, after the functions have been registered.
			function.setTargetFunction((Function) loader.userFunctions.get((object) targetName));
		}

        /// <summary>
        /// Load a <code>forMember</code> expression.
        /// </summary>
        /// <param name="element">the forMember element in the export file</param>
        /// <returns>the constructed ForMemberExpression instance</returns>
        /// <exception cref="XPathException">if processing fails, for example a missing mandatory attribute</exception>
        private static Expression loadForMember(PackageLoaderHE loader, NodeInfo element)
        {
            Expression sequence = loader.getFirstChildExpression(element);
            int slot = loader.getIntegerAttribute(element, "slot");
            StructuredQName varName = loader.getQNameAttribute(element, "var");
            ForMemberExpression fme = new ForMemberExpression();
            fme.setSequence(sequence);
            fme.setSlotNumber(slot);
            fme.setVariableQName(varName);
            // The ForMemberExpression is pushed as a local binding while the action is loaded, so
            // references to its variable inside the action resolve to it. It is popped straight
            // afterwards, and the sequence child is read before the push because it is outside the
            // variable's scope.
            loader.localBindings.push(fme);
            Expression action = loader.getSecondChildExpression(element);
            loader.localBindings.pop();
            fme.setAction(action);
            return fme;
        }

        /// <summary>
        ///	Load a <code>javaCall</code> expression whose value is a call on a Java method.
        /// </summary>
        /// <param name="element">the javaCall element in the export file</param>
        /// <returns>the constructed JavaExtensionFunctionCall instance</returns>
        /// <exception cref="XPathException">if processing fails, for example a missing mandatory attribute</exception>
        private static Expression loadJavaCall(PackageLoaderHE loader, NodeInfo element)
        {
            StructuredQName name = loader.getQNameAttribute(element, "name");
            Expression[] args = getChildExpressionArray(loader, element);
            // The function name and arguments are read before the licence check. An element with a
            // bad name attribute therefore fails on that, not on the licence.
            loader.needsPELicense("Java extension functions");
            FunctionLibrary lib = ((ProfessionalConfiguration)loader.getConfiguration()
                    ).getExtensionBinder("java");
            // The arity in the symbolic name is the number of child expressions. For example,
            // three children look up name#3.
            SymbolicName.F sn = new SymbolicName.F(name, args.Length);
            IndependentContext staticContext = new IndependentContext(loader.getConfiguration());
            List reasons = new java.util.ArrayList();
            // A null result means no method matched. The reasons list collects an explanation from
            // the binder, which is then joined into the error message.
            Expression ef = lib.bind(sn, args, staticContext, reasons);
            if (ef == null)
            {
                java.lang.StringBuilder sb = new java.lang.StringBuilder(
                        "Failed to load Java extension function " + name.getEQName());
                for (Iterator iter = reasons.iterator(); iter.hasNext(); )
                {
                    string reason = (string)iter.next();
                    sb.append(". ").append(reason);
                }
                string msg = sb.toString();
                throw new XPathException(msg);
            }

            // An unresolved call still needs the static argument types recorded at export time to
            // pick the method overload. Each argument i has its type in attribute "arg{i}type",
            // for example arg0type and arg1type.
            if (ef is JavaExtensionLibrary.UnresolvedExtensionFunctionCall)
            {
                SequenceType[] suppliedArgTypes = new SequenceType[args.Length];
                for (int i = 0; i < args.Length; i++)
                {
                    // A missing type for any argument stops the load, because the overload cannot
                    // be chosen without it.
                    if (element.getAttributeValue("", "arg" + i + "type") == null)
                    {
                        string msg = "SEF file needs to be re-exported using Saxon 9.7.0.12 or later: see bug 3019";
                        throw new XPathException(msg);
                    }
                    suppliedArgTypes[i] = loader.parseAlphaCode(element, "arg" + i + "type");
                }
                ef = ((JavaExtensionLibrary.UnresolvedExtensionFunctionCall)ef)
                        .resolve(suppliedArgTypes);
            }

            if (ef is JavaExtensionFunctionCall)
            {
                ((JavaExtensionFunctionCall)ef).prepareForDynamicCall(loader.getConfiguration());
                // declType is optional. It only narrows the required type when the declared
                // primary type is a Java external object type; other declared types are ignored.
                string declType = element.getAttributeValue("", "declType");
                if (declType != null)
                {
                    SequenceType decl = loader.parseAlphaCode(element, "declType");
                    if (decl.getPrimaryType() is JavaExternalObjectType)
                    {
                        ((JavaExtensionFunctionCall)ef).adjustRequiredType(
                                (JavaExternalObjectType)decl.getPrimaryType());
                    }
                }
            }

            return ef;
        }

        /// <summary>
        /// Get schema namespaces directly imported by a package
        /// </summary>
        /// <param name="packageElement">the xsl:package element</param>
        /// <exception cref="XPathException">if any namespace is not known to this Configuration</exception>
        protected internal override void readSchemaNamespaces(NodeInfo packageElement)
        {
            Configuration config = getConfiguration();
            Iterator sources = packageElement.children(
                    new NameTest(net.sf.saxon.type.Type.ELEMENT, "http://ns.weldelia.com/xslt/export",
                            "schema", config.getNamePool())).iterator();
            while (sources.hasNext())
            {
                NodeInfo source = (NodeInfo)sources.next();
                string ns = source.getAttributeValue("", "ns");
                // The anonymous-type namespace is exempt from the check because no schema is ever
                // loaded for it. An empty ns stands for a no-namespace schema.
                if (!config.isSchemaAvailable(ns) && !"http://ns.weldelia.com/anonymous-type".Equals(ns))
                {
                    string msg = "The XSLT package requires access to "
                                 + (ns.Length != 0 ? "a schema for namespace " + ns
                                     : "a no-namespace schema")
                                 + ", but this is not available in this Configuration";
                    // Namespaces are recorded on the package at the top of the package stack,
                    // which is the one currently being loaded.
                    throw new XPathException(msg, "SXPK0003");
                }
                ((StylesheetPackage)packageStack.peek()).getSchemaNamespaces().add(ns);
            }
        }

        /// <summary>
        /// Create the function object for an <code>xsl:function</code> declaration.
        /// </summary>
        /// <param name="flags">the function flags; "m" requests a memo function</param>
        protected internal override UserFunction makeFunction(string flags) {
            // Any flags string containing "m" yields a memo function. For example, "pm" also gives
            // a MemoFunction.
            return flags.Contains("m") ? new MemoFunction() : new UserFunction();
        }

        /// <summary>
        /// Deal with a reference to a named component that has been encountered within an expression.
        /// This typically needs to be wrapped in a FixupReference, after notifying the component that it
        /// is referenced and therefore needs compiling.
        /// </summary>
        /// <param name="pack">the loaded package</param>
        /// <param name="call">the expression containing a reference to a component in the loaded package</param>
        /// <returns>true if the outstanding actions can be executed once references have been resolved</returns>
        /// <exception cref="XPathException">if the reference cannot be resolved</exception>
        protected internal override bool processComponentReference(StylesheetPackage pack, ComponentInvocation call)
        {
            SymbolicName symbolicName = call.getSymbolicName();
            // Only user function references are handled here, and only when the target is already
            // in the package. Everything else falls back to the base behaviour.
            if (call is UserFunctionReference)
            {
                Component targetComp = pack.getComponent(symbolicName);
                if (targetComp == null)
                {
                    return base.processComponentReference(pack, call);
                }
                ((UserFunctionReference)call).setFunction((UserFunction)targetComp.getActor());
            }
            else
            {
                return base.processComponentReference(pack, call);
            }
            // A reference bound directly needs no outstanding actions, so false is returned.
            return false;
        }

        /// <summary>
        /// A deferred fixup action that runs a delegate.
        /// </summary>
        private sealed class FixupAction : net.sf.saxon.om.Action
        {
            private readonly System.Action body;

            internal FixupAction(System.Action body)
            {
                this.body = body;
            }

            public void doAction()
            {
                body();
            }
        }

        /// <summary>
        /// An expression loader that delegates to a static load method.
        /// </summary>
        private sealed class DelegatingExpressionLoader : PackageLoaderHE.ExpressionLoader
        {
            private readonly Func<PackageLoaderHE, NodeInfo, Expression> load;

            internal DelegatingExpressionLoader(Func<PackageLoaderHE, NodeInfo, Expression> load)
            {
                this.load = load;
            }

            public Expression loadFrom(PackageLoaderHE loader, NodeInfo element)
            {
                return load(loader, element);
            }
        }
    }
}
