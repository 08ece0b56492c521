// Replacement for Saxon's API over XPath2: net.sf.saxon.tree.util.Navigator, the paths of a node.

using System.Collections.Generic;
using System.Text;
using System.Xml.XPath;

namespace net.sf.saxon.tree.util
{
	public sealed class Navigator : java.lang.Object
	{
		private Navigator()
		{
		}

		public static net.sf.saxon.om.AbsolutePath getAbsolutePath(net.sf.saxon.om.NodeInfo node)
		{
			return new net.sf.saxon.om.AbsolutePath(((net.sf.saxon.om.NavigatorNodeInfo)node).navigator);
		}

		// A path for reading: the names as the document writes them (with its prefixes), elements with their
		// position among the like-named siblings: /root/item[2]/@id.
		public static string getPath(net.sf.saxon.om.NodeInfo node)
		{
			var steps = new List<string>();
			XPathNavigator step = ((net.sf.saxon.om.NavigatorNodeInfo)node).navigator.Clone();
			while (step.NodeType != XPathNodeType.Root)
			{
				switch (step.NodeType)
				{
					case XPathNodeType.Element:
						steps.Add(step.Name + "[" + position(step) + "]");
						break;
					case XPathNodeType.Attribute:
						steps.Add("@" + step.Name);
						break;
					// Comments, processing instructions and text nodes get no position here,
					// unlike Saxon's getPath, which numbers them among their like siblings
					// (text()[2]).
					case XPathNodeType.Comment:
						steps.Add("comment()");
						break;
					case XPathNodeType.ProcessingInstruction:
						steps.Add("processing-instruction()");
						break;
					case XPathNodeType.Namespace:
						steps.Add("namespace::" + step.LocalName);
						break;
					default:
						steps.Add("text()");
						break;
				}
				if (!step.MoveToParent())
				{
					break;
				}
			}
			var path = new StringBuilder();
			for (int i = steps.Count - 1; i >= 0; i--)
			{
				path.Append('/').Append(steps[i]);
			}
			return path.Length == 0 ? "/" : path.ToString();
		}

		private static int position(XPathNavigator element)
		{
			int position = 1;
			XPathNavigator sibling = element.Clone();
			while (sibling.MoveToPrevious())
			{
				if (sibling.NodeType == XPathNodeType.Element && sibling.Name == element.Name)
				{
					position++;
				}
			}
			return position;
		}
	}
}
