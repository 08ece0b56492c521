/*
 * Provides the file:base-dir function of the EXPath file namespace as a singleton function set.
 * The static constructor builds the single instance, and its private constructor calls init to
 * register BaseDir with no arguments and an optional result. BaseDir derives its answer from the
 * static base URI. Depending on the package, that answer is either folded into a literal at
 * compile time or worked out again on each call.
 */
using ikvm.@internal;
using com.weldelia.functions.extfn;
using java.lang;
using net.sf.saxon.expr;
using net.sf.saxon.functions;
using net.sf.saxon.functions.registry;
using net.sf.saxon.om;
using net.sf.saxon.trans;
using net.sf.saxon.type;
using net.sf.saxon.value;
#pragma warning disable 109

namespace com.weldelia.functions.extfn
{
    
    
    public class EXPathFileFunctionSet : BuiltInFunctionSet
    {
        
        private static EXPathFileFunctionSet THE_INSTANCE;
        
        static EXPathFileFunctionSet()
        {
            THE_INSTANCE = new EXPathFileFunctionSet();
        }
        
        public class BaseDir : SystemFunction
        {
            
            /// <summary>
            /// A null path, or a path for which EXPathFile._parent gives null, yields the empty
            /// sequence, so base-dir returns () instead of failing when no base URI is known.
            /// </summary>
            private static ZeroOrOne makeResult(string path)
            {
                if (path == null)
                {
                    return ZeroOrOne.empty();
                }
                string parent = EXPathFile._parent(path);
                if (parent == null)
                {
                    return ZeroOrOne.empty();
                }
                return new ZeroOrOne(StringValue.makeStringValue((CharSequence)parent));
            }

            public BaseDir() :
                    base()
            {
            }
            
            public override Expression makeFunctionCall(params Expression[] arguments)
            {
                // In a relocatable package the base URI can differ where the code finally runs, so
                // the call stays dynamic and call() works it out at run time. Otherwise the value
                // is fixed now and becomes a constant.
                if (this.getRetainedStaticContext().getPackageData().isRelocatable())
                {
                    return base.makeFunctionCall(arguments);
                }
                else
                {
                    try
                    {
                        return Literal.makeLiteral((GroundedValue)makeResult(this.getStaticBaseUriString()));
                    }
                    catch (XPathException e)
                    {
                        // A failure while folding is not thrown during compilation. It becomes an
                        // ErrorExpression, which raises the error only if that expression is
                        // evaluated.
                        return new ErrorExpression(new XmlProcessingException(e));
                    }
                }
            }
            
            public override Sequence call(XPathContext context, Sequence[] args)
            {
                return BaseDir.makeResult(this.getStaticBaseUriString());
            }
        }

        public static EXPathFileFunctionSet getInstance()
        {
            return EXPathFileFunctionSet.THE_INSTANCE;
        }
        
        private void init()
        {
            // Registers arity 0 with a zero-or-one result. The class literal lets the registry
            // create a BaseDir for each call site.
            this.register("base-dir", 0, ClassLiteral<EXPathFileFunctionSet.BaseDir>.Value, AnyItemType.getInstance(), OPT, 0);
        }

        private EXPathFileFunctionSet()
        {
            this.init();
        }

        public override string getNamespace()
        {
            return "http://expath.org/ns/file";
        }
        
        public override string getConventionalPrefix()
        {
            return "file";
        }
    }
}
