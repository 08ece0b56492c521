namespace com.weldelia.ee.xtupdate{
using System;
using Iterator = java.util.Iterator;
using XPathException = net.sf.saxon.trans.XPathException;
using Expression = net.sf.saxon.expr.Expression;
using ContextItemExpression = net.sf.saxon.expr.ContextItemExpression;
using DeleteExpression = com.weldelia.ee.update.DeleteExpression;
using NodeName = net.sf.saxon.om.NodeName;
using AttributeInfo = net.sf.saxon.om.AttributeInfo;
using Compilation = net.sf.saxon.style.Compilation;
using ComponentDeclaration = net.sf.saxon.style.ComponentDeclaration;
using StyleElement = net.sf.saxon.style.StyleElement;


/// <summary>
/// Implements the delete instruction in a simplified stylesheet
/// </summary>

public class SaxonDelete : StyleElement {

    private Expression select;

    /// <summary>
    /// Determine whether this node is an instruction.
    /// </summary>
    /// <returns>
    /// true for this element
    /// </returns>
    /// 
    
    public override bool isInstruction() {
        return true;
    }

    /**
    * Specify that this element may not contain a sequence constructor
     */

    protected internal override bool mayContainSequenceConstructor() {
        return false;
    }

    /// <summary>
    /// Process the attributes of this element
    /// </summary>
    /// 
    protected internal override void prepareAttributes() {

        String selAtt = null;

        Iterator atts = attributes().iterator();
        while (atts.hasNext()) {
            AttributeInfo att = (AttributeInfo)atts.next();
            NodeName attName = att.getNodeName();
            String distinguisher = attName.getDisplayName();
            String val = att.getValue();
            // The display name is matched, so a prefixed select is treated as an unknown
            // attribute.
            if (distinguisher == "select") {
                selAtt = val;
                select = makeExpression(selAtt, att);
            } else {
                checkUnknownAttribute(attName);
            }
        }

        // With no select attribute the context item is deleted.
        if (selAtt == null) {
            select = new ContextItemExpression();
            select.setLocation(allocateLocation());
        }
    }

    /// <summary>
    /// Type-check the expression.
    /// </summary>

    
    public override void validate(ComponentDeclaration decl) {
        // Compiling this instruction requires licensed feature 2. The feature name reported in the
        // check is "saxon:modify".
        getConfiguration().checkLicensedFeature(2, "saxon:modify", getPackageData().getLocalLicenseId());
        select = typeCheck("select", select);
        // Containment is checked after type checking, using the shared rule in SaxonUpdate.
        SaxonUpdate.checkContainment(this);
    }

    
    public override Expression compile(Compilation exec, ComponentDeclaration decl) {
        // Every node produced by select is deleted.
        return new DeleteExpression(select);
    }


}
}
