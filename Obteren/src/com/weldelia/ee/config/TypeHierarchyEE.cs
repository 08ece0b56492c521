/*
 * Works out how two schema-aware item types relate, mainly by comparing the content of two node
 * tests in computeContentRelationship. Two document-node tests are compared through their element
 * tests. A document-node test paired with any other test is placed above or below it outright.
 * Other node tests are compared by their content schema types; a type can be narrowed to a single
 * element declaration taken from the other side's name set. The result is then adjusted when only
 * one side allows nil content, and element declarations come from the config inherited from the
 * base class.
 */
using System;
using System.Configuration;
using net.sf.saxon;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.tree.iter;
using net.sf.saxon.type;
using net.sf.saxon.z;
using Object = java.lang.Object;

namespace com.weldelia.ee.config
{
    public class TypeHierarchyEE : net.sf.saxon.type.TypeHierarchy
    {
        public TypeHierarchyEE(net.sf.saxon.Configuration config) : base(config)
        {
        }

        /// <summary>
        /// Function items of any signature are described by the any-function type.
        /// </summary>
        public override net.sf.saxon.type.ItemType getGenericFunctionItemType()
        {
            return AnyFunctionType.getInstance();
        }

        /// <summary>
        /// Returns how the content of t1 relates to t2, where on1 and on2 optionally hold integer
        /// name sets for the two sides; a missing schema component stops the comparison with
        /// OVERLAPS.
        /// </summary>
        protected internal override net.sf.saxon.type.Affinity computeContentRelationship(
            net.sf.saxon.type.ItemType t1, net.sf.saxon.type.ItemType t2, java.util.Optional on1, java.util.Optional on2)
        {
            // Both flags start true so the document-node branches leave them equal, and the
            // nillability adjustment below then never applies to them.
            bool t1Nillable = true;
            bool t2Nillable = true;
            net.sf.saxon.type.Affinity contentRelationship;
            if (t1 is net.sf.saxon.pattern.DocumentNodeTest) {
                if (t2 is net.sf.saxon.pattern.DocumentNodeTest) {
                    contentRelationship =
                        relationship(((net.sf.saxon.pattern.DocumentNodeTest)t1).getElementTest(), ((net.sf.saxon.pattern.DocumentNodeTest)t2).getElementTest());
                } else {
                    contentRelationship = Affinity.SUBSUMED_BY;
                }
            } else if (t2 is net.sf.saxon.pattern.DocumentNodeTest) {
                contentRelationship = Affinity.SUBSUMES;
            } else {
                SchemaType type1 = ((net.sf.saxon.pattern.NodeTest)t1).getContentType();
                SchemaType type2 = ((net.sf.saxon.pattern.NodeTest)t2).getContentType();
                try {
                    // When t1 is a schema element test and t2's name set holds exactly one name,
                    // t1's content type becomes the type declared for that element, if a
                    // declaration exists; names are read from the opposite side's set.
                    if (t1 is com.weldelia.ee.validate.SchemaElementTest) {
                        if (on2.isPresent()) {
                            IntSet nn = (IntSet)on2.get();
                            if (nn.size() == 1) {
                                IntIterator nnIter = nn.iterator();
                                int nd = nnIter.hasNext() ? nnIter.next() : -1;
                                net.sf.saxon.type.SchemaDeclaration decl = config.getElementDeclaration(nd);
                                if (decl != null) {
                                    type1 = decl.getType();
                                }
                            }
                        }
                    }
                } catch (net.sf.saxon.type.MissingComponentException) {
                    // Without the schema component no subtype relation can be proved, so the types
                    // are reported as overlapping.
                    return Affinity.OVERLAPS;
                }
                try {
                    // Mirror of the step above: t2's content type is narrowed using a single name
                    // from t1's set.
                    if (t2 is com.weldelia.ee.validate.SchemaElementTest) {
                        if (on1.isPresent()) {
                            IntSet nn = (IntSet)on1.get();
                            if (nn.size() == 1) {
                                IntIterator nnIter = nn.iterator();
                                int nd = nnIter.hasNext() ? nnIter.next() : -1;
                                net.sf.saxon.type.SchemaDeclaration decl = config.getElementDeclaration(nd);
                                if (decl != null) {
                                    type2 = decl.getType();
                                }
                            }
                        }
                    }
                } catch (net.sf.saxon.type.MissingComponentException) {
                    return Affinity.OVERLAPS;
                }

                contentRelationship = schemaTypeRelationship(type1, type2);

                t1Nillable = ((net.sf.saxon.pattern.NodeTest)t1).isNillable();
                // A schema element test's nillability is refined per name in the other side's set,
                // stopping at the first name that is not nillable; sets of 1000 or more names keep
                // the test's own answer.
                if (t1Nillable && t1 is com.weldelia.ee.validate.SchemaElementTest && on2.isPresent() &&
                    ((IntSet)on2.get()).size() < 1000) {
                    var n2iter = ((IntSet)on2.get()).iterator();
                    while (n2iter.hasNext()) {
                        t1Nillable = ((com.weldelia.ee.validate.SchemaElementTest)t1).isNillable(n2iter.next());
                        if (!t1Nillable) {
                            break;
                        }
                    }
                }

                t2Nillable = ((net.sf.saxon.pattern.NodeTest)t2).isNillable();
                if (t2Nillable && t2 is com.weldelia.ee.validate.SchemaElementTest && on1.isPresent() &&
                    ((IntSet)on1.get()).size() < 1000) {
                    var n1iter = ((IntSet)on1.get()).iterator();
                    while (n1iter.hasNext()) {
                        t2Nillable = ((com.weldelia.ee.validate.SchemaElementTest)t2).isNillable(n1iter.next());
                        if (!t2Nillable) {
                            break;
                        }
                    }
                }
            }

            // Nil content is extra content, so differing nillability weakens or splits a
            // relationship. For example, SAME_TYPE with t1 nillable and t2 not becomes SUBSUMES,
            // and SUBSUMES with only t2 nillable becomes OVERLAPS.
            if (t1Nillable != t2Nillable) {
                if (contentRelationship == Affinity.SUBSUMES) {
                    if (t2Nillable) {
                        contentRelationship = Affinity.OVERLAPS;
                    }
                } else if (contentRelationship == Affinity.SUBSUMED_BY) {
                    if (t1Nillable) {
                        contentRelationship = Affinity.OVERLAPS;
                    }
                } else if (contentRelationship == Affinity.SAME_TYPE) {
                    if (t1Nillable) {
                        contentRelationship = Affinity.SUBSUMES;
                    } else {
                        contentRelationship = Affinity.SUBSUMED_BY;
                    }
                }
            }

            return contentRelationship;
        }
    }
}
