using System;
using net.sf.saxon.om;
using net.sf.saxon.functions;
using net.sf.saxon.expr;
using net.sf.saxon.type;
using net.sf.saxon.value;
using com.weldelia.ee.schema;

namespace com.weldelia.ee.schema
{

    using net.sf.saxon;
    using Configuration = net.sf.saxon.Configuration;
    using XPathContext = net.sf.saxon.expr.XPathContext;
    using XPathException = net.sf.saxon.trans.XPathException;
    using BuiltInAtomicType = net.sf.saxon.type.BuiltInAtomicType;
    using SchemaException = net.sf.saxon.type.SchemaException;
    using SimpleType = net.sf.saxon.type.SimpleType;
    using AnyURIValue = net.sf.saxon.value.AnyURIValue;
    using AtomicValue = net.sf.saxon.value.AtomicValue;
    using BooleanValue = net.sf.saxon.value.BooleanValue;
    using EmptySequence = net.sf.saxon.value.EmptySequence;
    using StringValue = net.sf.saxon.value.StringValue;

    public class OrderFacet : Facet
{
    /// <summary>
    /// Defaults to false, so a facet whose value was never set reports "descending".
    /// </summary>
    private bool ascending;

    /// <summary>
    /// Sets the value of the facet
    /// </summary>
    /// <param name="value">The lexical form of the value. The only permitted values are "ascending" and "descending".
    ///  Note that this facet applies only to type List</param>
    /// <exception cref="SchemaException">if the value is not valid</exception>
    public virtual void setValue(System.String value)
    {
        // Matching is exact and case-sensitive; "Ascending" or a padded value is rejected.
        switch(value)
        {
            
            case "ascending": 
                ascending = true;
                break;
            
            case "descending": 
                ascending = false;
                break;
            
            default: 
                throw new SchemaException("Value of saxon:order facet must be ascending or descending");
            
        }
    }

    public override System.String getName()
    {
        return "order";
    }

    public override System.String getValue()
    {
        return ascending ? "ascending" : "descending";
    }

    /// <summary>getComponentAsFunction - implements SchemaComponent interface</summary>
    /// <returns> A New Function that accesses certain properties of this facet</returns>
    /// <throws>  XPathException if the function could not be created </throws>
    public override Function getFacetAsFunctionItem()
    {
        Callable c = new FacetFunction(this);
        return new CallableFunction(1, c, SchemaComponent.COMPONENT_FUNCTION_TYPE);
    }

    private Sequence getFacetProperty(XPathContext atepa, Sequence[] mwhk)
    {
        System.String sr = mwhk[0].head().getStringValue();
        switch (sr) {
        case "class": 
            return new StringValue(getName());

        case "implementation": 
            return new ObjectValue(this);

        case "value": 
            return new StringValue(getValue());

        case "fixed": 
            return BooleanValue.@get(isFixed());

        default: 
            return EmptySequence.getInstance();
        }
    }

    private sealed class FacetFunction : Callable
    {
        private readonly OrderFacet __outer;
        internal FacetFunction(OrderFacet _outer)
        {
            this.__outer = _outer;
        }

        public Sequence call(XPathContext atepa, Sequence[] mwhk)
        {
            return __outer.getFacetProperty(atepa, mwhk);
        }
    }

    /// <summary>Check that the restriction of the facet is locally valid.</summary>
    /// <param name="type">the type against which type is being checked</param>
    /// <param name="base">the base type from which type is derived
    /// </param>
    /// <param name="compiler">the schema compiler
    /// </param>
    /// <throws>  SchemaException if one of the restrictions in the simple type hierarchy fails </throws>
    public override void  checkFacetRestriction(UserSimpleType type, SimpleType @base, SchemaCompiler compiler)
    {
        // A restriction may repeat the parent's order but not reverse it; a parent with no order
        // facet places no constraint.
        if (@base is UserListType)
        {
            UserListType parent = (UserListType) @base;
            OrderFacet f = (OrderFacet) parent.getFacet(ikvm.@internal.ClassLiteral<OrderFacet>.Value);
            if (f != null && f.ascending != ascending)
            {
                throw new SchemaException("The saxon:order facet cannot be varied in a restricted type");
            }
        }
        else
        {
            // Any non-list base, including an atomic or union type, is rejected outright.
            throw new SchemaException("The saxon:order facet is allowed only on list types");
        }
    }

    /// <summary>Check whether a given atomic value conforms to this constraint</summary>
    /// <param name="value">an atomic value
    /// </param>
    /// <returns>true if the value conforms to the constraint
    /// </returns>
    /// <throws>  XPathException if evaluation of the check fails </throws>
    public override bool testAtomicValue(AtomicValue value)
    {
        // Order is a property of a whole list, so individual items always pass.
        return true;
    }

    /// <summary>Check whether a typed value conforms to this constraint</summary>
    /// <param name="value">the list to be validated
    /// </param>
    /// <returns>true if the sequence conforms to the constraint
    /// </returns>
    /// <throws>  XPathException if evaluation of the check fails </throws>
    public override bool testListValue(AtomicSequence value)
    {
        // Null marks the first item, which has nothing to compare against; an empty or one-item
        // list always passes.
        System.IComparable lastValue = null;
        if (ascending)
        {
            java.util.Iterator iter = value.iterator();
            while (iter.hasNext())
            {
                AtomicValue v = (AtomicValue) iter.next();
                System.IComparable newValue = v.getSchemaComparable();
                // Equal neighbours compare as 0 and are allowed, so ordering is non-strict: (1, 2,
                // 2, 5) passes ascending, (1, 3, 2) fails.
                if (lastValue != null && java.lang.Comparable.__Helper.compareTo(lastValue, newValue) > 0)
                {
                    return false;
                }
                lastValue = newValue;
            }
        }
        else
        {
            java.util.Iterator iter = value.iterator();
            while (iter.hasNext())
            {
                AtomicValue v = (AtomicValue) iter.next();
                System.IComparable newValue = v.getSchemaComparable();
                // Mirror of the ascending check: (5, 2, 2, 1) passes, (5, 6) fails.
                if (lastValue != null && java.lang.Comparable.__Helper.compareTo(lastValue, newValue) < 0)
                {
                    return false;
                }
                lastValue = newValue;
            }
        }
        return true;
    }
}

}
