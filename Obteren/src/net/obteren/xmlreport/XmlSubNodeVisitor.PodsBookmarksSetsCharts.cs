/*
 * Closes the visitor's open data nodes and iterators, reads its text-expansion and parent-format
 * settings, and picks the locale it uses. It also splices imported content in place of matching
 * pod markers, and handles the bookmark, set and chart tags. Pod replacement temporarily clears
 * the udts list and reimports the stored bytes through a DocumentImporter. It then advances the
 * shared DocIterator past the replaced region. Bookmark and set errors go to errorHandler, which
 * either swallows them (leaving the iterator untouched) or lets them be rethrown.
 */
using java.lang;
using java.util;
using net.obteren.datasource;
using net.obteren.document.element;
using net.obteren.document.element.content_control;
using net.obteren.env;
using net.obteren.report.data;
using net.obteren.tags;
using net.obteren.util;
using net.obteren.util.enums;
using net.obteren.xmlreport.xsnv.processor;

namespace net.obteren.xmlreport
{
	public partial class XmlSubNodeVisitor
	{
		private void closeDataConnections()
		{
			// Nodes are closed before iterators.
			closeDataNodes();
			closeDataIterators();
		}

		private void closeDataNodes()
		{
			// Walks the node stack from its top entry down to index 0.
			for (int i = nodeStack.getLength() - 1; i >= 0; i += -1)
			{
				nodeStack.getNode(i).close();
			}
		}

		private void closeDataIterators()
		{
			// Always takes index 0; each closeDataIterator call removes that entry, so the list
			// shrinks by one per pass until it is empty.
			while (openDataIterators.size() > 0)
			{
				closeDataIterator((DataSourceIterator)openDataIterators.get(0));
			}
		}

		private void closeDataIterator(DataSourceIterator dataSourceIterator)
		{
			dataSourceIterator.close();
			openDataIterators.remove(dataSourceIterator);
		}

		private TextModeSetting getExpandOutText()
		{
			// A missing or unrecognised value falls through to PARAGRAPH (the default).
			string text = properties.getString("expand.out.text");
			switch (text)
			{
				case "newline":
					return TextModeSetting.NEWLINE;
				case "ignore":
					return TextModeSetting.IGNORE;
				case "trim":
					return TextModeSetting.TRIM;
				default:
					return TextModeSetting.PARAGRAPH;
			}
		}

		private bool isUseParentFormat()
		{
			return properties.getBoolean("use.parent.format");
		}

		/// <summary>
		/// Precedence is the report's locale, then the document header's calculated Latin language,
		/// then LocaleUtils.DEFAULT_LOCALE. For example, with r null and doc null, only the last
		/// step applies.
		/// </summary>
		private void initLocale(ProcessReportAPI r, net.obteren.document.Document doc)
		{
			if (r != null)
			{
				locale = r.getLocale();
			}
			if ((r == null || locale == null) && doc != null)
			{
				locale = doc.getHeader().getCharProps().getCalculatedLang().getLatin();
			}
			if (locale == null)
			{
				locale = LocaleUtils.DEFAULT_LOCALE;
			}
			if (log.isDebugEnabled())
			{
				log.debug(new java.lang.StringBuilder().append("Using locale ").append(locale).toString());
			}
		}

		/// <summary>
		/// Returns the element the caller should continue from. When a matching pod is found, that
		/// is the matching end element, or the last one read if no end matches; otherwise it is the
		/// input element.
		/// </summary>
		private net.obteren.document.element.Element updatePodElement(net.obteren.document.element.Element element, net.obteren.document.DocIterator ds)
		{
			byte[] pod = null;
			ElementMark elementMark = null;
			ElementContentControl e = null;
			bool ghosted = true;
			if (element is ElementMark && java.lang.String.instancehelper_startsWith(((ElementMark)element).getName(), "_UDT"))
			{
				string name2 = ((ElementMark)element).getName();
				if (findPodsMode)
				{
					foundPodsList.add(name2);
				}
				// Keeps the last 32 characters of the mark name. Hyphens are inserted from the
				// highest position down so earlier offsets do not shift: 32 characters become
				// 8-4-4-4-12 groups, 36 characters long, ready to compare against each guid.
				java.lang.StringBuffer buf = new java.lang.StringBuffer(java.lang.String.instancehelper_substring(name2, java.lang.String.instancehelper_length(name2) - 32, java.lang.String.instancehelper_length(name2)));
				buf.insert(20, '-');
				buf.insert(16, '-');
				buf.insert(12, '-');
				buf.insert(8, '-');
				name2 = buf.toString();
				UdtUpdate[] array = udts;
				int arrayLength = array.Length;
				int i = 0;
				while (i < arrayLength)
				{
					UdtUpdate u = array[i];
					// Case-insensitive match; the first matching entry wins.
					if (java.lang.String.instancehelper_compareToIgnoreCase(u.getGuid(), name2) == 0)
					{
						elementMark = (ElementMark)element;
						pod = ((UdtUpdate.Doclet)u).getFile();
						break;
					}
					i++;
				}
			}
			else if (element is ElementContentControl && ((ElementContentControl)element).isUdtFrame())
			{
				string guid = ((ElementContentControl)element).getUdtGuid();
				if (findPodsMode)
				{
					foundPodsList.add(guid);
				}
				UdtUpdate[] array = udts;
				int arrayLength = array.Length;
				int i = 0;
				while (i < arrayLength)
				{
					UdtUpdate u2 = array[i];
					if (java.lang.String.instancehelper_compareToIgnoreCase(u2.getGuid(), guid) == 0)
					{
						e = (ElementContentControl)element;
						pod = ((UdtUpdate.Doclet)u2).getFile();
						// Mode 2 content controls are not treated as ghosted.
						ghosted = e.getMode() != 2;
						break;
					}
					i++;
				}
			}
			if (pod != null)
			{
				UdtUpdate[] array = udts;
				// udts stays null for the duration of the import and is restored at the end of
				// this block.
				udts = null;
				// Emits the start mark or control itself before the imported content.
				processElement(ds, element, true);
				java.io.InputStream inputStream = new java.io.ByteArrayInputStream(pod);
				// Bookmarks keep ghosted true, so they strip a single leading paragraph. Content
				// controls in mode 2 override this below with FULL.
				ImportTag.StripMode stripMode = ghosted ? ImportTag.StripMode.SINGLE_LEADING_PARA : ImportTag.StripMode.NOTHING;
				ElementContentControl elementContentControl;
				if (element is ElementContentControl)
				{
					elementContentControl = (ElementContentControl)element;
					if (elementContentControl.getMode() == 2)
					{
						stripMode = ImportTag.StripMode.FULL;
					}
				}
				DocumentImporter documentImporter = new DocumentImporter(this);
				documentImporter.process(ds, inputStream, null, stripMode, null, null, true, false, false, false, templateImportUtils, "first", false);
				inputStream.close();
				if (elementMark != null)
				{
					// Skips the template's original content up to the end mark paired with this
					// start mark.
					while (ds.hasNext())
					{
						element = ds.next();
						if (element is ElementMarkEnd && ((ElementMarkEnd)element).isMatch(elementMark))
						{
							break;
						}
					}
				}
				else if (e != null)
				{
					while (ds.hasNext())
					{
						element = ds.next();
						if (element is ElementContentControlEnd && ((ElementContentControlEnd)element).isMatch(e))
						{
							break;
						}
					}
				}
				// Keeps advancing until the iterator is no deeper than the destination body.
				while (ds.peekDepth() > destBody.getDepth() && ds.hasNext())
				{
					ds.next();
				}
				udts = array;
			}
			return element;
		}

		/// <summary>
		/// Caches one VertMergeInfo on the iterator, replacing any other stored object the first
		/// time this is called.
		/// </summary>
		private static XmlSubNodeVisitor.VertMergeInfo getVertMergInfo(net.obteren.document.DocIterator ds)
		{
			object storedObject = ds.getObject();
			if (storedObject is XmlSubNodeVisitor.VertMergeInfo)
			{
				return (XmlSubNodeVisitor.VertMergeInfo)storedObject;
			}
			XmlSubNodeVisitor.VertMergeInfo vertMergeInfo = new XmlSubNodeVisitor.VertMergeInfo(null);
			ds.setObject(vertMergeInfo);
			return vertMergeInfo;
		}

		private net.obteren.document.DocIterator processBookmark(net.obteren.document.DocIterator ds, BookmarkTag tag)
		{
			string safe;
			try
			{
				// The bookmark text comes from the link resolved on the tag's datasource node.
				safe = nodeStack.getTopNode(tag.getDatasource()).getLink(tag, nodeStack.getArray());
			}
			catch (DataSourceException e)
			{
				if (!errorHandler.ignore(tag, e))
				{
					log.warn("processBookmark", e);
					throw e;
				}
				// An ignored error leaves the iterator unchanged and emits nothing.
				return ds;
			}
			errorHandler.check(tag, safe, nodeStack.getTopNode(tag.getDatasource()), nodeStack.getArray());
			if (safe == null)
			{
				// A missing node produces visible text only in debug mode; otherwise nothing is
				// emitted.
				if (procReport.isDebugMode())
					return processElement(ds, new ElementText("Nonexistent node: " + tag.toText()), true);
			}
			else
			{
				var name = safe;
				// The resolved text is kept as the display name; the sanitized form becomes the
				// mark name. If sanitizing leaves it empty, no bookmark is created.
				safe = makeBookmarkSafeName(safe);
				if (java.lang.String.instancehelper_length(safe) > 0)
				{
					// Stored in bookmarkOn as well as emitted.
					bookmarkOn = new ElementMark(safe);
					bookmarkOn.setDisplayName(name);
					bookmarkOn.setTocLevel(1);
					return processElement(ds, bookmarkOn, true);
				}
			}
			return ds;
		}

		private net.obteren.document.DocIterator processSet(net.obteren.document.DocIterator ds, SetTag tag)
		{
			try
			{
				// Macro state is taken before addSet and released right after it.
				ObterenMacroState storedMacroState = getMacroState();
				DataSourceNode dataSourceNode = nodeStack.getTopNode(tag.getDatasource());
				dataSourceNode.addSet(tag, nodeStack.getArray(), LocaleUtils.getSpecifiedLocaleForDataRetrieval(procReport, locale), storedMacroState);
				releaseMacroState(storedMacroState);
				// Reads the value the set stored under the tag's "var" attribute so errorHandler
				// can check it.
				object setValue = procReport.getParameters().get(tag.getAttribute("var"));
				errorHandler.check(tag, setValue, nodeStack.getTopNode(tag.getDatasource()), nodeStack.getArray());
				writeDataXml(tag, null);
				// Removes the paragraph just before the tag from the output.
				destBody.removePrevPara(ds);
			}
			catch (DataSourceException exception)
			{
				if (!errorHandler.ignore(tag, exception))
				{
					log.warn("processSet", exception);
					throw exception;
				}
			}
			return ds;
		}

		private net.obteren.document.DocIterator processChart(net.obteren.document.DocIterator ds, ChartTag tag, ElementChart ele)
		{
			if (ele == null)
			{
				string msg = "Chart element cannot be null";
				throw new java.lang.IllegalArgumentException(msg);
			}
			// The timeout is checked both before and after chart data retrieval, which may be
			// slow.
			procReport.checkTimeout();
			writeDataXml(tag, null);
			phoneHomeStats.incrementChartsCount();
			java.util.Locale chartLocale = tag.getLocale(locale);
			net.obteren.chart.datasource.IChartDataSet chartData = retrieveChartData(tag, chartLocale);
			procReport.checkTimeout();
			// isSameOpenXml selects OpenXML rendering; otherwise classic rendering with the tag
			// and locale is used.
			return !procReport.isSameOpenXml() ?
				processChartUsingClassicRendering(ele, tag, chartData, ds, chartLocale) :
				processChartUsingOpenXmlRendering(ele, chartData, ds);
		}
	}
}
