/*
 * Implements the rename updating expression, which takes a target node expression and a name
 * expression. Instead of renaming at once, it adds a RenameAction to a pending update list. The
 * namespace resolver and default namespace captured at construction resolve string names.
 * typeCheck narrows the target to one node and the name to atomic values, and rejects name types
 * disjoint from string, QName and untypedAtomic. evaluatePendingUpdates checks the node kind,
 * builds a FingerprintedQName, tests it against the parent's in-scope namespaces and queues the
 * action.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;


namespace com.weldelia.ee.update
{
	public class RenameExpression:com.weldelia.ee.update.BasicUpdatingExpression
	{
		/// <summary>
		/// Role code passed to each RoleDiagnostic built in typeCheck.
		/// </summary>
		private const int UPDATING_ROLE = 10;

		private net.sf.saxon.om.NamespaceResolver nsContext;

		private System.String defaultNamespace;

		private net.sf.saxon.expr.Operand nameOp;

		private net.sf.saxon.expr.Operand targetOp;
		
		[LineNumberTable(new byte[]{159, 177, 104, 114, 114, 103, 115})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RenameExpression(net.sf.saxon.expr.Expression target, net.sf.saxon.expr.Expression name, net.sf.saxon.om.NamespaceResolver nsContext, System.String defaultNamespace):base()
		{
			nameOp = new net.sf.saxon.expr.Operand(this, name, net.sf.saxon.expr.OperandRole.SINGLE_ATOMIC);
			targetOp = new net.sf.saxon.expr.Operand(this, target, net.sf.saxon.expr.OperandRole.SINGLE_NODE);
			this.nsContext = nsContext;
			// A null default namespace becomes the empty string, so the uri.Length checks later
			// never meet null from this source.
			this.defaultNamespace = defaultNamespace == null?"":defaultNamespace;
		}
		
		[LineNumberTable((ushort)43)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual net.sf.saxon.expr.Expression getTargetExp()
		{
			return targetOp.getChildExpression();
		}
		
		[LineNumberTable(new byte[]{159, 189, 110})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void  setTargetExp(net.sf.saxon.expr.Expression targetExpression)
		{
			targetOp.setChildExpression(targetExpression);
		}
		
		[LineNumberTable((ushort)51)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual net.sf.saxon.expr.Expression getNameExp()
		{
			return nameOp.getChildExpression();
		}
		
		[LineNumberTable(new byte[]{5, 110})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void  setNameExp(net.sf.saxon.expr.Expression nameExpression)
		{
			nameOp.setChildExpression(nameExpression);
		}
		
		[IKVM.Attributes.Signature("()Ljava/lang/Iterable<Lnet/sf/saxon/expr/Operand;>;")]
		[LineNumberTable((ushort)70)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override java.lang.Iterable operands()
		{
			// Target comes before name, the same order in which export writes them.
			return operandList(new net.sf.saxon.expr.Operand[]{targetOp, nameOp});
		}
		
		[LineNumberTable(new byte[]{49, 232, 69, 109, 110, 107, 153, 110, 107, 217, 142, 107, 121, 108, 109, 124, 116, 108, 108, 108, 104, 109, 136})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new System.String[]{"net.sf.saxon.trans.XPathException"})]
		public override net.sf.saxon.expr.Expression typeCheck(net.sf.saxon.expr.parser.ExpressionVisitor visitor, net.sf.saxon.expr.parser.ContextItemStaticInfo contextInfo)
		{
			// Children are checked first so that the static checks below work on their refined
			// types.
			typeCheckChildren(visitor, contextInfo);
			net.sf.saxon.expr.parser.TypeChecker tc = visitor.getConfiguration().getTypeChecker(false);
			net.sf.saxon.expr.parser.RoleDiagnostic role = new net.sf.saxon.expr.parser.RoleDiagnostic(UPDATING_ROLE, "insert", 1);
			role.setErrorCode("XUDY0027");
			// The target is checked twice. The first check, against a node sequence, reports
			// non-node values with XUDY0027. The second, against exactly one node, reports a wrong
			// count with XUTY0012.
			setTargetExp(tc.staticTypeCheck(getTargetExp(), net.sf.saxon.value.SequenceType.NODE_SEQUENCE, role, visitor));
			role = new net.sf.saxon.expr.parser.RoleDiagnostic(UPDATING_ROLE, "rename", 0);
			role.setErrorCode("XUTY0012");
			setTargetExp(tc.staticTypeCheck(getTargetExp(), net.sf.saxon.value.SequenceType.SINGLE_NODE, role, visitor));
			role = new net.sf.saxon.expr.parser.RoleDiagnostic(UPDATING_ROLE, "rename", 1);
			role.setErrorCode("XPTY0004");
			setNameExp(tc.staticTypeCheck(getNameExp(), net.sf.saxon.value.SequenceType.ATOMIC_SEQUENCE, role, visitor));
			net.sf.saxon.type.TypeHierarchy th = visitor.getConfiguration().getTypeHierarchy();
			net.sf.saxon.type.ItemType nameType = getNameExp().getItemType();
			// Only a type disjoint from all three is rejected here. For example, xs:integer fails,
			// while xs:anyAtomicType overlaps string and passes, leaving the runtime type test in
			// evaluatePendingUpdates to decide.
			if (th.relationship(nameType, net.sf.saxon.type.BuiltInAtomicType.STRING) == net.sf.saxon.type.Affinity.DISJOINT && th.relationship(nameType, net.sf.saxon.type.BuiltInAtomicType.QNAME) == net.sf.saxon.type.Affinity.DISJOINT && th.relationship(nameType, net.sf.saxon.type.BuiltInAtomicType.UNTYPED_ATOMIC) == net.sf.saxon.type.Affinity.DISJOINT)
			{
				net.sf.saxon.trans.XPathException err = new net.sf.saxon.trans.XPathException("The new name must be a string, QName, or untypedAtomic");
				err.setErrorCode("XPTY0004");
				err.setIsTypeError(true);
				err.setLocation(getLocation());
				throw err;
			}
			return this;
		}



		[LineNumberTable(new byte[]{93, 127, 11, 103})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override net.sf.saxon.expr.Expression copy(net.sf.saxon.expr.parser.RebindingMap rebindings)
		{
			// Both children are copied with the same rebindings; the resolver and default
			// namespace are passed as the same references.
			RenameExpression exp = new RenameExpression(getTargetExp().copy(rebindings), getNameExp().copy(rebindings), nsContext, defaultNamespace);
			net.sf.saxon.expr.parser.ExpressionTool.copyLocationInfo(this, exp);
			return exp;
		}
		
		[LineNumberTable(new byte[]{106, 109, 108, 108, 103})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new System.String[]{"net.sf.saxon.trans.XPathException"})]
		public override void  export(net.sf.saxon.trace.ExpressionPresenter @out)
		{
			@out.startElement("rename", this);
			getTargetExp().export(@out);
			getNameExp().export(@out);
			@out.endElement();
		}
		
		[LineNumberTable(new byte[]{121, 114, 104, 144, 108, 135, 103, 108, 144, 108, 231, 69, 211, 
			108, 146, 123, 102, 250, 69, 226, 60, 98, 127, 19, 104, 136, 105, 149, 112, 100, 
			127, 14, 104, 168, 110, 110, 206, 144, 108, 108, 104, 104, 109, 168, 169, 135, 
			142, 135, 100, 116, 108, 108, 104, 104, 109, 232, 69, 141, 99, 100, 106, 100, 131, 
			119, 105, 108, 120, 108, 108, 104, 104, 109, 232, 69, 106, 104, 255, 2, 69, 226, 
			60, 98, 109, 104, 136})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new System.String[]{"net.sf.saxon.trans.XPathException"})]
		public override void  evaluatePendingUpdates(net.sf.saxon.expr.XPathContext context, net.sf.saxon.expr.PendingUpdateList pul)
		{
			// A null or non-mutable result fails the is-test and raises SXUP0081, because only a
			// MutableNodeInfo can be renamed.
			net.sf.saxon.om.NodeInfo targetNode = (net.sf.saxon.om.NodeInfo) getTargetExp().evaluateItem(context);
			if (!(targetNode is net.sf.saxon.om.MutableNodeInfo))
			{
				net.sf.saxon.trans.XPathException err = new net.sf.saxon.trans.XPathException("Node to be renamed is not an updateable node", "SXUP0081");
				err.setLocation(getLocation());
				throw err;
			}
			// Only elements, attributes and processing instructions are accepted; other kinds,
			// such as text or comment nodes, raise XUTY0012.
			switch (targetNode.getNodeKind())
			{
				
				case net.sf.saxon.type.Type.ELEMENT: 
				case net.sf.saxon.type.Type.ATTRIBUTE: 
				case net.sf.saxon.type.Type.PROCESSING_INSTRUCTION: 
					break;
				
				default: 
				{
					net.sf.saxon.trans.XPathException err = new net.sf.saxon.trans.XPathException("Node to be renamed is not an element, attribute, or processing-instruction", "XUTY0012");
					err.setLocation(getLocation());
					throw err;
				}
				
			}
			net.sf.saxon.value.AtomicValue nameVal = (net.sf.saxon.value.AtomicValue) getNameExp().evaluateItem(context);
			System.String prefix;
			System.String local;
			System.String uri;
			// String values are parsed lexically: 'p:item' gives prefix 'p' and local 'item'. A
			// malformed name raises XQDY0074.
			if (nameVal is net.sf.saxon.value.StringValue)
			{
				java.lang.CharSequence lex = nameVal.getStringValueCS();
				
				System.String[] q;
				try
				{
					q = net.sf.saxon.om.NameChecker.getQNameParts(lex);
				}
				catch (net.sf.saxon.om.QNameException err)
				{
					net.sf.saxon.trans.XPathException invalid = new net.sf.saxon.trans.XPathException("Invalid node name. " + err.getMessage(), "XQDY0074", getLocation());
					invalid.setXPathContext(context);
					throw invalid;
				}
				
				prefix = q[0];
				local = q[1];
				if (prefix.Length == 0)
				{
					// An unprefixed string name takes the default namespace only for elements. For
					// an attribute, 'item' gets uri "".
					uri = (targetNode.getNodeKind() == net.sf.saxon.type.Type.ELEMENT?defaultNamespace:"");
				}
				else
				{
					// Prefixes resolve through the static namespace context captured at
					// construction, not through the target's own bindings. An unknown prefix
					// raises XQDY0074.
					uri = nsContext.getURIForPrefix(prefix, true);
					if (uri == null)
					{
						net.sf.saxon.trans.XPathException undeclared = new net.sf.saxon.trans.XPathException("Undeclared prefix in new node name: " + prefix, "XQDY0074", getLocation());
						undeclared.setXPathContext(context);
						throw undeclared;
					}
				}
				
			}
			else if (nameVal is net.sf.saxon.value.QNameValue)
			{
				// A QName value already carries its URI and prefix, so no lookup is needed.
				local = ((net.sf.saxon.value.QNameValue) nameVal).getLocalName();
				uri = ((net.sf.saxon.value.QNameValue) nameVal).getNamespaceURI();
				prefix = ((net.sf.saxon.value.QNameValue) nameVal).getPrefix();
			}
			else
			{
				net.sf.saxon.trans.XPathException err = new net.sf.saxon.trans.XPathException("Computed element name has incorrect type");
				err.setErrorCode("XPTY0004");
				err.setIsTypeError(true);
				err.setXPathContext(context);
				err.setLocation(getLocation());
				throw err;
			}
			// A name in no namespace cannot keep a prefix, so the prefix is cleared whenever the
			// URI is empty.
			if (uri.Length == 0)
			{
				prefix = "";
			}
			// The reserved prefix xmlns is replaced by x-xmlns, so the new name never binds it.
			if (prefix.Equals("xmlns"))
			{
				prefix = "x-xmlns";
			}
			// This runs after the prefix reset, so in effect it fails only when the URI is
			// non-empty. For example, 'p:target' with p bound to a namespace raises XUDY0025.
			if (targetNode.getNodeKind() == net.sf.saxon.type.Type.PROCESSING_INSTRUCTION && (prefix.Length > 0 || uri.Length > 0))
			{
				net.sf.saxon.trans.XPathException err = new net.sf.saxon.trans.XPathException("Processing instruction cannot be in a namespace");
				err.setErrorCode("XUDY0025");
				err.setIsTypeError(true);
				err.setXPathContext(context);
				err.setLocation(getLocation());
				throw err;
			}
			net.sf.saxon.om.FingerprintedQName newNodeNameCode = new net.sf.saxon.om.FingerprintedQName(prefix, uri, local);
			// The namespace check uses the element itself for an element and the owning element
			// for an attribute. It is skipped for a processing instruction, or for an attribute
			// with no parent, because parent is null.
			net.sf.saxon.om.NodeInfo parent = targetNode;
			switch (targetNode.getNodeKind())
			{
				
				case net.sf.saxon.type.Type.ATTRIBUTE: 
					parent = targetNode.getParent();
					break;
				
				case net.sf.saxon.type.Type.PROCESSING_INSTRUCTION: 
					parent = null;
					break;
				}
			if (parent != null)
			{
				// Unprefixed attributes are skipped because they never take the default namespace.
				// Elements are always checked, so an empty prefix is compared against the default
				// namespace binding.
				if (targetNode.getNodeKind() == net.sf.saxon.type.Type.ELEMENT || prefix.Length != 0)
				{
					net.sf.saxon.om.NamespaceMap nsmap = parent.getAllNamespaces();
					System.String boundUri = nsmap.getURIForPrefix(prefix, true);
					if (boundUri != null)
					{
						// A binding to the empty URI or to the same URI is allowed. If prefix p is
						// bound to URI A, a new name p:x in URI B raises XUDY0023.
						if (boundUri.Length != 0 && !boundUri.Equals(uri))
						{
							net.sf.saxon.trans.XPathException err = new net.sf.saxon.trans.XPathException("New name conflicts with existing namespace binding");
							err.setErrorCode("XUDY0023");
							err.setIsTypeError(true);
							err.setXPathContext(context);
							err.setLocation(getLocation());
							throw err;
						}
					}
				}
			}
			try
			{
				// The rename is only queued here and the tree is unchanged until the action's
				// apply runs. Errors raised while adding it receive this expression's location and
				// context, unless they already have them.
				com.weldelia.ee.update.RenameAction ra = new com.weldelia.ee.update.RenameAction(targetNode, newNodeNameCode);
				ra.setOriginator(this);
				((com.weldelia.ee.update.PendingUpdateListImpl) pul).add(ra);
			}
			catch (net.sf.saxon.trans.XPathException err)
			{
				err.maybeSetLocation(getLocation());
				err.maybeSetContext(context);
				throw err;
			}
		}
		
		public override System.String getExpressionName()
		{
			return "rename";
		}
	}
}
