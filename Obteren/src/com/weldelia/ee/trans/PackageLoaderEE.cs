/*
 * Turns exported package elements into expression trees for the extended feature set. The static
 * constructor adds loaders to the shared PackageLoaderHE.apof table, each under a string key, and
 * each loader forwards to one static load method. Each load method reads attributes and child
 * expressions from the element through the loader passed in, then builds an update, optimizer or
 * streaming expression. Streaming is not finished at once: loadStream registers completion actions
 * on the loader, which later set the package's space stripping rule and swap a prepared streaming
 * expression in place of a wrapping Block. makeFunction also picks a streamable function type from
 * the function's flags.
 */
using System;

namespace com.weldelia.ee.trans
{
	
	
	/// <summary>
	/// Extends PackageLoaderPE; its extra element handling comes from the table entries added in
	/// the static constructor, and makeFunction is the one base method it overrides.
	/// </summary>
	public class PackageLoaderEE:com.weldelia.trans.PackageLoaderPE
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void  akqx()
		{
		}

		/// <summary>
		/// Hands the enterprise configuration straight to the base loader; element handling comes
		/// from the table entries registered statically.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		
		[IKVM.Attributes.LineNumberTable(new byte[]{159, 176, 105})]
		public PackageLoaderEE(com.weldelia.config.EnterpriseConfiguration config):base(config)
		{
		}

		/// <summary>
		/// Called only from SpaceStrippingAction.doAction, so the package's space stripping rule is
		/// read when the loader runs its completion actions, not when the stream element is parsed;
		/// the rule goes onto the ParseOptions object that loadStream built.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		[IKVM.Attributes.LineNumberTable((System.UInt16) 134)]
		private static void  applySpaceStripping(net.sf.saxon.lib.ParseOptions options, net.sf.saxon.trans.PackageLoaderHE loader)
		{
			options.setSpaceStrippingRule(loader.getPackage().getSpaceStrippingRule());
		}

		/// <summary>
		/// Runs from StreamPreparationAction and replaces the placeholder Block that loadStream
		/// returned with whatever prepareForStreaming yields.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		[IKVM.Attributes.LineNumberTable(new byte[]{101, 119, 103, 163, 
			104, 99, 135, 102, 
			144})]
		private static void  prepareStreamInstruction(com.weldelia.ee.stream.StreamInstr instr, net.sf.saxon.trans.PackageLoaderHE loader, net.sf.saxon.expr.instruct.Block block)
		{
			// Uses whatever package data is on top of the loader's pack stack when the action
			// runs, not when the element was read.
			net.sf.saxon.expr.Expression exp = instr.prepareForStreaming((net.sf.saxon.expr.PackageData) loader.getPackStack().peek());
			net.sf.saxon.expr.Expression parent = block.getParentExpression();
			// With a parent, the whole Block is replaced in the parent's operand, dropping the
			// wrapper; if findOperand finds no operand linking parent to block, the tree is left
			// unchanged.
			if (parent != null)
			{
				net.sf.saxon.expr.Operand op = net.sf.saxon.expr.parser.ExpressionTool.findOperand(parent, block);
				if (op != null)
				{
					op.setChildExpression(exp);
				}
			}
			else if (!ReferenceEquals(exp, instr))
			{
				// With no parent the Block stays where it is, so only its child is swapped, and
				// only when prepareForStreaming returned a different expression; operand 0 exists
				// because loadStream built the Block from a one-element array.
				block.getOperanda()[0].setChildExpression(exp);
			}
		}

		/// <summary>
		/// Builds a copy-modify expression from three role-tagged children: bindings, modify and
		/// return.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		[IKVM.Attributes.LineNumberTable(new byte[]{159, 183, 118, 109, 109, 109, 106, 104})]
		private static net.sf.saxon.expr.Expression loadCopyModify(net.sf.saxon.trans.PackageLoaderHE loader, net.sf.saxon.om.NodeInfo element)
		{
			// The "val" attribute goes through Validation.getCode and becomes the copyNamespaces
			// constructor argument.
			int copyNamespaces = net.sf.saxon.lib.Validation.getCode(element.getAttributeValue("", "val"));
			net.sf.saxon.expr.Expression bindings = loader.getExpressionWithRole(element, "bindings");
			net.sf.saxon.expr.Expression modifier = loader.getExpressionWithRole(element, "modify");
			net.sf.saxon.expr.Expression result = loader.getExpressionWithRole(element, "return");
			com.weldelia.ee.update.CopyModifyExpression cop = new com.weldelia.ee.update.CopyModifyExpression(modifier, result, copyNamespaces);
			// Bindings are attached after construction rather than passed to the constructor.
			cop.setCopyBindings(bindings);
			return cop;
		}

		/// <summary>
		/// The element's first child expression is the selection handed to the delete expression.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		[IKVM.Attributes.LineNumberTable(new byte[]{1, 104})]
		private static net.sf.saxon.expr.Expression loadDelete(net.sf.saxon.trans.PackageLoaderHE loader, net.sf.saxon.om.NodeInfo element)
		{
			net.sf.saxon.expr.Expression select = loader.getFirstChildExpression(element);
			return new com.weldelia.ee.update.DeleteExpression(select);
		}

		/// <summary>
		/// Rebuilds a general comparison from the "op" operator name, two child operands in order,
		/// and an atomic comparer made from the "comp" attribute.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		[IKVM.Attributes.LineNumberTable(new byte[]{6, 113, 103, 104, 104, 114, 107, 106, 
			105})]
		private static net.sf.saxon.expr.Expression loadGeneralComparison(net.sf.saxon.trans.PackageLoaderHE loader, net.sf.saxon.om.NodeInfo element)
		{
			System.String opname = element.getAttributeValue("", "op");
			int op = net.sf.saxon.trans.PackageLoaderHE.getOperator(opname);
			net.sf.saxon.expr.Expression exp0 = loader.getFirstChildExpression(element);
			net.sf.saxon.expr.Expression exp1 = loader.getSecondChildExpression(element);
			System.String comparand = element.getAttributeValue("", "comp");
			net.sf.saxon.expr.sort.AtomicComparer ac = loader.makeAtomicComparer(comparand, element);
			com.weldelia.ee.optim.GeneralComparisonEE cube = new com.weldelia.ee.optim.GeneralComparisonEE(exp0, op, exp1);
			// The comparer built from "comp" is attached after construction.
			cube.setAtomicComparer(ac);
			return cube;
		}

		/// <summary>
		/// Two-operand form: the first child must be a VariableReference and the second a
		/// ComparisonExpression, or the casts throw InvalidCastException.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		[IKVM.Attributes.LineNumberTable(new byte[]{19, 104, 104, 113})]
		private static net.sf.saxon.expr.Expression loadIndexedFilter(net.sf.saxon.trans.PackageLoaderHE loader, net.sf.saxon.om.NodeInfo element)
		{
			net.sf.saxon.expr.Expression left = loader.getFirstChildExpression(element);
			net.sf.saxon.expr.Expression right = loader.getSecondChildExpression(element);
			System.String use = element.getAttributeValue("", "use");
			com.weldelia.ee.optim.IndexedFilterExpression.ajug();
			// The flag is true only for the exact value "left"; an absent attribute gives null,
			// and "left".Equals(null) is false.
			return new com.weldelia.ee.optim.IndexedFilterExpression((net.sf.saxon.expr.VariableReference) left, (net.sf.saxon.expr.ComparisonExpression) right, "left".Equals(use));
		}

		/// <summary>
		/// Three-role form read from the base, use and search children, plus an atomic comparer
		/// from the "comp" attribute.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		[IKVM.Attributes.LineNumberTable(new byte[]{27, 109, 109, 109, 113, 106, 114, 127, 
			11})]
		private static net.sf.saxon.expr.Expression loadIndexedFilter2(net.sf.saxon.trans.PackageLoaderHE loader, net.sf.saxon.om.NodeInfo element)
		{
			net.sf.saxon.expr.Expression select = loader.getExpressionWithRole(element, "base");
			net.sf.saxon.expr.Expression index = loader.getExpressionWithRole(element, "use");
			net.sf.saxon.expr.Expression key = loader.getExpressionWithRole(element, "search");
			System.String comparand = element.getAttributeValue("", "comp");
			net.sf.saxon.expr.sort.AtomicComparer ac = loader.makeAtomicComparer(comparand, element);
			System.String flags = element.getAttributeValue("", "flags");
			// A missing flags attribute means not unique; otherwise a "u" anywhere counts, so both
			// "u" and "xu" give true.
			bool unique = flags != null && flags.Contains("u");
			return new com.weldelia.ee.optim.IndexedFilterExpression(select, index, key, ac, unique);
		}

		/// <summary>
		/// Reading an indexedLookup element always ends in this XPathException asking for the
		/// stylesheet to be recompiled; no expression is returned.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		[IKVM.Attributes.LineNumberTable((System.UInt16) 88)]
		private static net.sf.saxon.expr.Expression loadIndexedLookup(net.sf.saxon.trans.PackageLoaderHE loader, net.sf.saxon.om.NodeInfo element)
		{
			System.String message = "indexedLookup expression is no longer supported: please recompile stylesheet";
			throw new net.sf.saxon.trans.XPathException(message);
		}

		/// <summary>
		/// Builds an insert expression: construction mode as an integer attribute, position from
		/// the "position" text, targets from the first child and source from the second.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		[IKVM.Attributes.LineNumberTable(new byte[]{42, 109, 118, 113, 104, 105})]
		private static net.sf.saxon.expr.Expression loadInsert(net.sf.saxon.trans.PackageLoaderHE loader, net.sf.saxon.om.NodeInfo element)
		{
			int method = loader.getIntegerAttribute(element, "constructionMode");
			int position = com.weldelia.ee.xtupdate.SaxonInsert.interpretPosition(element.getAttributeValue("", "position"));
			// The flags attribute must be present, since Contains is called on it without a null
			// check; "i" and "p" each set one constructor boolean independently, so "ip" sets
			// both.
			System.String flags = element.getAttributeValue("", "flags");
			net.sf.saxon.expr.Expression targets = loader.getFirstChildExpression(element);
			net.sf.saxon.expr.Expression source = loader.getSecondChildExpression(element);
			com.weldelia.ee.update.InsertExpression.akru();
			return new com.weldelia.ee.update.InsertExpression(targets, source, position, method, flags.Contains("i"), flags.Contains("p"));
		}

		/// <summary>
		/// Target and new-name expression come from the first two children; the last two
		/// constructor arguments are always null here.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		[IKVM.Attributes.LineNumberTable(new byte[]{51, 104, 104})]
		private static net.sf.saxon.expr.Expression loadRename(net.sf.saxon.trans.PackageLoaderHE loader, net.sf.saxon.om.NodeInfo element)
		{
			net.sf.saxon.expr.Expression target = loader.getFirstChildExpression(element);
			net.sf.saxon.expr.Expression newName = loader.getSecondChildExpression(element);
			return new com.weldelia.ee.update.RenameExpression(target, newName, null, null);
		}

		/// <summary>
		/// Target is the first child and the replacement the second; the "constructionMode" text
		/// goes through Validation.getCode and becomes the copyNamespaces argument.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		[IKVM.Attributes.LineNumberTable(new byte[]{57, 118, 104, 104})]
		private static net.sf.saxon.expr.Expression loadReplaceNodes(net.sf.saxon.trans.PackageLoaderHE loader, net.sf.saxon.om.NodeInfo element)
		{
			int copyNamespaces = net.sf.saxon.lib.Validation.getCode(element.getAttributeValue("", "constructionMode"));
			net.sf.saxon.expr.Expression target = loader.getFirstChildExpression(element);
			net.sf.saxon.expr.Expression replacement = loader.getSecondChildExpression(element);
			return new com.weldelia.ee.update.ReplaceNodeExpression(target, replacement, copyNamespaces);
		}

		/// <summary>
		/// Target comes from the first child and the new value expression from the second.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		[IKVM.Attributes.LineNumberTable(new byte[]{64, 104, 104})]
		private static net.sf.saxon.expr.Expression loadReplaceValue(net.sf.saxon.trans.PackageLoaderHE loader, net.sf.saxon.om.NodeInfo element)
		{
			net.sf.saxon.expr.Expression target = loader.getFirstChildExpression(element);
			net.sf.saxon.expr.Expression newValue = loader.getSecondChildExpression(element);
			return new com.weldelia.ee.update.ReplaceValueExpression(target, newValue);
		}

		/// <summary>
		/// Returns a one-element Block wrapping a StreamInstr, and registers one or two completion
		/// actions that the loader runs later to finish the instruction.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		[IKVM.Attributes.LineNumberTable(new byte[]{70, 107, 109, 109, 98, 109, 99, 109, 
			130, 114, 104, 104, 114, 127, 5, 147, 
			110, 142, 141, 114, 234, 70, 151, 245, 
			78})]
		private static net.sf.saxon.expr.Expression loadStream(net.sf.saxon.trans.PackageLoaderHE loader, net.sf.saxon.om.NodeInfo element)
		{
			// The licence check comes before any attribute is read.
			loader.needsEELicense("streaming");
			int validation = loader.getIntegerAttribute(element, "validation");
			// Int32.MinValue from getIntegerAttribute selects the default 4; any other value, such
			// as 2, is kept.
			int v = ((validation != System.Int32.MinValue)
				? validation
				: 4);
			net.sf.saxon.type.SchemaType schemaType = null;
			net.sf.saxon.om.StructuredQName tn = loader.getQNameAttribute(element, "schemaType");
			// A schemaType attribute sets the mode to 8 whatever the validation attribute gave,
			// and supplies the top-level type; without it the type stays null.
			if (tn != null)
			{
				schemaType = loader.getConfiguration().getSchemaType(tn);
				v = 8;
			}
			// A new ParseOptions is built from the configuration's parse options, and mode and
			// type are then set on this new object rather than on the configuration's own.
			net.sf.saxon.lib.ParseOptions options = new net.sf.saxon.lib.ParseOptions(loader.getConfiguration().getParseOptions());
			options.setSchemaValidationMode(v);
			options.setTopLevelType(schemaType);
			System.String flags = element.getAttributeValue("", "flags");
			// The "s" flag registers a SpaceStrippingAction that holds this same options object;
			// with flags absent or lacking "s", no stripping rule is set here.
			if (flags != null && flags.Contains("s"))
			{
				loader.addCompletionAction((net.sf.saxon.om.Action) new PackageLoaderEE.SpaceStrippingAction(options, loader));
			}
			net.sf.saxon.expr.Expression body = loader.getExpressionWithRole(element, "body");
			net.sf.saxon.expr.Expression href = loader.getExpressionWithRole(element, "href");
			com.weldelia.ee.stream.StreamInstr instr = new com.weldelia.ee.stream.StreamInstr(href, body, options);
			System.String accum = element.getAttributeValue("", "accum");
			// Accumulator names from the "accum" attribute are attached to the instruction through
			// the base loader's helper.
			net.sf.saxon.trans.PackageLoaderHE.processAccumulatorList(loader, instr, accum);
			net.sf.saxon.expr.instruct.Block.amcu();
			// The Block gives the instruction a container whose place in the tree
			// prepareStreamInstruction can find later, since the StreamInstr itself may be
			// replaced by a different expression.
			net.sf.saxon.expr.instruct.Block block = new net.sf.saxon.expr.instruct.Block(new net.sf.saxon.expr.Expression[]{instr});
			// The returned Block stays a placeholder until this action runs.
			loader.addCompletionAction((net.sf.saxon.om.Action) new PackageLoaderEE.StreamPreparationAction(instr, loader, block));
			return block;
		}

		/// <summary>
		/// Rebuilds a switch from the collation named by "coll", the common value expression, the
		/// default action, and one value/action pair per case child.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws("net.sf.saxon.trans.XPathException")]
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Synthetic)]
		[IKVM.Attributes.LineNumberTable(new byte[]{118, 102, 127, 2, 114, 114, 108, 112, 
			127, 2, 105, 115, 110, 115, 98, 103})]
		private static net.sf.saxon.expr.Expression loadSwitch(net.sf.saxon.trans.PackageLoaderHE loader, net.sf.saxon.om.NodeInfo element)
		{
			com.weldelia.ee.optim.SwitchExpression.SwitchCaseInfo info = new com.weldelia.ee.optim.SwitchExpression.SwitchCaseInfo();
			info.collation = loader.getConfiguration().getCollation(element.getAttributeValue("", "coll"));
			info.commonlhs = loader.getExpressionWithRole(element, "value");
			info.defaultAction = loader.getExpressionWithRole(element, "default");
			// Only children named case in the export namespace are visited; other children are
			// skipped.
			net.sf.saxon.pattern.NameTest nameTest = new net.sf.saxon.pattern.NameTest(1, "http://ns.weldelia.com/xslt/export", "case", loader.getConfiguration().getNamePool());
			java.util.Iterator iter = element.children((java.util.function.Predicate) nameTest).iterator();
			while (iter.hasNext())
			{
				net.sf.saxon.om.NodeInfo cas = (net.sf.saxon.om.NodeInfo) iter.next();
				// Each case's first child must be a Literal holding an atomic value, or the casts
				// throw InvalidCastException.
				net.sf.saxon.expr.Expression casVal = loader.getFirstChildExpression(cas);
				net.sf.saxon.value.AtomicValue av = (net.sf.saxon.value.AtomicValue) ((net.sf.saxon.expr.Literal) casVal).getValue();
				// Values and actions are appended in the same loop, so entry i of values matches
				// entry i of actions.
				info.values.add(av);
				info.actions.add(loader.getSecondChildExpression(cas));
			}
			// The index is built once after every case has been added; with no case children it is
			// built over empty lists.
			info.makeIndex();
			return new com.weldelia.ee.optim.SwitchExpression(info);
		}

		/// <summary>
		/// Chooses a StreamableUserFunction when the flags contain any of A, I, F, S, D or C, such
		/// as "pA" or "S"; flags such as "p" go to the base class.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]{160, 75, 109, 136})]
		protected internal override net.sf.saxon.expr.instruct.UserFunction makeFunction(System.String flags)
		{
			// The pattern is anchored with .* on both sides, so it is a search for one of those
			// letters anywhere; flags must be non-null, because Regex.IsMatch throws
			// ArgumentNullException on null input.
			if (System.Text.RegularExpressions.Regex.IsMatch(flags, "\\A.*[AIFSDC].*\\z"))
			{
				return new com.weldelia.ee.stream.StreamableUserFunction();
			}
			return base.makeFunction(flags);
		}

		/// <summary>
		/// Calls PackageLoaderPE.alfs first, then puts twelve loaders into the shared
		/// PackageLoaderHE.apof table, each under its own string key.
		/// </summary>
		[IKVM.Attributes.LineNumberTable(new byte[]{159, 132, 69, 250, 74, 250, 69, 250, 
			76, 250, 72, 250, 76, 218, 250, 73, 
			250, 70, 250, 71, 250, 70, 250, 112, 
			250, 82})]
		static PackageLoaderEE()
		{
			com.weldelia.trans.PackageLoaderPE.alfs();
			net.sf.saxon.trans.PackageLoaderHE.apof.put((object) "copyModify", (object) new PackageLoaderEE.CopyModifyLoader());
			net.sf.saxon.trans.PackageLoaderHE.apof.put((object) "delete", (object) new PackageLoaderEE.DeleteLoader());
			net.sf.saxon.trans.PackageLoaderHE.apof.put((object) "gcEE", (object) new PackageLoaderEE.GeneralComparisonLoader());
			net.sf.saxon.trans.PackageLoaderHE.apof.put((object) "indexedFilter", (object) new PackageLoaderEE.IndexedFilterLoader());
			net.sf.saxon.trans.PackageLoaderHE.apof.put((object) "indexedFilter2", (object) new PackageLoaderEE.IndexedFilter2Loader());
			// Kept in the table so such elements reach loadIndexedLookup and fail with its
			// message.
			net.sf.saxon.trans.PackageLoaderHE.apof.put((object) "indexedLookup", (object) new PackageLoaderEE.IndexedLookupLoader());
			net.sf.saxon.trans.PackageLoaderHE.apof.put((object) "insert", (object) new PackageLoaderEE.InsertLoader());
			net.sf.saxon.trans.PackageLoaderHE.apof.put((object) "rename", (object) new PackageLoaderEE.RenameLoader());
			net.sf.saxon.trans.PackageLoaderHE.apof.put((object) "replaceNodes", (object) new PackageLoaderEE.ReplaceNodesLoader());
			net.sf.saxon.trans.PackageLoaderHE.apof.put((object) "replaceValue", (object) new PackageLoaderEE.ReplaceValueLoader());
			net.sf.saxon.trans.PackageLoaderHE.apof.put((object) "stream", (object) new PackageLoaderEE.StreamLoader());
			net.sf.saxon.trans.PackageLoaderHE.apof.put((object) "switch", (object) new PackageLoaderEE.SwitchLoader());
		}

		/// <summary>
		/// Completion action that holds the options and loader from loadStream until the loader
		/// calls doAction.
		/// </summary>
		private sealed class SpaceStrippingAction : net.sf.saxon.om.Action
		{
			private readonly net.sf.saxon.lib.ParseOptions options;
			private readonly net.sf.saxon.trans.PackageLoaderHE loader;

			internal SpaceStrippingAction(net.sf.saxon.lib.ParseOptions options, net.sf.saxon.trans.PackageLoaderHE loader)
			{
				this.options = options;
				this.loader = loader;
			}

			public void doAction()
			{
				PackageLoaderEE.applySpaceStripping(options, loader);
			}
		}

		/// <summary>
		/// Completion action that keeps the StreamInstr, the loader and the wrapping Block together
		/// so prepareStreamInstruction can run when the loader calls doAction.
		/// </summary>
		private sealed class StreamPreparationAction : net.sf.saxon.om.Action
		{
			private readonly com.weldelia.ee.stream.StreamInstr instr;
			private readonly net.sf.saxon.trans.PackageLoaderHE loader;
			private readonly net.sf.saxon.expr.instruct.Block block;

			internal StreamPreparationAction(com.weldelia.ee.stream.StreamInstr instr, net.sf.saxon.trans.PackageLoaderHE loader, net.sf.saxon.expr.instruct.Block block)
			{
				this.instr = instr;
				this.loader = loader;
				this.block = block;
			}

			public void doAction()
			{
				PackageLoaderEE.prepareStreamInstruction(instr, loader, block);
			}
		}

		/// <summary>
		/// Each loader class below only forwards loadFrom to the matching static method; the table
		/// holds the single instance made in the static constructor.
		/// </summary>
		private sealed class CopyModifyLoader : net.sf.saxon.trans.PackageLoaderHE.ExpressionLoader
		{
			internal CopyModifyLoader()
			{
			}

			public net.sf.saxon.expr.Expression loadFrom(net.sf.saxon.trans.PackageLoaderHE loader, net.sf.saxon.om.NodeInfo element)
			{
				return PackageLoaderEE.loadCopyModify(loader, element);
			}
		}

		private sealed class DeleteLoader : net.sf.saxon.trans.PackageLoaderHE.ExpressionLoader
		{
			internal DeleteLoader()
			{
			}

			public net.sf.saxon.expr.Expression loadFrom(net.sf.saxon.trans.PackageLoaderHE loader, net.sf.saxon.om.NodeInfo element)
			{
				return PackageLoaderEE.loadDelete(loader, element);
			}
		}

		private sealed class GeneralComparisonLoader : net.sf.saxon.trans.PackageLoaderHE.ExpressionLoader
		{
			internal GeneralComparisonLoader()
			{
			}

			public net.sf.saxon.expr.Expression loadFrom(net.sf.saxon.trans.PackageLoaderHE loader, net.sf.saxon.om.NodeInfo element)
			{
				return PackageLoaderEE.loadGeneralComparison(loader, element);
			}
		}

		private sealed class IndexedFilterLoader : net.sf.saxon.trans.PackageLoaderHE.ExpressionLoader
		{
			internal IndexedFilterLoader()
			{
			}

			public net.sf.saxon.expr.Expression loadFrom(net.sf.saxon.trans.PackageLoaderHE loader, net.sf.saxon.om.NodeInfo element)
			{
				return PackageLoaderEE.loadIndexedFilter(loader, element);
			}
		}

		private sealed class IndexedFilter2Loader : net.sf.saxon.trans.PackageLoaderHE.ExpressionLoader
		{
			internal IndexedFilter2Loader()
			{
			}

			public net.sf.saxon.expr.Expression loadFrom(net.sf.saxon.trans.PackageLoaderHE loader, net.sf.saxon.om.NodeInfo element)
			{
				return PackageLoaderEE.loadIndexedFilter2(loader, element);
			}
		}

		/// <summary>
		/// Registered under "indexedLookup" even though loadIndexedLookup only throws.
		/// </summary>
		private sealed class IndexedLookupLoader : net.sf.saxon.trans.PackageLoaderHE.ExpressionLoader
		{
			internal IndexedLookupLoader()
			{
			}

			public net.sf.saxon.expr.Expression loadFrom(net.sf.saxon.trans.PackageLoaderHE loader, net.sf.saxon.om.NodeInfo element)
			{
				return PackageLoaderEE.loadIndexedLookup(loader, element);
			}
		}

		private sealed class InsertLoader : net.sf.saxon.trans.PackageLoaderHE.ExpressionLoader
		{
			internal InsertLoader()
			{
			}

			public net.sf.saxon.expr.Expression loadFrom(net.sf.saxon.trans.PackageLoaderHE loader, net.sf.saxon.om.NodeInfo element)
			{
				return PackageLoaderEE.loadInsert(loader, element);
			}
		}

		private sealed class RenameLoader : net.sf.saxon.trans.PackageLoaderHE.ExpressionLoader
		{
			internal RenameLoader()
			{
			}

			public net.sf.saxon.expr.Expression loadFrom(net.sf.saxon.trans.PackageLoaderHE loader, net.sf.saxon.om.NodeInfo element)
			{
				return PackageLoaderEE.loadRename(loader, element);
			}
		}

		private sealed class ReplaceNodesLoader : net.sf.saxon.trans.PackageLoaderHE.ExpressionLoader
		{
			internal ReplaceNodesLoader()
			{
			}

			public net.sf.saxon.expr.Expression loadFrom(net.sf.saxon.trans.PackageLoaderHE loader, net.sf.saxon.om.NodeInfo element)
			{
				return PackageLoaderEE.loadReplaceNodes(loader, element);
			}
		}

		private sealed class ReplaceValueLoader : net.sf.saxon.trans.PackageLoaderHE.ExpressionLoader
		{
			internal ReplaceValueLoader()
			{
			}

			public net.sf.saxon.expr.Expression loadFrom(net.sf.saxon.trans.PackageLoaderHE loader, net.sf.saxon.om.NodeInfo element)
			{
				return PackageLoaderEE.loadReplaceValue(loader, element);
			}
		}

		/// <summary>
		/// Reached through the "stream" key; the expression it returns is the placeholder Block
		/// from loadStream.
		/// </summary>
		private sealed class StreamLoader : net.sf.saxon.trans.PackageLoaderHE.ExpressionLoader
		{
			internal StreamLoader()
			{
			}

			public net.sf.saxon.expr.Expression loadFrom(net.sf.saxon.trans.PackageLoaderHE loader, net.sf.saxon.om.NodeInfo element)
			{
				return PackageLoaderEE.loadStream(loader, element);
			}
		}

		private sealed class SwitchLoader : net.sf.saxon.trans.PackageLoaderHE.ExpressionLoader
		{
			internal SwitchLoader()
			{
			}

			public net.sf.saxon.expr.Expression loadFrom(net.sf.saxon.trans.PackageLoaderHE loader, net.sf.saxon.om.NodeInfo element)
			{
				return PackageLoaderEE.loadSwitch(loader, element);
			}
		}
	}
}
