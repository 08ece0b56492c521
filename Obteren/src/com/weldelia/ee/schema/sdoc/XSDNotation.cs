using System;
using QName = net.sf.saxon.om.StructuredQName;
using SchemaException = net.sf.saxon.type.SchemaException;

namespace com.weldelia.ee.schema.sdoc {

	/// <summary>
	/// Class to handle the xs:notation declaration element.
	/// This element may appear as a child of an xs:annotation.
	/// Schema for the schema: <br/>
	/// <![CDATA[
	/// <xs:element name="notation" id="notation">
	///     <xs:complexType>
	///       <xs:complexContent>
	///         <xs:extension base="xs:annotated">
	///           <xs:attribute name="name" type="xs:NCName" use="required"/>
	///           <xs:anyAttribute namespace="##other" processContents="lax"/>
	///         </xs:extension>
	///       </xs:complexContent>
	///     </xs:complexType>
	///   </xs:element>
	/// ]]></summary>
	
	public class XSDNotation : AnnotationParent {
	
	    private Notation notation;

	    public XSDNotation() {

	    }

        /// <exception cref="SchemaException"/>
        public override void prepareAttributes() {

            // Created before any attribute is checked, so getNotation returns an object even when
            // the attributes are invalid.
            notation = new Notation(getSchema().getConfiguration(), this);
            net.sf.saxon.om.AttributeMap atts = attributes();

	        String[] permittedAtts0 = {
	    		"id", "name", "public", "system"
	        };
	        allowAttributes(atts, permittedAtts0);

	        processId();

	        string attName = atts.getValue("", "name");
	        if (attName == null) {
	            missingAttribute("name");
	            // After the missing name is reported, a placeholder name lets processing go on;
	            // the hash code makes it differ between notations in the same schema.
	            attName = "unnamed-notation-" + GetHashCode();
	        }
	        QName nameq;
	        try {
	            nameq = getComponentName(attName, 1);
	        } catch (SchemaException err) {
	            error(err.getMessage());
	            // After the error is reported, a fallback name is used so setNotationName always
	            // receives a value.
	            nameq = net.sf.saxon.om.StandardNames.anmw;
	        }
	        notation.setNotationName(nameq);

	        string nsattName = atts.getValue("", "public");
	        if (nsattName != null) {
	            notation.setNotationPublicId(nsattName);
	        }

	        string systemName = atts.getValue("", "system");
	        if (systemName != null) {
	            notation.setNotationSystemId(systemName);
	        }

	        // This is checked only after both identifiers are stored, so any identifier that is
	        // present is still recorded when the error is raised.
	        if (nsattName == null && systemName == null) {
	            error("A notation must have either a public identifier or a system identifier");
	        }
	    }

	    public virtual Notation getNotation() {

	        return notation;
	    }

	}

}
