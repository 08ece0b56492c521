using System;
using System.Text;
using net.obteren.chart;
using net.obteren.chart.chartml;
using net.obteren.chart.datasource;
using net.obteren.datasource;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.content_control;
using net.obteren.document.element.drawing;
using net.obteren.document.element.table;
using net.obteren.env;
using net.obteren.env.image;
using net.obteren.env.xml;
using net.obteren.report.data.expansion;
using net.obteren.report.data.logic;
using net.obteren.tags;
using net.obteren.util;
using net.obteren.util.AccessProviders;
using net.obteren.util.datetime;
using net.obteren.util.enums;
using net.obteren.util.number;
using net.obteren.util.xml;
using net.obteren.xmlreport;
using net.obteren.xmlreport.errorhandling;
using net.obteren.xmlreport.layout;
using net.obteren.xmlreport.xsnv;
using net.obteren.xmlreport.xsnv.conditionalformatter;

namespace net.obteren.report.data
{
	//------------------------------------------------------------------
	/// <summary>
	/// Handles the processing of a tag, generating any needed document elements and injecting foreach blocks. </summary>
	internal class TagHandler : NodeHandler
	{
		/// <summary>
		/// Logger for this class. </summary>
		private static Logger log = Logger.getLogger(typeof(TagHandler));

		/// <summary>
		/// Node stack for processing XSNV documents. </summary>
		private NodeStack nodeStack;

		/// <summary>
		/// Tracks all datasources that are missing. </summary>
		private MissingTracker missing;

		private ForEachBreakHandler forEachBreakHandler;

		private TagEvaluatorGateway evaluatorGateway;

		private TagDataWriterGateway dataWriterGateway;

		private TagImportGateway importGateway;

		private TagImageGateway imageGateway;

		private TagRoutingOperations routingOperations;

		private TemplateImportUtils templateImportUtils;

		private ErrorHandler errorHandler;

		//------------------------------------------------------------------
		/// <summary>
		/// Create a node handler. </summary>
		/// <param name="context"> context (environment) for this class. </param>
		/// <param name="nodeStack"> XSNV node stack. </param>
		/// <param name="errorHandler"> ErrorHandler to track everything that goes wrong </param>
		/// <exception cref="DataSourceException"> if there is a datasource error. </exception>
		internal TagHandler(Context context, NodeStack nodeStack, ErrorHandler errorHandler) : this(context, nodeStack, errorHandler, new DefaultTagEvaluatorGateway(nodeStack, context), new DefaultTagDataWriterGateway(new net.obteren.document.DataModeWriter(context.getReport(), context.getDataProviders())), new DefaultTagImportGateway(), new DefaultTagImageGateway())
		{
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Create a node handler. </summary>
		/// <param name="context"> context (environment) for this class. </param>
		/// <param name="nodeStack"> XSNV node stack. </param>
		/// <param name="errorHandler"> used to record all the XSNV errors </param>
		/// <param name="evaluatorGateway"> gateway into datasource evaluation </param>
		/// <param name="dataWriterGateway"> gateway into tag data writing </param>
		/// <param name="importGateway"> gateway into import tag processing </param>
		/// <param name="imageGateway"> gateway into image handling </param>
		/// <exception cref="DataSourceException"> if there is a datasource error. </exception>
		internal TagHandler(Context context, NodeStack nodeStack, ErrorHandler errorHandler, TagEvaluatorGateway evaluatorGateway, TagDataWriterGateway dataWriterGateway, TagImportGateway importGateway, TagImageGateway imageGateway) : base(context)
		{
			this.nodeStack = nodeStack;
			// This uses bodyStateHandler from the base class, so it must come after the base
			// constructor.
			this.forEachBreakHandler = new ForEachBreakHandler(context, bodyStateHandler);
			this.errorHandler = errorHandler;
			this.evaluatorGateway = evaluatorGateway;
			this.dataWriterGateway = dataWriterGateway;
			this.importGateway = importGateway;
			this.imageGateway = imageGateway;

			missing = new MissingTracker(context.getDataProviders());
			templateImportUtils = new TemplateImportUtils();
			// This is made last because it wraps this handler.
			routingOperations = new DefaultTagRoutingOperations(this);
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Writes the data of an out tag to the output document. </summary>
		/// <param name="tag"> the out tag </param>
		/// <param name="docIt"> current document position. </param>
		/// <exception cref="DataSourceException"> if there is a datasource error. </exception>
		internal virtual DocIterator handleOut(OutTag tag, DocIterator docIt)
		{
			if (ctx.isSkip(tag))
			{
				return docIt;
			}

			switch (tag.getAttribute("type"))
			{
				case "BITMAP":
				case "SVG":
					return outBitmap(tag, docIt);
				case "BARCODE":
					return outBarcode(tag, docIt);
				case "TEMPLATE":
				case "BASE64_TEMPLATE":
				case "HEX_TEMPLATE":
					return outTemplate(tag, docIt);
				case "PDF":
					return outPdf(tag, docIt);
				default:
					return outText(tag, docIt);
			}
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Handles a forEach tag. </summary>
		/// <param name="tag"> the tag </param>
		/// <param name="docIt"> current document position. </param>
		/// <exception cref="DataSourceException"> if there is a datasource error. </exception>
		internal virtual DocIterator handleForEach(ForEachTag tag, DocIterator docIt)
		{
			// Reaching the foreach being skipped to ends that skip. The skip check below then
			// applies normally.
			if (ctx.getSkipTillForeachTag() != null && ctx.getSkipTillForeachTag() == tag)
			{
				ctx.setSkipTillForeach(null);
			}

			TableForEachExpansionHandler tableForEachExpansionHandler = ctx.getCurrentTableForEachExpansionHandler();
			if (ctx.isSkip(tag))
			{
				if (tableForEachExpansionHandler != null)
				{
					// The table handler is told which foreach was skipped, so its group does not
					// wait for output.
					tableForEachExpansionHandler.setSkipForEach(tag);
				}
				return docIt;
			}

			// if we already processed this tag, don't do it again just because of backtrack
			Scope scope = ctx.getForeachScope(tag);
			if (scope != null)
			{
				return docIt;
			}

			// The element holding the tag is marked for removal, so the tag text does not reach
			// the output.
			ctx.pendingRemoval(bodyStateHandler.currentDestElementIn());

			try
			{
				DataSourceIterator dsi = evaluatorGateway.evaluateForEach(tag);
				System.Diagnostics.Debug.Assert(dsi != null, "Iterator should not return null");

				errorHandler.check(tag, dsi, nodeStack.getTopNode(tag.getDatasource()), nodeStack.getArray());

				net.obteren.util.xml.ITinyWriteElement te = dataWriterGateway.writeData(tag, null);
				if (te != null)
				{
					// The count is written before the loop runs, so the debug data shows the item
					// count at the loop start.
					te.addAttribute("count", dsi == null ? "0" : java.lang.Integer.toString(dsi.getCount()));
					dataWriterGateway.pushElement(te, tag);
				}

				if (tableForEachExpansionHandler != null)
				{
					return handleStartForEachExpansionInsideTable(tableForEachExpansionHandler, tag, dsi, docIt);
				}

				return handleStartForEachExpansionOutsideTable(tag, dsi, docIt);
			}
			catch (java.lang.Exception ex)
			{
				// Ignored errors drop the whole loop.
				if (errorHandler.ignore(tag, ex))
				{
					return docIt;
				}
				log.warn("handleForEach", ex);
				throw ex;
			}
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Handle the datasource and iterate to the next item. </summary>
		/// <param name="tag"> the EndForEachTag </param>
		/// <param name="docIt"> current document position. </param>
		/// <exception cref="DataSourceException"> if there is a datasource error. </exception>
		internal virtual DocIterator handleEndForEach(EndForEachTag tag, DocIterator docIt)
		{
			Scope scope = getScopeForEndForeachTag(tag);
			if (scope == null)
			{
				return docIt;
			}

			// A nested group ending in the same cell leaves this end tag to that group.
			if (!scope.foreachGroup.isCompletelyEmpty() && scope.foreachGroup.activeChildGroupEndsInSameCell())
			{
				return docIt;
			}

			ForEachTag foreachTag = scope.foreachGroup.getForEachTag();
			if (scope.foreachGroup.getEndForEachTag() == null)
			{
				// The first end tag reached is recorded. Later passes keep it.
				scope.foreachGroup.setEndForEachTag(tag);
			}

			ForEachGroupType groupType = scope.foreachGroup.getType();
			// delete-row on a ROW_FOR_EACH group is not applied here.
			if (tag.isDeleteRow() && groupType != ForEachGroupType.LEGACY)
			{
				deleteCurrentRow();
				if (groupType == ForEachGroupType.ROW || groupType == ForEachGroupType.ROW_BLOCK)
				{
					bodyStateHandler.currentDestRow().setForceDelete(true);
				}
			}

			ctx.pendingRemoval(bodyStateHandler.currentDestElementIn());

			ElementCell cell = (ElementCell)foreachTag.getParentOfType(Element.TYPE_CELL);

			TableForEachExpansionHandler tableForEachExpansionHandler = ctx.getCurrentTableForEachExpansionHandler();

			if (tableForEachExpansionHandler != null)
			{
				docIt = handleEndForEachInsideTable(tableForEachExpansionHandler, docIt, scope, tag, cell);

				// The table is finished once table expansion has ended and all logic groups are
				// done.
				if (ctx.getCurrentTableForEachExpansionHandler() == null && ctx.getCurrentLogicHandler() != null && ctx.getCurrentLogicHandler().allGroupsFinished())
				{
					ctx.finishTable(ctx.getCurrentLogicHandler().getSrcTable());
				}

				return docIt;
			}

			return handleEndForEachOutsideTable(docIt, scope, cell);
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Handles an If tag (evaluates the datasource). </summary>
		/// <param name="tag"> the if tag </param>
		/// <param name="docIt"> current document position. </param>
		/// <exception cref="DataSourceException"> if there is a datasource error. </exception>
		internal virtual DocIterator handleIf(IfTag tag, DocIterator docIt)
		{
			LogicHandler logicHandler = ctx.getCurrentLogicHandler();

			if (ctx.isSkip(tag))
			{
				return docIt;
			}

			// An order other than "content" needs a table's logic handler. A template using one
			// outside a table fails here rather than being laid out wrongly.
			if (logicHandler == null && !String.IsNullOrEmpty(tag.getAttribute("order")) && tag.getAttribute("order") != "content")
			{
				throw new TagException(TagException.WRONG_ATTRIBUTES, "If tag with order of type " + tag.getAttribute("order") + " must be inside a table", tag);
			}

			// Checkboxes are set before the removal marks and the evaluation below.
			updateAffectedCheckboxes(tag);

			ctx.pendingRemoval(bodyStateHandler.currentDestElementIn());

			int isValue = 0;
			try
			{
				isValue = (evaluatorGateway.evaluateIf(tag) ? 1 : 0);
				if (log.isDebugEnabled())
				{
					log.debug(java.lang.String.format("%s: evaluated to '%s'", new object[] { tag.safeToText(), java.lang.Boolean.valueOf(isValue != 0) }));
				}
			}
			catch (DataSourceException ex)
			{
				handleCollaboratorDataSourceFailure(tag, "handleIf", "Error handling if tag: ", ex);
				return docIt;
			}

			// A false result is passed as null, so the error handler treats a false if like
			// missing data.
			errorHandler.check(tag, isValue == 0 ? null : java.lang.Boolean.valueOf(true), nodeStack.getTopNode(tag.getDatasource()), nodeStack.getArray());
			net.obteren.util.xml.ITinyWriteElement te = dataWriterGateway.writeData(tag, null);
			if (te != null)
			{
				te.addAttribute("value", isValue == 0 ? "false" : "true");
				dataWriterGateway.pushElement(te, tag);
			}

			createScopeForIfTag(tag, logicHandler);
			LogicGroup logicGroup = ctx.scope().logicGroup;

			if (logicHandler != null)
			{
				logicHandler.onIf(tag, logicGroup, isValue != 0);
			}

			if (isValue == 0)
			{
				if (logicHandler == null)
				{
					// Skipping by flag only happens outside tables. Inside, the logic handler
					// decides, and cells are removed instead.
					ctx.setSkip(true);
				}

				// With a logic handler, a false if removes the empty start cell, unless content
				// around the group keeps it.
				if (logicHandler != null && !checkIfGroupTypeContentAndHasContentBeforeAfter(logicGroup))
				{
					removeCurrentCellIn(logicGroup.getStartLogicBlock());

					// When the group starts in the first column and its bounds end outside the
					// table, the whole destination row is marked for removal, not just the cell.
					if (logicGroup.getInitialBounds().startCol == 0 && logicGroup.getInitialBounds().endRow == LogicBounds.OUTSIDE_OF_TABLE)
					{
						ctx.pendingRemoval(bodyStateHandler.currentDestRow());
					}
				}
			}

			return docIt;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Handles an Else tag (inverts whether it handles tags after it). </summary>
		/// <param name="tag"> the else tag </param>
		/// <param name="docIt"> current document position. </param>
		internal virtual DocIterator handleElse(ElseTag tag, DocIterator docIt)
		{
			LogicHandler logicHandler = ctx.getCurrentLogicHandler();

			if (logicHandler != null)
			{
				logicHandler.onElse(tag);
			}
			else if (matchingTag(8, ctx.scope().startTag, tag))
			{
				// Without a logic handler, else just flips skipping. Output that was skipped under
				// a false if is now written, and the reverse.
				ctx.setSkip(!ctx.isSkip(tag));
				if (log.isDebugEnabled())
				{
					log.debug(java.lang.String.format("%s: %s", new object[] { tag.safeToText(), !ctx.isSkip(tag) ? "handle" : "skip" }));
				}
			}

			// The data element is popped at the else, so else output is not nested under the if's
			// element.
			dataWriterGateway.popElement(ctx.scope().startTag);

			// Under a logic handler, skipped else content removes the end block's empty cell.
			if (logicHandler != null && ctx.isSkip(tag))
			{
				removeCurrentCellIn(ctx.scope().logicGroup.getEndLogicBlock());
				return docIt;
			}

			if (logicHandler != null && bodyStateHandler.isDestInTable())
			{
				// The current cell is kept for the else branch, and the if cell's horizontal merge
				// is applied if it is empty.
				ctx.unmarkRemoval(bodyStateHandler.currentDestCell());

				checkIfHorzMergeNeedsToBeApplied(tag);
			}

			ctx.pendingRemoval(bodyStateHandler.currentDestElementIn());

			return docIt;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Handles an End-If tag (if it matches the in scope if tag, stops ignoring). </summary>
		/// <param name="tag"> the EndIfTag </param>
		/// <param name="docIt"> current document position. </param>
		/// <exception cref="DataSourceException"> if there is a datasource error. </exception>
		internal virtual DocIterator handleEndIf(EndIfTag tag, DocIterator docIt)
		{
			LogicHandler logicHandler = ctx.getCurrentLogicHandler();

			LogicGroup logicGroup = null;
			if (logicHandler != null)
			{
				logicGroup = logicHandler.onEndIf(tag);
			}
			else if (!matchingTag(8, ctx.scope().startTag, tag))
			{
				//Tag didn't match any open if or else tags
				if (tag.getLevel() == 1)
				{
					throw new TagException(TagException.IF_NOT_FOUND, "No matching If tag found for End-If tag", tag);
				}

				if (ctx.isSkip(tag))
				{
					return docIt;
				}
			}

			// The logic handler returned no group, so this end-if does not close a group it
			// tracks, and nothing else is done.
			if (logicGroup == null && logicHandler != null)
			{
				return docIt;
			}

			if (tag.isDeleteRow())
			{
				bodyStateHandler.currentDestRow().setForceDelete(true);
				deleteCurrentRow();
			}

			ctx.setSkip(false);

			//If the current table of the handler is null, that means it's a non-table scope, so the else clause will be entered
			//If it is NOT null, we check if there are any unprocessed groups. If there isn't, we can continue and end the table. Otherwise we break out.
			bool allTablesProcessed = ctx.getCurrentTableForEachExpansionHandler() != null && !ctx.getCurrentTableForEachExpansionHandler().allGroupsFinishedProcessing() ? false : true;
			bool conditionalInitialBoundsOutsideTable = logicGroup == null || logicGroup.getInitialBounds().endRow != GroupBounds.OUTSIDE_OF_TABLE ? false : true;

			//If we're in logic handler tracking mode, we need to have previously finished, because all logic groups have to finish first before we actually do a table.
			if (logicHandler != null && logicHandler.allGroupsFinished() && allTablesProcessed && (conditionalInitialBoundsOutsideTable || bodyStateHandler.currentDestTable() == null))
			{
				ctx.finishTable(ctx.getCurrentLogicHandler().getSrcTable());
			}

			if (ctx.isSkip(tag))
			{
				return docIt;
			}

			if (log.isDebugEnabled())
			{
				log.debug(java.lang.String.format("%s:", new object[] { tag.safeToText() }));
			}

			Scope scope = ctx.getScopeForLogicGroup(logicGroup);

			//NOTE - Logic handler versions of the cell assignments are handled separately for row logic order at destination runtime - hence the logicGroup.bLogicBlockEvalFromTag check
			if (ctx.getCurrentTableForEachExpansionHandler() != null && logicGroup != null && !logicGroup.getLogicBlockEvalFromTag(tag) && shouldCopyCellPropsOnEndIf(logicGroup))
			{
				ElementCell cell = (ElementCell)tag.getParentOfType(Element.TYPE_CELL);
				ElementCell cd = bodyStateHandler.currentDestCell();
				if (cell != null && cd != null)
				{
					// The column index is saved before the props are dropped and the source cell
					// is assigned, then restored. The destination cell keeps its place in the row.
					int colIndex = cd.getColumnIndex();
					// Props are cleared first, so assign starts from the source cell rather than
					// merging into leftover destination formatting.
					cd.setProps(null);
					cd.assign( cell, false, true);
					cd.setColumnIndex(colIndex);
				}
			}

			dataWriterGateway.popElement(scope.startTag);

			ctx.pendingRemoval(bodyStateHandler.currentDestElementIn());

			// This is true when the next element is the end of the last paragraph in its
			// container.
			bool isPrevPara = docIt.peek() is ElementParaEnd && ((ElementParaEnd)docIt.peek()).getPara().getNext() == null;

			// The position is not moved before the if tags only for a cell or group-less if,
			// outside a paragraph body, when at the last paragraph end. In that case no extra char
			// is forced into a paragraph either.
			bool updatePosBeforeIfTags = !((logicGroup == null || logicGroup.getType() == LogicGroupType.BLOCK) && !ctx.getDestBody().isParagraph() && isPrevPara);
			bodyStateHandler.adjustDestBodyIterator(docIt, updatePosBeforeIfTags);
			if (updatePosBeforeIfTags)
			{
				ensureCharInPara(ctx, docIt);
			}

			// The scope is removed last, because popElement and the removal marks above read from
			// it.
			ctx.removeScope(scope);

			return docIt;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Handles a Switch tag. </summary>
		/// <param name="tag"> the Switch tag </param>
		/// <param name="docIt"> current document position. </param>
		/// <exception cref="DataSourceException"> if there is a datasource error. </exception>
		internal virtual DocIterator handleSwitch(SwitchTag tag, DocIterator docIt)
		{
			if (ctx.isSkip(tag))
			{
				return docIt;
			}

			LogicHandler logicHandler = ctx.getCurrentLogicHandler();

			object switchResult;
			try
			{
				switchResult = evaluatorGateway.evaluateSwitch(tag);
			}
			catch (DataSourceException ex)
			{
				handleCollaboratorDataSourceFailure(tag, "handleSwitch", "Error handling switch tag: ", ex);
				return docIt;
			}

			errorHandler.check(tag, switchResult, nodeStack.getTopNode(tag.getDatasource()), nodeStack.getArray());
			createScopeForSwitchTag(tag, switchResult, logicHandler);

			ITinyWriteElement te = dataWriterGateway.writeData(tag, null);
			if (te != null)
			{
				if (switchResult != null)
				{
					te.addAttribute("value", switchResult.ToString());
				}
				dataWriterGateway.pushElement(te, tag);
			}

			return docIt;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Handles a Case tag. </summary>
		/// <param name="tag"> the Case tag </param>
		/// <param name="docIt"> current document position. </param>
		/// <exception cref="DataSourceException"> if there is a datasource error. </exception>
		internal virtual DocIterator handleCase(CaseTag tag, DocIterator docIt)
		{
			LogicHandler logicHandler = ctx.getCurrentLogicHandler();

			if (!matchingTag(21, ctx.scope().startTag, tag))
			{
				return docIt;
			}

			bool value = evaluateCase(tag);

			if (logicHandler != null)
			{
				logicHandler.onCase(tag, value);
				// Under a logic handler, skipping is reset at each case, then decided again below.
				ctx.setSkip(false);
			}
			else if (matchingTag(21, ctx.scope().startTag, tag))
			{
				ctx.setSkip(false);
			}

			if (ctx.isSkip(tag))
			{
				return docIt;
			}

			// The first case that passed set caseResult. Every later case in the same switch is
			// skipped, so only the first match is output.
			if (ctx.scope().caseResult)
			{
				ctx.setSkip(true);
				return docIt;
			}

			// caseResult only becomes true here, and stays true until the scope is removed at
			// end-switch.
			ctx.scope().caseResult = value;
			ctx.setSkip(!value);

			return docIt;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Handles the end switch to stop ignoring. </summary>
		/// <param name="tag"> the end switch. </param>
		/// <param name="docIt"> current document position. </param>
		/// <exception cref="DataSourceException"> if there is a datasource error. </exception>
		internal virtual DocIterator handleEndSwitch(EndSwitchTag tag, DocIterator docIt)
		{
			LogicHandler logicHandler = ctx.getCurrentLogicHandler();

			LogicGroup logicGroup = null;
			if (logicHandler != null)
			{
				logicGroup = logicHandler.onEndSwitch(tag);
				ctx.setSkip(false);
			}
			else if (matchingTag(21, ctx.scope().startTag, tag))
			{
				ctx.setSkip(false);
			}

			Scope scope = ctx.getScopeForLogicGroup(logicGroup);

			// The table is finished only when all logic and expansion groups are done and no
			// destination table is open.
			bool allTablesProcessed = ctx.getCurrentTableForEachExpansionHandler() != null && !ctx.getCurrentTableForEachExpansionHandler().allGroupsFinishedProcessing() ? false : true;
			if (logicHandler != null && logicHandler.allGroupsFinished() && allTablesProcessed && bodyStateHandler.currentDestTable() == null)
			{
				ctx.finishTable(ctx.getCurrentLogicHandler().getSrcTable());
			}

			if (ctx.isSkip(tag))
			{
				return docIt;
			}

			dataWriterGateway.popElement(ctx.scope().startTag);
			ctx.removeScope(scope);

			return docIt;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Handles the set tag (sets a datasource). </summary>
		/// <param name="tag"> the set tag </param>
		/// <param name="docIt"> current document position. </param>
		/// <exception cref="DataSourceException"> if there is a datasource error. </exception>
		internal virtual DocIterator handleSet(SetTag tag, DocIterator docIt)
		{
			if (ctx.isSkip(tag))
			{
				return docIt;
			}

			try
			{
				evaluatorGateway.evaluateSet(tag);
				dataWriterGateway.writeData(tag, null);

				//Remove any extra paras
				ctx.getDestBody().removePrevPara(docIt);

				return docIt;
			}
			catch (DataSourceException ex)
			{
				handleCollaboratorDataSourceFailure(tag, "handleSet", "Error handling set tag: ", ex);
			}
			return docIt;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Handles a Query tag (saving off the count of rows). </summary>
		/// <param name="tag"> the query tag </param>
		/// <param name="docIt"> current document position. </param>
		/// <exception cref="DataSourceException"> if there is a datasource error. </exception>
		internal virtual DocIterator handleQuery(QueryTag tag, DocIterator docIt)
		{
			if (ctx.isSkip(tag))
			{
				return docIt;
			}
			try
			{
				object found = evaluatorGateway.evaluateQuery(tag);

				// A null query result is passed to the error check as missing.
				errorHandler.check(tag, found == null ? null : java.lang.Boolean.valueOf(true), nodeStack.getTopNode(tag.getDatasource()), nodeStack.getArray());
				dataWriterGateway.writeData(tag, null);

				return docIt;
			}
			catch (DataSourceException ex)
			{
				handleCollaboratorDataSourceFailure(tag, "handleQuery", "Error handling retrieve data tag: ", ex);
			}
			return docIt;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Handles an Import tag. </summary>
		/// <param name="tag"> the import tag </param>
		/// <param name="docIt"> current document position. </param>
		/// <exception cref="DataSourceException"> if there is a datasource error. </exception>
		internal virtual DocIterator handleImport(ImportTag tag, DocIterator docIt)
		{
			if (ctx.isSkip(tag))
			{
				return docIt;
			}

			string filename;
			try
			{
				filename = evaluatorGateway.evaluateImport(tag);
			}
			catch (DataSourceException ex)
			{
				handleCollaboratorDataSourceFailure(tag, "handleImport", "Error handling import tag: ", ex);
				return docIt;
			}

			if (!DisplayPropHandler.handleDisplay(tag, filename, ctx, nodeStack))
			{
				return docIt;
			}

			errorHandler.check(tag, filename, nodeStack.getTopNode(tag.getDatasource()), nodeStack.getArray());

			// The default attribute is used only when the evaluated name is null or empty. The
			// display check and error check above still saw the evaluated value.
			if (StringUtils.isNullOrEmpty(filename) && tag.containsAttribute("default"))
			{
				filename = tag.getAttribute("default");
			}

			if (filename == null || filename.Length == 0)
			{
				return docIt;
			}

			ITinyWriteElement te = dataWriterGateway.writeData(tag, null);
			if (te != null)
			{
				te.addAttribute("value", filename);
			}

			//remove leading space as ~importing "    file" would otherwise be interpreted as a path.
			filename = FileUtils.standardizePath(filename.Trim());

			//Fix for BUG 38690. 
			//Resource-protocol paths are resolved against the resource cache directory.
			string cache_extension = null;
			if (filename != null)
			{
				string cacheFileExtension = "file://resources/";
				if (filename.Contains(cacheFileExtension))
				{
					string scheme = net.obteren.xmlreport.ProcessReport.cacheHandler.getCachDir();

					// The part after the prefix, with ".resourceCache" added, is looked up in the
					// cache. Its extension comes from the cache rather than from the name.
					string path = filename.Substring(cacheFileExtension.Length) + ".resourceCache";
					cache_extension = net.obteren.xmlreport.ProcessReport.cacheHandler.getFileExtension(path);

					//override filename with the path inside the cache dir
					filename = java.nio.file.Paths.get(scheme, new string[] { path }).toString();
				}
			}

			string basePath = ctx.getReport().getProperties().getString("base.directory");
			string connectionString = buildConnectionString(tag, filename, basePath);

			net.obteren.xmlreport.LoadStream imageStream;
			try
			{
				// The loaded stream may report its own filename. That name then replaces the
				// evaluated one for extension and link purposes.
				imageStream = importGateway.readImport(connectionString, basePath);
				if (imageStream != null && !StringUtils.isNullOrEmpty(imageStream.getFilename()))
				{
					filename = imageStream.getFilename();
				}
			}
			catch (Exception ex)
			{
				DataSourceException dse = new DataSourceException("Could not load file: " + StringUtils.scrubPassword(connectionString), ex, DataSourceException.INVALID_FILENAME);
				handleCollaboratorDataSourceFailure(tag, "handleImport", "Error handling import tag: ", dse);
				return docIt;
			}

			string extension;
			if (cache_extension != null)
			{
				extension = cache_extension;
			}
			else
			{
				// The extension is the lowercased text after the last dot, or empty without a dot.
				// For example, "x.Report.DOCX" gives "docx".
				int index = filename.LastIndexOf('.');
				extension = index <= -1 ? "" : filename.Substring(index + 1).ToLower();
			}

			string filenameType = !tag.containsAttribute("type") ? "" : tag.getAttribute("type").ToLower();

			// Any filename containing "http" goes down the template path whatever its extension,
			// unless type is "bitmap".
			if ((DataHelper.isKnownTemplate(extension) || filename.Contains("http")) && filenameType != "bitmap")
			{
				if (te != null)
				{
					dataWriterGateway.pushElement(te, tag);
				}

				// A missing use-child-styles attribute counts as true. The other flags default to
				// false.
				bool useChildStyles = tag.getAttribute("use-child-styles") == null || StringUtils.isTrueString(tag.getAttribute("use-child-styles"));
				bool useParentFormating = tag.containsAttribute("use-parent-format") && StringUtils.isTrueString(tag.getAttribute("use-parent-format"));
				bool inline = tag.containsAttribute("inline") && StringUtils.isTrueString(tag.getAttribute("inline"));
				string overwriteParentHeaders = TagPropUtil.getOverwriteParentHeaderValue(tag.getAttribute("overwrite-parent-headers"));

				docIt = importTemplate(docIt, filename, imageStream.getStream(), tag.getInlineMode(), tag.getAttribute("break"), null, useChildStyles, useParentFormating, false, inline, overwriteParentHeaders);

				imageStream.close();

				if (te != null)
				{
					dataWriterGateway.popElement(tag);
				}

				return docIt;
			}

			if (extension == "pdf")
			{
				ctx.getDestBody().add(new ElementPdf(tag, imageStream.getStream()));
				imageStream.close();
				return docIt;
			}

			if (extension == "txt")
			{
				byte[] bytes = org.apache.commons.io.IOUtils.toByteArray(imageStream.getStream());
				imageStream.close();

				return processImportTxtContent(bytes, docIt);
			}

			if (net.obteren.env.image.ImageHandler.CanHandle(extension) || filenameType == "bitmap")
			{
				ElementPict pict = imageGateway.createImportedImage(tag, ctx.getDestHeader(), imageStream.getStream(), extension);
				if (pict.isLinkedPicture())
				{
					// For a linked picture, the picture data records the filename, not the image
					// bytes.
					DocHeader.PictData picdat = ctx.getDestHeader().getPicture(pict.getImageIndex());
					picdat.setLinked(filename);
				}

				string description = processAltText(tag);
				pict.setDescription(description);

				ctx.getDestBody().add(pict);

				imageStream.close();
				return docIt;
			}
			else if (!net.obteren.env.image.ImageHandler.CanHandle(extension) && extension != "bitmap")
			{
				//At this point we know that the filename does not contain an extension or it's unable to be handled
				if (filename.Length == 0)
				{
					throw new TagException(TagException.NO_NODE_VALUE, "", tag);
				}

				throw new TagException(TagException.ILLEGAL_FILE_TYPE, filename, tag);
			}

			return docIt;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Handles an Link tag. </summary>
		/// <param name="tag"> the link tag </param>
		/// <param name="docIt"> current document position. </param>
		/// <exception cref="DataSourceException"> if there is a datasource error. </exception>
		internal virtual DocIterator handleLink(LinkTag tag, DocIterator docIt)
		{
			if (ctx.isSkip(tag))
			{
				return docIt;
			}

			string url;
			try
			{
				url = evaluatorGateway.evaluateLink(tag);
			}
			catch (DataSourceException ex)
			{
				handleCollaboratorDataSourceFailure(tag, "handleLink", "Error handling link tag: ", ex);
				return docIt;
			}

			// The link value is written to debug data even when empty. An empty URL adds no link.
			ITinyWriteElement te = dataWriterGateway.writeData(tag, null);
			if (te != null)
			{
				te.addAttribute("value", url);
			}

			if (StringUtils.isNullOrEmpty(url))
			{
				return docIt;
			}

			// Bookmark links are passed 1, others 0.
			ElementLink eh = new ElementLink(url, tag.isBookmark() ? 1 : 0);
			ctx.getDestBody().add(eh);
			return docIt;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Handles an Link-end tag. </summary>
		/// <param name="tag"> the end link tag </param>
		/// <param name="docIt"> current document position. </param>
		internal virtual DocIterator handleEndLink(EndLinkTag tag, DocIterator docIt)
		{
			if (ctx.isSkip(tag))
			{
				return docIt;
			}

			//End elements don't have URL fields.
			ctx.getDestBody().add(new ElementLinkEnd());
			return docIt;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Handles a Bookmark tag. </summary>
		/// <param name="tag"> the bookmark tag </param>
		/// <param name="docIt"> current document position. </param>
		/// <exception cref="DataSourceException"> if there is a datasource error. </exception>
		internal virtual DocIterator handleBookmark(BookmarkTag tag, DocIterator docIt)
		{
			if (ctx.isSkip(tag))
			{
				return docIt;
			}

			string bookmark;
			try
			{
				bookmark = evaluatorGateway.evaluateLink(tag);
			}
			catch (DataSourceException ex)
			{
				handleCollaboratorDataSourceFailure(tag, "handleBookmark", "Error handling bookmark tag: ", ex);
				return docIt;
			}

			if (StringUtils.isNullOrEmpty(bookmark))
			{
				return docIt;
			}

			ElementMark bm = new ElementMark(bookmark, true);
			bm.setDisplayName(bookmark);

			// The bookmark is recorded in the scope as well as added to the body.
			ctx.setBookmark(bm);
			ctx.getDestBody().add(bm);
			return docIt;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Handles a ChartML or SVG tag. </summary>
		/// <param name="tag"> the tag </param>
		/// <param name="docIt"> current document position. </param>
		/// <param name="chartElement"> the chart element of the template </param>
		/// <exception cref="DataSourceException"> if there is a datasource error. </exception>
		internal virtual DocIterator handleChart(ChartTag tag, DocIterator docIt, ElementChart chartElement)
		{
			if (ctx.isSkip(tag))
			{
				return docIt;
			}

			// Debug data is written before the chart is evaluated, so it appears even if
			// evaluation throws.
			dataWriterGateway.writeData(tag, null);

			net.obteren.chart.datasource.IChartDataSet chartData = evaluatorGateway.evaluateChart(tag);

			if (ctx.getReport().isSameOpenXml())
			{
				return renderOpenXmlChart(chartElement, chartData, docIt);
			}

			return renderClassicChart(chartElement, tag, chartData, docIt);
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Writes a text element for the out tag to the output document. </summary>
		private void handleOutElementText(string str, OutTag tag, DocIterator docIt)
		{
			ElementText et = new ElementText(str);
			et.setParent(tag.getParent());
			ctx.handle(et, docIt);
			// The element formatted conditionally is the body's last element after handle. It may
			// differ from the one built here.
			et = (ElementText)ctx.getDestBody().getLast();

			if (tag.containsAttribute("condition"))
			{
				ConditionalFormatter.handleOutTagConditionalFormatting(ctx, nodeStack, tag, et, new ObterenMacroState(tag, ctx.getReport().getEventHandler()), str);
			}
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Generates a bitmap and writes to the output document. </summary>
		/// <param name="tag"> the import tag </param>
		/// <param name="docIt"> current document position. </param>
		/// <exception cref="DataSourceException"> if there is a datasource error. </exception>
		private DocIterator outBitmap(OutTag tag, DocIterator docIt)
		{
			ElementPict pict;
			try
			{
				java.io.InputStream iis = evaluatorGateway.evaluateBitmap(tag);

				//Check we should be handling 
				if (!DisplayPropHandler.handleDisplay(tag, iis, ctx, nodeStack))
				{
					return docIt;
				}

				dataWriterGateway.writeData(tag, null);
				// An empty stream writes the debug data but no picture.
				if (iis == null || iis.available() == 0)
				{
					return docIt;
				}

				// if we need to run it thru the resizing or intermediate processor for XAML or SVG, do so now
				pict = imageGateway.createOutImage(tag, ctx, iis);

				/// <summary>
				/// BUG 41561 : probably should not have called setStretch until this point. resulted in only top left of 
				/// pict (that fit into cell size) being displayed. </summary>
				pict.setStretch(new ElementPict.ElementStretch(new EdgeProperty()));
				pict.setPopulated(true);
				iis.close();
			}
			catch (DataSourceException ex)
			{
				handleCollaboratorDataSourceFailure(tag, "outBitmap", "Error generating bitmap: ", ex);
				return docIt;
			}

			// The alt text is set on the result of Element.dup, which is what gets added, not on
			// pict.
			ElementPict epTemp = (ElementPict)Element.dup(pict);
			epTemp.setDescription(processAltText(tag));

			ctx.getDestBody().add(epTemp);
			return docIt;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Handles an out tag of type barcode. </summary>
		private DocIterator outBarcode(OutTag tag, DocIterator docIt)
		{
			object found = evaluatorGateway.evaluateOut(tag);
			errorHandler.check(tag, found, nodeStack.getTopNode(tag.getDatasource()), nodeStack.getArray());

			string str = found != null ? found.ToString() : "";
			if (!DisplayPropHandler.handleDisplay(tag, str, ctx, nodeStack))
			{
				return docIt;
			}

			dataWriterGateway.writeData(tag, str);

			DocHeader header = ctx.getDestHeader();
			// These are the default barcode width and height. A picture in the template overrides
			// them with its own extent, and otherwise the width and height attributes do.
			int width = 1440;
			int height = 720;
			if (tag.getData() is ElementPict)
			{
				ElementPict eptag = (ElementPict)tag.getData();
				java.io.ByteArrayInputStream @in = new java.io.ByteArrayInputStream(header.getPicture(eptag.getImageIndex()).getData());
				ElementPict ep = new ElementPict(header, @in, tag, 0);
				width = ep.getExtent().getWidth();
				height = ep.getExtent().getHeight();
			}
			else
			{
				if (tag.containsAttribute("width"))
				{
					// A width or height that is not an integer throws here, before the barcode try
					// block.
					width = int.Parse(tag.getAttribute("width"));
				}
				if (tag.containsAttribute("height"))
				{
					height = int.Parse(tag.getAttribute("height"));
				}
			}

			try
			{
				PropertyValue dpiProperty = ctx.getReport().getProperties().get("default.image.dpi");
				// Without a default.image.dpi property, 96 is used.
				int dpi = dpiProperty == null ? 96 : dpiProperty.intValue();

				byte[] data = imageGateway.createBarcode(dpi, tag.getAttribute("barcode-format"), str, width, height);

				java.io.ByteArrayInputStream bais = new java.io.ByteArrayInputStream(data);
				ElementPict pict = new ElementPict(header, bais, tag, 0);
				pict.setPopulated(true);
				pict.setDescription(str);
				ctx.getDestBody().add(pict);
				return docIt;
			}
			catch (Exception ex)
			{
				DataSourceException de = new DataSourceException("Error generating barcode", str, ex, 1);
				if (!errorHandler.ignore(tag, de))
				{
					de.setProperties(tag);
					log.warn("outBarcode", de);
					throw de;
				}

				string errorText = "Invalid barcode";

				// The check is always true because str was set to "" for null, so the message
				// always quotes the value.
				if (str != null)
				{
					errorText = String.Format("Invalid barcode '{0}'", str);
				}

				errorHandler.getErrors().add(Issue.newInstance(Issue.Type.VERIFY, tag, errorText));

				return docIt;
			}
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Handles an out tag of type template. </summary>
		private DocIterator outTemplate(OutTag tag, DocIterator docIt)
		{
			InputDataContainer stream = evaluatorGateway.evaluateOutStream(tag);

			java.io.InputStream iis = stream.getInputStream();
			string encoding = stream.getEncoding();

			// this step will convert the base64/hex back into binary data, if needed.
			iis = DataHelper.decodeTemplate(iis, tag);
			if (iis == null)
			{
				return docIt;
			}

			//check that we should be writing these results. (may have been inside foreach display="0" tag pair).
			if (!DisplayPropHandler.handleDisplay(tag, iis, ctx, nodeStack))
			{
				return docIt;
			}

			dataWriterGateway.writeData(tag, null);

			bool useParentFormating = StringUtils.isTrueString(tag.getAttribute("use-parent-format"));
			bool inline = StringUtils.isTrueString(tag.getAttribute("inline"));
			string overwriteParentHeaders = TagPropUtil.getOverwriteParentHeaderValue(tag.getAttribute("overwrite-parent-headers"));
			// Out templates are always in memory and use Footer strip mode. Child styles follow
			// the tag and report properties.
			return importTemplate(docIt, null, iis, ImportTag.StripMode.FULL, null, encoding, BaseTag.useChildStyles(tag, ctx.getReport().getProperties()), useParentFormating, true, inline, overwriteParentHeaders);
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Handles an out tag of type PDF. </summary>
		private DocIterator outPdf(OutTag tag, DocIterator docIt)
		{
			object data = evaluatorGateway.evaluateOut(tag);

			if (log.isDebugEnabled())
			{
				log.debug(java.lang.String.format("%s: evaluated to '%s'", new object[] { tag.safeToText(), DataHelper.logValue(data) }));
			}

			if (!DisplayPropHandler.handleDisplay(tag, data, ctx, nodeStack))
			{
				return docIt;
			}

			dataWriterGateway.writeData(tag, null);

			// Only a byte array is written as a PDF. Any other value is logged and nothing is
			// added.
			if (data is byte[])
			{
				ctx.getDestBody().add(new ElementPdf(tag, new java.io.ByteArrayInputStream((byte[])data)));
			}
			else
			{
				log.error(java.lang.String.format("%s: '%s' does't represent an array of PDF bytes", new object[] { tag.safeToText(), DataHelper.logValue(data) }));
			}

			return docIt;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Handles an output tag of type text. </summary>
		private DocIterator outText(OutTag tag, DocIterator docIt)
		{
			try
			{
				object found = evaluatorGateway.evaluateOut(tag);
				if (log.isDebugEnabled())
				{
					log.debug(java.lang.String.format("%s: evaluated to '%s'", new object[] { tag.safeToText(), DataHelper.logValue(found) }));
				}

				if (!DisplayPropHandler.handleDisplay(tag, found, ctx, nodeStack))
				{
					return docIt;
				}

				errorHandler.check(tag, found, nodeStack.getTopNode(tag.getDatasource()), nodeStack.getArray());
				found = ObterenWrapper.unbox(found);

				// write the ACTUAL text value to debug report, not formatted text. If they use formats, can confuse/break query.
				dataWriterGateway.writeData(tag, tag.formatText(found, null, ctx.getLocale(), false, false).getText());

				// if null, just output blank.
				if (found == null)
				{
					handleOutElementText("", tag, docIt);
					return docIt;
				}

				/// <summary>
				/// BUG 36400: need to set the datatype of the cell as soon as possible (here) as if we're in XLSX mode
				/// we don't allow the ElementText to be populated in some instances (strings inside #value#). </summary>
				string format = tag.getFormat();
				bool excelTemplate = ctx.getDestHeader().isExcelTemplate();
				int cellOn = ctx.getDestBody().getTableOnDepth();
				// In an Excel template with no tag format, the cell's own number format is used.
				// Failing that, TIME gets a 12-hour time format and everything else "General".
				if (String.IsNullOrEmpty(format) && excelTemplate && cellOn != -1)
				{
					string retVal = ctx.getDestHeader().getWorkbook().findNumberFormat(ctx.getDestBody().getCell(cellOn).getProps().getCalculatedNumFormat());
					if (retVal != null && retVal.Length > 0)
					{
						format = retVal;
					}
					else if ("TIME".Equals(tag.getAttribute("type")))
					{
						format = "hh:mm:ss a";
					}
					else
					{
						format = "General";
					}
				}

				/// <summary>
				/// BUG 44763: If pattern is set and a known format type is set, remove it so that the pattern is applied instead. (DayOfWeek with a custom pattern, for example) </summary>
				string sFormat = format;
				// A pattern wins over the named styles SHORT, MEDIUM, LONG and FULL. Those are
				// dropped so formatText uses the pattern.
				if (tag.containsAttribute("pattern"))
				{
					switch (sFormat)
					{
						case "SHORT":
						case "MEDIUM":
						case "LONG":
						case "FULL":
						sFormat = null;
							break;
					}
				}
				java.util.Locale locale = ctx.getLocale();
				DataFormatter.Display textDisplay = tag.formatText(found, sFormat, locale, false, false);
				if (log.isDebugEnabled())
				{
					log.debug("formatText(" + found + ", " + sFormat + ", " + locale + ")");
				}
				// format is not null here, because getFormat results reach this point only through
				// the branches above.
				if (format.Length > 0)
				{
					format = OutTag.convertFormat(format);
				}

				// NOTE - if we are doing an excel template we are not allowed by rules to generate text elements inside #value#.
				DocBody body = ctx.getDestBody();
				DocHeader header = ctx.getDestHeader();
				if (cellOn != -1)
				{
					ElementCell cell = body.getCell(cellOn);
					// A cell that already has content gets text. Its value is cleared and its type
					// set to text.
					if (!cell.isEmpty(true))
					{
						cell.setValue(null);
						cell.setCellType(0);
					}
					else
					{
						int numberFormat = cell.getProps().getCalculatedNumFormat();
						if (excelTemplate)
						{
							/// <summary>
							/// BUG 29081: ignore the cell format if it is trivial in both the cell and 
							/// the format string and an actual type was defined. added obverse part of it (empty string)
							/// after doing the check for same to fix BUG 37546 </summary>
							string cellFormat = header.getWorkbook().findNumberFormat(cell.getProps().getCalculatedNumFormat());
							// A number format is added only when the cell has none and the tag
							// format is non-empty and not General.
							if (cellFormat.Length == 0 && format.Length > 0 && !format.Contains("General"))
							{
								numberFormat = header.getWorkbook().addNumberFormat(format);
							}

							/// <summary>
							/// BUG 35246:  need to add this to the case for propType && numformat.isEmpty as we can't have a string with
							/// non-empty numFormat for text cells. </summary>
							bool hasNonTextFormat = format != null && !format.Contains("@");
							if (!hasNonTextFormat)
							{
								cell.setCellType(0);
							}
							else if (found is string)
							{
								// In Excel templates a string value is parsed as a number first,
								// then as a date, so the cell gets a typed value. Otherwise the
								// string stays text.
								java.lang.Number n = NumberUtils.tryParse((string)found, locale);
								if (n != null)
								{
									found = n;
									textDisplay = tag.formatText(n, format, locale, false, false);
								}
								else
								{
									object o = net.obteren.util.StringTagFormatter.dataToRaw((string)found, tag.getAttribute("type"), format, locale, false);
									if (o is java.util.Date)
									{
										found = o;
										textDisplay = tag.formatText(found, format, locale, false, false);
									}
								}
							}
						}
						else if (format.Length > 0)
						{
							numberFormat = header.getWorkbook().addNumberFormat(format);
						}

						bool tagTypeNotNull = tag.getAttribute("type") != null && tag.getAttribute("type").Length > 0;

						//If we got this far, the tag has no formatting, we need to default.
						if (format.Length == 0)
						{
							if (tagTypeNotNull)
							{
								switch (tag.getAttribute("type"))
								{
									case "NUMBER":
										numberFormat = 3;
										break;
									case "CURRENCY":
										numberFormat = header.getWorkbook().addNumberFormat("\"$\"#,##0.00");
										break;
									case "PERCENT":
										numberFormat = 10;
										break;
									case "BOTH":
										numberFormat = 22;
										break;
									case "DATE":
										numberFormat = 14;
										break;
									case "TIME":
										numberFormat = 21;
										break;
								}
							}
							else if (found is java.util.Date)
							{
								numberFormat = 14;
							}
							else if (found is java.lang.Number)
							{
								numberFormat = 2;
							}
						}
						// New props are made only when the format changes, so shared props are not
						// changed.
						if (numberFormat != cell.getProps().getCalculatedNumFormat())
						{
							cell.setProps(new ElementCellProps(cell, cell.getProps()));
							cell.getProps().setNumFormat(java.lang.Integer.valueOf(numberFormat));
							cell.setIsConditionalFormatApplied(true);
						}
						cell.setValue(null);

						if (found is java.lang.Number || found is java.util.Date || found is IxriZa)
						{
							TRAP.trap(found is java.util.Date);
							cell.setValue(found);

							// A cell type of 2 is kept as it stands. Otherwise numbers and dates
							// get their own types.
							if (cell.getCellType() != 2)
							{
								if (found is java.lang.Number)
								{
									cell.setCellType(1);
								}
								else
								{
									cell.setCellType(6);
								}
							}
							// Outside Excel templates, or in a text cell, the typed value alone
							// does not fill the cell, so text is written below.
							bool cellPopulated = !excelTemplate || cell.getCellType() == 0;
							if (!cellPopulated && tagTypeNotNull)
							{
								bool patternValue = tag.getAttribute("pattern") != null && tag.getAttribute("pattern").Length > 0;
								if (patternValue)
								{
									cellPopulated = true;
								}
								else
								{
									cellPopulated = format == null || format.Length == 0 || format.Contains("@");
								}
							}

							// Without a condition, the formatted text is written directly and the
							// method returns. This skips the tab, line break and script handling
							// below.
							if (!cellPopulated && !tag.containsAttribute("condition"))
							{
								if (!excelTemplate || !tagTypeNotNull)
								{
									string txt = textDisplay.getText();
									docIt = ctx.handle(new ElementText(txt), docIt);
									return docIt;
								}
							}
						}
						else
						{
							cell.setCellType(0);
						}
					}
				}

				handleOutText(textDisplay.getText(), tag, docIt);
				return docIt;
			}
			catch (java.lang.Exception ex) when (ex is DataSourceException || ex is java.lang.NumberFormatException || ex is java.io.IOException)
			{
				if (!errorHandler.ignore(tag, ex))
				{
					if (ex is DataSourceException && ((DataSourceException)ex).getTag() == null)
					{
						((DataSourceException)ex).setProperties(tag);
					}

					log.warn("outText", ex);
					// A plain throw keeps the original stack. Ignored errors become warnings and
					// return.
					throw;
				}
				string str = "Error generating out text: " + ex.Message;
				errorHandler.getErrors().add(Issue.newInstance(Issue.Type.VERIFY, tag, str));
				return docIt;
			}
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Handles errors in processing a datasource. </summary>
		/// <param name="tag"> the tag involved </param>
		/// <param name="methodName"> the calling method </param>
		/// <param name="warningMsg"> the warning message to user if appropriate </param>
		/// <param name="de"> the exception (already wrapped) </param>
		/// <exception cref="DataSourceException"> if there is a datasource error. </exception>
		private void handleCollaboratorDataSourceFailure(BaseTag tag, string methodName, string warningMsg, DataSourceException de)
		{
			if (!errorHandler.ignore(tag, de))
			{
				log.warn(methodName, de);
				throw de;
			}
			errorHandler.getErrors().add(Issue.newInstance(Issue.Type.VERIFY, tag, warningMsg + de.Message));
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Returns the alt text for the image. </summary>
		private string processAltText(BaseTag tag)
		{
			string altText = tag.getAttribute("image-alt-text");
			if (!StringUtils.isNullOrEmpty(tag.getAttribute("image-alt-text")))
			{
				// The alt text attribute is evaluated as a select on the tag's datasource. A null
				// result falls back to the literal attribute text.
				java.util.HashMap hm = new java.util.HashMap();
				hm.put("select", tag.getAttribute("image-alt-text"));
				hm.put("datasource", tag.getAttribute("datasource"));

				OutTag tempTag = new OutTag(hm, true, false);

				object @out = evaluatorGateway.evaluateOut(tempTag);
				altText = @out != null ? @out.ToString() : tag.getAttribute("image-alt-text");
			}

			return altText;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Imports an external template into the current one. </summary>
		private DocIterator importTemplate(DocIterator docIt, string fileName, java.io.InputStream iis, ImportTag.StripMode strip, string brk, string encoding, bool useChildStyles, bool useParentFormating, bool inMemory, bool inline, string overwriteParentHeaders)
		{
			int useChildStylesInt = useChildStyles ? 1 : 0;
			int useParentFormattingInt = useParentFormating ? 1 : 0;
			int inMemoryInt = inMemory ? 1 : 0;
			int inlineInt = inline ? 1 : 0;

			return importGateway.importTemplate(ctx, templateImportUtils, docIt, fileName, iis, strip, brk, encoding, useChildStylesInt != 0, useParentFormattingInt != 0, inMemoryInt != 0, inlineInt != 0, overwriteParentHeaders);
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Handles out text, including converting tabs and EOLNs as appropriate. </summary>
		/// <param name="str"> string to output </param>
		/// <param name="tag"> tag giving out text settings </param>
		/// <param name="docIt"> current document position. </param>
		/// <exception cref="DataSourceException">
		///  if there is a problem processing
		///          the conditional formatting as set on the out tag. </exception>
		/// <exception cref="TagException">  if there is a problem processing
		///          the conditional formatting as set on the out tag. </exception>
		/// <exception cref="OutputLimitationException"> if the given input goes over the templates given output limit ~such as too many rows.  </exception>
		/// <exception cref="TemplateParseException">
		///  if the empty template cannot be parsed. </exception>
		/// <exception cref="InvalidImportException">
		///  if the merged body is null </exception>
		/// <exception cref="TableForEachExpansionHandlerException"> if there is a problem processing for each backtracking </exception>
		private void handleOutText(string str, OutTag tag, DocIterator docIt)
		{
			TextModeSetting expCrLfTab = ctx.getExpandOutText();

			ElementChar ec = ctx.getDestBody().getCharOn();
			bool excelTemplate = ctx.getDestHeader().isExcelTemplate();

			// for templates, tabs and line breaks are not expanded.
			if (excelTemplate)
			{
				// In Excel templates, tabs and line breaks in out text are never expanded.
				expCrLfTab = TextModeSetting.IGNORE;
			}

			if (!TextRegionUtil.needsComplexScriptHandling(str))
			{
				// We can optimize if the character hasn't changed (sizewise) since it's text we would have just read in anyway.
				ElementChar updatedElementChar = TextRegionUtil.getUpdatedCharForUniformText(str, ec);

				// A char element is written only when the text needs different char properties
				// from the current one.
				if (updatedElementChar != null)
				{
					docIt = ctx.handle(updatedElementChar, docIt);
				}

				handleOutElementText(str, tag, docIt);
			}
			else
			{
				java.util.List chunks = TextRegionUtil.splitByRegion(str, ec.getCharset(), ec.getLocale());

				try
				{
					TextRegionUtil.processChunkList(chunks, docIt, ec, ec.getPara(), expCrLfTab, new ChunkOutputHandlerAnonymousInnerClassHelper(this, tag));

				}
				catch (java.lang.Exception ex)
				{
					// If we have an error here, catch it so that our state isn't screwed up.
					errorHandler.handleException("Error processing Out Tag text with complex script characters", tag, ex);
				}
			}
		}

		internal class ChunkOutputHandlerAnonymousInnerClassHelper : TextRegionUtil.ChunkOutputHandler
		{
			private readonly TagHandler outerInstance;

			private OutTag tag;

			internal ChunkOutputHandlerAnonymousInnerClassHelper(TagHandler outerInstance, OutTag tag)
			{
				this.outerInstance = outerInstance;
				this.tag = tag;
			}

		   public virtual DocIterator writeElement(Element elem, DocIterator docIt, bool IsText)
		   {
			   return outerInstance.ctx.handle(elem, docIt);
		   }

		   public virtual DocIterator writeText(string str, DocIterator docIt)
		   {
			   outerInstance.handleOutElementText(str, tag, docIt);
			   return docIt;
		   }
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Handles start foreach when expansion is inside a table scope. </summary>
		/// <param name="tableEEH"> the TableForEachExpansionHandler handling expansion for the table this foreach is in </param>
		/// <param name="tag"> the tag </param>
		/// <param name="dsi"> the datasource iterator for the foreach loop </param>
		/// <param name="docIt"> current document position </param>
		/// <exception cref="ForeachTagException"> </exception>
		/// <exception cref="DataSourceException"> </exception>
		private DocIterator handleStartForEachExpansionInsideTable(TableForEachExpansionHandler tableEEH, ForEachTag tag, DataSourceIterator dsi, DocIterator docIt)
		{
			createForeachScopeInsideTable(tableEEH, tag, docIt, dsi);

			return handleForEachExpansionInsideTable(tableEEH, tag, docIt);
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Handles start foreach when expansion is outside a table scope. </summary>
		/// <param name="tag"> the tag </param>
		/// <param name="dsi"> the datasource iterator for the foreach loop </param>
		/// <param name="docIt"> current document position </param>
		/// <exception cref="ForeachTagException"> </exception>
		/// <exception cref="DataSourceException"> </exception>
		private DocIterator handleStartForEachExpansionOutsideTable(ForEachTag tag, DataSourceIterator dsi, DocIterator docIt)
		{
			Scope scope = createForeachScopeOutsideTable(tag, docIt, dsi);

			return handleForEachExpansionOutsideTable(scope, tag, docIt);
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Creates the foreach scope when expansion is inside a table. </summary>
		/// <param name="tableEEH"> the TableForEachExpansionHandler handling expansion for the table this foreach is in </param>
		/// <param name="tag"> the tag </param>
		/// <param name="docIt"> current document position </param>
		/// <param name="dsi"> the datasource iterator for the foreach loop </param>
		/// <exception cref="DataSourceException"> </exception>
		/// <exception cref="ForeachTagException"> </exception>
		private Scope createForeachScopeInsideTable(TableForEachExpansionHandler tableEEH, ForEachTag tag, DocIterator docIt, DataSourceIterator dsi)
		{
			Scope scope = initializeForeachScope(tag);

			ForEachGroup curGroup = tableEEH.findGroupWithForeach(tag);
			if (curGroup != null)
			{
				scope.foreachGroup = curGroup;
			}
			// The assert comes after the null check. In release builds a null group still fails at
			// the next line.
			System.Diagnostics.Debug.Assert(curGroup != null, "Group should not be null for foreach tag inside table");

			setForeachScopeIterators(scope, dsi, docIt, curGroup.getType());

			return scope;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Handles foreach expansion when inside a table scope. </summary>
		/// <param name="tableEEH"> the TableForEachExpansionHandler handling expansion for the table this foreach is in </param>
		/// <param name="tag"> the tag </param>
		/// <param name="docIt"> current document position </param>
		/// <exception cref="ForeachTagException"> </exception>
		/// <exception cref="DataSourceException"> </exception>
		private DocIterator handleForEachExpansionInsideTable(TableForEachExpansionHandler tableEEH, ForEachTag tag, DocIterator docIt)
		{
			bool iterationsDone = tableEEH.onForEachStart(tag, docIt, nodeStack);

			// If we've done all the iterations for this table, we can prep the scope data to do the next table.
			if (iterationsDone)
			{
				// When all iterations are done, merge handling is set up for the next table.
				beginForEachMergeHandlerIteration(tag);
			}
			return docIt;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Creates the foreach scope when expansion is outside a table. </summary>
		/// <param name="tag"> the tag </param>
		/// <param name="docIt"> current document position </param>
		/// <param name="dsi"> the datasource iterator for the foreach loop </param>
		/// <exception cref="DataSourceException"> </exception>
		/// <exception cref="ForeachTagException"> </exception>
		private Scope createForeachScopeOutsideTable(ForEachTag tag, DocIterator docIt, DataSourceIterator dsi)
		{
			Scope scope = initializeForeachScope(tag);

			createLegacyForEachGroup(scope, tag);

			setForeachScopeIterators(scope, dsi, docIt, scope.foreachGroup.getType());

			return scope;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Handles foreach expansion when outside a table. </summary>
		/// <param name="scope"> the foreach scope </param>
		/// <param name="tag"> the tag </param>
		/// <param name="docIt"> current document position </param>
		/// <exception cref="ForeachTagException"> </exception>
		/// <exception cref="DataSourceException"> </exception>
		private DocIterator handleForEachExpansionOutsideTable(Scope scope, ForEachTag tag, DocIterator docIt)
		{
			bool iterationsDone = scope.foreachGroup.onForEachStart(docIt, nodeStack);

			// If we've done all the iterations for this table, we can prep the scope data to do the next table.
			if (iterationsDone)
			{
				beginForEachMergeHandlerIteration(tag);
			}
			else
			{
				// If more items remain, the bounds are reset to the start cell and the iterator
				// moves to the end tag. The end tag then drives the next iteration.
				scope.foreachGroup.setBoundsToStartCell();
				scope.foreachGroup.iterateToEndForEachTag(docIt);
			}

			return docIt;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Starts the ForEach iteration for merge handling. </summary>
		/// <param name="tag"> ForEachTag for the current group </param>
		private void beginForEachMergeHandlerIteration(ForEachTag tag)
		{
			ElementCell cell = (ElementCell)tag.getParentOfType(Element.TYPE_CELL);

			if (cell != null)
			{
				ElementCell destCell = bodyStateHandler.currentDestCell();
				// The vertical merge count and merge parent are read before assign and written
				// back after it. This keeps the merge state already built in the destination,
				// whatever assign copies from the source cell.
				int numVertMerged = destCell.getNumVertMerged();
				ElementCell vertMergeParent = destCell.getVertMergeParent();

				destCell.assign(cell, false, true);
				// The column index is set from the destination row, not copied from the source
				// cell. It is the row's true cell count minus this cell's horizontal merge count.
				// For example, 5 true cells and a merge of 2 give index 3.
				destCell.setColumnIndex(bodyStateHandler.currentDestRow().getTrueNumCells() - destCell.getNumHorzMerge());

				destCell.setNumVertMerged(numVertMerged);
				destCell.setVertMergeParent(vertMergeParent);

				ctx.getForEachMergeHandler().startForEachIteration(cell, destCell, ctx.getForeachScope(tag).foreachGroup);
			}
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Pushes a new foreach scope and sets variables similar for expansion inside or outside tables. </summary>
		/// <param name="tag"> the tag </param>
		private Scope initializeForeachScope(ForEachTag tag)
		{
			ctx.pushScope();
			Scope scope = ctx.scope();
			scope.beginExpansionScope(tag, null);
			return scope;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Creates a foreach group for expansion outside a table. </summary>
		/// <param name="scope"> the current foreach scope </param>
		/// <param name="tag"> the foreach tag </param>
		private void createLegacyForEachGroup(Scope scope, ForEachTag tag)
		{
			// A foreach outside a table is a ROW_FOR_EACH group with bounds outside the table.
			scope.foreachGroup = new ForEachGroup(tag, ForEachGroupType.LEGACY, forEachBreakHandler);
			scope.foreachGroup.setInitialIterationBounds(GroupBounds.OUTSIDE_OF_TABLE);
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Sets the iterators for this type of foreach group. </summary>
		/// <param name="scope"> the foreach scope to set the iterators on </param>
		/// <param name="dsi"> the datasource iterator </param>
		/// <param name="docIt"> the current docbody iterator </param>
		/// <param name="type"> the type of foreach group </param>
		private void setForeachScopeIterators(Scope scope, DataSourceIterator dsi, DocIterator docIt, ForEachGroupType type)
		{
			ForEachGroup curGroup = scope.foreachGroup;

			if (type == ForEachGroupType.ROW_BLOCK || type == ForEachGroupType.ROW)
			{
				// Row groups keep the first row iterator they were given. A later start tag for
				// the same group does not move the restart point.
				if (curGroup.getDocIterator() == null)
				{
					curGroup.setDocIterator(ctx.getCurrentRowIt(bodyStateHandler.currentDestRowIndex()).snapshot());
				}
			}
			else
			{
				curGroup.setDocIterator(docIt.snapshot());
			}

			curGroup.setDataSourceIterator(dsi);
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Gets the FOREACH scope for the current tag. </summary>
		/// <returns> the scope </returns>
		private Scope getScopeForEndForeachTag(EndForEachTag tag)
		{
			Scope scope = ctx.getEndForeachScope(tag);

			return scope;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Marks the row for pending deletion. </summary>
		private void deleteCurrentRow()
		{
			ElementRow row = bodyStateHandler.currentDestRow();
			if (row != null)
			{
				ctx.pendingRemoval(row);
			}
			else
			{
				log.warn("Delete row not in a table");
			}
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Handles end-foreach when foreach scope is inside a table scope. </summary>
		/// <param name="tableEEH"> the TableForEachExpansionHandler handling expansion for the table this foreach is in </param>
		/// <param name="docIt"> current document position </param>
		/// <param name="scope"> the foreach scope </param>
		/// <param name="tag"> the end foreach tag </param>
		/// <param name="cell"> the cell this scope is inside </param>
		/// <exception cref="OutputLimitationException"> if the given input goes over the templates given output limit ~such as too many rows.  </exception>
		/// <exception cref="TemplateParseException">
		///  if the empty template cannot be parsed. </exception>
		/// <exception cref="InvalidImportException">
		///  if the merged body is null </exception>
		/// <exception cref="DataSourceException"> </exception>
		/// <exception cref="TagException"> </exception>
		/// <exception cref="TableForEachExpansionHandlerException"> if there is a profblem handling the table for each expansion </exception>
		private DocIterator handleEndForEachInsideTable(TableForEachExpansionHandler tableEEH, DocIterator docIt, Scope scope, EndForEachTag tag, ElementCell cell)
		{
			/// <summary>
			/// check if we're in a group that started/finished processing inside of us... We should only move to the outer loop level if the group that just finished is in our table... </summary>
			if (!tableEEH.containsGroup(scope.foreachGroup))
			{
				return handleEndForEachOutsideTable(docIt, scope, cell);
			}

			ForEachGroup group = scope.foreachGroup;
			ForEachTag startTag = (ForEachTag)scope.startTag;

			bool iterationsDone = tableEEH.onForEachEnd(tag, docIt, nodeStack);

			if (iterationsDone)
			{
				// Row groups continue in the row logic. Other groups restart the body from the
				// saved iterator.
				if (group.getType() == ForEachGroupType.ROW_BLOCK || group.getType() == ForEachGroupType.ROW)
				{
					return startRowForEachNextIteration(docIt, group);
				}

				return startGeneralNextForEachIteration(scope, startTag, cell);
			}

			if (group.getType() == ForEachGroupType.COLUMN)
			{
				tableEEH.setEndForEachColumnExpandCol(true);
			}
			else if (group.getType() != ForEachGroupType.LEGACY)
			{
				System.Collections.Generic.List<ForEachGroup> groupsAdjacentForExpand = ctx.getCurrentTableForEachExpansionHandler().findAllAdjacentBlockForeachGroupsToLeft(bodyStateHandler.currentDestRowIndex(), group.getCurrentIterationBounds().startCol, true);
				if (groupsAdjacentForExpand.Count != 0)
				{
					ctx.setEndForEachRowExpandRowGroup(groupsAdjacentForExpand[0]);
				}
			}

			if (!group.isEmpty())
			{
				CellMerger cellMerger = ctx.getCellMerger(tableEEH.getSrcTable());
				cellMerger.removeTopSrcMergeParent();
			}

			// If the foreach's bounds go outside the table and the destination table ended up
			// empty, every row and then the table are marked for removal. No empty table shell is
			// left.
			if (group.getInitialExpansionBounds().endRow == GroupBounds.OUTSIDE_OF_TABLE && bodyStateHandler.currentDestTable() != null && bodyStateHandler.currentDestTable().isEmpty())
			{
				for (int i = 0; i < bodyStateHandler.currentDestTable().getNumRows(); i++)
				{
					ElementRow row = bodyStateHandler.currentDestTable().getRow(i);
					ctx.pendingRemoval(row);
				}

				ctx.pendingRemoval(bodyStateHandler.currentDestTable());
			}

			return finishForEachScope(docIt, scope);
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Handles end-foreach when foreach scope is outside a table scope. </summary>
		/// <param name="docIt"> current document position </param>
		/// <param name="scope"> the foreach scope </param>
		/// <param name="cell"> the cell this scope is inside, possibly null </param>
		/// <exception cref="OutputLimitationException"> if the given input goes over the templates given output limit ~such as too many rows.  </exception>
		/// <exception cref="TemplateParseException">
		///  if the empty template cannot be parsed. </exception>
		/// <exception cref="InvalidImportException">
		///  if the merged body is null </exception>
		/// <exception cref="DataSourceException"> </exception>
		/// <exception cref="TagException"> </exception>
		/// <exception cref="TableForEachExpansionHandlerException"> if there is a profblem handling the table for each expansion </exception>
		private DocIterator handleEndForEachOutsideTable(DocIterator docIt, Scope scope, ElementCell cell)
		{
			ForEachTag startTag = (ForEachTag)scope.startTag;

			bool foreachDone = scope.foreachGroup.onForEachEnd(bodyStateHandler, docIt, nodeStack);

			if (foreachDone)
			{
				return startGeneralNextForEachIteration(scope, startTag, cell);
			}

			return finishForEachScope(docIt, scope);
		}

		//------------------------------------------------------------------
		///<summary>
		/// This method is called based on the groupType, provides extra functionality for handling if we need to break from our foreach looping. </summary>
		/// <param name="docIt"> current document position </param>
		/// <param name="group"> group for foreach expansion </param>
		private DocIterator startRowForEachNextIteration(DocIterator docIt, ForEachGroup group)
		{
			ctx.getForEachMergeHandler().endForEachIteration(group, bodyStateHandler.currentDestRowIndex());

			if (group.getType() == ForEachGroupType.ROW)
			{
				// A forward row group asks for its row to be expanded at once.
				ctx.setEndForEachRowExpandRowGroup(group);
				return docIt;
			}

			// If there are no other foreach groups to the right in the row, the row is expanded now.
			System.Collections.Generic.List<ForEachGroup> activeGroups = ctx.getCurrentTableForEachExpansionHandler().findAllAdjacentBlockForeachGroupsToRight(bodyStateHandler.currentDestRowIndex(), bodyStateHandler.currentDestColumnIndex(), true);
			// A reverse row group is expanded only when no active foreach group lies to its right
			// in the row. Otherwise the rightmost group does it.
			if (activeGroups.Count == 0)
			{
				ctx.setEndForEachRowExpandRowGroup(group);
			}
			if (group.getType() == ForEachGroupType.ROW_BLOCK)
			{
				bodyStateHandler.adjustDestBodyIteratorToLastParaEndInCell(docIt);
			}

			return docIt;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// This method called if the group was column/column-reverse or there's a cell tag in the foreach loop. </summary>
		/// <param name="scope"> the foreach scope </param>
		/// <param name="tag"> the foreach tag </param>
		/// <param name="cell"> the cell this scope is inside, possibly null </param>
		/// <exception cref="ForeachTagException"> if the number of iterations exceeds the maximum limit for a foreach tag </exception>
		/// <exception cref="OutputLimitationException"> if the given input goes over the templates given output limit ~such as too many rows.  </exception>
		/// <exception cref="TemplateParseException">
		///  if the empty template cannot be parsed. </exception>
		/// <exception cref="DataSourceException"> </exception>
		/// <exception cref="TagException"> </exception>
		/// <exception cref="InvalidImportException">
		///  if the merged body is null </exception>
		/// <exception cref="TableForEachExpansionHandlerException"> if there is a profblem handling the table for each expansion </exception>
		private DocIterator startGeneralNextForEachIteration(Scope scope, ForEachTag tag, ElementCell cell)
		{
			// A snapshot of the saved start position is returned, so processing goes back to the
			// loop body start for the next item. The group's own iterator is left unchanged for
			// later iterations.
			DocIterator tempDocIt = scope.foreachGroup.getDocIterator().snapshot();
			if (cell != null)
			{
				ctx.getForEachMergeHandler().endForEachIteration(scope.foreachGroup, bodyStateHandler.currentDestRowIndex());
			}

			forEachNextIteration(tempDocIt, tag, cell, scope.foreachGroup);

			return tempDocIt;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Finishes the current foreach scope. </summary>
		/// <param name="docIt"> current location in dest body </param>
		/// <param name="scope"> the foreach scope to be ended </param>
		private DocIterator finishForEachScope(DocIterator docIt, Scope scope)
		{
			// The scope is removed before the iterator is adjusted, so the adjustment sees the
			// enclosing scope.
			ctx.removeScope(scope);
			dataWriterGateway.popElement(scope.startTag);
			bodyStateHandler.adjustDestBodyIterator(docIt, ctx.getDestBody().isParagraph());

			bool allTablesProcessed = ctx.getCurrentTableForEachExpansionHandler() == null || !ctx.getCurrentTableForEachExpansionHandler().allGroupsFinishedProcessing() ? false : true;
			TwoTuple @out = ctx.getDelayTableExpansionHandlerPopTillRow();
			bool delayPop = ((java.lang.Boolean)@out.first).booleanValue();
			bool foreachHasInitialBounds = scope.foreachGroup != null && scope.foreachGroup.getInitialExpansionBounds() != null && scope.foreachGroup.getInitialExpansionBounds().endRow != GroupBounds.OUTSIDE_OF_TABLE ? false : true;
			bool checksLogicHandler = ctx.getCurrentLogicHandler() != null && (ctx.getCurrentLogicHandler() == null || !ctx.getCurrentLogicHandler().allGroupsFinished());

			//If we're in for each mode, we can end here, because it doesn't matter if we are breaking expansion or not. Initial bounds out of table means the foreach is a legacy foreach
			if (((ForEachTag)scope.startTag).isLegacy() && allTablesProcessed && !delayPop && foreachHasInitialBounds && !checksLogicHandler)
			{
				ctx.finishTable(ctx.getCurrentTableForEachExpansionHandler().getSrcTable());
			}

			return docIt;
		}

		//------------------------------------------------------------------
		///<summary>
		/// Ensures before the next iteration runs we need to move the iterator back and add another character so the code can run properly. </summary>
		/// <param name="docIt"> the current document iterator </param>
		/// <param name="tag"> the ForEachTag </param>
		/// <param name="cell"> cell tag is in if in a table </param>
		/// <param name="group"> active group </param>
		private void forEachNextIteration(DocIterator docIt, ForEachTag tag, ElementCell cell, ForEachGroup group)
		{
			if (tag.isColumnOrder())
			{
				assignStartIterationPropertiesColumn(tag);
			}
			else
			{
				assignStartIterationProperties(tag, group);
			}

			// Each iteration starts with a char in the paragraph, so inserted output takes the
			// loop's char formatting.
			ensureCharInPara(ctx, docIt);

			vertMergePreviousCells(tag, cell);
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Prepares the iteration properties for column order foreach. </summary>
		/// <param name="tag"> the foreachtag tag giving start for iteration </param>
		private void assignStartIterationPropertiesColumn(ForEachTag tag)
		{
			ElementCell startingCell = (ElementCell)tag.getParentOfType(Element.TYPE_CELL);

			if (startingCell != null)
			{
				ElementCell destCell = bodyStateHandler.currentDestCell();
				// Each column iteration drops the top source merge parent before starting merge
				// handling again.
				ctx.getCellMerger(startingCell.getRow().getTable()).removeTopSrcMergeParent();

				ctx.getForEachMergeHandler().startForEachIteration(startingCell, destCell, ctx.getForeachScope(tag).foreachGroup);
			}

			ElementPara startingPara = (ElementPara)tag.getParentOfType(Element.TYPE_PARA);
			if (startingPara != null)
			{
				ElementPara dupPara = (ElementPara) bodyStateHandler.currentDestElementIn();
				dupPara.assign(startingPara);
			}
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Assigns the starting dest element (cell or row) on each iteration, whether for each over cells or rows. </summary>
		/// <param name="tag"> the foreachtag tag giving start for iteration </param>
		/// <param name="group"> the active foreach group </param>
		private void assignStartIterationProperties(ForEachTag tag, ForEachGroup group)
		{
			// This is read before any destination element is changed. The same flag also decides
			// whether the paragraph properties are copied further down.
			ElementCell endForEachTagCell = (ElementCell)group.getEndForEachTag().getParentOfType(Element.TYPE_CELL);
			int endForEachTagCellHasBeforeElem = endForEachTagCell != null && endForEachTagCell.hasContentBeforeElem(group.getEndForEachTag()) ? 1 : 0;

			ElementRow rowStart = (ElementRow)tag.getParentOfType(Element.TYPE_ROW);
			if (rowStart != null)
			{
				ElementRow row = bodyStateHandler.currentDestRow();
				// The row index is saved and restored around assign, so the destination row keeps
				// its own position.
				int savedRowIndex = row.getRowIndex();
				row.assign(rowStart, false, true);
				row.setRowIndex(savedRowIndex);
			}

			ElementCell cellStart = (ElementCell)tag.getParentOfType(Element.TYPE_CELL);
			if (cellStart != null)
			{
				ElementCell cell = bodyStateHandler.currentDestCell();

				// Source cell properties are copied only when the end-foreach cell has no content
				// before the end tag. Otherwise that content's cell would take the start cell's
				// look.
				if (endForEachTagCellHasBeforeElem == 0)
				{
					cell.assign(cellStart, false, true);
				}

				// These flags only decide whether 1 is subtracted from the row's true cell count.
				// Nothing is subtracted only when the group is not a same-cell ROW_FOR_EACH and
				// its bounds lie in one row. In every other case 1 is subtracted, so a row with 4
				// true cells gives index 3.
				int numForThisIteration = (group == null || group.getType() != ForEachGroupType.LEGACY || !group.getInitialExpansionBounds().isSameCell() ? 0 : 1);
				int numForThisLogicIteration = (numForThisIteration == 0 && group.getInitialExpansionBounds().isSameRow() ? 0 : 1);

				int numToSubtract = (numForThisLogicIteration == 0 ? 0 : 1);

				cell.setColumnIndex(cell.getRow().getTrueNumCells() - numToSubtract);

				ctx.getForEachMergeHandler().startForEachIteration(cellStart, cell, ctx.getForeachScope(tag).foreachGroup);
			}

			ElementPara paraStart = (ElementPara)tag.getParentOfType(Element.TYPE_PARA);

			if (paraStart != null && endForEachTagCellHasBeforeElem == 0)
			{
				ElementPara currentPara = (ElementPara) bodyStateHandler.currentDestElementIn();
				currentPara.assign(paraStart);
			}
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Ensures there is a character on the first paragraph of the body. </summary>
		/// <param name="docIt"> current doc iterator </param>
		/// <exception cref="OutputLimitationException"> if the given input goes over the templates given output limit ~such as too many rows.  </exception>
		/// <exception cref="TemplateParseException">
		///  if the empty template cannot be parsed. </exception>
		/// <exception cref="DataSourceException"> </exception>
		/// <exception cref="TagException"> </exception>
		/// <exception cref="InvalidImportException">
		///  if the merged body is null </exception>
		/// <exception cref="TableForEachExpansionHandlerException"> if there is a profblem handling the table for each expansion </exception>
		private void ensureCharInPara(Context context, DocIterator docIt)
		{
			// Then we ensure there is an ElementChar in the para.
			ElementChar ec = bodyStateHandler.findCharToLeft(docIt.peek());
			context.handle(ec, docIt);
		}

		//------------------------------------------------------------------
		/// <summary>
		/// This will take all previous cells of the row and set them as merge parents for our iteration. </summary>
		/// <param name="tag"> the foreachtag tag giving start for iteration </param>
		/// <param name="cell"> cell tag is in if in a table </param>
		/// <exception cref="DataSourceException"> </exception>
		private void vertMergePreviousCells(ForEachTag tag, ElementCell cell)
		{
			bool elemOnParaAndCellIndex = bodyStateHandler.currentDestTable() != null && bodyStateHandler.currentDestCellIndex() > 0 && bodyStateHandler.currentDestRowIndex() > 0 ? true : false;
			// Cells are only merged for row order, and only when the destination is past the first
			// cell and the first row of a table.
			if (!tag.isRowOrder() || elemOnParaAndCellIndex == false)
			{
				return;
			}

			ElementRow row = cell.getRow();
			// The count is capped by the source row's cell count, so getCell never goes past the
			// source row when the destination has more cells.
			int numCells = Math.Min(bodyStateHandler.currentDestCellIndex(), row.getNumCells());
			for (int i = 0; i < numCells; i++)
			{
				ElementCell srcCell = row.getCell(i);

				ctx.getCellMerger(srcCell.getRow().getTable()).addCellToSrcMergeParent(srcCell, bodyStateHandler.currentDestRow().getCell(i));
			}
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Sets the checked state of a check box content control named by the if tag to the result of the if tag. </summary>
		/// <param name="tag"> the if tag </param>
		/// <exception cref="DataSourceException"> </exception>
		private void updateAffectedCheckboxes(IfTag tag)
		{
			ListBody body = ctx.getDestBody().getBody();
			if (body.containsElementType(Element.TYPE_CONTENT_CONTROL))
			{
				ElementContentControl control = (ElementContentControl)body.getElementOfType(Element.TYPE_CONTENT_CONTROL);

				if (control is IElementFormCheckBox)
				{
					IElementFormCheckBox checkBox = (IElementFormCheckBox)control;

					if (checkBox.getName() == tag.getAttribute("nickname"))
					{
						// The checkbox value is evaluated separately through the node stack,
						// before the gateway evaluates the if. The datasource is read twice for
						// such tags.
						bool result = nodeStack.getTopNode(tag.getDatasource()).isIf(tag, nodeStack.getArray(), new ObterenMacroState(tag, ctx.getReport().getEventHandler()));
						checkBox.setChecked(result);
					}
				}
			}
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Creates a new scope object and pushes it onto the ctx scope stack. </summary>
		/// <param name="tag"> the ifTag </param>
		/// <param name="logicHandler"> the logic handler </param>
		private void createScopeForIfTag(IfTag tag, LogicHandler logicHandler)
		{
			ctx.pushScope();
			ctx.scope().startTag = tag;
			ctx.scope().scopeType = ScopeType.LOGIC;

			if (logicHandler != null)
			{
				ctx.scope().logicGroup = logicHandler.getLogicGroupWithStartTag(tag);
				ctx.scope().logicGroup.setActive(true);
			}
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Checks if the group type for the if tag is LogicGroup.CONDITIONAL_LOGIC and that there is no content before start and after the end tag. </summary>
		/// <param name="logicGroup"> the LogicGroup to check on </param>
		/// <returns> whether to remove dest entry or not </returns>
		private bool checkIfGroupTypeContentAndHasContentBeforeAfter(LogicGroup logicGroup)
		{
			if (logicGroup.getType() != LogicGroupType.CONTENT)
			{
				return false;
			}

			// A true return keeps the cell, because callers negate it. For a group in one cell it
			// is true only with no content before the start or after the end. For a multi-cell
			// group it is true only with content after the end and bounds inside the table.
			if (logicGroup.isContainedToOneCell())
			{
				if (logicGroup.getEndLogicBlock().hasContentAfterEnd() || logicGroup.getEndLogicBlock().hasContentBeforeStart())
				{
					return false;
				}
			}
			else if (!logicGroup.getEndLogicBlock().hasContentAfterEnd() || logicGroup.getInitialBounds().endRow == GroupBounds.OUTSIDE_OF_TABLE)
			{
				return false;
			}

			return true;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Handle removing the current cell context. </summary>
		/// <param name="block"> LogicBlock current group </param>
		private void removeCurrentCellIn(LogicBlock block)
		{
			if (!ctx.getDestBody().isInsideTable())
			{
				return;
			}

			ElementCell cell = ctx.getDestBody().getInnerMostCell();
			int groupTypeAndHasElemOnBeginOrEnd = block.getType() == LogicGroupType.BLOCK && block.hasContentBeforeOrAfterBlock() ? 1 : 0;

			// Only cells that are empty, counting as isEmpty(true) sees it, are marked. A
			// cell-logic block with content around it keeps its cell.
			if (cell != null && cell.isEmpty(true) && groupTypeAndHasElemOnBeginOrEnd == 0)
			{
				if (isForceDeleteCell(block))
				{
					cell.setForceDelete(true);
				}

				ctx.pendingRemoval(cell);
			}
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Checks whether we should force delete the cells inside LogicBlock we are currently running. </summary>
		/// <param name="block"> LogicBlock current group </param>
		/// <returns> true if the cells should be force deleted </returns>
		private bool isForceDeleteCell(LogicBlock block)
		{
			// Without table expansion there is no source table, so cells are never force deleted.
			if (ctx.getCurrentTableForEachExpansionHandler() == null)
			{
				return false;
			}

			ElementTable srcTable = ctx.getCurrentTableForEachExpansionHandler().getSrcTable();
			GroupBounds bounds = block.getInitialBounds();

			int groupHasElemOnBeginOrEnd = block.getType() == LogicGroupType.BLOCK && !block.hasContentBeforeOrAfterBlock() ? 1 : 0;

			int hasContentOnBeginOrEnd = block.getType() == LogicGroupType.CONTENT && !block.hasContentBeforeStart() && !block.hasContentAfterEnd() ? 1 : 0;
			// Full width means the block starts at column 0 and ends at the table's last true
			// column. For a table of 4 columns that is 0 to 3.
			int startStartColumnEndEndTableColumnFullWidth = hasContentOnBeginOrEnd != 0 && bounds.startCol == 0 && bounds.endCol == srcTable.getTrueNumColumns() - 1 ? 1 : 0;

			return groupHasElemOnBeginOrEnd != 0 || startStartColumnEndEndTableColumnFullWidth != 0 ? true : false;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Checks whether the current tag matches the passed tag start. </summary>
		/// <param name="tagType"> the tag type of the currently running tag </param>
		/// <param name="tagStart"> the tag start to check the tag type against </param>
		/// <param name="tag"> the tag </param>
		private bool matchingTag(int tagType, BaseTag tagStart, BaseTag tag)
		{
			// Tags pair only when the start tag has the expected type and the same nesting level.
			if (isTagOfType(tagType, tagStart) && tagStart.getLevel() == tag.getLevel())
			{
				return true;
			}
			return false;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Check whether an horizontal merge needs to be set on current cell. </summary>
		/// <param name="tag"> the else tag </param>
		private void checkIfHorzMergeNeedsToBeApplied(ElseTag tag)
		{
			// Bug 42411, 42397
			// When the 'if' condition is true, conditionally styled
			// out tags will leave an empty but still styled destination
			// cell, because the 'if' condition logic doesn't know about
			// the condition-formatting.  Therefore, if the 'else'
			// condition is true, we had better check for the output
			// cell being truly empty, and if so, copy the 'if' part
			// cell characteristics (width, horizontal merge, etc).

			ElementCell cellOut = bodyStateHandler.currentDestCell();

			if (!cellOut.isEmpty(true))
			{
				return;
			}

			ElementCell startCell = (ElementCell)tag.getParentOfType(Element.TYPE_CELL);

			if (startCell != null)
			{
				// Only a horizontally merged start cell is copied, and only its merge count.
				if (!startCell.isHorzMerged())
				{
					return;
				}

				// now we need to copy the start cell props
				cellOut.setNumHorzMerge(startCell.getNumHorzMerge());
			}
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Checks whether we should copy the cell properties from the start tag cell to the current cell after an end-if. </summary>
		/// <param name="group"> the LogicGroup currently running </param>
		/// <returns> true if we should copy </returns>
		private bool shouldCopyCellPropsOnEndIf(LogicGroup group)
		{
			if (group.getType() != LogicGroupType.CONTENT)
			{
				return false;
			}

			// Content before the if keeps the destination cell's own properties.
			if (group.getStartLogicBlock().hasContentBeforeStart())
			{
				return false;
			}

			return true;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Creates a new scope object and pushes it onto the ctx scope stack. </summary>
		/// <param name="tag"> the switch tag </param>
		/// <param name="switchResult"> the datasource result </param>
		/// <param name="logicHandler"> the logic handler </param>
		private void createScopeForSwitchTag(SwitchTag tag, object switchResult, LogicHandler logicHandler)
		{
			ctx.pushScope();
			ctx.scope().switchResult = switchResult;
			ctx.scope().startTag = tag;
			ctx.scope().scopeType = ScopeType.LOGIC;
			// Skipping starts at the switch, so content between the switch and its first case is
			// never output.
			ctx.setSkip(true);

			if (logicHandler != null)
			{
				ctx.scope().logicGroup = logicHandler.getLogicGroupWithStartTag(tag);
				ctx.scope().logicGroup.setActive(true);
			}
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Evaluates the current case statement to see if the output should be written after the it. </summary>
		/// <param name="tag"> the casetag </param>
		/// <returns> whether the tag passed; should the output data in the document body be shown or ignored </returns>
		private bool evaluateCase(CaseTag tag)
		{
			if (isDefaultCase(tag))
			{
				return true;
			}

			object result = evaluatorGateway.evaluateCase(tag);

			if (result == null)
			{
				return false;
			}
			// The checks run in order. Null fails, a value equal to the switch result passes, and
			// Boolean true passes. After that, any other value whose lowercased text is not
			// "false" or "0" passes. So a result of "Yes" matches even when it differs from the
			// switch value, and "0" never matches.
			if (object.Equals(result, ctx.scope().switchResult))
			{
				return true;
			}
			if ((result is java.lang.Boolean) && ((java.lang.Boolean)result).booleanValue())
			{
				return true;
			}
			string strCheck = (result.ToString()).ToLower();
			if (strCheck != "false" && strCheck != "0")
			{
				return true;
			}

			return false;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Builds the connection string used to read an imported file. </summary>
		/// <param name="tag"> the import tag </param>
		/// <param name="filename"> the file to import </param>
		/// <param name="basePath"> the base directory of the report </param>
		/// <returns> the connection string </returns>
		private string buildConnectionString(BaseTag tag, string filename, string basePath)
		{
			string connectionString;
			// A filename with ';' is taken as a full connection string. Otherwise it is wrapped as
			// a Url property.
			if (filename.Contains(";"))
			{
				connectionString = filename;
			}
			else
			{
				connectionString = "Url=" + filename;
			}

			if (tag.containsAttribute("connection-string"))
			{
				string tagConnectionString = tag.getAttribute("connection-string");
				BaseAccessProvider provider = DataHelper.getAccessProvider(tagConnectionString, basePath);
				if (provider == null)
				{
					provider = DataHelper.getAccessProvider(connectionString, basePath);
				}

				if (provider == null)
				{
					// When no access provider recognises either string, the tag's string is just
					// appended after a ';'.
					connectionString = connectionString + ';' + tag.getAttribute("connection-string");
				}
				else
				{
					java.util.Map fileProperties = provider.getConnectionStringProperties(connectionString);
					java.util.Map tagProperties = provider.getConnectionStringProperties(tagConnectionString);
					// File properties are put over the tag's, so on duplicate keys the filename's
					// connection string wins.
					tagProperties.putAll(fileProperties);
					connectionString = provider.createConnectionString(tagProperties);
				}
			}

			string accessProvider = StringUtils.getConnectionStringProperty(connectionString, "AccessProvider");
			if (StringUtils.isNullOrEmpty(accessProvider))
			{
				// The default provider is FileSystem only when neither the filename nor the base
				// path is a URL. For example, "a.docx" with a local base gives
				// "Url=a.docx;AccessProvider=FileSystem;".
				connectionString = connectionString + ";AccessProvider=" + (!FileUtils.isURL(filename) && !FileUtils.isURL(basePath) ? "FileSystem;" : "AllHttp");
			}

			return connectionString;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Writes the content of an imported text file, converting tabs and line breaks as set in the report. </summary>
		/// <param name="bytes"> the file content </param>
		/// <param name="docIt"> current document position. </param>
		private DocIterator processImportTxtContent(byte[] bytes, DocIterator docIt)
		{
			// The bytes are decoded with the platform default encoding. A file in another encoding
			// may show wrong characters.
			string text = Encoding.Default.GetString(bytes);
			ElementChar charOn = ctx.getDestBody().getCharOn();
			ElementPara para = charOn.getPara();
			TextModeSetting mode = getExpandOutText();

			// In Ignore mode the whole text is added as one text element, and the iterator is
			// returned unchanged.
			if (mode == TextModeSetting.IGNORE)
			{
				ctx.getDestBody().add(new ElementText(text));
				return docIt;
			}

			int start = 0;
			for (int i = 0; i < text.Length; i++)
			{
				// Only '\t' and '\n' split the text. A '\r' before '\n' stays at the end of the
				// run. For example, "a\tb\nc" gives text a, tab, text b, break, text c. Adjacent
				// breaks give empty text runs.
				char ch = text[i];
				if (ch == '\t')
				{
					docIt = ctx.handle(new ElementText(text.Substring(start, i - start)), docIt);
					docIt = ctx.handle(new ElementTab(), docIt);
					start = i + 1;
				}
				else if (ch == '\n')
				{
					docIt = ctx.handle(new ElementText(text.Substring(start, i - start)), docIt);
					if (mode == TextModeSetting.NEWLINE)
					{
						docIt = ctx.handle(new ElementEoln(1), docIt);
					}
					else
					{
						docIt = ctx.handle(new ElementParaEnd(para), docIt);
						docIt = ctx.handle(para.duplicate(1, 0), docIt);
						docIt = ctx.handle(charOn.duplicate(1, 0), docIt);
					}
					start = i + 1;
				}
			}

			// Trailing text after the last break is written. Text ending in a break leaves no
			// empty run.
			if (start != text.Length)
			{
				docIt = ctx.handle(new ElementText(text.Substring(start)), docIt);
			}

			return docIt;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Gets how tabs and line breaks in imported text are expanded. </summary>
		private TextModeSetting getExpandOutText()
		{
			switch (ctx.getReport().getProperties().getString("expand.out.text"))
			{
				case "newline":
					return TextModeSetting.NEWLINE;
				case "ignore":
					return TextModeSetting.IGNORE;
				case "trim":
					return TextModeSetting.TRIM;
				default:
					// Any value not listed, including no property, gives Tab_Crlf.
					return TextModeSetting.PARAGRAPH;
			}
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Writes a chart as an OpenXml chart. </summary>
		private DocIterator renderOpenXmlChart(ElementChart chartElement, IChartDataSet chartData, DocIterator docIt)
		{
			// A duplicate is filled and added, so the template chart element can be reused for
			// each pass.
			chartElement = (ElementChart)Element.dup(chartElement);
			chartElement.setChartData(chartData);
			new PopulateChartXml().populate(chartElement);
			ctx.getDestBody().add(chartElement);
			return docIt;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Writes a chart, updating the native chart if it is within the limits, else as a rendered picture. </summary>
		private DocIterator renderClassicChart(ElementChart chartElement, ChartTag tag, IChartDataSet chartData, DocIterator docIt)
		{
			TwoTuple dimensions = calculateChartDimensions(chartElement);
			IChartMLCarrier chartMl = generateChartMl(tag, chartData, ((java.lang.Integer)dimensions.first).intValue(), ((java.lang.Integer)dimensions.second).intValue());
			// The duplicate is made after the ChartML is built from the original's size. Changes
			// to it do not affect the template element.
			chartElement = (ElementChart)Element.dup(chartElement);
			DocHeader header = ctx.getDestDoc().getHeader();

			try
			{
				// Over the limits, or when updating the native chart throws, the chart is drawn as
				// a picture by the chart provider instead.
				if (!exceedsChartLimits(tag, chartData))
				{
					string chartXml = ChartUtils.updateChart(chartElement.getChartXml(), (ChartTag)chartElement.getTag(), chartData, header.getTemplateOfficeVersion());
					chartElement.updateChartXml(chartXml);
					string drawingElement = ChartUtils.updateTag(chartElement.getOoxmlDrawingElement(), null);
					chartElement.setOoxmlDrawingElement(drawingElement);
					chartElement.setPopulated(true);
					chartElement.setChartData(chartData);
					ctx.getDestBody().add(chartElement);
					return docIt;
				}
			}
			catch (Exception ex) when (ex is TinyException || ex is com.itextpdf.text.BadElementException)
			{
				log.warn("Handle classic rendering", ex);
				// Clearing the chart XML drops the failed native update before the picture
				// fallback.
				chartElement.updateChartXml(null);
			}

			try
			{
				ChartProvider provider = ctx.getReport().getChartProvider();
				if (provider == null)
				{
					throw new TagException(28, "ChartProvider is not loaded. Check for mismatched assembly versions.", null);
				}

				int renderType = ctx.getReport().getChartRenderType();
				java.util.Locale locale = tag.getLocale(ctx.getLocale());
				ElementPict pict = new ElementPict(header, provider.buildChart(chartMl, chartData, ((java.lang.Integer)dimensions.first).intValue(), ((java.lang.Integer)dimensions.second).intValue(), locale, header.getTheme(), renderType, header).getStream(), tag, renderType);
				pict.setExtent(new ExtentProperty((java.lang.Integer)dimensions.first, (java.lang.Integer)dimensions.second));
				if (header.isExcelTemplate())
				{
					// In Excel templates the picture is given a fixed wrap and z-index 1.
					// Elsewhere it keeps the template chart's z-index.
					pict.msoWrap = new WrapProperty(110);
					pict.setZIndex(1L);
				}
				else
				{
					pict.setZIndex(chartElement != null ? chartElement.getZIndex() : 0L);
				}
				pict.setPopulated(true);
				ctx.getDestBody().add(pict);
				return docIt;
			}
			finally
			{
				// The data set is closed only on the picture path. The native path returns
				// earlier, with the data still attached to the element.
				chartData.close();
			}
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Gets the width and height of the chart. </summary>
		private TwoTuple calculateChartDimensions(ElementChart chartElement)
		{
			return new TwoTuple(java.lang.Integer.valueOf(chartElement.getExtent().getWidth()), java.lang.Integer.valueOf(chartElement.getExtent().getHeight()));
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Creates the ChartML for a classic chart. </summary>
		private IChartMLCarrier generateChartMl(ChartTag tag, IChartDataSet chartData, int width, int height)
		{
			try
			{
				DocHeader header = ctx.getDestDoc().getHeader();
				IChartMLCarrier chartMl = ChartUtils.toChartML(tag, chartData, header.getTemplateOfficeVersion());
				((net.obteren.format.ChartMLCarrier)chartMl).setWidth(width);
				((net.obteren.format.ChartMLCarrier)chartMl).setHeight(height);
				chartData.applyChartML(chartMl, header);
				return chartMl;
			}
			catch (Exception ex) when (ex is TinyException || ex is com.itextpdf.text.BadElementException || ex is TagException)
			{
				// Chart and tag errors are rethrown as a runtime exception without the cause,
				// carrying only the tag text.
				throw new java.lang.RuntimeException("Error processing ChartML for classic chart tag: " + tag.safeToText());
			}
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Checks whether the chart data exceeds the limits of a native chart. </summary>
		private bool exceedsChartLimits(ChartTag tag, IChartDataSet chartData)
		{
			bool exceeds = false;
			// A native chart is limited to 255 graphs. Each graph may have 4000 points if 3D or
			// 32000 if not, and the total may be 256000. For example, three 2D graphs of 30000
			// points total 90000 and fit, while one 2D graph of 33000 does not.
			if (chartData.graphs().size() > 255)
			{
				exceeds = true;
			}
			else
			{
				int totalPoints = 0;
				for (int i = 0; i < chartData.graphs().size(); i++)
				{
					bool is3D = tag.is3D(i);
					int graphPoints = 0;
					java.util.Iterator it = ((IGraphDataSet)chartData.graphs().get(i)).getSeries().iterator();
					while (it.hasNext())
					{
						IChartSeries series = (IChartSeries)it.next();
						graphPoints += series.getPlotPoints().Length;
					}

					if (is3D && graphPoints > 4000 || !is3D && graphPoints > 32000)
					{
						exceeds = true;
						break;
					}

					totalPoints += graphPoints;
					if (totalPoints > 256000)
					{
						exceeds = true;
						break;
					}
				}
			}

			return exceeds;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Checks if the "Default" case attribute exists and is true. </summary>
		/// <param name="tag"> the current tag </param>
		/// <returns> true if default case </returns>
		private bool isDefaultCase(CaseTag tag)
		{
			string isDefaultCase = tag.getAttribute("defaultCase");

			return StringUtils.isTrueString(isDefaultCase);
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Gets the datasource, throwing a DataSourceException if we can't. </summary>
		/// <param name="tag"> the tag </param>
		/// <returns> the datasource (never null) </returns>
		/// <exception cref="DataSourceException"> </exception>
		private DataSourceProvider getDataSourceProviderWithName(BaseTag tag)
		{
			string dataSourceName = tag.getDataSourceName();

			DataSourceProvider ds = (DataSourceProvider) ctx.getDataProviders().get(dataSourceName);

			if (ds != null)
			{
				return ds;
			}

			// A tag with no datasource name falls back to the first registered provider. This
			// throws if none is registered.
			if (string.IsNullOrEmpty(dataSourceName))
			{
				ds = (DataSourceProvider) ctx.getDataProviders().values().iterator().next();
				return ds;
			}

			string msg = String.Format("Data source name '{0}' does not exist.", dataSourceName);

		    int type = 0;
		    DataSourceException de = new DataSourceException(msg, type);
		    de.setProperties(tag);
			throw de;
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Formerly part of the "Validate" phase, this now is handled "on the fly" for each tag prior
		/// to processing the tag.  It runs a series of "Validate", which are the bundles of logic needed to
		/// ensure a complete tag. </summary>
		/// <param name="tag"> tag to be validated. </param>
		/// <exception cref="DataSourceException"> </exception>
		/// <exception cref="TagException"> </exception>
		private void validateTag(BaseTag tag)
		{
			// Validation runs once per tag. Conversions and the provider's select checks are not
			// repeated on backtrack or loops.
			if (tag.isValidated())
			{
				return;
			}

			// Conversions run before provider validation, so the provider sees the converted tag.
			TagPropUtil.handleTagConversions(tag);

			getDataSourceProviderWithName(tag).validateTag(tag);
			getDataSourceProviderWithName(tag).approveDenyModifySelect(tag);

			tag.setValidated(true);
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Handles the dispatching of the given tag to the correct handlerTag. </summary>
		/// <param name="tag"> given Tag </param>
		/// <param name="elem"> current elem </param>
		/// <param name="docIt"> current document position </param>
		/// <returns> updated doc it </returns>
		/// <exception cref="DataSourceException"> if there is a problem evaluating the datasource </exception>
		/// <exception cref="OutputLimitationException"> if the given input goes over the templates given output limit ~such as too many rows.  </exception>
		/// <exception cref="TagException"> if the tag is messed up </exception>
		/// <exception cref="TemplateParseException">
		///  if the empty template cannot be parsed. </exception>
		/// <exception cref="InvalidImportException">
		///  if the merged body is null </exception>
		/// <exception cref="TableForEachExpansionHandlerException"> if there is a profblem handling the table for each expansion </exception>
		internal static DocIterator dispatchTag(BaseTag tag, Element elem, DocIterator docIt, TagRoutingOperations routeOps)
		{
			switch (tag.getXmlType())
			{
				case BaseTag.OUT:
				case BaseTag.TEXT:
				case BaseTag.NUMBER:
				case BaseTag.DATE:
				case BaseTag.IMAGE_DIRECT:
				case BaseTag.DOCUMENT_DIRECT:
					return routeOps.handleOut((OutTag)tag, docIt);
				case BaseTag.FOREACH:
				case BaseTag.REPEAT:
				case BaseTag.ROWEXPAND:
				case BaseTag.COLUMNEXPAND:
					return routeOps.handleForEach((ForEachTag)tag, docIt);
				case BaseTag.END_FOREACH:
				case BaseTag.END_REPEAT:
				case BaseTag.END_ROWEXPAND:
				case BaseTag.END_COLUMNEXPAND:
					return routeOps.handleEndForEach((EndForEachTag)tag, docIt);
				case BaseTag.IF:
					return routeOps.handleIf((IfTag)tag, docIt);
				case BaseTag.ELSE:
					return routeOps.handleElse((ElseTag)tag, docIt);
				case BaseTag.END_IF:
					return routeOps.handleEndIf((EndIfTag)tag, docIt);
				case BaseTag.SWITCH:
					return routeOps.handleSwitch((SwitchTag)tag, docIt);
				case BaseTag.CASE:
					return routeOps.handleCase((CaseTag)tag, docIt);
				case BaseTag.END_SWITCH:
					return routeOps.handleEndSwitch((EndSwitchTag)tag, docIt);
				case BaseTag.SET:
					return routeOps.handleSet((SetTag)tag, docIt);
				case BaseTag.QUERY:
					return routeOps.handleQuery((QueryTag)tag, docIt);
				case BaseTag.IMAGE_INDIRECT:
				case BaseTag.DOCUMENT_INDIRECT:
					// These types are handled as an import tag. The converted tag is given the
					// original's data element.
					ImportTag conTag = (ImportTag)tag.convert(BaseTag.IMPORT);
					conTag.setData(tag.getData());
					return routeOps.handleImport(conTag, docIt);
				case BaseTag.IMPORT:
					return routeOps.handleImport((ImportTag)tag, docIt);
				case BaseTag.LINK:
					return routeOps.handleLink((LinkTag)tag, docIt);
				case BaseTag.END_LINK:
					return routeOps.handleEndLink((EndLinkTag)tag, docIt);
				case BaseTag.BOOKMARK:
					return routeOps.handleBookmark((BookmarkTag)tag, docIt);
				case BaseTag.CHART:
					return routeOps.handleChart((ChartTag)tag, docIt, elem);
				default:
					return docIt;
			}
		}

		/// <summary>
		/// This list must match the cases in dispatchTag, or a handled tag would be reported as
		/// unknown.
		/// </summary>
		private bool isKnownTagType(int iTag)
		{
			switch (iTag)
			{
				case BaseTag.ELSE:
				case BaseTag.END_FOREACH:
				case BaseTag.END_IF:
				case BaseTag.END_LINK:
				case BaseTag.FOREACH:
				case BaseTag.IF:
				case BaseTag.IMPORT:
				case BaseTag.LINK:
				case BaseTag.QUERY:
				case BaseTag.OUT:
				case BaseTag.SET:
				case BaseTag.CHART:
				case BaseTag.SWITCH:
				case BaseTag.END_SWITCH:
				case BaseTag.CASE:
				case BaseTag.BOOKMARK:
				case BaseTag.REPEAT:
				case BaseTag.END_REPEAT:
				case BaseTag.ROWEXPAND:
				case BaseTag.END_ROWEXPAND:
				case BaseTag.COLUMNEXPAND:
				case BaseTag.END_COLUMNEXPAND:
				case BaseTag.TEXT:
				case BaseTag.NUMBER:
				case BaseTag.DATE:
				case BaseTag.IMAGE_DIRECT:
				case BaseTag.IMAGE_INDIRECT:
				case BaseTag.DOCUMENT_DIRECT:
				case BaseTag.DOCUMENT_INDIRECT:
					return true;
				default:
					return false;
			}
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Check if the if tag is in a prior row because of cell merge functionality. </summary>
		/// <param name="ifTag"> the if tag </param>
		/// <param name="endIfTag"> the end if tag </param>
		private bool isIfInPriorRowAsEndIf(IfTag ifTag, EndIfTag endIfTag)
		{
			ElementCell cell = (ElementCell)ifTag.getParentOfType(Element.TYPE_CELL);
			ElementCell cellEnd = (ElementCell)endIfTag.getParentOfType(Element.TYPE_CELL);
			if (cell == null || cellEnd == null)
			{
				return false;
			}

			// Only a strictly earlier row counts. An if and end-if in the same row give false, and
			// so does a tag outside a cell.
			return cell.getRow().getRowIndex() < cellEnd.getRow().getRowIndex();
		}

		//------------------------------------------------------------------
		/// <summary>
		/// Handles an element that came not from a tag, marking it as something to be
		///  ignored.  But, it still might have some side effects, even if otherwise ignored. </summary>
		/// <param name="elem"> the BldElem found </param>
		/// <param name="docIt"> current document position. </param>
		/// <exception cref="DataSourceException"> if there is a problem evaluating the datasource </exception>
		/// <exception cref="OutputLimitationException"> if the given input goes over the templates given output limit ~such as too many rows.  </exception>
		/// <exception cref="TemplateParseException">
		///  if the empty template cannot be parsed. </exception>
		/// <exception cref="InvalidImportException">
		///  if the merged body is null </exception>
		/// <exception cref="TagException">  if the tag is messed up </exception>
		/// <exception cref="TableForEachExpansionHandlerException"> if there is a profblem handling the table for each expansion </exception>
		internal override DocIterator handle(Element elem, DocIterator docIt)
		{
			BaseTag baseTag = DataHelper.extractTag(elem);
			if (errorHandler.isVerifyOn())
			{
				errorHandler.verify(elem);
			}
			/// <summary>
			/// Check this datasource was not filtered out with a -d.
			///  Leave the tags untouched here, just handle the undefined ones. </summary>
			if (missing.dataSource(baseTag, ctx.scope()))
			{
				log.warn(java.lang.String.format("%s: references unknown datasource '%s'", new object[] { baseTag.safeToText(), baseTag.getDataSourceName() }));
				return handleAny(elem, docIt);
			}

			// Validation is outside the try, so its DataSourceException is not turned into a
			// verify warning.
			validateTag(baseTag);

			try
			{
				DocIterator docItResult = dispatchTag(baseTag, elem, docIt, routingOperations);
				// dispatchTag returns the same iterator for unknown types. A warning is logged
				// only when the type is also outside the known list, since known handlers often
				// return it unchanged too.
				if (docItResult == docIt && !isKnownTagType(baseTag.getXmlType()))
				{
					log.warn(java.lang.String.format("%s: unknown tag", new object[] { baseTag.safeToText() }));
				}
				else
				{
					docIt = docItResult;
				}
			}
			catch (DataSourceException de)
			{
				if (de.getTag() == null)
				{
					de.setProperties(baseTag);
				}

				// In verify mode, subtype 2 datasource errors are recorded as warnings and
				// processing continues. All others are rethrown with the tag attached.
				if (errorHandler.isVerifyOn() && de.getSubType() == DataSourceException.INVALID_INDEX)
				{
					errorHandler.getErrors().add(Issue.newWarning(Issue.Type.VERIFY, baseTag, de.Message));
				}
				else
				{
					throw de;
				}

			}

			return docIt;
		}

	}

}
