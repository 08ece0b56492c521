/*
 * Keeps a registry of rules saying whether an XML node is supported, partially supported or
 * unsupported in each numbered output format, and answers lookups against it. A rule can also
 * depend on attributes, attribute values or parent nodes. The constructor creates the five stores
 * and then calls initializeFeatureSupportMap, where a subclass fills them through the protected
 * add and set methods. Node names are keyed through normalizeKey, so "x", "p:x" and "p:x:y" become
 * "x:", "p:x" and "p:x". checkFeatureSupport returns attribute-level results followed by at most
 * one node-level result. That node-level result is taken from context chains first, then plain
 * features, then composite triggers.
 */
using System;
using System.Collections.Generic;
using java.util;
using java.util.function;
using Integer = java.lang.Integer;

namespace net.obteren.xmlreport.errorhandling.officefeature
{
	public abstract class FeatureSupport : Object
	{
		/// <summary>
		/// Called once from the base constructor, after the stores exist but before any subclass
		/// constructor body has run, so implementations should rely only on the registration
		/// methods and the state set up here.
		/// </summary>
		public abstract void initializeFeatureSupportMap();

		/// <summary>
		/// Looks up or creates the detail at features[name][attributeName]. When it already exists,
		/// the new description is ignored and the caller's format entries are merged into the
		/// existing detail.
		/// </summary>
		private FeatureSupport.FeatureDetail getOrCreateDetail(String name, String attributeName, String description)
		{
			Map nameMap = (Map)this.features.computeIfAbsent(name, new FeatureSupport.NewMapFunction());
			return (FeatureSupport.FeatureDetail)nameMap.computeIfAbsent(attributeName, new FeatureSupport.NewDetailFunction(description));
		}

		/// <summary>
		/// Each call appends a new chain with its own detail, so registering the same node and
		/// parents twice gives two chains instead of one merged chain, and the earlier one wins
		/// ties at lookup. Unsupported entries carry no additional info.
		/// </summary>
		protected internal virtual void addContextUnsupportedFeature(List parentNodes, String node, String description, params int[] unsupportedFormats)
		{
			String key = this.normalizeKey(node);
			FeatureSupport.FeatureDetail unsupportedDetail = new FeatureSupport.FeatureDetail(description);
			for (int i = 0; i < unsupportedFormats.Length; i++)
			{
				int format = unsupportedFormats[i];
				unsupportedDetail.formatDetails.put(Integer.valueOf(format), new FeatureSupport.FormatSupport(FeatureSupportResult.SupportStatus.UNSUPPORTED, null));
			}
			// The list for a node key is created on first use; chains keep registration order.
			List contextChains = (List)this.parentContextChains.computeIfAbsent(key, new FeatureSupport.NewListFunction());
			contextChains.add(new FeatureSupport.ParentContextChain(parentNodes, unsupportedDetail, null, null));
		}

		/// <summary>
		/// Examples: "x" gives "x:", "p:x" stays "p:x", and "p:x:y" is cut to "p:x". The result
		/// always contains a colon, which checkNodeSupport and hasFeatureRules rely on when
		/// splitting at the first colon. Normalizing an already normalized key leaves it unchanged.
		/// </summary>
		private String normalizeKey(String node)
		{
			int firstColon = node.IndexOf(':');
			if (firstColon == -1)
			{
				return node + ":";
			}
			int secondColon = node.IndexOf(':', firstColon + 1);
			return secondColon != -1 ? node.Substring(0, secondColon) : node;
		}

		/// <summary>
		/// Same shape as the unsupported variant, but every listed format gets PARTIALLY_SUPPORTED
		/// with the shared additionalInfo.
		/// </summary>
		protected internal virtual void addContextPartiallySupportedFeature(List parentNodes, String node, String description, String additionalInfo, params int[] partiallySupportedFormats)
		{
			String key = this.normalizeKey(node);
			FeatureSupport.FeatureDetail partialDetail = new FeatureSupport.FeatureDetail(description);
			for (int i = 0; i < partiallySupportedFormats.Length; i++)
			{
				int format = partiallySupportedFormats[i];
				partialDetail.formatDetails.put(Integer.valueOf(format), new FeatureSupport.FormatSupport(FeatureSupportResult.SupportStatus.PARTIALLY_SUPPORTED, additionalInfo));
			}
			List contextChains = (List)this.parentContextChains.computeIfAbsent(key, new FeatureSupport.NewListFunction());
			contextChains.add(new FeatureSupport.ParentContextChain(parentNodes, partialDetail, null, null));
		}

		/// <summary>
		/// Chains with an attribute name are skipped by checkNodeSupport and matched only in
		/// checkAttributeSupport, where attributeValue may use leading or trailing '*' wildcards.
		/// </summary>
		protected internal virtual void addContextPartiallySupportedAttributeFeature(List parentNodes, String node, String attribute, String attributeValue, String description, String additionalInfo, params int[] formats)
		{
			String key = this.normalizeKey(node);
			FeatureSupport.FeatureDetail partialDetail = new FeatureSupport.FeatureDetail(description);
			for (int i = 0; i < formats.Length; i++)
			{
				int format = formats[i];
				partialDetail.formatDetails.put(Integer.valueOf(format), new FeatureSupport.FormatSupport(FeatureSupportResult.SupportStatus.PARTIALLY_SUPPORTED, additionalInfo));
			}
			List contextChains = (List)this.parentContextChains.computeIfAbsent(key, new FeatureSupport.NewListFunction());
			contextChains.add(new FeatureSupport.ParentContextChain(parentNodes, partialDetail, attribute, attributeValue));
		}

		protected internal virtual void addContextSupportedAttributeFeature(List parentNodes, String node, String attribute, String attributeValue, String description, String additionalInfo, params int[] formats)
		{
			String key = this.normalizeKey(node);
			FeatureSupport.FeatureDetail supportedDetail = new FeatureSupport.FeatureDetail(description);
			for (int i = 0; i < formats.Length; i++)
			{
				int format = formats[i];
				supportedDetail.formatDetails.put(Integer.valueOf(format), new FeatureSupport.FormatSupport(FeatureSupportResult.SupportStatus.SUPPORTED, additionalInfo));
			}
			List contextChains = (List)this.parentContextChains.computeIfAbsent(key, new FeatureSupport.NewListFunction());
			contextChains.add(new FeatureSupport.ParentContextChain(parentNodes, supportedDetail, attribute, attributeValue));
		}

		/// <summary>
		/// The chain holds the composite's own detail object, so formats set later with
		/// setCompositeFeatureSupport also apply here. Until some format is set, the chain never
		/// matches, because lookups require the format key.
		/// </summary>
		protected internal virtual void addContextCompositeFeatureTrigger(FeatureSupport.CompositeFeature compositeFeature, List parentNodes, String node)
		{
			String key = this.normalizeKey(node);
			FeatureSupport.ParentContextChain chain = new FeatureSupport.ParentContextChain(parentNodes, compositeFeature.detail, null, null);
			List chains = (List)this.parentContextChains.computeIfAbsent(key, new FeatureSupport.NewListFunction());
			chains.add(chain);
		}

		protected internal virtual void addContextUnsupportedAttributeFeature(List parentNodes, String node, String attribute, String attributeValue, String description, params int[] unsupportedFormats)
		{
			String key = this.normalizeKey(node);
			FeatureSupport.FeatureDetail unsupportedDetail = new FeatureSupport.FeatureDetail(description);
			for (int i = 0; i < unsupportedFormats.Length; i++)
			{
				int format = unsupportedFormats[i];
				unsupportedDetail.formatDetails.put(Integer.valueOf(format), new FeatureSupport.FormatSupport(FeatureSupportResult.SupportStatus.UNSUPPORTED, null));
			}
			List contextChains = (List)this.parentContextChains.computeIfAbsent(key, new FeatureSupport.NewListFunction());
			contextChains.add(new FeatureSupport.ParentContextChain(parentNodes, unsupportedDetail, attribute, attributeValue));
		}

		/// <summary>
		/// With a null parent, ("p:x", "a", "v") gives "p:x@a=v". A value of "*" is stored
		/// literally and acts as the wildcard entry in checkAttributeSupport.
		/// </summary>
		private String buildAttributeKey(String parent, String element, String attr, String val)
		{
			return parent != null ? this.normalizeKey(parent) + "/" + this.normalizeKey(element) + "@" + attr + "=" + val : this.normalizeKey(element) + "@" + attr + "=" + val;
		}

		/// <summary>
		/// Collects results from two sources: parent-context attribute chains, where the best match
		/// per attribute name is kept, and plain attribute rules for the node. Returns an empty
		/// list when attributes is null or empty.
		/// </summary>
		private List checkAttributeSupport(String nodeKey, Map attributes, List parents, int format)
		{
			// Starts as the immutable empty list and is replaced with an ArrayList before the
			// first add, since adding to Collections.emptyList() throws.
			List results = Collections.emptyList();
			if (attributes != null && !attributes.isEmpty())
			{
				List chains = (List)this.parentContextChains.get(nodeKey);
				if (chains != null)
				{
					HashMap attrToBestMatch = null;
					HashMap attrToBestPriority = null;
					foreach (FeatureSupport.ParentContextChain chain in chains)
					{
						if (chain.attributeName != null)
						{
							String actualAttrValue = (String)attributes.get(chain.attributeName);
							if (actualAttrValue != null)
							{
								bool valueMatches = this.attributeValueMatches(chain.attributeValue, actualAttrValue);
								if (valueMatches)
								{
									// A chain without an entry for this format is ignored
									// entirely, so it cannot block a less specific chain that has
									// one.
									if (chain.detail.formatDetails.containsKey(Integer.valueOf(format)))
									{
										int matchPriority = this.getMatchPriority(parents, chain.parentNodes);
										if (matchPriority != -1)
										{
											String key = chain.attributeName;
											if (attrToBestMatch == null)
											{
												attrToBestMatch = new HashMap();
												attrToBestPriority = new HashMap();
											}
											// Integer.MAX_VALUE is the default value; the first
											// match for an attribute is always stored, so a chain
											// with no parents can still win here.
											int existingPriority = ((Integer)((Map)attrToBestPriority).getOrDefault(key, Integer.valueOf(int.MaxValue))).intValue();
											// A lower priority means the nearest chain parent
											// matched closer to the node. Strict less-than keeps
											// the earliest registered chain on a tie.
											if (!((Map)attrToBestPriority).containsKey(key) || matchPriority < existingPriority)
											{
												((Map)attrToBestPriority).put(key, Integer.valueOf(matchPriority));
												((Map)attrToBestMatch).put(key, chain.detail);
											}
										}
									}
								}
							}
						}
					}
					// One result per attribute name. HashMap values have no defined order, so
					// results for different attributes may come out in any order.
					if (attrToBestMatch != null)
					{
						foreach (FeatureSupport.FeatureDetail detail in ((Map)attrToBestMatch).values())
						{
							FeatureSupport.FormatSupport support = (FeatureSupport.FormatSupport)detail.formatDetails.get(Integer.valueOf(format));
							if (results.isEmpty())
							{
								results = new ArrayList();
							}
							results.add(new FeatureSupportResult(support.supportStatus, detail.description, support.additionalInfo));
						}
					}
				}
				// Plain attribute rules ignore parents. The exact value key is tried before the
				// "*" key, and at most one of them is reported per attribute, alongside any
				// context result for that same attribute.
				if (this.attributeFeatureNodes.contains(nodeKey))
				{
					foreach (Map.Entry entry in attributes.entrySet())
					{
						String attrName = (String)entry.getKey();
						String actualAttrValue = (String)entry.getValue();
						String specificKey = this.buildAttributeKey(null, nodeKey, attrName, actualAttrValue);
						FeatureSupport.FeatureDetail detail = (FeatureSupport.FeatureDetail)this.attributeFeatures.get(specificKey);
						if (detail == null)
						{
							String wildcardKey = this.buildAttributeKey(null, nodeKey, attrName, "*");
							detail = (FeatureSupport.FeatureDetail)this.attributeFeatures.get(wildcardKey);
						}
						FeatureSupport.FormatSupport support = (detail == null) ? null : (FeatureSupport.FormatSupport)detail.formatDetails.get(Integer.valueOf(format));
						if (support != null)
						{
							if (results.isEmpty())
							{
								results = new ArrayList();
							}
							results.add(new FeatureSupportResult(support.supportStatus, detail.description, support.additionalInfo));
						}
					}
				}
			}
			return results;
		}

		/// <summary>
		/// Picks a single detail for the node and returns it as a one-element list, or an empty
		/// list when no rule covers the format.
		/// </summary>
		private List checkNodeSupport(String nodeKey, List parents, int format)
		{
			FeatureSupport.FeatureDetail bestDetail = null;
			List chains = (List)this.parentContextChains.get(nodeKey);
			if (chains != null)
			{
				int bestPriority = int.MaxValue;
				foreach (FeatureSupport.ParentContextChain chain in chains)
				{
					if (chain.attributeName == null)
					{
						if (chain.detail.formatDetails.containsKey(Integer.valueOf(format)))
						{
							int matchPriority = this.getMatchPriority(parents, chain.parentNodes);
							if (matchPriority != -1)
							{
								// Strict less-than, so the earliest registered chain wins a tie;
								// the first match is always taken, even an empty-parent chain.
								if (bestDetail == null || matchPriority < bestPriority)
								{
									bestPriority = matchPriority;
									bestDetail = chain.detail;
								}
							}
						}
					}
				}
			}
			// A chain is chosen only if it has the format, so in practice this runs only when no
			// chain matched. The simple lookup may set bestDetail back to null.
			if (bestDetail == null || !bestDetail.formatDetails.containsKey(Integer.valueOf(format)))
			{
				// For "p:x" this looks up name "p" and attribute "x"; for "x:" it looks up "x" and
				// "".
				int colon = nodeKey.IndexOf(':');
				bestDetail = this.findSimpleFeatureDetail(nodeKey.Substring(0, colon), nodeKey.Substring(colon + 1));
			}
			if (bestDetail == null || !bestDetail.formatDetails.containsKey(Integer.valueOf(format)))
			{
				// Composite triggers are the last resort and do not look at parents.
				FeatureSupport.CompositeFeature composite = (FeatureSupport.CompositeFeature)this.compositeFeatureTriggers.get(nodeKey);
				if (composite != null)
				{
					bestDetail = composite.detail;
				}
			}
			FeatureSupport.FormatSupport supportResult = (bestDetail == null) ? null : (FeatureSupport.FormatSupport)bestDetail.formatDetails.get(Integer.valueOf(format));
			if (supportResult != null)
			{
				FeatureSupportResult.SupportStatus supportStatus = supportResult.supportStatus;
				String description = bestDetail.description;
				String additionalInfo = supportResult.additionalInfo;
				// The singleton list is immutable.
				return Collections.singletonList(new FeatureSupportResult(supportStatus, description, additionalInfo));
			}
			return Collections.emptyList();
		}

		/// <summary>
		/// Examples: "*" matches anything; "*ab*" matches values containing "ab"; "*ab" matches
		/// values ending with "ab"; "ab*" matches values starting with "ab"; anything else must be
		/// equal. A '*' in the middle is compared literally.
		/// </summary>
		private bool attributeValueMatches(String expected, String actual)
		{
			// This check must come first. For "*", both wildcard flags would be true and
			// Substring(1, -1) would throw.
			if (expected.Equals("*"))
			{
				return true;
			}
			bool leadingWildcard = expected.StartsWith("*", StringComparison.Ordinal);
			bool trailingWildcard = expected.EndsWith("*", StringComparison.Ordinal);
			if (leadingWildcard && trailingWildcard)
			{
				String mid = expected.Substring(1, expected.Length - 2);
				// "**" leaves an empty middle and so matches any value.
				return mid.Length == 0 || actual.Contains(mid);
			}
			if (leadingWildcard)
			{
				return actual.EndsWith(expected.Substring(1), StringComparison.Ordinal);
			}
			return trailingWildcard ? actual.StartsWith(expected.Substring(0, expected.Length - 1), StringComparison.Ordinal) : expected.Equals(actual);
		}

		/// <summary>
		/// Checks that the chain parents appear, in order, among the actual parents, with
		/// non-matching ancestors allowed in between. The last list element is treated as the
		/// nearest parent. Returns -1 for no match, int.MaxValue for a chain with no parents, or
		/// otherwise the number of actual parents skipped before the nearest chain parent matched.
		/// </summary>
		private int getMatchPriority(List actualParents, List chainParents)
		{
			if (chainParents.isEmpty())
			{
				// An empty chain matches any context but loses to every chain that names parents.
				return int.MaxValue;
			}
			if (actualParents.isEmpty())
			{
				// A chain that names parents cannot match a node that has none.
				return -1;
			}
			int actualIndex = actualParents.size() - 1;
			int firstActualSkipIdx = -1;
			// Example: actual ["p:a","p:b","p:c","p:d"] and chain ["p:b","p:d"]. "p:d" matches at
			// index 3, giving skip 0, and "p:b" then matches at index 1, so the result is 0. A
			// chain ["p:b"] alone skips "p:d" and "p:c" and gives 2.
			for (int chainIndex = chainParents.size() - 1; chainIndex >= 0; chainIndex += -1)
			{
				String expectedParent = (String)chainParents.get(chainIndex);
				bool matched = false;
				while (actualIndex >= 0)
				{
					// Actual parents are normalized here; chain parents were normalized when the
					// chain was built.
					String actualParent = this.normalizeKey((String)actualParents.get(actualIndex));
					if (actualParent.Equals(expectedParent))
					{
						matched = true;
						if (firstActualSkipIdx == -1)
						{
							firstActualSkipIdx = actualParents.size() - 1 - actualIndex;
						}
						actualIndex += -1;
						break;
					}
					actualIndex += -1;
				}
				if (!matched)
				{
					return -1;
				}
			}
			return firstActualSkipIdx;
		}

		/// <summary>
		/// A "*" entry under the name shadows the specific attribute entry entirely, even when the
		/// "*" entry lacks the format being checked.
		/// </summary>
		private FeatureSupport.FeatureDetail findSimpleFeatureDetail(String name, String attributeName)
		{
			Map nameMap = (Map)this.features.get(name);
			if (nameMap == null)
			{
				return null;
			}
			FeatureSupport.FeatureDetail detail = (FeatureSupport.FeatureDetail)nameMap.get("*");
			return (detail == null) ? (FeatureSupport.FeatureDetail)nameMap.get(attributeName) : detail;
		}

		/// <summary>
		/// The stores must exist before initializeFeatureSupportMap runs, because every
		/// registration method writes into them.
		/// </summary>
		protected internal FeatureSupport()
		{
			this.features = new HashMap();
			this.compositeFeatureTriggers = new HashMap();
			this.attributeFeatures = new HashMap();
			this.attributeFeatureNodes = new HashSet();
			this.parentContextChains = new HashMap();
			this.initializeFeatureSupportMap();
		}

		protected internal virtual void addUnsupportedFeature(String node, String description, params int[] unsupportedFormats)
		{
			// Split on ":" keeps only the first two parts, so "p:x:y" registers under "p" and "x".
			// A node without a colon registers under attribute "".
			String[] parts = java.lang.String.instancehelper_split(node, ":");
			String name = parts[0];
			String attributeName = parts.Length > 1 ? parts[1] : "";
			FeatureSupport.FeatureDetail detail = this.getOrCreateDetail(name, attributeName, description);
			for (int i = 0; i < unsupportedFormats.Length; i++)
			{
				int format = unsupportedFormats[i];
				detail.formatDetails.put(Integer.valueOf(format), new FeatureSupport.FormatSupport(FeatureSupportResult.SupportStatus.UNSUPPORTED, null));
			}
		}

		protected internal virtual void addPartiallySupportedFeature(String node, String description, String additionalInfo, params int[] partiallySupportedFormats)
		{
			String[] parts = java.lang.String.instancehelper_split(node, ":");
			String name = parts[0];
			String attributeName = parts.Length > 1 ? parts[1] : "";
			FeatureSupport.FeatureDetail detail = this.getOrCreateDetail(name, attributeName, description);
			for (int i = 0; i < partiallySupportedFormats.Length; i++)
			{
				int format = partiallySupportedFormats[i];
				detail.formatDetails.put(Integer.valueOf(format), new FeatureSupport.FormatSupport(FeatureSupportResult.SupportStatus.PARTIALLY_SUPPORTED, additionalInfo));
			}
		}

		/// <summary>
		/// Convenience overload that wraps the parent in an immutable one-element list. The chain
		/// constructor copies it.
		/// </summary>
		protected internal virtual void addContextUnsupportedFeature(String parentNode, String node, String description, params int[] unsupportedFormats)
		{
			List parentNodes = Collections.singletonList(parentNode);
			this.addContextUnsupportedFeature(parentNodes, node, description, unsupportedFormats);
		}

		protected internal virtual void addContextPartiallySupportedFeature(String parentNode, String node, String description, String additionalInfo, params int[] partiallySupportedFormats)
		{
			List parentNodes = Collections.singletonList(parentNode);
			this.addContextPartiallySupportedFeature(parentNodes, node, description, additionalInfo, partiallySupportedFormats);
		}

		protected internal virtual void addContextPartiallySupportedAttributeFeature(String parentNode, String node, String attribute, String attributeValue, String description, String additionalInfo, params int[] formats)
		{
			List parentNodes = Collections.singletonList(parentNode);
			this.addContextPartiallySupportedAttributeFeature(parentNodes, node, attribute, attributeValue, description, additionalInfo, formats);
		}

		/// <summary>
		/// Unlike the list overload, this one stores no additional info for the supported formats.
		/// </summary>
		protected internal virtual void addContextSupportedAttributeFeature(String parentNode, String node, String attribute, String attributeValue, String description, params int[] supportedFormats)
		{
			String key = this.normalizeKey(node);
			FeatureSupport.FeatureDetail supportedDetail = new FeatureSupport.FeatureDetail(description);
			for (int i = 0; i < supportedFormats.Length; i++)
			{
				int format = supportedFormats[i];
				supportedDetail.formatDetails.put(Integer.valueOf(format), new FeatureSupport.FormatSupport(FeatureSupportResult.SupportStatus.SUPPORTED, null));
			}
			List contextChains = (List)this.parentContextChains.computeIfAbsent(key, new FeatureSupport.NewListFunction());
			List parentNodes = Collections.singletonList(parentNode);
			contextChains.add(new FeatureSupport.ParentContextChain(parentNodes, supportedDetail, attribute, attributeValue));
		}

		protected internal virtual void addContextSupportedAttributeFeature(List parentNodes, String node, String attribute, String attributeValue, String description, params int[] formats)
		{
			this.addContextSupportedAttributeFeature(parentNodes, node, attribute, attributeValue, description, null, formats);
		}

		/// <summary>
		/// The composite starts with no formats. It reports nothing until
		/// setCompositeFeatureSupport adds some.
		/// </summary>
		protected internal virtual FeatureSupport.CompositeFeature createCompositeFeature(String name, String description)
		{
			return new FeatureSupport.CompositeFeature(name, description);
		}

		protected internal virtual void addCompositeFeatureTrigger(FeatureSupport.CompositeFeature compositeFeature, String node)
		{
			String[] parts = java.lang.String.instancehelper_split(node, ":");
			String name = parts[0];
			String attributeName = parts.Length > 1 ? parts[1] : "";
			// The key matches normalizeKey output for one- and two-part names. Registering another
			// composite for the same node replaces the earlier one.
			this.compositeFeatureTriggers.put(name + ":" + attributeName, compositeFeature);
		}

		protected internal virtual void addContextCompositeFeatureTrigger(FeatureSupport.CompositeFeature compositeFeature, String parentNode, String node)
		{
			List parentNodes = Collections.singletonList(parentNode);
			this.addContextCompositeFeatureTrigger(compositeFeature, parentNodes, node);
		}

		protected internal virtual void addContextUnsupportedAttributeFeature(String parentNode, String node, String attribute, String attributeValue, String description, params int[] unsupportedFormats)
		{
			List parentNodes = Collections.singletonList(parentNode);
			this.addContextUnsupportedAttributeFeature(parentNodes, node, attribute, attributeValue, description, unsupportedFormats);
		}

		/// <summary>
		/// One detail is shared per node, attribute and value across calls, so repeated
		/// registrations merge formats and keep the first description. The node is also recorded so
		/// checkAttributeSupport knows to scan its attributes.
		/// </summary>
		protected internal virtual void addUnsupportedAttributeFeature(String node, String attribute, String attributeValue, String description, params int[] unsupportedFormats)
		{
			String normalized = this.normalizeKey(node);
			String key = this.buildAttributeKey(null, normalized, attribute, attributeValue);
			this.attributeFeatureNodes.add(normalized);
			FeatureSupport.FeatureDetail detail = (FeatureSupport.FeatureDetail)this.attributeFeatures.computeIfAbsent(key, new FeatureSupport.NewDetailFunction(description));
			for (int i = 0; i < unsupportedFormats.Length; i++)
			{
				int format = unsupportedFormats[i];
				detail.formatDetails.put(Integer.valueOf(format), new FeatureSupport.FormatSupport(FeatureSupportResult.SupportStatus.UNSUPPORTED, null));
			}
		}

		protected internal virtual void addSupportedAttributeFeature(String node, String attribute, String attributeValue, String description, params int[] supportedFormats)
		{
			String normalized = this.normalizeKey(node);
			String key = this.buildAttributeKey(null, normalized, attribute, attributeValue);
			this.attributeFeatureNodes.add(normalized);
			FeatureSupport.FeatureDetail detail = (FeatureSupport.FeatureDetail)this.attributeFeatures.computeIfAbsent(key, new FeatureSupport.NewDetailFunction(description));
			for (int i = 0; i < supportedFormats.Length; i++)
			{
				int format = supportedFormats[i];
				detail.formatDetails.put(Integer.valueOf(format), new FeatureSupport.FormatSupport(FeatureSupportResult.SupportStatus.SUPPORTED, null));
			}
		}

		/// <summary>
		/// Overwrites any earlier entry for the same format. The effect also reaches every trigger
		/// and context chain that already holds this composite.
		/// </summary>
		protected internal virtual void setCompositeFeatureSupport(FeatureSupport.CompositeFeature composite, FeatureSupportResult.SupportStatus status, String additionalInfo, params int[] formats)
		{
			for (int i = 0; i < formats.Length; i++)
			{
				int format = formats[i];
				composite.detail.formatDetails.put(Integer.valueOf(format), new FeatureSupport.FormatSupport(status, additionalInfo));
			}
		}

		/// <summary>
		/// A null parents list is treated as empty. Attribute results come first in the returned
		/// list.
		/// </summary>
		public virtual List checkFeatureSupport(String node, Map attributes, List parents, int format)
		{
			String nodeKey = this.normalizeKey(node);
			List actualParents = (parents == null) ? Collections.emptyList() : parents;
			List attrResults = this.checkAttributeSupport(nodeKey, attributes, actualParents, format);
			List nodeResults = this.checkNodeSupport(nodeKey, actualParents, format);
			// Either sub-list may be returned directly and may be immutable, so callers should not
			// modify the result.
			if (attrResults.isEmpty())
			{
				return nodeResults;
			}
			if (nodeResults.isEmpty())
			{
				return attrResults;
			}
			List results = new ArrayList(attrResults.size() + nodeResults.size());
			results.addAll(attrResults);
			results.addAll(nodeResults);
			return results;
		}

		/// <summary>
		/// Reports whether any rule of any kind is registered for the node. It ignores formats,
		/// attributes and parents, so a true result does not mean checkFeatureSupport will return
		/// anything.
		/// </summary>
		public virtual bool hasFeatureRules(String node)
		{
			String nodeKey = this.normalizeKey(node);
			int colon = nodeKey.IndexOf(':');
			String name = nodeKey.Substring(0, colon);
			String attributeName = nodeKey.Substring(colon + 1);
			Map nameMap = (Map)this.features.get(name);
			return ((nameMap == null || !nameMap.containsKey(attributeName) && !nameMap.containsKey("*")) && !this.attributeFeatureNodes.contains(nodeKey) && !this.parentContextChains.containsKey(nodeKey) && !this.compositeFeatureTriggers.containsKey(nodeKey)) ? false : true;
		}

		/// <summary>
		/// Groups several trigger nodes under one detail, whose formats are set once and shared by
		/// every trigger.
		/// </summary>
		public class CompositeFeature : Object
		{
			internal String name;

			internal FeatureSupport.FeatureDetail detail;

			internal CompositeFeature(String name, String description)
			{
				this.name = name;
				this.detail = new FeatureSupport.FeatureDetail(description);
			}
		}

		public class FeatureDetail : Object
		{
			internal String description;

			/// <summary>
			/// Maps a boxed format number to its FormatSupport; a format absent from the map means
			/// the rule does not apply to that format.
			/// </summary>
			internal Map formatDetails;

			internal FeatureDetail(String description)
			{
				this.description = description;
				this.formatDetails = new HashMap();
			}
		}

		public class FormatSupport : Object
		{
			internal FeatureSupportResult.SupportStatus supportStatus;

			/// <summary>
			/// Null for unsupported entries and for supported entries registered without info.
			/// </summary>
			internal String additionalInfo;

			internal FormatSupport(FeatureSupportResult.SupportStatus supportStatus, String additionalInfo)
			{
				this.supportStatus = supportStatus;
				this.additionalInfo = additionalInfo;
			}
		}

		/// <summary>
		/// A rule that applies only under a given ordered set of ancestors; a null attributeName
		/// marks a node-level rule.
		/// </summary>
		public class ParentContextChain : Object
		{
			internal List parentNodes;

			internal FeatureSupport.FeatureDetail detail;

			internal String attributeName;

			internal String attributeValue;

			internal ParentContextChain(List parentNodes, FeatureSupport.FeatureDetail detail, String attributeName, String attributeValue)
			{
				// Copies and normalizes the parents, so later changes to the caller's list do not
				// affect the chain.
				this.parentNodes = new ArrayList();
				foreach (String parentNode in parentNodes)
				{
					String[] parts = java.lang.String.instancehelper_split(parentNode, ":");
					this.parentNodes.add(parts[0] + ":" + (parts.Length > 1 ? parts[1] : ""));
				}
				this.detail = detail;
				this.attributeName = attributeName;
				this.attributeValue = attributeValue;
			}
		}

		/// <summary>
		/// Factory used with computeIfAbsent; the key is ignored. compose and andThen defer to the
		/// interface's default implementations.
		/// </summary>
		private sealed class NewListFunction : Function
		{
			internal NewListFunction()
			{
			}

			public object apply(object key)
			{
				return new ArrayList();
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

		private sealed class NewMapFunction : Function
		{
			internal NewMapFunction()
			{
			}

			public object apply(object key)
			{
				return new HashMap();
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

		private sealed class NewDetailFunction : Function
		{
			private readonly String description;

			internal NewDetailFunction(String description)
			{
				this.description = description;
			}

			/// <summary>
			/// The description captured at construction is used only when computeIfAbsent finds no
			/// existing entry.
			/// </summary>
			public object apply(object key)
			{
				return new FeatureSupport.FeatureDetail(this.description);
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

		/// <summary>
		/// Two-level map from the part before the colon to the part after it (or "*") to a
		/// FeatureDetail.
		/// </summary>
		protected internal Map features;

		/// <summary>
		/// Normalized node key to the composite used as the final fallback in checkNodeSupport.
		/// </summary>
		protected internal Map compositeFeatureTriggers;

		/// <summary>
		/// Keys built by buildAttributeKey, such as "p:x@a=v", mapped to their FeatureDetail.
		/// </summary>
		protected internal Map attributeFeatures;

		/// <summary>
		/// Normalized node keys that have at least one plain attribute rule. This lets
		/// checkAttributeSupport skip the attribute scan for other nodes.
		/// </summary>
		private Set attributeFeatureNodes;

		/// <summary>
		/// Normalized node key to its chains in registration order; the order decides ties.
		/// </summary>
		protected internal Map parentContextChains;
	}
}
