/*
 * Evaluates an XPath general comparison (=, !=, <, <=, >, >=) where one operand arrives as a
 * stream of atomic items and the other is pulled in full. On the first pushed item, append
 * evaluates the pulled operand once into a table of comparison-key sets grouped by primitive type,
 * and converts each untyped pulled value into every group. Each pushed item is then tested against
 * the matching group by testValue. The first match writes true downstream, closes the output,
 * clears the table and calls the terminator. close writes false if nothing matched, and open
 * resets the state so the feed can run again.
 */
using System;

using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Configuration.Assemblies;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Schema;
using IKVM.Attributes;
using IKVM.Runtime;
using javax.xml.transform;
using com.weldelia.ee.stream.feed;
using com.weldelia.ee.stream.watch;
using net.sf.saxon;
using net.sf.saxon.dom;
using net.sf.saxon.dotnet;
using net.sf.saxon.expr;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.expr.sort;
using net.sf.saxon.functions;
using net.sf.saxon.serialize;
using net.sf.saxon.style;
using net.sf.saxon.trans;
using net.sf.saxon.tree.tiny;
using net.sf.saxon.tree.util;
using net.sf.saxon.z;
using org.w3c.dom;
namespace com.weldelia.ee.stream.feed{
	/// <summary>
	/// Items are cast to AtomicValue in append, so the pushed stream must already be atomized.
	/// </summary>
	public class GeneralComparisonFeed : AtomicItemFeed {
		/// <summary>
		/// Collator from the comparison's atomic comparer, passed to every getXPathComparable call
		/// so pushed and pulled keys are built the same way.
		/// </summary>
		private global::net.sf.saxon.lib.StringCollator collator;

		/// <summary>
		/// Keys are primitive type fingerprints (numerics share the DOUBLE slot); each value is the
		/// set of comparison keys of the pulled operand converted to that type.
		/// </summary>
		[Signature("Lnet/sf/saxon/z/IntHashMap<Ljava/util/Set<Lnet/sf/saxon/expr/sort/AtomicMatchKey;>" +
		";>;")]private global::net.sf.saxon.z.IntHashMap lookupTable = null;

		/// <summary>
		/// Untyped values from the pulled operand, kept so that a type bucket created on a later
		/// append can be filled with their conversions to that type.
		/// </summary>
		[Signature("Ljava/util/List<Lnet/sf/saxon/value/UntypedAtomicValue;>;")]private global::java.util.List untypedValues = null;

		/// <summary>
		/// Operator arranged so that testValue always reads "pushed item op pulled value"; the
		/// constructor inverts it when the right-hand operand is the pushed one.
		/// </summary>
		private int _operator;

		/// <summary>
		/// Set once true has been written; append then ignores further items and close writes
		/// nothing more.
		/// </summary>
		private bool done;

		/// <summary>
		/// The operand that is not streamed; it is iterated once, on the first append after
		/// construction or open.
		/// </summary>
		private global::net.sf.saxon.expr.Expression pullOperand;

		/// <summary>
		/// Implicit timezone captured from the context at construction and used for every
		/// comparison key.
		/// </summary>
		private int implicitTimezone;

		[LineNumberTable(new byte[]{159, 188, 236, 59, 231, 70, 108, 113, 108, 100, 145, 119, 109})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public GeneralComparisonFeed(global::net.sf.saxon.expr.Expression expr, int pushedArg, global::com.weldelia.ee.stream.feed.ItemFeed result, global::net.sf.saxon.expr.XPathContext context)
            : base(expr, result, context)
		{
			done = false;
			global::net.sf.saxon.expr.GeneralComparison generalComparison = (global::net.sf.saxon.expr.GeneralComparison)getExpression();
			collator = generalComparison.getAtomicComparer().getCollator();
			_operator = generalComparison.getSingletonOperator();
			// pushedArg 1 means the right-hand operand is streamed, so for x < y each pushed y
			// must satisfy y > x; Token.inverse supplies that swapped operator.
			if (pushedArg == 1)
			{
				_operator = global::net.sf.saxon.expr.parser.Token.inverse(_operator);
			}
			// Any nonzero pushedArg pulls the left-hand side; zero pulls the right-hand side.
			pullOperand = ((pushedArg != 0) ? generalComparison.getLhsExpression() : generalComparison.getRhsExpression());
			implicitTimezone = context.getImplicitTimezone();
		}

		/// <summary>
		/// Tests one pushed key against the pulled keys of one type bucket. On a match it emits
		/// true, closes the outputter, drops the table and asks the terminator to stop the stream,
		/// and done makes append skip any items still delivered. An empty set never matches for any
		/// operator.
		/// </summary>
		[LineNumberTable(new byte[]
			{
				160, 64, 103, 106, 140, 103, 107, 102, 
				103, 144, 106, 117, 103, 107, 102, 103, 
				176, 126, 141, 159, 1, 105, 130, 102, 
				130, 105, 130, 102, 130, 131, 100, 103, 
				107, 102, 103, 107, 130, 133
			})]
		[Throws(new[] { "net.sf.saxon.trans.XPathException" })]
		[Signature("(Ljava/util/Set<Lnet/sf/saxon/expr/sort/AtomicMatchKey;>;Lnet/sf/saxon/expr/sort/AtomicM" +
		"atchKey;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void testValue(global::java.util.Set set, global::net.sf.saxon.expr.sort.AtomicMatchKey key)
		{
			global::net.sf.saxon.@event.Outputter outputter = getNextOutputter();
			if (_operator == global::net.sf.saxon.expr.parser.Token.FEQ)
			{
				if (set.contains(key))
				{
					done = true;
					outputter.append(global::net.sf.saxon.value.BooleanValue.TRUE);
					outputter.close();
					lookupTable = null;
					getTerminator().terminate();
				}
			}
			else if (_operator == global::net.sf.saxon.expr.parser.Token.FNE)
			{
				// != holds if any pulled key differs from the pushed one: with two or more
				// distinct keys one must differ (set {1,2}, key 1 gives true), and with a single
				// key it holds only if that key is not the pushed one.
				if (set.size() > 1 || (set.size() == 1 && !set.contains(key)))
				{
					done = true;
					outputter.append(global::net.sf.saxon.value.BooleanValue.TRUE);
					outputter.close();
					lookupTable = null;
					getTerminator().terminate();
				}
			}
			else
			{
				global::java.util.Iterator iterator = set.iterator();
				while (iterator.hasNext())
				{
					global::net.sf.saxon.expr.sort.AtomicMatchKey _ref = (global::net.sf.saxon.expr.sort.AtomicMatchKey)iterator.next();
					// The order is pushed against pulled, which is why the constructor inverts the
					// operator for a pushed right operand; e.g. pushed 5 with FLT against a pulled
					// 7 gives a negative num, so 5 < 7 matches.
					int num = global::java.lang.Comparable.__Helper.compareTo((global::System.IComparable)key, _ref);
					bool matched;
					switch (_operator)
					{
					case global::net.sf.saxon.expr.parser.Token.FLE:
						matched = num <= 0;
						break;
					case global::net.sf.saxon.expr.parser.Token.FLT:
						matched = num < 0;
						break;
					case global::net.sf.saxon.expr.parser.Token.FGE:
						matched = num >= 0;
						break;
					case global::net.sf.saxon.expr.parser.Token.FGT:
						matched = num > 0;
						break;
					// Any other operator token never matches.
					default:
						matched = false;
						break;
					}
					if (matched)
					{
						done = true;
						outputter.append(global::net.sf.saxon.value.BooleanValue.TRUE);
						outputter.close();
						lookupTable = null;
						getTerminator().terminate();
						// Stops scanning the set after the first match.
						break;
					}
				}
			}
		}

		[LineNumberTable(new byte[]
			{
				8, 103, 103, 103
			})]
		[Throws(new[] { "net.sf.saxon.trans.XPathException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void open(global::com.weldelia.ee.stream.watch.Terminator terminator)
		{
			// Clearing done and the table lets a reopened feed pull the other operand afresh on
			// its next append.
			base.open(terminator);
			done = false;
			lookupTable = null;
		}

		/// <summary>
		/// Handles one pushed atomic item: builds or extends the table of pulled keys, checks type
		/// compatibility, then delegates to testValue.
		/// </summary>
		[LineNumberTable(new byte[]
			{
				23, 139, 103, 108, 121, 103, 149, 104, 
				201, 141, 107, 108, 108, 105, 115, 99, 
				104, 105, 149, 142, 116, 108, 115, 127, 
				2, 100, 108, 124, 105, 156, 165, 105, 
				137, 137, 121, 105, 105, 154, 127, 20, 
				133, 127, 8, 109, 105, 105, 116, 110, 
				121, 37, 134, 98, 101, 101, 121, 167, 
				105, 117, 127, 5, 108, 124, 162, 121, 
				107, 109, 116, 105, 117, 116, 100, 156, 
				101, 101, 109, 119, 105, 108, 110, 114, 
				127, 8, 191, 21, 101, 172
			})]
		[Throws(new[] { "net.sf.saxon.trans.XPathException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void append(global::net.sf.saxon.om.Item item)
		{
			if (done)
			{
				return;
			}

			global::net.sf.saxon.expr.XPathContext saxonContext = getContext();
			global::net.sf.saxon.lib.ConversionRules conversionRules = saxonContext.getConfiguration().getConversionRules();
			// flag is true only for the ordering operators and is the first argument of every
			// getXPathComparable call, so pushed and pulled keys are built in the same mode.
			bool flag = true;
			if (_operator == global::net.sf.saxon.expr.parser.Token.FEQ || _operator == global::net.sf.saxon.expr.parser.Token.FNE)
			{
				flag = false;
			}
			global::net.sf.saxon.value.AtomicValue atomicValue = (global::net.sf.saxon.value.AtomicValue)item;
			global::net.sf.saxon.expr.sort.AtomicMatchKey atomicMatchKey = atomicValue.getXPathComparable(flag, collator, implicitTimezone);
			// All numeric types map to DOUBLE so they share one set and compare with each other.
			global::net.sf.saxon.type.BuiltInAtomicType builtInAtomicType = ((!(atomicValue is global::net.sf.saxon.value.NumericValue)) ? ((global::net.sf.saxon.value.AtomicValue)item).getPrimitiveType() : global::net.sf.saxon.type.BuiltInAtomicType.DOUBLE);
			// The table is built lazily on the first item, so the pulled operand is iterated only
			// once per open.
			if (lookupTable == null)
			{
				lookupTable = new global::net.sf.saxon.z.IntHashMap(4);
				untypedValues = new global::java.util.ArrayList(4);
				global::java.util.HashSet hashSet = new global::java.util.HashSet(10);
				// The untyped bucket is always present, even when the pulled operand holds no
				// untyped values.
				lookupTable.put(global::net.sf.saxon.om.StandardNames.XS_UNTYPED_ATOMIC, hashSet);
				global::java.util.HashSet hashSet2 = null;
				// For a typed pushed item, a bucket of its type is created before pulling, so
				// untyped pulled values can be converted into it as they are read.
				if (!(atomicValue is global::net.sf.saxon.value.UntypedAtomicValue))
				{
					hashSet2 = new global::java.util.HashSet(10);
					lookupTable.put(builtInAtomicType.getFingerprint(), hashSet2);
				}
				global::net.sf.saxon.om.SequenceIterator sequenceIterator = pullOperand.iterate(saxonContext);
				while (true)
				{
					global::net.sf.saxon.value.AtomicValue atomicValue2;
					if ((atomicValue2 = (global::net.sf.saxon.value.AtomicValue)sequenceIterator.next()) == null)
					{
						break;
					}
					if (atomicValue2 is global::net.sf.saxon.value.UntypedAtomicValue)
					{
						untypedValues.add((global::net.sf.saxon.value.UntypedAtomicValue)atomicValue2);
						// The raw untyped key goes into the untyped bucket and, when a pushed-type
						// bucket exists, its conversion goes there too; e.g. pushed xs:integer 5
						// and pulled untyped "7" put a double 7 into the DOUBLE bucket.
						hashSet.add(((global::net.sf.saxon.value.UntypedAtomicValue)atomicValue2).getXPathComparable(flag, collator, implicitTimezone));
						if (hashSet2 != null)
						{
							global::net.sf.saxon.value.AtomicValue atomicValue3 = global::net.sf.saxon.type.Converter.convert(atomicValue2, builtInAtomicType, conversionRules);
							hashSet2.add(atomicValue3.getXPathComparable(flag, collator, implicitTimezone));
							if (builtInAtomicType != global::net.sf.saxon.type.BuiltInAtomicType.BOOLEAN)
							{
								hashSet.add(atomicValue2.getXPathComparable(flag, collator, implicitTimezone));
							}
						}
						continue;
					}
					// Typed pulled values go only into the bucket of their own type, which is
					// created on demand.
					global::net.sf.saxon.type.BuiltInAtomicType builtInAtomicType2 = ((!(atomicValue2 is global::net.sf.saxon.value.NumericValue)) ? atomicValue2.getPrimitiveType() : global::net.sf.saxon.type.BuiltInAtomicType.DOUBLE);
					global::java.util.Set valueSet = (global::java.util.Set)lookupTable.get(builtInAtomicType2.getFingerprint());
					if (valueSet == null)
					{
						valueSet = new global::java.util.HashSet(10);
						lookupTable.put(builtInAtomicType2.getFingerprint(), valueSet);
					}
					valueSet.add(atomicValue2.getXPathComparable(flag, collator, implicitTimezone));
				}
				// After the pull, every untyped value is converted into every bucket, including
				// buckets for types first met after that value was read.
				global::java.util.Iterator iterator = untypedValues.iterator();
				while (iterator.hasNext())
				{
					global::net.sf.saxon.value.UntypedAtomicValue untypedAtomicValue = (global::net.sf.saxon.value.UntypedAtomicValue)iterator.next();
					global::net.sf.saxon.z.IntIterator intIterator = lookupTable.keyIterator();
					while (intIterator.hasNext())
					{
						int num = intIterator.next();
						global::java.util.Set convertedSet = (global::java.util.Set)lookupTable.get(num);
						global::net.sf.saxon.type.BuiltInAtomicType builtInAtomicType3 = (global::net.sf.saxon.type.BuiltInAtomicType)global::net.sf.saxon.type.BuiltInType.getSchemaType(num);
						convertedSet.add(global::net.sf.saxon.type.Converter.convert(untypedAtomicValue, builtInAtomicType3, conversionRules).getXPathComparable(flag, collator, implicitTimezone));
					}
				}
			}
			else
			{
				global::java.util.Set typeSet = (global::java.util.Set)lookupTable.get(builtInAtomicType.getFingerprint());
				// On later items, a type seen for the first time gets a new bucket filled only
				// from the stored untyped values; typed pulled values of other types are never
				// added to it.
				if (typeSet == null)
				{
					global::java.util.HashSet hashSet3 = new global::java.util.HashSet(10);
					lookupTable.put(builtInAtomicType.getFingerprint(), hashSet3);
					global::java.util.Iterator iterator2 = untypedValues.iterator();
					while (iterator2.hasNext())
					{
						global::net.sf.saxon.value.UntypedAtomicValue untypedAtomicValue2 = (global::net.sf.saxon.value.UntypedAtomicValue)iterator2.next();
						global::net.sf.saxon.value.AtomicValue atomicValue4 = global::net.sf.saxon.type.Converter.convert(untypedAtomicValue2, builtInAtomicType, conversionRules);
						hashSet3.add(atomicValue4.getXPathComparable(flag, collator, implicitTimezone));
					}
				}
			}
			// Bucket for the pushed item's type; after the branches above it exists for any typed
			// item.
			global::java.util.Set candidateSet = (global::java.util.Set)lookupTable.get(builtInAtomicType.getFingerprint());
			// An untyped pushed item is converted to each bucket's type in turn and tested against
			// that bucket, stopping as soon as a match sets done.
			if (atomicValue is global::net.sf.saxon.value.UntypedAtomicValue)
			{
				global::net.sf.saxon.z.IntIterator intIterator2 = lookupTable.keyIterator();
				while (intIterator2.hasNext() && !done)
				{
					int num2 = intIterator2.next();
					global::net.sf.saxon.value.AtomicValue atomicValue5 = global::net.sf.saxon.type.Converter.convert(atomicValue, (global::net.sf.saxon.type.AtomicType)global::net.sf.saxon.type.BuiltInType.getSchemaType(num2), conversionRules);
					candidateSet = (global::java.util.Set)lookupTable.get(num2);
					if (candidateSet != null)
					{
						testValue(candidateSet, atomicValue5.getXPathComparable(flag, collator, implicitTimezone));
					}
				}
				return;
			}
			// For a typed pushed item, every typed bucket must hold a type comparable with it.
			// Otherwise XPTY0004 is raised before any testing, even if the item's own bucket would
			// have matched.
			global::net.sf.saxon.z.IntIterator intIterator3 = lookupTable.keyIterator();
			while (intIterator3.hasNext() && !done)
			{
				int num3 = intIterator3.next();
				if (num3 == global::net.sf.saxon.om.StandardNames.XS_UNTYPED_ATOMIC)
				{
					continue;
				}
				global::net.sf.saxon.type.BuiltInAtomicType builtInAtomicType4 = (global::net.sf.saxon.type.BuiltInAtomicType)global::net.sf.saxon.type.BuiltInType.getSchemaType(num3);
				// Equal types always pass; for distinct types isGuaranteedComparable decides, with
				// flag telling it whether ordering is required.
				if (builtInAtomicType != builtInAtomicType4 && !global::net.sf.saxon.type.Type.isGuaranteedComparable(builtInAtomicType, builtInAtomicType4, flag))
				{
					string reasonCode = "XPTY0004";
					global::net.sf.saxon.s9api.Location location = getExpression().getLocation();
					throw new global::net.sf.saxon.trans.XPathException("Comparison between " + builtInAtomicType.getDisplayName() + " and " + builtInAtomicType4.getDisplayName() + " is not allowed", reasonCode, location);
				}
			}
			testValue(candidateSet, atomicMatchKey);
		}

		[LineNumberTable(new byte[]
			{
				160, 115, 136, 112, 102, 167
			})]
		[Throws(new[] { "net.sf.saxon.trans.XPathException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void close()
		{
			// Writes false only when no pushed item matched; after a true result testValue has
			// already closed the outputter, so no second result is written.
			if (!done)
			{
				getNextOutputter().append(global::net.sf.saxon.value.BooleanValue.FALSE);
				base.close();
				lookupTable = null;
			}
		}
	}
}
