/*
 * Registers the DOM-backed tree model with Saxon as a single shared instance created in the static
 * constructor. Two paths produce a DominoTree: unravel wraps the Document of an existing
 * DOMSource, and DominoBuilder lets Saxon write events into a new DOM through DOMWriter, then
 * wraps the finished Document when the root is requested. Converters and result builders are not
 * supplied; those methods return null.
 */
using System.Runtime.CompilerServices;
using javax.xml.transform;
using javax.xml.transform.dom;
using net.sf.saxon;
using net.sf.saxon.dom;
using net.sf.saxon.expr;
using net.sf.saxon.lib;
using net.sf.saxon.om;
using net.sf.saxon.trans;
using net.sf.saxon.@event;
using org.w3c.dom;

namespace com.weldelia.ee.domino
{
	public class DominoTreeModel : net.sf.saxon.om.TreeModel, ExternalObjectModel
	{
		private static DominoTreeModel THE_INSTANCE;

		static DominoTreeModel()
		{
			DominoTreeModel dominoTreeModel = new DominoTreeModel();
			THE_INSTANCE = dominoTreeModel;
		}

		public static DominoTreeModel getInstance()
		{
			return THE_INSTANCE;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DominoTreeModel()
		{
		}

		public virtual string getDocumentClassName()
		{
			return "com.weldelia.ee.domino.DominoNode";
		}

		public virtual string getIdentifyingURI()
		{
			return "http://saxon.sf.net/object-model/domino";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override Builder makeBuilder(PipelineConfiguration pipe)
		{
			PipelineConfiguration pipelineConfiguration = pipe;
			DominoBuilder dominoBuilder = new DominoBuilder(pipelineConfiguration);
			return dominoBuilder;
		}

		/// <summary>
		/// Symbolic number and name by which the configuration identifies this model.
		/// </summary>
		public override int getSymbolicValue()
		{
			return 6;
		}

		public override string getName()
		{
			return "DOMINO";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool sendSource(Source source, net.sf.saxon.@event.Receiver receiver)
		{
			// Only DOMSource input is sent on, through DOMObjectModel; false tells the caller the
			// source was not handled here.
			if (source is DOMSource)
			{
				DOMObjectModel.sendDOMSource((DOMSource)source, receiver);
				return true;
			}
			return false;
		}

		public virtual net.sf.saxon.@event.Receiver getDocumentBuilder(Result result)
		{
			return null;
		}

		public virtual PJConverter getPJConverter(java.lang.Class targetClass)
		{
			return null;
		}

		public virtual JPConverter getJPConverter(java.lang.Class sourceClass, Configuration config)
		{
			return null;
		}

		public virtual PJConverter getNodeListCreator(object node)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual NodeInfo unravel(Source source, Configuration config)
		{
			if (source is DOMSource)
			{
				Node node = ((DOMSource)source).getNode();
				// Only a DOM Document node is wrapped; any other node or source type gives null.
				if (node is Document)
				{
					try
					{
						DominoTree dominoTree = DominoTree.makeTree((Document)node, config, source.getSystemId());
						return dominoTree.getRootNode();
					}
					catch (XPathException ex)
					{
						// A failed build, such as the missing licence, surfaces as an
						// AssertionError carrying the XPathException, because this method declares
						// no checked exception.
						throw new java.lang.AssertionError((object)ex);
					}
				}
			}
			return null;
		}

		public class DominoBuilder : DOMWriter
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public DominoBuilder(PipelineConfiguration pipe)
			{
				setPipelineConfiguration(pipe);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override NodeInfo getCurrentRoot()
			{
				try
				{
					// Each call builds a new DominoTree from the DOM written so far, so repeated
					// calls do not share one tree.
					Document document = getDOMDocumentNode();
					DominoTree dominoTree = DominoTree.makeTree(document, getConfiguration(), getSystemId());
					return dominoTree.getRootNode();
				}
				catch (XPathException ex)
				{
					throw new java.lang.AssertionError((object)ex);
				}
			}
		}
	}
}
