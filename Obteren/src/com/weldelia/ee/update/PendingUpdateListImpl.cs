using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace com.weldelia.ee.update
{
	using PackageData = net.sf.saxon.expr.PackageData;
	using Expression = net.sf.saxon.expr.Expression;
	using PendingUpdateList = net.sf.saxon.expr.PendingUpdateList;
	using SimpleType = net.sf.saxon.type.SimpleType;
	using XPathContext = net.sf.saxon.expr.XPathContext;
	using Navigator = net.sf.saxon.tree.util.Navigator;
	using Function = java.util.function.Function;
	using Saxon = net.sf.saxon.Configuration;
	using AttributeInfo = net.sf.saxon.om.AttributeInfo;
	using AttributeMap = net.sf.saxon.om.AttributeMap;
	using FingerprintedQName = net.sf.saxon.om.FingerprintedQName;
	using MutableDocumentInfo = net.sf.saxon.om.MutableDocumentInfo;
	using MutableNodeInfo = net.sf.saxon.om.MutableNodeInfo;
	using NameOfNode = net.sf.saxon.om.NameOfNode;
	using NamespaceBinding = net.sf.saxon.om.NamespaceBinding;
	using NamespaceMap = net.sf.saxon.om.NamespaceMap;
	using NodeInfo = net.sf.saxon.om.NodeInfo;
	using NodeName = net.sf.saxon.om.NodeName;
	using SameNameTest = net.sf.saxon.pattern.SameNameTest;
	using XPathException = net.sf.saxon.trans.XPathException;
	using AxisIterator = net.sf.saxon.tree.iter.AxisIterator;
	using IntHashMap = net.sf.saxon.z.IntHashMap;
	using InSituValidator = com.weldelia.ee.validate.InSituValidator;

	/// <summary>
	/// This class contains a list of pending updates, defined as a result of executing
	/// an XQuery Update query.
	/// </summary>
	public class PendingUpdateListImpl : PendingUpdateList
	{
		private Saxon config;

		// the list of updates held within this object, keyed by phase
		private IntHashMap lists;

		// the set of DocumentInfo objects affected by updates. It is up to the apply()
		// method to rebuild the indexes on these objects.
		private java.util.Set affectedTrees;

		// The set of all nodes that have been renamed. Saxon doesn't allow a node to be
		// renamed more than once.
		private ISet<NodeInfo> renamedNodes;

		// The set of nodes that have been replaced using replaceNode or replaceElementContent. Saxon
		// allows this to be done only once for each node.

		private ISet<NodeInfo> replacedNodes;

		// The set of nodes where the string value has been replaced using replaceValue. Saxon allows
		// this to be done only once for each node.
		private ISet<NodeInfo> replacedValueNodes;

		// Map whose keys are NodeInfo objects giving the element node affected by insertion of namespace
		// bindings, either as the target of an insert-namespaces primitive or as the parent of an
		// element or attribute being inserted, and whose values are the aggregatedNamespaceBindings
		// being created for that node.

		private java.util.Map newNamespaceBindings;

		// Set of URIs that have been used as the target of a put() action.
		private ISet<string> putURIs;

		// The set of NodeInfo objects (in practice these will always be elements) against which attribute updates
		// are registered. This map will typically contain a single entry, because the XDM data model allows
		// an element to have only one attribute with a given QName. However, if multiple root elements are
		// inserted, the map will have more than one entry.

		private java.util.Map attributeActions;

		// the set of packages that contain code that has created updates in this pending update list
		private ISet<PackageData> packages;

		/// <summary>
		/// Create a PendingUpdateList
		/// </summary>
		public PendingUpdateListImpl(Saxon config)
		{
			this.config = config;
			lists = new IntHashMap(7);
			affectedTrees = new java.util.HashSet();
			renamedNodes = new HashSet<NodeInfo>();
			replacedNodes = new HashSet<NodeInfo>();
			replacedValueNodes = new HashSet<NodeInfo>();
			newNamespaceBindings = new java.util.HashMap();
			putURIs = new HashSet<string>();
			attributeActions = new java.util.HashMap();
			packages = new HashSet<PackageData>();
		}

		/// <summary>
		/// Adapts a Java Iterable for use in a C# foreach. Each element is cast to T, so an element
		/// of another type throws InvalidCastException.
		/// </summary>
		private static IEnumerable<T> iterate<T>(java.lang.Iterable iterable)
		{
			java.util.Iterator it = iterable.iterator();
			while (it.hasNext())
			{
				yield return (T)it.next();
			}
		}

		/// <summary>
		/// Add an action to the pending updates, either by adding an item to an existing list,
		/// or by creating a new list
		/// </summary>
		/// <param name="action">the action to be added</param>
		/// <exception cref="XPathException">if there is already an action on the same node
		/// that conflicts with the one being added</exception>

		public virtual void add(PendingUpdateAction action)
		{
			int phase = action.getApplyPhase();
			if (lists.get(phase) == null)
			{
				lists.put(phase, new java.util.ArrayList(4));
			}

			if (action is RenameAction)
			{
				bool added = renamedNodes.Add(action.getTargetNode());

				if (!added)
				{
					throw conflict("rename", "XUDY0015", action.getTargetNode());
				}

				NodeName nn = ((RenameAction)action).getNewName();
				NamespaceBinding newBinding = new NamespaceBinding(nn.getPrefix(), nn.getURI());
				NodeInfo target = action.getTargetNode();
				int kind = target.getNodeKind();
				if (kind == net.sf.saxon.type.Type.ATTRIBUTE)
				{
					NodeInfo parent = target.getParent();
					addAttributeAction(parent, action);
					target = parent;
				}
				else if (kind == net.sf.saxon.type.Type.PROCESSING_INSTRUCTION)
				{
					target = null;
				}
				checkForNamespaceConflict(target, kind, newBinding, action);

				// Attribute renames are queued per element in attributeActions (added above), not
				// in the phase list, so the temporary-name logic in applyAttributeActions can
				// apply them.
				if (!(kind == net.sf.saxon.type.Type.ATTRIBUTE))
				{
					((java.util.List)lists.get(phase)).add(action);
				}

			}
			else if (action is ReplaceNodeAction)
			{
				bool replaced = replacedNodes.Add(action.getTargetNode());
				if (!replaced)
				{
					throw conflict("replace", "XUDY0016", action.getTargetNode());
				}
				((java.util.List)lists.get(phase)).add(action);

			}
			else if (action is ReplaceAttributeAction)
			{
				NodeInfo element = action.getTargetNode();
				NodeInfo oldAttribute = ((ReplaceAttributeAction)action).getOldAttribute();
				bool replaced = replacedNodes.Add(oldAttribute);
				if (!replaced)
				{
					throw conflict("replace", "XUDY0016", oldAttribute);
				}

				addAttributeAction(element, action);

				// check new attributes for names that duplicate existing attributes
				SameNameTest test = new SameNameTest(oldAttribute);
				AttributeMap atts = ((ReplaceAttributeAction)action).getNewAttributes();
				foreach (AttributeInfo att in iterate<AttributeInfo>(atts))
				{
					// The replacement attribute with the same name as the old one reuses a binding
					// that already exists; only other names can add a new prefix binding.
					if (!test.matches(att.getNodeName().getStructuredQName()))
					{
						NamespaceBinding newBinding = new NamespaceBinding(att.getNodeName().getPrefix(), att.getNodeName().getURI());
						checkForNamespaceConflict(element, net.sf.saxon.type.Type.ATTRIBUTE, newBinding, action);
					}
				}

			}
			else if (action is ReplaceValueAction)
			{
				bool replaced = replacedValueNodes.Add(action.getTargetNode());
				if (!replaced)
				{
					throw conflict("replace the value of", "XUDY0017", action.getTargetNode());
				}
				((java.util.List)lists.get(phase)).add(action);

			}
			else if (action is InsertAttributeAction)
			{
				NodeName nn = ((InsertAttributeAction)action).getAttributeName();
				NamespaceBinding newBinding = new NamespaceBinding(nn.getPrefix(), nn.getURI());
				NodeInfo element = action.getTargetNode();
				addAttributeAction(element, action);

				checkForNamespaceConflict(element, net.sf.saxon.type.Type.ATTRIBUTE, newBinding, action);

			}
			else if (action is InsertAction)
			{
				((java.util.List)lists.get(phase)).add(action);

			}
			else if (action is DeleteAction)
			{
				NodeInfo target = action.getTargetNode();
				// Attribute deletes are grouped under their element so deletes run before inserts
				// and renames on that element. An attribute with no parent has no element to group
				// under, so nothing is recorded for it.
				if (target.getNodeKind() == net.sf.saxon.type.Type.ATTRIBUTE)
				{
					NodeInfo parent = target.getParent();
					if (parent != null)
					{
						addAttributeAction(parent, action);
					}
				}
				else
				{
					((java.util.List)lists.get(phase)).add(action);
				}

			}
			else if (action is PutAction)
			{
				((java.util.List)lists.get(phase)).add(action);

			}
			// The package of every action is remembered so each package's key indexes can be
			// cleared for the trees that change.
			packages.Add(action.getOriginator().getPackageData());
		}

		/// <exception cref="XPathException"/>
		private XPathException conflict(string verb, string code, NodeInfo node)
		{
			int kind = node.getNodeKind();
			string nodeType = net.sf.saxon.pattern.NodeKindTest.toString(kind);
			if (kind == net.sf.saxon.type.Type.ELEMENT)
			{
				nodeType = net.sf.saxon.trans.Err.wrap(node.getDisplayName(), net.sf.saxon.trans.Err.ELEMENT) + " " + nodeType;
			}
			else if (kind == net.sf.saxon.type.Type.ATTRIBUTE)
			{
				nodeType = net.sf.saxon.trans.Err.wrap(node.getDisplayName(), net.sf.saxon.trans.Err.ATTRIBUTE) + " " + nodeType;
			}
			string message = "Update conflict: two attempts to " + verb + " the same " + nodeType + " node";
			// A line number of -1 means no location is known, so the location suffix is left off.
			if (node.getLineNumber() != -1)
			{
				message += ". Node at line " + node.getLineNumber() + " of " + node.getSystemId();
			}
			return new XPathException(message, code);
		}

		/// <exception cref="XPathException"/>
		private void addAttributeAction(NodeInfo element, PendingUpdateAction action)
		{
			// A single NewActionList instance creates an empty list the first time an element is
			// seen; later actions on that element are appended to the same list.
			java.util.List actions = (java.util.List)attributeActions.computeIfAbsent(element, new NewActionList());
			actions.add(action);
			packages.Add(action.getOriginator().getPackageData());
		}

		/// <exception cref="XPathException"/>
		private void checkForNamespaceConflict(NodeInfo target, int kind, NamespaceBinding binding, PendingUpdateAction action)
		{
			if (target == null)
			{
				// can happen only if we were renaming a processing instruction: no namespace issues can arise
				return;
			}
			// An attribute with no prefix is in no namespace and binds nothing. Element names are
			// always checked, even with an empty prefix, because they bind the default namespace.
			if (kind == net.sf.saxon.type.Type.ELEMENT || binding.getPrefix().Length != 0)
			{
				// note, we ignore attempts to create a namespace undeclaration on an element (applies to no namespace, xmlns=""), because it's sometimes painful
				// to do this and it seems fairly harmless.
				string prefix = binding.getPrefix();
				string uri = binding.getURI();
				NamespaceMap bindings = target.getAllNamespaces();
				string uriFromParent = bindings.getURI(prefix);
				// An existing binding to the empty URI is ignored, so an undeclaration in scope
				// does not count as a conflict.
				if (uriFromParent != null && uriFromParent.Length != 0 && !uriFromParent.Equals(uri))
				{
					XPathException err = new XPathException("An update action creates a namespace binding that conflicts with an existing namespace binding on the same target element");
					err.setErrorCode("XUDY0023");
					err.setIsTypeError(false);
					err.setLocation(action.getOriginator().getLocation());
					throw err;
				}
				// Bindings from earlier actions on the same element build up here.
				// NamespaceMap.put returns a new map, so the result is stored back each time.
				NamespaceMap bindingsFromAction = (NamespaceMap)newNamespaceBindings.get(target);
				if (bindingsFromAction == null)
				{
					// no bindings on this target before so add them
					bindingsFromAction = NamespaceMap.of(prefix, uri);
					newNamespaceBindings.put(target, bindingsFromAction);
				}
				else
				{
					string uriFromAction = bindingsFromAction.getURI(prefix);
					if (uriFromAction == null)
					{
						// new namespace for the target, so just add it to map
						bindingsFromAction = bindingsFromAction.put(prefix, uri);
						newNamespaceBindings.put(target, bindingsFromAction);
					}
					else if (!uriFromAction.Equals(uri))
					{
						XPathException err = new XPathException("Two updates create conflicting namespace bindings on the same target node");
						err.setErrorCode("XUDY0024");
						err.setIsTypeError(false);
						throw err;
					}
				}
			}
		}

		/// <exception cref="XPathException"/>
		private void checkAttributeActions(MutableNodeInfo node, java.util.List actions)
		{
			// Each attribute name maps to how many attributes will carry it after all actions. The
			// original attributes start at 1, since an element cannot hold two with one name.
			IDictionary<NodeName, int> existing = new Dictionary<NodeName, int>();

			// remember for each name, how many attributes on the original tree have that name

			AxisIterator atts = node.iterateAxis(net.sf.saxon.om.AxisInfo.ATTRIBUTE);
			NodeInfo att;
			while ((att = atts.next()) != null)
			{
				existing[NameOfNode.makeName(att)] = 1;
			}

			foreach (PendingUpdateAction action in iterate<PendingUpdateAction>(actions))
			{
				// now apply all the actions one-by-one, counting the attributes of each name

				if (action is DeleteAction)
				{
					NodeName nn = NameOfNode.makeName(action.getTargetNode());
					int i;
					// TryGetValue leaves i at 0 for an unseen name, so a delete or rename of a
					// name not yet counted leaves the count unchanged and never goes negative.
					existing.TryGetValue(nn, out i);
					if (i > 0)
					{
						existing[nn] = i - 1;
					}
				}
				else if (action is RenameAction)
				{
					NodeName nn = NameOfNode.makeName(action.getTargetNode());
					int i;
					existing.TryGetValue(nn, out i);
					if (i > 0)
					{
						existing[nn] = i - 1;
					}
					nn = ((RenameAction)action).getNewName();
					existing.TryGetValue(nn, out i);
					existing[nn] = i + 1;
				}
				else if (action is ReplaceAttributeAction)
				{
					NodeInfo oldAtt = ((ReplaceAttributeAction)action).getOldAttribute();
					NodeName nn = NameOfNode.makeName(oldAtt);
					int i;
					existing.TryGetValue(nn, out i);
					if (i > 0)
					{
						existing[nn] = i - 1;
					}
					AttributeMap map = ((ReplaceAttributeAction)action).getNewAttributes();
					foreach (AttributeInfo ai in iterate<AttributeInfo>(map))
					{
						nn = ai.getNodeName();
						existing.TryGetValue(nn, out i);
						existing[nn] = i + 1;
					}
				}
				else if (action is InsertAttributeAction)
				{
					NodeName nn = ((InsertAttributeAction)action).getAttributeName();
					int i;
					existing.TryGetValue(nn, out i);
					existing[nn] = i + 1;
				}
			}

			// now check that no name has been mapped to two or more attributes
			foreach (var key in existing.Keys)
			{
				var count = existing[key];
				if (count > 1)
				{
					string message = "After applying all updates, the element at " + Navigator.getPath(node) + " would have " + ((count == 2) ? "two" : Convert.ToString(count)) + " attributes named " + key.getStructuredQName().getEQName();
					const string errorCode = "XUDY0021";
					throw new XPathException(message, errorCode);
				}
			}
		}

		/// <exception cref="XPathException"/>
		private void finalCheck()
		{
			foreach (java.util.Map.Entry entry in iterate<java.util.Map.Entry>(attributeActions.entrySet()))
			{
				MutableNodeInfo node = (MutableNodeInfo)entry.getKey();
				checkAttributeActions(node, (java.util.List)entry.getValue());
				affectedTrees.add((MutableNodeInfo)node.getRoot());
			}
		}

		/// <exception cref="XPathException"/>
		private void applyAttributeActions(MutableNodeInfo node, java.util.List actions)
		{
			// Deletes and old-attribute removals must run before renames and insertions, so that a
			// name freed by a delete or replace can be reused within the same update.
			foreach (PendingUpdateAction action in iterate<PendingUpdateAction>(actions))
			{

				// delete: delete attributes

				if (action is DeleteAction)
				{
					((MutableNodeInfo)action.getTargetNode()).delete();
				}
			}

			foreach (PendingUpdateAction action in iterate<PendingUpdateAction>(actions))
			{

				// replace: delete the old attribute

				if (action is ReplaceAttributeAction)
				{
					NodeInfo oldAtt = ((ReplaceAttributeAction)action).getOldAttribute();
					((MutableNodeInfo)oldAtt).delete();
				}
			}

			Dictionary<MutableNodeInfo, NodeName> savedNames = null;

			// Renaming straight to a name still held by another attribute would clash mid-update.
			// The rename goes to a free temporary name (local part plus 1, 2, ... until unused)
			// and the real name is restored once every rename has run. With "a" present, renaming
			// "b" to "a" goes via "a1" first.
			foreach (PendingUpdateAction action in iterate<PendingUpdateAction>(actions))
			{
				// rename: compute new names to avoid conflicts

				if (action is RenameAction)
				{
					NodeName newName = ((RenameAction)action).getNewName();
					if (node.getAttributeValue(newName.getURI(), newName.getLocalPart()) != null)
					{
						int i = 1;
						NodeName undoName;
						while (true)
						{
							undoName = new FingerprintedQName(newName.getPrefix(), newName.getURI(), newName.getLocalPart() + i);
							if (node.getAttributeValue(newName.getURI(), undoName.getLocalPart()) == null)
							{
								break;
							}
							else
							{
								i++;
							}
						}
						if (savedNames == null)
						{
							savedNames = new Dictionary<MutableNodeInfo, NodeName>();
						}
						savedNames[(MutableNodeInfo)action.getTargetNode()] = newName;
						newName = undoName;
					}
					((MutableNodeInfo)action.getTargetNode()).rename((NodeName)newName);
				}
			}

			// By this point every rename has happened, so each final name is free unless
			// checkAttributeActions let a duplicate through, which it rejects.
			if (savedNames != null)
			{
				foreach (var entry in savedNames)
				{
					entry.Key.rename(entry.Value);
				}
			}

			foreach (PendingUpdateAction action in iterate<PendingUpdateAction>(actions))
			{
				// replace: all attributes to be deleted have been deleted; now add the new ones

				if (action is ReplaceAttributeAction)
				{
					AttributeMap atts = ((ReplaceAttributeAction)action).getNewAttributes();
					foreach (AttributeInfo att in iterate<AttributeInfo>(atts))
					{
						node.addAttribute(att.getNodeName(), att.getType(), att.getValue(), 0);
					}
				}
			}

			foreach (PendingUpdateAction action in iterate<PendingUpdateAction>(actions))
			{

				// insert attributes

				if (action is InsertAttributeAction)
				{
					InsertAttributeAction action2 = (InsertAttributeAction)action;
					node.addAttribute(action2.getAttributeName(), action2.getNewTypeCode(),
							action2.getNewStringValue(), 0);
				}
			}

			// The element's attributes have changed, so any earlier type annotation no longer
			// applies; schema validation, if requested, assigns types again.
			node.removeTypeAnnotation();
		}

		/// <summary>
		/// Add a put() action to the pending updates
		/// </summary>
		/// <exception cref="XPathException">if another put() action already targets the same URI</exception>
		public virtual void addPutAction(NodeInfo node, string uri, Expression originator)
		{
			// The check happens before the action is added, so a second put() to the same URI
			// fails without changing anything; putURIs is compared by exact string.
			if (!putURIs.Add(uri))
			{
				XPathException err = new XPathException("Cannot put() two documents to the same URI (" + uri + ")");
				err.setErrorCode("XUDY0031");
				err.setIsTypeError(false);
				err.setLocation(originator.getLocation());
				throw err;
			}
			PutAction action = new PutAction(node, uri);
			action.setOriginator(originator);
			add(action);
		}

		/// <summary>
		/// Apply the pending update list. The effect may be to update documents in-situ, or to create
		/// new document instances for the result of tree-rewriting updates.
		/// </summary>
		/// <exception cref="XPathException">if one of a number of conflicts is detected.</exception>

		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void apply(XPathContext context, int validationMode)
		{
			// the check that attributeActions are consistent can only be done once we know all the actions.
			finalCheck();

			for (int phase = 0; phase < 6; phase++)
			{
				java.util.Collection list = (java.util.Collection)lists.get(phase);
				if (list != null)
				{
					foreach (PendingUpdateAction action in iterate<PendingUpdateAction>(list))
					{
						action.apply(context, affectedTrees);
					}
				}
			}

			// and do the actions against each element that has attribute insertions/deletions
			foreach (java.util.Map.Entry entry in iterate<java.util.Map.Entry>(attributeActions.entrySet()))
			{
				MutableNodeInfo node = (MutableNodeInfo)entry.getKey();
				// Earlier phases may have deleted the element, and a deleted node has no
				// attributes left to update.
				if (!node.isDeleted())
				{   // the element may have been deleted so there's nothing to do
					applyAttributeActions(node, (java.util.List)entry.getValue());
					affectedTrees.add((MutableNodeInfo)node.getRoot());
				}
			}

			var putList = (java.util.Collection)lists.get(6);
			if (putList != null)
			{
				// Apply put() operations after the attribute actions, for the (unlikely) combination
				// of insert-attribute followed by put().
				foreach (PendingUpdateAction action in iterate<PendingUpdateAction>(putList))
				{
					action.apply(context, affectedTrees);
				}
			}

			// invalidate any index that may exist for the modified trees. This will force the index to be rebuilt
			// on next use, and ensures that the index is invisible to the end user.

			foreach (MutableNodeInfo tree in iterate<MutableNodeInfo>(affectedTrees))
			{
				// Only document roots hold key indexes. Clearing them makes the indexes rebuild on
				// next use, so stale entries for changed nodes are never returned.
				if (tree is MutableDocumentInfo)
				{
					foreach (var pack in packages)
					{
						pack.getKeyManager().clearDocumentIndexes(tree.getTreeInfo());
					}

					((MutableDocumentInfo)tree).resetIndexes();
				}
			}

			// Only strict and lax modes revalidate, and they do it after all changes and index
			// resets so the validator sees the final trees.
			if (validationMode == net.sf.saxon.lib.Validation.STRICT || validationMode == net.sf.saxon.lib.Validation.LAX)
			{
				foreach (MutableNodeInfo tree in iterate<MutableNodeInfo>(affectedTrees))
				{
					InSituValidator validator = new InSituValidator(tree, validationMode);
					validator.validate();
				}
			}
		}

		/// <summary>
		/// Returns the live set, not a copy. It is filled only by finalCheck and apply.
		/// </summary>
		public virtual java.util.Set getAffectedTrees()
		{
			return affectedTrees;
		}

		private sealed class NewActionList : Function
		{
			internal NewActionList()
			{
			}

			public object apply(object node)
			{
				return new java.util.ArrayList(2);
			}

			public Function compose(Function before)
			{
				return Function.__DefaultMethods.compose(this, before);
			}

			public Function andThen(Function after)
			{
				return Function.__DefaultMethods.andThen(this, after);
			}
		}
	}
}
