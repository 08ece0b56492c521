/*
 * Collects report problems as Issue objects in one shared list and answers whether a failed tag
 * evaluation may be tolerated. During evaluation, check runs the registered checkers on each tag
 * result and ignore asks the ignorers whether an exception can be recorded instead of thrown;
 * handleException uses ignore before rethrowing. For verification, setDataSources registers the
 * names, verify(Element) records each tag's data source use and keeps the tag, and
 * verify(Document) then reports unused or undefined data sources, invisible tags and positioned
 * elements lying off the page, and finally drops the gathered tags and usage counts.
 */
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.excel;
using net.obteren.document.element.table;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.format;
using net.obteren.report.data.exception;
using net.obteren.tags;
using net.obteren.util.datetime;
using IKVM.Runtime;
using ikvm.@internal;

namespace net.obteren.xmlreport.errorhandling
{
	public class ErrorHandler : ErrorInfo
	{
		public ErrorHandler()
		{
			// Bit 1 enables error tracking and bit 2 enables verification, so the default 1 tracks
			// errors without verifying, while setTrackErrors(3) turns both on.
			trackErrors = 1;
			errors = new java.util.ArrayList();
			checkers = new java.util.LinkedList();
			ignorers = new java.util.LinkedList();
			// List order is run order: check stops at the first checker that returns false, so an
			// empty result that fails NodeMustExist is never passed to NodeMustNotReturnNull or
			// CheckType.
			checkers.add(new ErrorHandler.NodeMustExist(this));
			checkers.add(new ErrorHandler.NodeMustNotReturnNull(this));
			checkers.add(new ErrorHandler.CheckType(this));
			ignorers.add(new ErrorHandler.IgnoreSelectError(this));
			ignorers.add(new ErrorHandler.IgnoreFormattingError(this));
			dsUsageInfo = new java.util.HashMap();
			allTags = new java.util.ArrayList();
		}

		/// <summary>
		/// Needs setDataSources and the verify(Element) calls to have run first, because the usage
		/// counts and tag list it checks come from them.
		/// </summary>
		public virtual void verify(Document doc)
		{
			if (!isVerifyOn())
			{
				return;
			}
			verifyUnusedDataSources();
			verifyTagsWithoutDataSource();
			verifyHiddenTags(allTags);
			// elementSection is the section whose paper size applies to the current page, while
			// latestSection is the most recently seen section, which takes effect from the next
			// page break.
			ElementSection elementSection = doc.getHeader().getSection();
			ElementSection latestSection = elementSection;
			int pageNumber = 1;
			DocIterator docIterator = new DocIterator(doc);
			while (docIterator.hasNext())
			{
				Element element = docIterator.next();
				// A worksheet that is hidden, not marked for printing or named WR_DATA is passed
				// over: the iterator consumes one more element and then advances to the next
				// ElementTableEnd, so nothing in between is checked for page bounds.
				if (element is ElementWorksheet && !isPrintWorksheet((ElementWorksheet)element))
				{
					docIterator.next();
					docIterator.skipTo(ClassLiteral<ElementTableEnd>.Value);
				}
				else
				{
					verifyOffPage(element, elementSection, pageNumber);
					if (element is ElementBreak && ((ElementBreak)element).isPageBreak())
					{
						pageNumber++;
						elementSection = latestSection;
					}
					if (element is ElementSection)
					{
						// A worksheet met while still on page 1 resets the count to 0, so when
						// that worksheet reports page breaks the increment below brings it to page
						// 1 rather than 2.
						if (element is ElementWorksheet && pageNumber == 1)
						{
							pageNumber = 0;
						}
						latestSection = (ElementSection)element;
						if (latestSection.getNumPageBreaks(pageNumber, latestSection) > 0)
						{
							pageNumber++;
							elementSection = latestSection;
						}
					}
				}
			}
			// Clears and nulls the tag list and usage map, so setDataSources and verify(Element)
			// cannot be called on this handler after a verifying pass; when verification is off
			// the early return leaves them in place.
			cleanup();
		}

		public virtual void setTrackErrors(int flag)
		{
			trackErrors = flag;
		}

		/// <summary>
		/// Unsupported-feature issues are added only if an equal Issue is not already in the list,
		/// unlike the other issues, which are appended every time.
		/// </summary>
		public virtual void addUnsupportedFeature(string featureWarning)
		{
			Issue issue = Issue.newUnsupportedFeature(featureWarning);
			if (!errors.contains(issue))
			{
				errors.add(issue);
			}
		}

		public virtual bool isVerifyOn()
		{
			return (trackErrors & 2) != 0;
		}

		/// <summary>
		/// New names start at a use count of 0; a name that is already registered keeps its count,
		/// so calling this again does not reset usage.
		/// </summary>
		public virtual void setDataSources(java.util.Set names)
		{
			java.util.Iterator iterator = names.iterator();
			while (iterator.hasNext())
			{
				string text = (string)iterator.next();
				if (!dsUsageInfo.containsKey(text))
				{
					dsUsageInfo.put(text, java.lang.Integer.valueOf(0));
				}
			}
		}

		/// <summary>
		/// A checker that throws a mapped Java exception is logged and the loop moves on to the
		/// next checker; exceptions that do not map are rethrown.
		/// </summary>
		public virtual void check(BaseTag tag, object result, DataSourceNode node, DataSourceNode[] stack)
		{
			if (!isTrackErrorsOn())
			{
				return;
			}
			java.util.Iterator iterator = checkers.iterator();
			while (iterator.hasNext())
			{
				ErrorHandler.Checker checker = (ErrorHandler.Checker)iterator.next();
				try
				{
					if (!checker.check(tag, result, node, stack))
					{
						break;
					}
				}
				catch (global::System.Exception ex)
				{
					java.lang.Exception mapped = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
					if (mapped == null)
					{
						throw;
					}
					log.warn(mapped);
				}
			}
		}

		public virtual bool ignore(BaseTag tag, java.lang.Exception exception)
		{
			// Even with tracking off, a tag that carries an error-handling attribute still gets
			// the ignorers, so per-tag settings work without the global flag.
			if (!isTrackErrorsOn() && (tag == null || !tag.containsAttribute("error-handling")))
			{
				return false;
			}
			java.util.Iterator iterator = ignorers.iterator();
			while (iterator.hasNext())
			{
				ErrorHandler.Ignorer ignorer = (ErrorHandler.Ignorer)iterator.next();
				try
				{
					// The first ignorer that accepts the exception wins; that ignorer has already
					// recorded an Issue, so the caller should not report it again.
					if (ignorer.ignore(tag, exception))
					{
						return true;
					}
				}
				catch (global::System.Exception ex)
				{
					java.lang.Exception mapped = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
					if (mapped == null)
					{
						throw;
					}
					log.warn(mapped);
				}
			}

			return false;
		}

		public virtual java.util.List getErrors()
		{
			return errors;
		}

		public virtual void handleException(string message, BaseTag tag, java.lang.Exception e)
		{
			// An ignored exception has already been recorded by an ignorer, so it is neither
			// logged nor thrown.
			if (ignore(tag, e))
			{
				return;
			}
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder(message);
			if (tag != null)
			{
				stringBuilder.append(" for tag '").append(tag.getNickname()).append("'");
			}
			log.warn(stringBuilder.toString(), e);
			// Each listed exception type is rethrown unchanged; any other exception that is not a
			// RuntimeException is wrapped in one, so the method never returns normally once the
			// exception is not ignored.
			if (e is java.io.IOException)
			{
				throw e;
			}
			if (e is OutputLimitationException)
			{
				throw e;
			}
			if (e is TemplateParseException)
			{
				throw e;
			}
			if (e is InvalidImportException)
			{
				throw e;
			}
			if (e is DataSourceException)
			{
				throw e;
			}
			if (e is TagException)
			{
				throw e;
			}
			if (e is TableForEachExpansionHandlerException)
			{
				throw e;
			}
			if (e is java.lang.RuntimeException)
			{
				throw e;
			}
			throw new java.lang.RuntimeException(e);
		}

		public virtual void verify(Element elem)
		{
			// A tag is taken from the element itself or, for IElementWithTag, from its getTag
			// result; elements with neither are skipped.
			BaseTag baseTag = (!(elem is BaseTag)) ? null : (BaseTag)elem;
			if (elem is IElementWithTag)
			{
				baseTag = ((IElementWithTag)elem).getTag();
			}
			if (baseTag == null)
			{
				return;
			}
			updateDataSourceUsageInfo(baseTag.getDatasource());
			allTags.add(baseTag);
		}

		private bool isMandatory(BaseTag tag)
		{
			// Returns true for every tag, so NodeMustNotReturnNull records every empty result it
			// sees.
			return true;
		}

		public virtual bool isTrackErrorsOn()
		{
			return (trackErrors & 1) != 0;
		}

		private void updateDataSourceUsageInfo(string dataSource)
		{
			// Only names registered through setDataSources are counted, so tags naming an unknown
			// source leave the map unchanged. For example, if "orders" is registered with 0 and
			// two tags use it, its count becomes 2.
			if (dsUsageInfo.containsKey(dataSource))
			{
				int useCount = ((java.lang.Integer)dsUsageInfo.get(dataSource)).intValue();
				java.util.Map map = dsUsageInfo;
				string key = dataSource;
				int value = ++useCount;
				map.put(key, java.lang.Integer.valueOf(value));
			}
		}

		private void verifyUnusedDataSources()
		{
			java.util.Iterator iterator = dsUsageInfo.entrySet().iterator();
			while (iterator.hasNext())
			{
				java.util.Map.Entry entry = (java.util.Map.Entry)iterator.next();
				// A count still at 0 after all verify(Element) calls means no collected tag named
				// that source.
				if (((java.lang.Integer)entry.getValue()).intValue() == 0)
				{
					string format = "Data source '%s' is not being used";
					object[] args = new object[]
					{
						entry.getKey()
					};
					string text = java.lang.String.format(format, args);
					Issue issue = Issue.newWarning(Issue.Type.VERIFY, null, text);
					errors.add(issue);
				}
			}
		}

		private void verifyTagsWithoutDataSource()
		{
			java.util.Iterator iterator = allTags.iterator();
			while (iterator.hasNext())
			{
				BaseTag baseTag = (BaseTag)iterator.next();
				string datasource = baseTag.getDatasource();
				net.obteren.tags.TagAttributes tagAttr = DataSourceTags.getTagAttr(DataSourceTags.tagAttributes, baseTag.getXmlType());
				// Only tag types whose attributes say they use a data source are checked, so tags
				// that never read data are not reported for a missing name.
				if (tagAttr.isUseDatasource() && !dsUsageInfo.containsKey(datasource))
				{
					string text = java.lang.String.format("Tag uses undefined data source '%s'", new object[] { datasource });
					Issue issue = Issue.newWarning(Issue.Type.VERIFY, baseTag, text);
					errors.add(issue);
				}
			}
		}

		private void verifyHiddenTags(java.util.List tags)
		{
			java.util.Iterator iterator = tags.iterator();
			while (iterator.hasNext())
			{
				BaseTag baseTag = (BaseTag)iterator.next();
				if (isHidden(baseTag))
				{
					Issue issue = Issue.newWarning(Issue.Type.VERIFY, baseTag, ERROR_MSG_TAG_INVISIBLE);
					errors.add(issue);
				}
			}
		}

		private bool isPrintWorksheet(ElementWorksheet worksheet)
		{
			return !worksheet.isHidden() && worksheet.getPrintPage().getValue() && !java.lang.String.instancehelper_equals("WR_DATA", worksheet.getName());
		}

		private void verifyOffPage(Element element, ElementSection section, int page)
		{
			// The paper size comes from the section that applies to the current page, not from the
			// section the element belongs to.
			int paperWidth = section.getPaperWidth().getValue();
			int paperHeight = section.getPaperHeight().getValue();
			if (element is ElementPosition)
			{
				verifyOffPagePosition((ElementPosition)element, page, paperWidth, paperHeight);
			}
		}

		private void cleanup()
		{
			allTags.clear();
			allTags = null;
			dsUsageInfo.clear();
			dsUsageInfo = null;
		}

		private void verifyOffPagePosition(ElementPosition element, int page, int width, int height)
		{
			int xPos = element.getXPos();
			int yPos = element.getYPos();
			// The anchor must lie inside the page rectangle, edges included; for example, on a
			// page of width 1000 an anchor at x = 1000 passes and x = 1001 is reported.
			if (xPos < 0 || yPos < 0 || xPos > width || yPos > height)
			{
				string format = "%s is off page %d anchored at %d,%d";
				object[] args = new object[]
				{
					makeTitle(element),
					java.lang.Integer.valueOf(page),
					java.lang.Integer.valueOf(xPos),
					java.lang.Integer.valueOf(yPos)
				};
				string text = java.lang.String.format(format, args);
				Issue issue = Issue.newWarning(Issue.Type.VERIFY, null, text);
				errors.add(issue);
			}
			// Beyond the anchor test, absolute-position elements also have their lower right
			// corner checked, and display elements their right edge.
			if (element is ElementAbsPosition)
			{
				verifyOffPageAbsPosition((ElementAbsPosition)element, page, width, height);
			}
			if (element is ElementDisplay)
			{
				verifyOffPageDisplay((ElementDisplay)element, page, width, height);
			}
		}

		private string makeTitle(ElementPosition element)
		{
			if (element is ElementText)
			{
				string text = ((ElementText)element).getText();
				// Text longer than 27 characters is cut to its first 27 and gets " ..." appended,
				// so a 30-character text shows 27 characters plus the ellipsis, while a text of
				// exactly 27 is shown whole.
				string shown = java.lang.String.instancehelper_substring(text, 0, java.lang.Math.min(java.lang.String.instancehelper_length(text), 27));
				string ellipsis = 27 >= java.lang.String.instancehelper_length(text) ? "" : " ...";
				return java.lang.String.format("Text '%s%s'", new object[] { shown, ellipsis });
			}
			// Pictures are titled by name; any other element falls back to its simple class name.
			return (!(element is ElementPict)) ? java.lang.Object.instancehelper_getClass(element).getSimpleName() : java.lang.String.format("Picture '%s'", new object[] { ((ElementPict)element).getName() });
		}

		private void verifyOffPageAbsPosition(ElementAbsPosition element, int page, int width, int height)
		{
			int xPos = element.getXPos();
			int yPos = element.getYPos();
			int elementWidth = element.getWidth();
			int elementHeight = element.getHeight();
			// For example, x = 100 with width 500 on a page 550 wide gives a right edge of 600,
			// which exceeds 550 and is reported.
			if (xPos + elementWidth > width || yPos + elementHeight > height)
			{
				string format = "%s is off page %d lower right edge at %d,%d";
				object[] args = new object[]
				{
					makeTitle(element),
					java.lang.Integer.valueOf(page),
					java.lang.Integer.valueOf(xPos + elementWidth),
					java.lang.Integer.valueOf(yPos + elementHeight)
				};
				string text = java.lang.String.format(format, args);
				Issue issue = Issue.newWarning(Issue.Type.VERIFY, null, text);
				errors.add(issue);
			}
		}

		private void verifyOffPageDisplay(ElementDisplay element, int page, int width, int height)
		{
			int xPos = element.getXPos();
			int elementWidth = element.getWidth();
			// Only the horizontal extent is tested here; the vertical extent of a display element
			// is not checked.
			if (xPos + elementWidth > width)
			{
				string format = "%s is off page %d right edge at %d";
				object[] args = new object[]
				{
					makeTitle(element),
					java.lang.Integer.valueOf(page),
					java.lang.Integer.valueOf(xPos + elementWidth)
				};
				string text = java.lang.String.format(format, args);
				Issue issue = Issue.newWarning(Issue.Type.VERIFY, null, text);
				errors.add(issue);
			}
		}

		/// <summary>
		/// A tag counts as invisible when it has no usable nickname or select text; charts are
		/// never reported.
		/// </summary>
		private bool isHidden(BaseTag tag)
		{
			if (tag.getXmlType() == BaseTag.CHART)
			{
				return false;
			}
			// The nickname attribute takes precedence: when it is present, the select attribute is
			// not consulted, and a nickname that is null or all whitespace makes the tag hidden.
			if (tag.containsAttribute("nickname"))
			{
				string nickname = tag.getNickname();
				return nickname == null || java.lang.String.instancehelper_length(java.lang.String.instancehelper_trim(nickname)) == 0;
			}
			if (tag.containsAttribute("select"))
			{
				string attribute = tag.getAttribute("select");
				return attribute == null || java.lang.String.instancehelper_length(java.lang.String.instancehelper_trim(attribute)) == 0;
			}
			// A tag with neither attribute is reported as invisible.
			return true;
		}

		public virtual bool hasErrors()
		{
			return errors.size() > 0;
		}

		static ErrorHandler()
		{
			ErrorHandler.log = net.obteren.env.Logger.getLogger(ClassLiteral<ErrorHandler>.Value);
		}

		/// <summary>
		/// Bit mask read by isTrackErrorsOn (bit 1) and isVerifyOn (bit 2).
		/// </summary>
		private int trackErrors;

		public const string ERROR_MSG_TAG_INVISIBLE = "Tag is invisible";

		/// <summary>
		/// Shared Issue list that the nested checkers and ignorers append to through their handler
		/// reference.
		/// </summary>
		private java.util.List errors;

		private java.util.List checkers;

		private java.util.List ignorers;

		/// <summary>
		/// Maps each registered data source name to an Integer count of collected tags that name
		/// it.
		/// </summary>
		private java.util.Map dsUsageInfo;

		/// <summary>
		/// Tags gathered by verify(Element) for the checks run in verify(Document).
		/// </summary>
		private java.util.List allTags;

		private static net.obteren.env.Logger log;

		internal abstract class Checker : java.lang.Object
		{
			/// <summary>
			/// Returns false to stop the remaining checkers in check from running on this result.
			/// </summary>
			internal abstract bool check(BaseTag tag, object result, DataSourceNode node, DataSourceNode[] stack);

			internal Checker(ErrorHandler handler)
			{
				this.handler = handler;
			}

			internal virtual bool isEmptyResult(object result)
			{
				// A whitespace-only string counts as non-empty here; only null and the zero-length
				// string are empty.
				return result == null || (result is string && java.lang.String.instancehelper_length((string)result) == 0);
			}

			internal ErrorHandler handler;
		}

		internal class CheckType : Checker
		{
			internal CheckType(ErrorHandler handler)
				: base(handler)
			{
			}

			private bool isBadNumber(string type, object value)
			{
				return java.lang.String.instancehelper_equals(type, "NUMBER") && !(value is java.lang.Number);
			}

			private bool isBadDate(string type, object value)
			{
				// DATE, TIME and BOTH all require a date value; other type names are never
				// reported as bad dates.
				return (java.lang.String.instancehelper_equals(type, "DATE") || java.lang.String.instancehelper_equals(type, "TIME") || java.lang.String.instancehelper_equals(type, "BOTH")) && !isDate(value);
			}

			private bool isDate(object value)
			{
				return value is IxriZa || value is java.util.Date;
			}

			internal override bool check(BaseTag tag, object result, DataSourceNode node, DataSourceNode[] stack)
			{
				// Runs only when the tag's error handling reports ignoreType, the result is
				// non-null and the tag declares a type attribute.
				if (tag.getErrorHandling().ignoreType() && result != null && tag.containsAttribute("type"))
				{
					string attribute = tag.getAttribute("type");
					// For example, type NUMBER with result "abc" records "'abc' is String while
					// NUMBER expected"; a mismatch is recorded but the method still returns true,
					// so the chain continues.
					if (isBadNumber(attribute, result) || isBadDate(attribute, result))
					{
						string format = "'%s' is %s while %s expected";
						object[] args = new object[]
						{
							result,
							java.lang.Object.instancehelper_getClass(result).getSimpleName(),
							attribute
						};
						string text = java.lang.String.format(format, args);
						handler.errors.add(Issue.newInstance(Issue.Type.TYPE, tag, text));
					}
				}
				return true;
			}
		}

		internal class IgnoreFormattingError : Ignorer
		{
			internal IgnoreFormattingError(ErrorHandler handler)
				: base(handler)
			{
			}

			internal override bool ignore(BaseTag tag, java.lang.Exception exception)
			{
				if (tag.getErrorHandling().ignoreFormatting())
				{
					// Accepts a NumberFormatException thrown directly or one that is the cause of
					// a DataSourceException.
					if ((exception is DataSourceException && java.lang.Throwable.instancehelper_getCause(exception) is java.lang.NumberFormatException) || exception is java.lang.NumberFormatException)
					{
						handler.errors.add(Issue.newInstance(Issue.Type.FORMATTING, tag, java.lang.Throwable.instancehelper_getMessage(exception)));
						return true;
					}
				}
				return false;
			}
		}

		internal abstract class Ignorer : java.lang.Object
		{
			internal abstract bool ignore(BaseTag tag, java.lang.Exception exception);

			internal Ignorer(ErrorHandler handler)
			{
				this.handler = handler;
			}

			internal ErrorHandler handler;
		}

		internal class IgnoreSelectError : Ignorer
		{
			internal IgnoreSelectError(ErrorHandler handler)
				: base(handler)
			{
			}

			internal override bool ignore(BaseTag tag, java.lang.Exception exception)
			{
				// Only DataSourceExceptions that report themselves as select errors are accepted,
				// and only when the tag's error handling allows ignoring select failures.
				if (tag.getErrorHandling().ignoreSelect() && exception is DataSourceException && ((DataSourceException)exception).isSelectType())
				{
					handler.errors.add(Issue.newInstance(Issue.Type.SELECT, tag, java.lang.Throwable.instancehelper_getMessage(exception)));
					return true;
				}
				return false;
			}
		}

		internal class NodeMustExist : Checker
		{
			internal NodeMustExist(ErrorHandler handler)
				: base(handler)
			{
			}

			internal override bool check(BaseTag tag, object result, DataSourceNode node, DataSourceNode[] stack)
			{
				if (!tag.getErrorHandling().nodeMustExist())
				{
					return true;
				}
				// A non-empty result proves the node exists, so the more expensive existence
				// lookup runs only for empty results.
				if (!isEmptyResult(result))
				{
					return true;
				}
				bool exists;
				try
				{
					exists = node.isExistingNode(tag, stack);
				}
				catch (global::System.Exception ex)
				{
					java.lang.Exception mapped = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
					if (mapped == null)
					{
						throw;
					}
					log.warn(mapped);
					// A failure while looking the node up is logged and treated as a missing node.
					exists = false;
				}
				if (!exists)
				{
					string text = "The tag returned no nodes";
					Issue.Type type = Issue.Type.NODE_DOES_NOT_EXIST;
					handler.errors.add(Issue.newInstance(type, tag, text));
					// Returning false keeps NodeMustNotReturnNull from also reporting the same
					// empty result.
					return false;
				}
				return true;
			}
		}

		internal class NodeMustNotReturnNull : Checker
		{
			internal NodeMustNotReturnNull(ErrorHandler handler)
				: base(handler)
			{
			}

			internal override bool check(BaseTag tag, object result, DataSourceNode node, DataSourceNode[] stack)
			{
				if (!tag.getErrorHandling().nodeMustNotReturnNull())
				{
					return true;
				}
				// Uses the same emptiness rule as isEmptyResult: null or a zero-length string.
				if (result == null || (result is string && java.lang.String.instancehelper_length((string)result) == 0))
				{
					string text = "The tag is empty";
					Issue.Type type = Issue.Type.NODE_NULL;
					if (handler.isMandatory(tag))
					{
						handler.errors.add(Issue.newInstance(type, tag, text));
						return false;
					}
				}
				return true;
			}
		}
	}
}
