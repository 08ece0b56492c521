/*
 * Builds the table of saxon-namespace extension functions for an EnterpriseConfiguration. The
 * constructor stores the configuration and then runs init. init first imports every function of
 * VendorFunctionSetPE, built from that same configuration, and then registers further entries by
 * name and arity. Each entry names its implementing class, its result type and its per-argument
 * types. Callers reach these functions through the "saxon" prefix and the namespace returned
 * below.
 */
using com.weldelia.config;
using com.weldelia.functions.extfn;
using net.sf.saxon;
using net.sf.saxon.expr;
using net.sf.saxon.functions.registry;
using net.sf.saxon.pattern;
using net.sf.saxon.@string;
using net.sf.saxon.type;
using net.sf.saxon.value;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
#pragma warning disable 1717
namespace com.weldelia.ee.extfn{
public class VendorFunctionSetEE : BuiltInFunctionSet
{
    [LineNumberTable(new byte[]{159, 165, 104, 103, 104})]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public VendorFunctionSetEE(EnterpriseConfiguration config)
    {
        // config must be assigned before init runs, because init builds the imported
        // VendorFunctionSetPE from it.
        this.config = config;
        init();
    }
    
    [SpecialName]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void ajtm() 
    {
    }
    
    [LineNumberTable(new byte[]{159, 172, 150, 157, 127, 9, 113, 134, 125, 149, 125, 145, 125, 117, 145, 125, 117, 
113, 145, 127, 17, 102, 113, 145, 127, 17, 102, 127, 17, 117, 113, 134})]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void init()
    {
        VendorFunctionSetPE.akyd();
        // The imported set is added first, and the registrations below extend it.
        importFunctionSet(new VendorFunctionSetPE(config));
        // The 0-argument and 2-argument forms both map to SchemaFn, whose call switches on the
        // argument count. The result can be empty, which SchemaFn produces when no component is
        // found.
        register("schema", 0, ikvm.@internal.ClassLiteral<SchemaFn>.Value, AnyFunctionType.getInstance(), BuiltInFunctionSet.OPT, 0);
        register("schema", 2, ikvm.@internal.ClassLiteral<SchemaFn>.Value, AnyFunctionType.getInstance(), BuiltInFunctionSet.OPT, 0)
        .arg(0, BuiltInAtomicType.aqax, 16384, null)
        .arg(1, BuiltInAtomicType.aqbl, 16384, null);
        // The result and the argument both allow any number of items of any type. This matches
        // StreamFn, which either hands back the argument itself or a rewritten form of it.
        register("stream", 1, ikvm.@internal.ClassLiteral<StreamFn>.Value, AnyItemType.getInstance(), BuiltInFunctionSet.STAR, 0)
        .arg(0, AnyItemType.getInstance(), BuiltInFunctionSet.STAR, BuiltInFunctionSet.EMPTY);
        // Arities 1, 2 and 3 all share ValidateFn. Each adds one more function-typed argument
        // after the optional node.
        register("validate", 1, ikvm.@internal.ClassLiteral<ValidateFn>.Value, AnyFunctionType.getInstance(), BuiltInFunctionSet.OPT, 0)
        .arg(0, AnyNodeTest.getInstance(), BuiltInFunctionSet.OPT, null);
        register("validate", 2, ikvm.@internal.ClassLiteral<ValidateFn>.Value, AnyFunctionType.getInstance(), BuiltInFunctionSet.OPT, 0)
        .arg(0, AnyNodeTest.getInstance(), BuiltInFunctionSet.OPT, BuiltInFunctionSet.EMPTY)
        .arg(1, AnyFunctionType.getInstance(), 16384, null);
        register("validate", 3, ikvm.@internal.ClassLiteral<ValidateFn>.Value, AnyFunctionType.getInstance(), BuiltInFunctionSet.OPT, 0)
        .arg(0, AnyNodeTest.getInstance(), BuiltInFunctionSet.OPT, BuiltInFunctionSet.EMPTY)
        .arg(1, AnyFunctionType.getInstance(), 16384, null)
        .arg(2, AnyFunctionType.getInstance(), 16384, null);
        // Three arguments are registered with the LATE property: a string, then two optional
        // items.
        register("compile-XPath", 3, ikvm.@internal.ClassLiteral<CompileXPath>.Value, AnyItemType.getInstance(), 16384, BuiltInFunctionSet.LATE)
        .arg(0, BuiltInAtomicType.aqax, 16384, BuiltInFunctionSet.EMPTY)
        .arg(1, AnyItemType.getInstance(), BuiltInFunctionSet.OPT, null)
        .arg(2, AnyItemType.getInstance(), BuiltInFunctionSet.OPT, null);
        register("marshal-type", 1, ikvm.@internal.ClassLiteral<CompileXPath>.Value, AnyFunctionType.getInstance(), 16384, BuiltInFunctionSet.LATE)
        .arg(0, BuiltInAtomicType.aqax, 16384, BuiltInFunctionSet.EMPTY);
        register("parse-sequence-type", 3, ikvm.@internal.ClassLiteral<CompileXPath>.Value, AnyFunctionType.getInstance(), 16384, BuiltInFunctionSet.LATE)
        .arg(0, BuiltInAtomicType.aqax, 16384, BuiltInFunctionSet.EMPTY)
        .arg(1, NodeKindTest.aomt, 16384, BuiltInFunctionSet.EMPTY)
        .arg(2, BuiltInAtomicType.aqax, BuiltInFunctionSet.OPT, null);
    }
    
    /// <summary>
    /// The prefix conventionally bound to the namespace returned by getNamespace.
    /// </summary>
    public override string getConventionalPrefix()
    {
        return "saxon";
    }
    
    public override string getNamespace()
    {
        return "http://saxon.sf.net/";
    }
    
    [HideFromJava]
    static VendorFunctionSetEE()
    {
        BuiltInFunctionSet.amvi();
    }
    
    /// <summary>
    /// Set once in the constructor and passed to the imported VendorFunctionSetPE.
    /// </summary>
    protected internal EnterpriseConfiguration config;
}
}
