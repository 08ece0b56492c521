/*
 * Builds modified copies of maps and arrays by replacing values nested inside them.
 * processLeavingTail wraps each root item as a pedigree-carrying map or array, makes it the
 * context item, and passes it to processRootItem. processRootItem evaluates the select expression
 * against that root. For each selected map or array, it evaluates the action with that item as
 * context. The action's result is written into the selected item's parent at its key or index,
 * that new parent into its own parent, and so on up to the root. Each rebuilt root is appended to
 * the output, one per root item, and typeCheck checks each operand against the context the
 * previous one supplies.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.util;
using com.weldelia.xsltextn.pedigree;
using com.weldelia.xsltextn.util;
using net.sf.saxon.@event;
using net.sf.saxon.expr;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.expr.parser;
using net.sf.saxon.ma.arrays;
using net.sf.saxon.ma.map;
using net.sf.saxon.om;
using net.sf.saxon.trace;
using net.sf.saxon.trans;
using net.sf.saxon.tree.iter;
using net.sf.saxon.type;
using net.sf.saxon.value;

namespace com.weldelia.xsltextn.instruct
{
	public class DeepUpdate : Instruction
	{
		/// <summary>
		/// Supplies the maps or arrays to be updated.
		/// </summary>
		private Operand rootOp;

		/// <summary>
		/// Evaluated with a root as context item; selects the nested maps or arrays to replace.
		/// </summary>
		private Operand selectOp;

		/// <summary>
		/// Evaluated with each selected item as context item; its result becomes that item's
		/// replacement.
		/// </summary>
		private Operand actionOp;

		[ModifiersAttribute(Modifiers.Final | Modifiers.Static | Modifiers.Synthetic)]
		internal static bool assertionsDisabled;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 179, 104, 114, 114, 114 })]
		public DeepUpdate(Expression root, Expression select, Expression action)
		{
			rootOp = new Operand(this, root, OperandRole.alve);
			selectOp = new Operand(this, select, OperandRole.alvd);
			actionOp = new Operand(this, action, OperandRole.alvd);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(45)]
		public virtual Expression getRootExpression()
		{
			return rootOp.getChildExpression();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(49)]
		public virtual Expression getSelectExpression()
		{
			return selectOp.getChildExpression();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 7, 110 })]
		public virtual void setRootExpression(Expression expr)
		{
			rootOp.setChildExpression(expr);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 11, 110 })]
		public virtual void setSelectExpression(Expression expr)
		{
			selectOp.setChildExpression(expr);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(53)]
		public virtual Expression getActionExpression()
		{
			return actionOp.getChildExpression();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 15, 110 })]
		public virtual void setActionExpression(Expression expr)
		{
			actionOp.setChildExpression(expr);
		}

		/// <summary>
		/// Returns the root after every selected update, or contextItem unchanged when the select
		/// yields nothing. Example: the root R is map{"x": M}, where M is a map. The select yields
		/// M and the action yields V. M's pedigree names container R and key "x", so R2 =
		/// R.addEntry("x", V) is built. R's pedigree has no container, so R2 is returned.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 116, 102, 103, 147, 109, 107, 104, 112, 104, 144, 112, 159, 0, 223, 15, 110, 105, 109, 105, 100, 103, 201, 106, 143, 105, 127, 13,
			105, 159, 13, 146, 117, 112, 105, 105, 101, 105, 101 })]
		[ThrowsAttribute(new string[] { "net.sf.saxon.trans.XPathException" })]
		private Item processRootItem(Item contextItem, XPathContext context)
		{
			// Maps each original container, by identity, to its latest rebuilt version. A later
			// selected item under the same container then updates the rebuilt copy, so earlier
			// updates are not lost.
			IdentityHashMap identityHashMap = new IdentityHashMap();
			XPathContextMinor minorContext = context.newMinorContext();
			// The select runs in the caller's context, whose context item is the root; the minor
			// context tracks each selected item so that the action sees it as its context item.
			FocusIterator focusIterator = minorContext.trackFocus(getSelectExpression().iterate(context));
			Item item;
			while ((item = focusIterator.next()) != null)
			{
				// Items without pedigree are rejected. A map or array selected that way has no
				// recorded parent, and any other item is reported with its type.
				if (!(item is PedigreeValue))
				{
					if (item is MapItem)
					{
						throw new XPathException("saxon:deep-update: selected item is a map with no pedigree");
					}
					if (item is ArrayItem)
					{
						throw new XPathException("saxon:deep-update: selected item is an array with no pedigree");
					}
					string message = new java.lang.StringBuilder()
						.append("saxon:deep-update: selected value ")
						.append(Err.depict(item))
						.append(" is an instance of ")
						.append(SequenceTool.getItemType(item, context.getConfiguration().getTypeHierarchy()))
						.append(" (expected a map/array with pedigree)")
						.toString();
					throw new XPathException(message);
				}
				// materialize gives the grounded value that put and addEntry take.
				GroundedValue newValue = getActionExpression().iterate(minorContext).materialize();
				Pedigree pedigree = ((PedigreeValue)item).getPedigree();
				PedigreeValue container = pedigree.getContainer();
				object replacement = newValue;
				// Walks up from the selected item's parent to the root; at each level replacement
				// holds the rebuilt child.
				while (container != null)
				{
					Item current = (Item)container;
					// Uses the already-rebuilt version of this container if an earlier selected
					// item changed it.
					if (identityHashMap.containsKey(container))
					{
						current = (Item)identityHashMap.get(container);
					}
					if (current is ArrayItem)
					{
						// Arrays take the replacement at the child's recorded index and maps at
						// its recorded key; either way a new container is returned.
						replacement = ((ArrayItem)current).put(pedigree.getIndex(), (GroundedValue)replacement);
					}
					else if (current is MapItem)
					{
						replacement = ((MapItem)current).addEntry(pedigree.getKey(), (GroundedValue)replacement);
					}
					else if (!assertionsDisabled)
					{
						throw new java.lang.AssertionError();
					}
					// Both the original container and the version just updated now point to the
					// newest copy.
					identityHashMap.put((Item)container, (Item)replacement);
					identityHashMap.put(current, (Item)replacement);
					// Moves one level up: the container's own pedigree gives its parent and its
					// place in that parent.
					pedigree = container.getPedigree();
					container = pedigree.getContainer();
				}
				// When the loop ends, replacement is the rebuilt root. If the selected item is the
				// root itself, it has no container and the action's result becomes the new root.
				contextItem = (Item)replacement;
			}
			return contextItem;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 105, 104, 110, 104, 142, 114 })]
		private static Item makeRootWithPedigree(Item item)
		{
			// Wraps a root map or array as a PedigreeMapItem or PedigreeArrayItem, the form
			// processRootItem expects; any other item trips the assertion when assertions are
			// enabled.
			if (item is MapItem)
			{
				return new PedigreeMapItem((MapItem)item);
			}
			if (item is ArrayItem)
			{
				return new PedigreeArrayItem((ArrayItem)item);
			}
			if (!assertionsDisabled)
			{
				throw new java.lang.AssertionError();
			}
			return null;
		}

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(new byte[] { 90, 97, 37 })]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] { "net.sf.saxon.trans.XPathException" })]
		private static SequenceIterator makeRootIterator(Item item)
		{
			// Gives the mapping iterator a one-item sequence for each root.
			return SingletonIterator.makeIterator(makeRootWithPedigree(item));
		}

		[LineNumberTable(71)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[Signature("()Ljava/lang/Iterable<Lnet/sf/saxon/expr/Operand;>;")]
		public override java.lang.Iterable operands()
		{
			// The order root, select, action matches the constructor.
			return operandList(new Operand[3] { rootOp, selectOp, actionOp });
		}

		public override int getInstructionNameCode()
		{
			return 259;
		}

		[LineNumberTable(new byte[] { 37, 109, 119, 109, 119, 141, 141, 109, 103, 150, 109, 150, 109, 153 })]
		[ThrowsAttribute(new string[] { "net.sf.saxon.trans.XPathException" })]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Expression typeCheck(ExpressionVisitor visitor, ContextItemStaticInfo contextInfo)
		{
			// Root is checked against the incoming context; select is then checked with the root's
			// item type as context item, and action with the select's item type.
			rootOp.typeCheck(visitor, contextInfo);
			ContextItemStaticInfo.amhd();
			ContextItemStaticInfo contextInfo2 = new ContextItemStaticInfo(getRootExpression().getItemType(), false);
			selectOp.typeCheck(visitor, contextInfo2);
			ContextItemStaticInfo.amhd();
			ContextItemStaticInfo contextInfo3 = new ContextItemStaticInfo(getSelectExpression().getItemType(), false);
			actionOp.typeCheck(visitor, contextInfo3);
			// Root and select are checked against the same required type and action against its
			// own; each role name labels the type errors for that operand.
			TypeChecker typeChecker = visitor.getConfiguration().getTypeChecker(false);
			RoleDiagnostic role = new RoleDiagnostic(4, "deep-update/root", 0);
			SequenceType requiredType = SequenceType.aqqi;
			setRootExpression(typeChecker.staticTypeCheck(getRootExpression(), requiredType, role, visitor));
			role = new RoleDiagnostic(4, "deep-update/select", 0);
			setSelectExpression(typeChecker.staticTypeCheck(getSelectExpression(), requiredType, role, visitor));
			role = new RoleDiagnostic(4, "deep-update/action", 0);
			setActionExpression(typeChecker.staticTypeCheck(getActionExpression(), SequenceType.aqol, role, visitor));
			return this;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 67, 97, 108, 108, 113, 103 })]
		public override Expression copy(RebindingMap rebindings)
		{
			// All three operands are deep-copied through the rebinding map, and location info is
			// carried over.
			DeepUpdate deepUpdate = new DeepUpdate(getRootExpression().copy(rebindings), getSelectExpression().copy(rebindings), getActionExpression().copy(rebindings));
			ExpressionTool.copyLocationInfo(this, deepUpdate);
			return deepUpdate;
		}

		[LineNumberTable(133)]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override ItemType getItemType()
		{
			// Each output item is an updated copy of a root, so it takes the root expression's
			// item type.
			return getRootExpression().getItemType();
		}

		[LineNumberTable(new byte[] { 89, 109, 171, 136, 103, 105, 108, 107, 104, 98 })]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override TailCall processLeavingTail(Outputter output, XPathContext context)
		{
			// Roots are wrapped lazily, one at a time, by RootMappingFunction as the loop pulls
			// them.
			SequenceIterator rootIter = getRootExpression().iterate(context);
			MappingFunction map = new RootMappingFunction();
			MappingIterator mappingIterator = new MappingIterator(rootIter, map);
			XPathContextMinor minorContext = context.newMinorContext();
			// Tracking focus makes each wrapped root the context item of minorContext, which
			// processRootItem uses for the select.
			FocusIterator focusIterator = minorContext.trackFocus(mappingIterator);
			Item item;
			while ((item = focusIterator.next()) != null)
			{
				Item updatedItem = processRootItem(item, minorContext);
				// One updated root is appended for each root item; null means no tail call
				// remains.
				output.append(updatedItem);
			}
			return null;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 160, 107, 109, 107, 108, 107, 108, 107, 108, 103 })]
		[ThrowsAttribute(new string[] { "net.sf.saxon.trans.XPathException" })]
		public override void export(ExpressionPresenter @out)
		{
			// Emits a deepUpdate element with root, select and action children in that order, each
			// tagged with its role.
			@out.startElement("deepUpdate", this);
			@out.setChildRole("root");
			getRootExpression().export(@out);
			@out.setChildRole("select");
			getSelectExpression().export(@out);
			@out.setChildRole("action");
			getActionExpression().export(@out);
			@out.endElement();
		}

		[LineNumberTable(30)]
		static DeepUpdate()
		{
			net.sf.saxon.expr.instruct.Instruction.ameu();
			assertionsDisabled = !ikvm.@internal.ClassLiteral<DeepUpdate>.Value.desiredAssertionStatus();
		}

		/// <summary>
		/// Adapts makeRootIterator to MappingFunction for the MappingIterator in
		/// processLeavingTail.
		/// </summary>
		private sealed class RootMappingFunction : MappingFunction
		{
			internal RootMappingFunction()
			{
			}

			public SequenceIterator map(Item item)
			{
				return makeRootIterator(item);
			}
		}
	}
}
