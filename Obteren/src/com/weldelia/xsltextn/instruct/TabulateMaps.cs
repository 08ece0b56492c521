using System;
using System.Runtime.CompilerServices;
using net.sf.saxon;
using net.sf.saxon.ma.arrays;
using net.sf.saxon.ma.map;
using com.weldelia.functions.extfn;
using com.weldelia.xsltextn.pedigree;
using net.sf.saxon.value;
using IKVM.Runtime;
using ikvm.runtime;
using IKVM.Attributes;
using net.sf.saxon.dotnet;
using java.io;
using java.lang;
using java.util;
using java.util.concurrent.atomic;
using javax.xml.transform;
using Array = System.Array;
using Exception = System.Exception;
using String = System.String;
using Object = System.Object;
using net.sf.saxon.expr;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.expr.parser;
using net.sf.saxon.expr.patterns;
using net.sf.saxon.functions;
using net.sf.saxon.lib;
using net.sf.saxon.om;
using net.sf.saxon.pattern;
using net.sf.saxon.trace;
using net.sf.saxon.trans;
using net.sf.saxon.tree.iter;
using net.sf.saxon.type;
using net.sf.saxon.z;
using ikvm.@internal;


namespace com.weldelia.xsltextn.instruct{
	/// <summary> tabulate-maps instruction, which takes as input a root node with some methodology
	/// for generating maps, and produces as output a sequence of maps in which the generated map items
	/// are tabulated so that they have identical keys
	/// </summary>

	public class TabulateMaps:Instruction
	{
		private net.sf.saxon.expr.Operand rootOp;

		private net.sf.saxon.expr.Operand selectOp;

		private static readonly bool assertionsDisabled = !ClassLiteral<TabulateMaps>.Value.desiredAssertionStatus();


		public virtual Expression getRootExpression()
		{
			return rootOp.getChildExpression();
		}

		public virtual void  setRootExpression(net.sf.saxon.expr.Expression expr)
		{
			rootOp.setChildExpression(expr);
		}

		public virtual Expression getSelectExpression()
		{
			return selectOp.getChildExpression();
		}

		public virtual void  setSelectExpression(net.sf.saxon.expr.Expression expr)
		{
			selectOp.setChildExpression(expr);
		}

		/// <summary>
		/// Create a tabulate-maps instruction. The base-uri property of the instruction is set to the system id ("external" URI)
		/// of the node in the stylesheet that defines the instruction
		/// </summary>
		/// <param name="root">Expression that evaluates to a map that serves as the root of the tree to be walked over</param>
		/// <param name="select">Expression used to select the maps to be tabulated</param>

		public TabulateMaps(net.sf.saxon.expr.Expression root, net.sf.saxon.expr.Expression select)
		{
			rootOp = new net.sf.saxon.expr.Operand(this, root, net.sf.saxon.expr.OperandRole.SINGLE_ATOMIC);
			selectOp = new net.sf.saxon.expr.Operand(this, select, net.sf.saxon.expr.OperandRole.FOCUS_CONTROLLED_ACTION);
		}

		/// <summary>
		/// Helper function to tabulate a map.
		/// </summary>
		/// <param name="output">Output for serializing the map</param>
		/// <param name="root">Each serialized map needs to include its top-level item in addition to its own entries</param>
		/// <param name="context">XPath evaluation context</param>
		private void processRootItem(net.sf.saxon.@event.Outputter output,
		                            Item root,
		                            XPathContext context)
		{
			// Select is evaluated with the focus set by processLeavingTail, so the context item is
			// the pedigree-wrapped root, not the raw root value.
			FocusTrackingIterator selected = new FocusTrackingIterator(getSelectExpression().iterate(context));

			for (Item item; (item = selected.next()) != null;)
			{
				// Only pedigree maps can be tabulated, because the key path and inherited entries
				// come from walking their container chain; both failures raise SXTM0001.
				if (!(item is PedigreeMapItem))
				{
					if (item is MapItem)
					{
						throw new XPathException("saxon:tabulate: selected item is a map with no pedigree", "SXTM0001");
					}
					throw new XPathException("saxon:tabulate: selected item is not a map", "SXTM0001");
				}

				MapItem map = (MapItem) item;
				Pedigree p = ((PedigreeValue) item).getPedigree();

				PedigreeValue current = p.getContainer();
				int decrement = 0;
				LinkedList keys = new LinkedList();

				// Walks from the selected map up to the root, one container per step; the loop
				// ends at the root pedigree, whose container is null.
				while (current != null)
				{
					decrement++;

					Item container = (Item) current;

					if (container is ArrayItem)
					{
						// Array positions are recorded one-based, so a member at index 0 is
						// recorded as 1, matching XPath array numbering.
						keys.push(new Int64Value((long) (p.getIndex() + 1)));
					}
					else if (container is MapItem)
					{
						// push adds at the front, so after the walk the outermost key comes first
						// and the selected map's own key last.
						keys.push(p.getKey());
						Iterator pairs = ((MapItem) container).keyValuePairs().iterator();
						while (pairs.hasNext())
						{
							KeyValuePair pair = (KeyValuePair) pairs.next();
							AtomicValue key = pair.key;
							// The container's entry that leads down to the current map is skipped;
							// only its sibling entries are copied into the map.
							if (!key.isIdentical(p.getKey()))
							{
								GroundedValue old = map.get(key);
								// A key already present keeps its existing value, so entries
								// nearer the selected map win over the same key further up.
								if (old == null)
								{
									map = map.addEntry(key, pair.value);
								}
								else
								{
									// Only string keys are given a suffixed copy on a clash; a
									// clashing key of any other type is dropped.
									if (key is StringValue)
									{
										// If we have a key clash between a string key in
										// this element of a pedigree map's pedigree
										// and some map value, we'll add a
										// distambiguating suffix to the string key.

										// For strings, we use an incrementing suffix "1", then
										// "12" and so on so we generally only require two lookups.
										string candidate = key.getStringValue();
										for (int suffix = 1; suffix < Int32.MaxValue; suffix++)
										{
											// Suffixes accumulate rather than replace: for key "a"
											// the candidates are "a1", then "a12", then "a123".
											candidate = candidate + suffix;
											AtomicValue candy = new StringValue(candidate);
											if (map.get(candy)== null)
											{
												map = map.addEntry(candy, pair.value);
												break;
											}
										}
									}
								}
							}
						}
					}
					else if (!assertionsDisabled)
					{
						throw new AssertionError();
					}

					// Move one level up: the container's own pedigree gives the next container and
					// the key or index under which this level sits.
					p = current.getPedigree();
					current = p.getContainer();
				}

				// We record the complete key path as an array to assist
				// re-converting the tabulated result to XML.
				String holder = "_keys";
				// Underscores are appended until the name is unused, for example "_keys" then
				// "_keys_", so the key path never overwrites an entry.
				while (map.get(new StringValue(holder)) != null)
				{
					holder = holder + "_";
				}
				ArrayList identities = new ArrayList(keys);
				map = map.addEntry(new StringValue(holder), new SimpleArrayItem(identities));

				// One output map per selected item, in the order select returns them.
				output.append(map);
			}
		}

		/// <summary>
		/// The operands of this instruction are the root and select expressions
		/// </summary>

		public override Iterable operands()
		{
			return operandList(rootOp, selectOp);
		}

		/// <summary>
		/// Get the name of this instruction for diagnostic and tracing purposes
		/// </summary>


		public override int getInstructionNameCode()
		{
			return 265;
		}

		/// <summary>
		/// Type-check the expression.
		/// @throws net.sf.saxon.trans.XPathException if a static error is detected
		/// </summary>


		public override Expression typeCheck(ExpressionVisitor visitor, ContextItemStaticInfo contextInfo)
		{
			// The root is checked first because its item type becomes the static context item type
			// for checking select.
			rootOp.typeCheck(visitor, contextInfo);

			ContextItemStaticInfo finalInfo = new ContextItemStaticInfo(getRootExpression().getItemType(), false);

			selectOp.typeCheck(visitor, finalInfo);

			TypeChecker tc = visitor.getConfiguration().getTypeChecker(false);

			RoleDiagnostic role = new RoleDiagnostic(RoleDiagnostic.INSTRUCTION, "saxon:tabulate-maps/root", /*locationId*/ 0);

			SequenceType requiredSeqType = SequenceType.SINGLE_ITEM;

			setRootExpression(tc.staticTypeCheck(getRootExpression(),
			                                     requiredSeqType,
			                                     role,
			                                     visitor));

			requiredSeqType = MapType.SEQUENCE_OF_MAPS;

			role = new RoleDiagnostic(RoleDiagnostic.INSTRUCTION, "saxon:tabulate-maps/select", /*locationId*/ 0);

			setSelectExpression(tc.staticTypeCheck(getSelectExpression(),
			                                       requiredSeqType,
			                                       role,
			                                       visitor));

			return this;
		}

		/// <summary>
		/// Copy an expression. This makes a deep copy.
		/// </summary>
		/// <returns> the copy of the original expression
		/// </returns>
		/// <param name="rebindings"></param>


		public override Expression copy(RebindingMap rebindings)
		{
			TabulateMaps tm = new TabulateMaps(getRootExpression().copy(rebindings), getSelectExpression().copy(rebindings));

			ExpressionTool.copyLocationInfo(this, tm);

			return tm;
		}

		/// <summary>
		/// Determine the item type of an expression
		/// </summary>
		/// <returns> always the map type
		/// </returns>


		public override ItemType getItemType()
		{
			return MapType.ANY_MAP_TYPE;
		}

		/// <summary>
		/// Handle the tabulation of a map
		/// </summary>

		public override net.sf.saxon.expr.instruct.TailCall processLeavingTail(net.sf.saxon.@event.Outputter output,
		                                                                       XPathContext context)
		{
			SequenceIterator roots = getRootExpression().iterate(context);

			// Each root item is wrapped in a new root pedigree, so maps reached from it carry a
			// container chain ending at that root.
			MappingIterator inputs = new MappingIterator(roots, new RootMapper());

			// set up a context for the iteration.

			XPathContextMinor newContext = context.newMinorContext();
			// trackFocus makes each wrapped root the context item for the select expression
			// evaluated for it.
			FocusIterator iterator = newContext.trackFocus(inputs);

			for (Item item; (item = iterator.next()) != null;)
			{
				processRootItem(output, item, newContext);
			}

			// No tail call is returned; all output has been written by the time this returns.
			return null;
		}

		/// <summary>
		/// Wrap the supplied item in a newly created root pedigree.
		/// </summary>
		/// <param name="item">the item presented to the map processor</param>
		/// <returns>an iterator over the new map item</returns>
		/// <exception cref="XPathException">on any non-recoverable error</exception>

		private static SequenceIterator makeRootIterator(Item item)
		{
			return SingletonIterator.makeIterator(WithPedigree.makeRootWithPedigree(item));
		}

		/// <summary>
		/// Diagnostic print of expression structure. The abstract expression tree
		/// is written to the supplied output destination.
		/// @throws net.sf.saxon.trans.XPathException if a dynamic error occurs
		/// </summary>


		public override void export(ExpressionPresenter @out)
		{
			@out.startElement("tabulate", this);
			getRootExpression().export(@out);
			getSelectExpression().export(@out);
			@out.endElement();
		}

		/// <summary>
		/// Maps each root item to the same item wrapped in a root pedigree
		/// </summary>

		private sealed class RootMapper:MappingFunction
		{
			internal RootMapper()
			{
			}

			public SequenceIterator map(Item item)
			{
				return makeRootIterator(item);
			}
		}
	}
}
