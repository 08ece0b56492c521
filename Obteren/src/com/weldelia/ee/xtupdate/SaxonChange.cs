/*
 * Compiles the saxon:change stylesheet element into a ReplaceValueExpression built from two
 * expressions: the nodes to change, taken from select, and the new value, taken from to.
 * prepareAttributes fills both fields, validate replaces them with type-checked forms after the
 * licence and containment checks, and compile uses whatever validate left.
 */
namespace com.weldelia.ee.xtupdate{
using System;
using Iterator = java.util.Iterator;
using XPathException = net.sf.saxon.trans.XPathException;
using NodeName = net.sf.saxon.om.NodeName;
using Expression = net.sf.saxon.expr.Expression;
using ContextItemExpression = net.sf.saxon.expr.ContextItemExpression;
using ReplaceValueExpression = com.weldelia.ee.update.ReplaceValueExpression;
using AttributeInfo = net.sf.saxon.om.AttributeInfo;
using Compilation = net.sf.saxon.style.Compilation;
using ComponentDeclaration = net.sf.saxon.style.ComponentDeclaration;
using StyleElement = net.sf.saxon.style.StyleElement;

/// <summary>
/// Implements the saxon:change instruction in a simplified stylesheet
/// </summary>

public class SaxonChange : StyleElement {

    /// <summary>
    /// Target expression; when select is absent it becomes a ContextItemExpression, so the context
    /// item is changed.
    /// </summary>
    private Expression select;
    /// <summary>
    /// Stays null when the to attribute is missing; that absence is reported in prepareAttributes.
    /// </summary>
    private Expression newValue;

    /// <summary>
    /// Determine whether this node is an instruction.
    /// </summary>
    /// <returns>
    /// True for this element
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

        String selectAtt = null;
        String newValueAtt = null;

        Iterator atts = attributes().iterator();
        while (atts.hasNext()) {
            AttributeInfo att = (AttributeInfo)atts.next();
            NodeName attName = att.getNodeName();
            // Matching uses the display name, so a prefixed name such as p:select does not match
            // and falls to checkUnknownAttribute.
            String distinguisher = attName.getDisplayName();
            String val = att.getValue();
            if (distinguisher == "select") {
                selectAtt = val;
                select = makeExpression(selectAtt, att);
            } else if (distinguisher == "to") {
                newValueAtt = val;
                newValue = makeExpression(newValueAtt, att);
            } else {
                checkUnknownAttribute(attName);
            }
        }

        // The default context-item expression gets its own location so later errors can point at
        // this element.
        if (selectAtt == null) {
            select = new ContextItemExpression();
            select.setLocation(allocateLocation());
        }
        if (newValueAtt == null) {
            // The to attribute is required, so its absence is reported here.
            reportAbsence("to");
        }
    }

    /// <summary>
    /// Type-check the expression.
    /// </summary>

    
    public override void validate(ComponentDeclaration decl) {
        getConfiguration().checkLicensedFeature(2, "saxon:change", getPackageData().getLocalLicenseId());
        // Both fields are reassigned with their checked forms, so compile must run after validate
        // to see them.
        select = typeCheck("select", select);
        newValue = typeCheck("to", newValue);
        SaxonUpdate.checkContainment(this);
    }

    
    public override Expression compile(Compilation exec, ComponentDeclaration decl) {
        return new ReplaceValueExpression(select, newValue);
    }


}
}
