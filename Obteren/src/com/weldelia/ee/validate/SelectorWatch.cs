/*
 * Checks an XML Schema identity constraint (key, unique or keyref) as a document streams past. It
 * collects one row of field values for each node the constraint's selector matches, and checks
 * each finished row against a table shared by every selected node of this watch. When a selected
 * node starts, one FieldWatch per field is registered with the ConstraintChecker and handed the
 * new row and its column index. Nested matches push the outer row on a stack. When the node ends,
 * checkRow turns the row into a ValueEntry key; the table's Integer values pack a presence bit and
 * a reference count. Violations go through reportValidationError, which may throw. Ordered
 * constraints compare each row only with the last accepted one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ikvm.runtime;
using net.sf.saxon;
using net.sf.saxon.@event;
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.lib;
using net.sf.saxon.s9api;
using net.sf.saxon.trans;
using net.sf.saxon.tree.util;
using net.sf.saxon.type;
using net.sf.saxon.value;
using javax.xml.transform;
using com.weldelia.ee.schema;
using com.weldelia.ee.stream.om;

namespace com.weldelia.ee.validate
{
    public abstract class SelectorWatch : com.weldelia.ee.stream.watch.PatternWatch
    {
        /// <summary>
        /// The column count is fixed here from the field list, so every row and every ValueEntry
        /// built by this watch has the same arity; the capacity of 100 only sizes the map.
        /// </summary>
        internal SelectorWatch(ConstraintChecker p1, IdentityConstraint p2):base()
        {
            table = new java.util.HashMap(100);
            identityConstraint = p2;
            constraintChecker = p1;
            setSelection(p2.getSelector().getSelection());
            numberOfColumns = p2.getFields().size();
        }
        internal IdentityConstraint identityConstraint;
        private ConstraintChecker constraintChecker;
        private int numberOfColumns;
        /// <summary>
        /// Row of the innermost selected node still open; null between selected nodes.
        /// </summary>
        private AtomicSequence[] currentRow;
        /// <summary>
        /// Created lazily, only when a selected node starts while another row is still open, that
        /// is, for nested matches.
        /// </summary>
        private java.util.Stack activationStack = null;
        /// <summary>
        /// Maps each ValueEntry to flags: bit 0 means the value was seen as a non-target row, and
        /// the high 16 bits count how often it was seen with isTarget set.
        /// </summary>
        internal java.util.HashMap table;
        /// <summary>
        /// Follows the assertion switch set for this class; it guards the check inside the ordered
        /// branch of checkRow.
        /// </summary>
        internal static bool assertionsDisabled = !ikvm.@internal.ClassLiteral<SelectorWatch>.Value.desiredAssertionStatus();

        internal virtual IdentityConstraint getIdentityConstraint() {
            return identityConstraint;
        }

        /// <summary>
        /// Example of nesting: selected node A contains selected node B. At B's start, A's row is
        /// pushed and B gets a fresh row; at B's end, A's row becomes current again.
        /// </summary>
        public override Receiver startSelectedParentNode(FleetingParentNode node, Location locationId) {
            if (currentRow != null) {
                if (activationStack == null) {
                    activationStack = new java.util.Stack();
                }
                activationStack.push(currentRow);
            }
            // A new array for each selected node, with every column null until a field value
            // arrives.
            this.currentRow = new AtomicSequence[numberOfColumns];
            int i = 0;
            ConstraintChecker controller = constraintChecker;
            foreach (IdentityField idf in identityConstraint.getFields()) {
                // i++ gives column 0 to the first field, 1 to the second and so on, the same order
                // that identifyField and orderedOK rely on.
                FieldWatch watch = new FieldWatch(this, idf.getSelection(), currentRow, i++);
                watch.setAnchorNode(node);
                watch.setNamespaceResolver(getNamespaceResolver());
                controller.addWatch(watch, true);
            }
            return null;
        }
        /// <summary>
        /// A second value for one column is reported but still replaces the first, so the row keeps
        /// the last value; if reporting throws, nothing is stored. The nillable check applies only
        /// to xs:key, not to unique or keyref.
        /// </summary>
        internal virtual void addFieldValue(AtomicSequence[] incompleteRow, int column, 
                                                      AtomicSequence value, bool isNillable, Location locator)
        {
            net.sf.saxon.type.ValidationFailure err;
            if (incompleteRow[column] != null) {
                err = new net.sf.saxon.type.ValidationFailure("Identity constraint " + net.sf.saxon.trans.Err.wrap(identityConstraint.getName()) + ": the " + identifyField(column) + " selects more than one node");
                err.setErrorCode(constraintChecker.getValidationContext().getErrorCode());
                err.setConstraintReference(1, "cvc-identity-constraint", "3");
                reportValidationError(err, locator);
            }

            if (isNillable && identityConstraint is Key) {
                err = new net.sf.saxon.type.ValidationFailure("The element declaration of a field in an xs:key constraint must not be nillable");
                err.setErrorCode(constraintChecker.getValidationContext().getErrorCode());
                err.setConstraintReference(1, "cvc-identity-constraint", "4.2.3");
                reportValidationError(err, locator);
            }

            incompleteRow[column] = value;
        }
        /// <summary>
        /// The finished row is checked as a non-target row, then the enclosing row is restored, or
        /// null when no selected node is still open.
        /// </summary>
        public override void endSelectedParentNode(Location locationId) {
            checkRow(currentRow, false, locationId);
            if (activationStack != null && !activationStack.isEmpty()) {
                currentRow = (AtomicSequence[])activationStack.pop();
            } else {
                currentRow = null;
            }
        }
        public override void close()   {
        }
        protected internal virtual void checkRow(AtomicSequence[] currentRow, bool isTarget, Location locationId){
            bool mustBeFullyPopulated = isTarget;
            for (int c = 0; c < numberOfColumns; c++) {
                // A row with any empty column never enters the table. It is skipped silently when
                // isTarget is set, and for unique and keyref; only key reports it first. Example:
                // a two-field key with row (5, null) reports that the second field has no value.
                if (currentRow[c] == null) {
                    if (mustBeFullyPopulated) {
                        return;
                    } else if (identityConstraint is Unique) {
                        return;
                    } else if (identityConstraint is Key) {
                        net.sf.saxon.type.ValidationFailure err = new net.sf.saxon.type.ValidationFailure("The " + identifyField(c) + " in constraint " + net.sf.saxon.trans.Err.wrap(identityConstraint.getName()) + " has no value");
                        err.setErrorCode(constraintChecker.getValidationContext().getErrorCode());
                        err.setConstraintReference(1, "cvc-identity-constraint", "4.2.1");
                        reportValidationError(err, locationId); 
                        return;
                    } else {
                        return;
                    }
                }
            }

            // form an entry and add it to the table
            ValueEntry tableEntry = ValueEntry.makeValueEntry(currentRow);

            // check for primary key clashes in the table
            java.lang.Integer flags = (java.lang.Integer)table.get(tableEntry);

            // The value was seen before, and there are three cases: a target occurrence raises the
            // reference count, a keyref row sets the present bit, and a key or unique row is a
            // duplicate.
            if (flags != null) {
                int f = flags.intValue();
                if (isTarget) {
                    // Example: flags 0x10001 (referenced once, present) become 0x20001. The count
                    // of 2 with bit 0 set gives the error, and the mask keeps the low 16 bits
                    // unchanged.
                    int referencedKeyCount = f >> 16;
                    referencedKeyCount++;
                    f = (referencedKeyCount << 16) | (f & 0xffff);
                    if (referencedKeyCount > 1 && (f & 0x01) != 0) {
                        net.sf.saxon.type.ValidationFailure err2 = new net.sf.saxon.type.ValidationFailure("More than one referenced value found for keyRef " + net.sf.saxon.trans.Err.wrap(identityConstraint.getName()) + "\n    " + tableEntry);
                        err2.setErrorCode(constraintChecker.getValidationContext().getErrorCode());
                        err2.setConstraintReference(1, "cvc-identity-constraint", "3");
                        reportValidationError(err2, locationId);
                    }
                    table.put(tableEntry, java.lang.Integer.valueOf(f));
                } else if (identityConstraint is KeyRef) {
                    // Marks the value as selected by the keyref; an error follows if targets had
                    // already referenced it more than once.
                    f = f | 1;
                    int referencedKeyCount = f >> 16;
                    if (referencedKeyCount > 1) {
                        net.sf.saxon.type.ValidationFailure err2 = new net.sf.saxon.type.ValidationFailure("More than one referenced value found for keyRef " + net.sf.saxon.trans.Err.wrap(identityConstraint.getName()) + "\n    " + tableEntry);
                        err2.setErrorCode(constraintChecker.getValidationContext().getErrorCode());
                        err2.setConstraintReference(1, "cvc-identity-constraint", "3");
                        reportValidationError(err2, locationId);
                    }
                    table.put(tableEntry, java.lang.Integer.valueOf(f));
                } else {
                    // The table is left as it was, so the first occurrence stays recorded. The
                    // reference is 4.1 for unique and 4.2.2 for every other non-keyref constraint.
                    net.sf.saxon.type.ValidationFailure err = new net.sf.saxon.type.ValidationFailure("Non-unique value found for constraint " + identityConstraint.getName() + ": " + tableEntry);
                    string errorCode = constraintChecker.getValidationContext().getErrorCode();
                    err.setErrorCode(errorCode);
                    err.setConstraintReference(1, "cvc-identity-constraint", (identityConstraint is Unique) ? "4.1" : "4.2.2");
                    reportValidationError(err, locationId);
                }
            } else {
            	
            	// Ordered constraints keep no history: each accepted row replaces the table's
            	// content, so here the table holds at most one entry. A repeat of that entry takes
            	// the duplicate path above instead.
            	if ( identityConstraint.isOrdered() ) {
		            if ( table.isEmpty() ) {
		            	// insert the first entry
		            	table.put(tableEntry, PRESENT_VALUE);
		            } else {
		            	// We have an ordered index key, so compare with previous entry to check it is ordered as required		            
		            	ValueEntry previous = null;
		            	
            			// With at most one entry in the table, the loop leaves previous set to
            			// that entry.
            			foreach( ValueEntry key in table.keySet() ) {
		            		previous = key;
			            }
			            
			            // having a non-empty table should have ensured this
			            if( !assertionsDisabled && previous == null ) {
			            	throw new java.lang.AssertionError();
			            }
			            
			            // Example, ascending on one field: after 3, a 7 passes and replaces 3; a
			            // following 5 then fails, and 7 stays the point of comparison.
			            if( orderedOK( previous, tableEntry ) ) {
			            	// sequence is still okay, so clear the table
			            	table.clear();
			            	table.put(tableEntry, PRESENT_VALUE);
			            } else {
            				// The error code and constraint reference are fixed here, not taken
            				// from the validation context.
            				net.sf.saxon.type.ValidationFailure err = new net.sf.saxon.type.ValidationFailure("Value out of sequence for ordered constraint " + identityConstraint.getName() + ": " + tableEntry);
            				err.setErrorCode("SXOR0001");
            				err.setConstraintReference(1, "saxon-identity-constraint", "0");
            				reportValidationError(err, locationId);
            			} 
		            }		            
		        } else {  		        
	                // First sighting in an unordered constraint: a target records a count of one
	                // reference (0x10000), and any other row records the present bit (1).
	                java.lang.Integer value;
	                if (isTarget) {
	                    value = REFERENCED_VALUE;
	                } else {
	                    value = PRESENT_VALUE;
	                }
	                table.put(tableEntry, value);
	        	}
            }
        }        
        /// <summary>
        /// REFERENCED_VALUE is a count of one in the high 16 bits; PRESENT_VALUE is bit 0 alone.
        /// </summary>
        private static java.lang.Integer REFERENCED_VALUE = java.lang.Integer.valueOf(1 << 16); //0x10000;
        private static java.lang.Integer PRESENT_VALUE = java.lang.Integer.valueOf(1);
        /// <summary>
        /// Examples: column 3 gives "4th field", column 19 gives "20th field" and column 20 gives
        /// "field 21". A single-column constraint always says "field".
        /// </summary>
        private string identifyField(int column) {
            if (numberOfColumns == 1) {
                return "field";
            } else if (column == 0) {
                return "first field";
            } else if (column == 1) {
                return "second field";
            } else if (column == 2) {
                return "third field";
            } else if (column < 20) {
                return ((int)column+1) + "th field";
            } else {
                return "field " + (column+1);
            }
        }

        protected internal virtual void reportValidationError(ValidationFailure err, Location locator)
        {
            // The error is marked as reported and given its location before the handler sees it.
            PipelineConfiguration pipe = getPipelineConfiguration();
            ValidationContext context = constraintChecker.getValidationContext();
            InvalidityHandler handler = context.getInvalidityHandler();
            // With no handler on the context, failures go to the pipeline's error reporter.
            if (handler == null) {
                handler = new InvalidityHandlerWrappingErrorReporter(pipe.getErrorReporter());
            }
            err.setHasBeenReported(true);
            err.setSourceLocator(locator);
            handler.reportInvalidity(err);
            // Only the first error's code is recorded on the context.
            if (context.getErrorCount() == 0) {
                context.setErrorCode(err.getErrorCode());
            }
            // When incrementErrorCount returns true, the failure is thrown as an exception and
            // ends the caller's work; otherwise the caller carries on.
            if (context.incrementErrorCount(err)) {
                throw err.makeException();
            }
        }

       /**
        * A static class to represent an entry in the table, representing a tuple of values
        */

       internal abstract class ValueEntry : java.lang.Object
       {            
       	    /// <summary>
       	    /// Values come back in column order; the fixed-arity subclasses build a new array on
       	    /// every call.
       	    /// </summary>
       	    internal abstract AtomicSequence[] getValues();
       	    
       		/// <summary>
       		/// Example: a two-field row gives a ValueEntry2, and a five-field row gives a
       		/// MultiValueEntry, which keeps the passed array itself.
       		/// </summary>
       		internal static ValueEntry makeValueEntry(net.sf.saxon.om.AtomicSequence[] values) {
       			switch(values.Length) {
       			case 1: return new ValueEntry1(values[0]);
       			case 2: return new ValueEntry2(values[0], values[1]);
       			case 3: return new ValueEntry3(values[0], values[1], values[2]);
       			case 4: return new ValueEntry4(values[0], values[1], values[2], values[3]);
       			default: return new MultiValueEntry(values);
       			}
       		}
       		
       		/// <summary>
       		/// Two nulls count as equal, and null never equals a non-null value; otherwise values
       		/// compare through their schema comparables.
       		/// </summary>
       		internal virtual bool equalValues(AtomicSequence a, AtomicSequence b) {
                return a == null ? b == null : b != null && a.getSchemaComparable().Equals(b.getSchemaComparable());
            }

            internal virtual string displayValue(AtomicSequence value)
            {
                // A null column is shown as "()".
                return (value == null ? "()" : Convert.ToString(value));
            }
            
            /// <summary>
            /// Only StringValue is replaced; other values pass through unchanged, and null stays
            /// null.
            /// </summary>
            protected internal AtomicSequence compact(AtomicSequence value) {
                if (value is StringValue) {
                    // creating a compact copy of the value can save a substantial amount of memory
                    // when there are many identical values, as is often the case
                    return new CompactStringValue(((StringValue)value).getStringValue());
                }
                return value;
            }

            protected internal virtual int hash(AtomicSequence value) {
                // Null hashes to 0, in line with equalValues treating two nulls as equal.
                return (value==null ? 0 : value.getSchemaComparable().GetHashCode());
            }
       }

        internal class MultiValueEntry : ValueEntry
        {
            internal net.sf.saxon.om.AtomicSequence[] values;

            /// <summary>
            /// The values are compacted in place in the caller's array, and that same array is
            /// kept, so the row handed to makeValueEntry ends up holding the compacted values.
            /// </summary>
            internal MultiValueEntry(AtomicSequence[] v)
            {
                values = v;
                for (int i = 0; i < v.Length; i++) {
                    v[i] = compact(v[i]);
                }
            }
            internal override AtomicSequence[] getValues() {
                return values;
            }

            public override bool equals(object obj)
            {
                // The class and length must both match before columns are compared one by one with
                // equalValues.
                if (obj is MultiValueEntry && ((MultiValueEntry)obj).values.Length == values.Length) {
                    for (int i = 0; i < values.Length; i++) {
                        if (!this.equalValues(values[i], ((MultiValueEntry)obj).values[i])) {
                            return false;
                        }
                    }
                    return true;
                }
                return false;
            }

            public override int hashCode()
            {
                // XOR of the column hashes ignores order, so (a, b) and (b, a) get the same hash
                // code; equals still tells them apart.
                int h = unchecked((int)0xa00a03f6);
                foreach (AtomicSequence value in values) {
                    h ^= hash(value);
                }
                return h;
            }

            public override string toString()
            {
                // Builds the columns, comma separated, inside parentheses, with each null shown as
                // "()".
                FastStringBuffer buffer = new FastStringBuffer(100);
                buffer.cat('(');
                for (int i = 0; i < values.Length; i++) {
                    if (i != 0) {
                        buffer.append(", ");
                    }
                    buffer.append(displayValue(values[i]).ToString());
                }
                buffer.cat(')');
                return buffer.ToString();
            }
        }

        internal class ValueEntry1 : ValueEntry
        {
            internal AtomicSequence value;

            internal ValueEntry1(AtomicSequence value)
            {
                this.value = compact(value);
            }

            /// <summary>
            /// orderedOK calls this, so each comparison allocates a one-element array.
            /// </summary>
            internal override AtomicSequence[] getValues() {
                return new AtomicSequence[]{value};
            }

            public override bool equals(object obj)   {
                // Only another ValueEntry1 can be equal; this holds within one watch because every
                // row there has the same column count.
                return obj is ValueEntry1 && equalValues(value, ((ValueEntry1)obj).value);
            }

            public override int hashCode() {
                return unchecked((int)0xa00a03f6) ^ hash(value);
            }

            public override string toString()   {
                // A single value is shown without parentheses.
                return displayValue(value);
            }
        }

        internal class ValueEntry2 : ValueEntry
        {
            internal AtomicSequence value0, value1;

            internal ValueEntry2(AtomicSequence value0, AtomicSequence value1) {
                this.value0 = compact(value0);
                this.value1 = compact(value1);
            }

            internal override AtomicSequence[] getValues() {
                return new AtomicSequence[]{value0, value1};
            }

            public override bool equals(object obj) {
                return obj is ValueEntry2 && equalValues(value0, ((ValueEntry2)obj).value0) &&
                        equalValues(value1, ((ValueEntry2)obj).value1);
            }

            public override int hashCode() {
                // Multiplying the second hash by 31 makes (a, b) and (b, a) usually hash
                // differently, unlike MultiValueEntry.
                return unchecked((int)0xa00a03f6) ^ hash(value0) ^ (hash(value1) * 31);
            }

            public override string toString()  {
                return "(" + displayValue(value0) + ", " + displayValue(value1) + ")";
            }
        }

        internal class ValueEntry3 : ValueEntry
        {
            internal AtomicSequence value0, value1, value2;

            internal ValueEntry3(AtomicSequence value0, AtomicSequence value1, AtomicSequence value2) {
                this.value0 = compact(value0);
                this.value1 = compact(value1);
                this.value2 = compact(value2);
            }

            internal override AtomicSequence[] getValues() {
                return new AtomicSequence[]{value0, value1, value2};
            }

            public override bool equals(object obj) {
                return obj is ValueEntry3 && equalValues(value0, ((ValueEntry3)obj).value0) &&
                        equalValues(value1, ((ValueEntry3)obj).value1) &&
                        equalValues(value2, ((ValueEntry3)obj).value2);
            }

            public override int hashCode() {
                // The multipliers 31 and 63 weight columns 1 and 2, so permuted values usually
                // land in different buckets.
                return unchecked((int)0xa00a03f6) ^ hash(value0) ^ (hash(value1) * 31) ^ (hash(value2) * 63);
            }

            public override string toString() {
                return "(" + displayValue(value0) + ", " + displayValue(value1) + ", " + displayValue(value2) + ")";
            }
        }

        internal class ValueEntry4 : ValueEntry
        {
            internal AtomicSequence value0, value1, value2, value3;

            internal ValueEntry4(AtomicSequence value0, AtomicSequence value1, AtomicSequence value2, AtomicSequence value3) {
                this.value0 = compact(value0);
                this.value1 = compact(value1);
                this.value2 = compact(value2);
                this.value3 = compact(value3);
            }

            internal override AtomicSequence[] getValues() {
                return new AtomicSequence[]{value0, value1, value2, value3};
            }

            public override bool equals(object obj) {
                return obj is ValueEntry4 && equalValues(value0, ((ValueEntry4)obj).value0) &&
                        equalValues(value1, ((ValueEntry4)obj).value1) &&
                        equalValues(value2, ((ValueEntry4)obj).value2) &&
                        equalValues(value3, ((ValueEntry4)obj).value3);
            }

            public override int hashCode() {
                // Column 3 is weighted by 127, following the same pattern as the three-column
                // entry.
                return unchecked((int)0xa00a03f6) ^ hash(value0) ^ (hash(value1) * 31) ^ (hash(value2) * 63) ^ (hash(value3) * 127);
            }

            public override string toString() {
                return "(" + displayValue(value0) + ", " + displayValue(value1) + ", " + displayValue(value2) + ", " + displayValue(value3) + ")";
            }
        }
        
        /// <summary>
        /// Returns true when b comes strictly after a. The first differing column decides, using
        /// that field's direction, and rows equal in every column fail. Example: ascending first
        /// field and descending second, with a = (1, 9) and b = (1, 4): column 0 ties, and 9
        /// against 4 is positive, so the result is true.
        /// </summary>
        private bool orderedOK(ValueEntry a, ValueEntry b) {
		
		AtomicSequence[] values_a = a.getValues();
		AtomicSequence[] values_b = b.getValues();
		
		// sanity pre-check
		if( values_a.Length != values_b.Length ) {
			// should not really get to here, but if we do, time to fail eagerly
			throw new java.lang.AssertionError();
		}
		
		for( int i = 0; i < values_a.Length; i++ ) {
		
			// No null check is needed here: checkRow builds entries only from rows with every
			// column filled, and compact keeps non-null values non-null.
			IComparable compa = values_a[i].getSchemaComparable();
			IComparable compb = values_b[i].getSchemaComparable();
		
			int compare = compa.CompareTo( compb );
			
			if( compare != 0 ) {
							
				// The field index equals the column index, because startSelectedParentNode numbers
				// columns in field order.
				IdentityField id_field = (IdentityField)identityConstraint.getFields().get( i );
				
				// descending order is possible and must be checked for.
				// the next entry (b) to fit the ordering must sort according to the constraint chosen order (asc or desc)
				if( id_field.isAscending() ) {
					// In ascending order, b must sort after a, so a must compare lower.
					return (compare < 0);
				} else {
					return (compare > 0);
				}				
			}			
		}		
		// if execution got here, then all entries must have been exactly equal, therefore not in required order
		return false;
	}       
    }
}
