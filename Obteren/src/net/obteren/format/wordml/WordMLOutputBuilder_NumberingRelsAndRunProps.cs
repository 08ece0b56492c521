/*
 * Writes parts of a WordprocessingML package through the shared zipWriter: the numbering part
 * built from the document header's lists, relationship parts for headers and drawings, the opening
 * of the main document part, and run-property XML for characters. createNumbering turns each
 * ParaList into an abstract numbering definition and each ParaListIndex into a numbering instance.
 * Each level goes to writeLevel, which calls getWordMLBullet for the level text and buildStyleChar
 * for its run properties. startDocument opens the document part, keeps the writer in wordMlDoc and
 * resets bodyElem, paraElem, hdrElem and blockElem for later writing. writeHeaderRels sets
 * storyInfoOn from mapStoryInfo and writes a rels part only when hasRels finds something to
 * relate.
 */
using net.obteren.format.docx;
using net.obteren.util.xml;
using System;
using System.Text;
using java;
using java.awt;
using java.io;
using java.util;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.drawing;
using net.obteren.env;
using net.obteren.env.xml;
using Integer = java.lang.Integer;

namespace net.obteren.format.wordml
{
	/// <summary>
	/// WordML (.docx) output builder.
	/// </summary>
	public partial class WordMLOutputBuilder
	{
		/// <summary>
		/// Builds the numbering part in two passes: all abstract definitions first, then all
		/// numbering instances that point at them.
		/// </summary>
		private void  createNumbering()
		{
			// The return comes before any zip entry is created, so a document whose header holds
			// no lists gets no numbering part at all.
			if (docHdr.listValues().isEmpty())
				return;
			zipWriter.createEntry("word\\numbering.xml");
			ITinyWriteDocument writer = TinyWriteDocument.createDocument(zipWriter, false);
			ITinyWriteElement root = writer.addElement("w:numbering", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			root.addNamespace("ve", "http://schemas.openxmlformats.org/markup-compatibility/2006");
			root.addNamespace("o", "urn:schemas-microsoft-com:office:office");
			root.addNamespace("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
			root.addNamespace("m", "http://schemas.openxmlformats.org/officeDocument/2006/math");
			root.addNamespace("v", "urn:schemas-microsoft-com:vm");
			root.addNamespace("wp", "http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing");
			root.addNamespace("w10", "urn:schemas-microsoft-com:office:word");
			root.addNamespace("wne", "http://schemas.microsoft.com/office/word/2006/wordml");

			/* sample of what we want to create below, but with <lvl> lines for any non-null items (or their parent)
			 <w:abstractNum w:abstractNumId="1">
			 <w:multiLevelType w:val="hybridMultilevel"/>
			 <w:tmpl w:val="79123EB0"/>
			 <w:lvl w:ilvl="0">
			 <w:start w:val="1"/>
			 <w:numFmt w:val="decimal"/>
			 <w:lvlText w:val="%1."/>
			 <w:lvlJc w:val="left"/>
			 <w:pPr>
				 <w:tabs>
					 <w:tab w:val="num" w:pos="360"/>
				 </w:tabs>
				 <w:ind w:left="360" w:hanging="360"/>
			 </w:pPr>
		</w:lvl>
			 <w:lvl w:ilvl="1">
			 <w:start w:val="1"/>
			 <w:numFmt w:val="decimal"/>
			 <w:lvlText w:val="%2."/>
			 <w:lvlJc w:val="left"/>
			 <w:pPr>
				 <w:tabs>
					 <w:tab w:val="num" w:pos="1080"/>
				 </w:tabs>
				 <w:ind w:left="1080" w:hanging="360"/>
			 </w:pPr>
		</w:lvl>
			 <w:lvl w:ilvl="2">
			 <w:start w:val="1"/>
			 <w:numFmt w:val="decimal"/>
			 <w:lvlText w:val="%3."/>
			 <w:lvlJc w:val="left"/>
			 <w:pPr>
				 <w:tabs>
					 <w:tab w:val="num" w:pos="1800"/>
				 </w:tabs>
				 <w:ind w:left="1800" w:hanging="360"/>
			 </w:pPr>
		</w:lvl>
			 <w:lvl w:ilvl="3">
			 <w:start w:val="1"/>
			 <w:numFmt w:val="decimal"/>
			 <w:lvlText w:val="%4."/>
			 <w:lvlJc w:val="left"/>
			 <w:pPr>
				 <w:tabs>
					 <w:tab w:val="num" w:pos="2520"/>
				 </w:tabs>
				 <w:ind w:left="2520" w:hanging="360"/>
			 </w:pPr>
		</w:lvl>
			 <w:lvl w:ilvl="4">
			 <w:start w:val="1"/>
			 <w:numFmt w:val="decimal"/>
			 <w:lvlText w:val="%5."/>
			 <w:lvlJc w:val="left"/>
			 <w:pPr>
				 <w:tabs>
					 <w:tab w:val="num" w:pos="3240"/>
				 </w:tabs>
				 <w:ind w:left="3240" w:hanging="360"/>
			 </w:pPr>
		</w:lvl>
			 <w:lvl w:ilvl="5">
			 <w:start w:val="1"/>
			 <w:numFmt w:val="decimal"/>
			 <w:lvlText w:val="%6."/>
			 <w:lvlJc w:val="left"/>
			 <w:pPr>
				 <w:tabs>
					 <w:tab w:val="num" w:pos="3960"/>
				 </w:tabs>
				 <w:ind w:left="3960" w:hanging="360"/>
			 </w:pPr>
		</w:lvl>
			 <w:lvl w:ilvl="6">
			 <w:start w:val="1"/>
			 <w:numFmt w:val="decimal"/>
			 <w:lvlText w:val="%7."/>
			 <w:lvlJc w:val="left"/>
			 <w:pPr>
				 <w:tabs>
					 <w:tab w:val="num" w:pos="4680"/>
				 </w:tabs>
				 <w:ind w:left="4680" w:hanging="360"/>
			 </w:pPr>
		</w:lvl>
			 <w:lvl w:ilvl="7">
			 <w:start w:val="1"/>
			 <w:numFmt w:val="decimal"/>
			 <w:lvlText w:val="%8."/>
			 <w:lvlJc w:val="left"/>
			 <w:pPr>
				 <w:tabs>
					 <w:tab w:val="num" w:pos="5400"/>
				 </w:tabs>
				 <w:ind w:left="5400" w:hanging="360"/>
			 </w:pPr>
		</w:lvl>
			 <w:lvl w:ilvl="8">
			 <w:start w:val="1"/>
			 <w:numFmt w:val="decimal"/>
			 <w:lvlText w:val="%9."/>
			 <w:lvlJc w:val="left"/>
			 <w:pPr>
				 <w:tabs>
					 <w:tab w:val="num" w:pos="6120"/>
				 </w:tabs>
				 <w:ind w:left="6120" w:hanging="360"/>
			 </w:pPr>
		</w:lvl>
		</w:abstractNum>
		<w:num w:numId="1">
		<w:abstractNumId w:val="1"/>
		</w:num>
		*/
			for (Iterator iter = docHdr.listValues().iterator(); iter.hasNext();)
			{
				// Each ParaList becomes one w:abstractNum keyed by the list id; the w:num elements
				// written in the second loop refer back to it through that same id.
				ParaList list = (ParaList) iter.next();
				ITinyWriteElement a = root.addElement("w:abstractNum");
				a.addAttribute("w:abstractNumId", Integer.toString(list.getId()));

				// A list type other than these three cases writes no w:multiLevelType element; the
				// definition still gets its template and levels.
				switch (list.getListType())
				{
					case ParaList.HYBRID_MULTI_LEVEL:
						a.addElement("w:multiLevelType").addAttribute("w:val", "hybridMultilevel");
						break;
					case ParaList.MULTI_LEVEL:
						a.addElement("w:multiLevelType").addAttribute("w:val", "multilevel");
						break;
					case ParaList.SINGLE_LEVEL:
						a.addElement("w:multiLevelType").addAttribute("w:val", "singleLevel");
						break;
				}
				a.addElement("w:tmpl").addAttribute("w:val", list.getTemplateIdAsString());
				// A null or empty name is skipped, so no empty w:name element is produced.
				if (list.getName() != null && list.getName().Length > 0)
					a.addElement("w:name").addAttribute("w:val", list.getName());
				// When a numStyleLink is present the levels are not written here (see the check
				// below); the definition relies on the linked numbering style instead.
				if (list.getNumStyleLink() != null)
					a.addElement("w:numStyleLink").addAttribute("w:val", list.getNumStyleLink());
				if (list.getStyleLink() != null)
					a.addElement("w:styleLink").addAttribute("w:val", list.getStyleLink());
				// if numStyleLink is there, ignore ParaSubLists for it.
				if (list.getNumStyleLink() == null)
					writeSubListTable(list, a);
			}
			// All w:abstractNum elements are already in the root before the first w:num is added,
			// which keeps the order the numbering schema requires.
			for (Iterator iter = docHdr.listIndexValues().iterator(); iter.hasNext();)
			{
				ParaListIndex lind = (ParaListIndex) iter.next();
				ITinyWriteElement a = root.addElement("w:num");
				// The actual list index used in the doc on <w:numPr>, not the ParaList id.
				a.addAttribute("w:numId", Integer.toString(lind.getIndex()));
				// The instance's numId (the index used by paragraphs) and its abstractNumId (the
				// ParaList id) can differ; several instances may share one abstract definition.
				a.addElement("w:abstractNumId").addAttribute("w:val", Integer.toString(lind.getId()));
				// sample numbering.xml:
				//  <w:num w:numId="1">
				//      <w:abstractNumId w:val="1"/>
				//      <w:lvlOverride w:ilvl="1">
				//          <w:lvl w:ilvl="1">
				//              <w:start w:val="1"/>
				//          </w:lvl>
				//      </w:lvlOverride>
				//  </w:num>
				for (int i = 0; i <= 8; i++)
				{
					// Levels 0 to 8 give the nine levels the format allows. A level is skipped
					// when it has neither a sublist nor a start override; for example, two
					// sublists plus a start override at level 4 yield overrides for levels 0, 1
					// and 4, the last holding only w:startOverride.
					if ((i >= lind.getNumSublist() || lind.getSublist(i) == null) && !lind.hasStartOverride(i))
						continue;
					ITinyWriteElement lvlOverride = a.addElement("w:lvlOverride");
					lvlOverride.addAttribute("w:ilvl", Integer.toString(i));
					// w:startOverride is added before the w:lvl element, matching the element
					// order inside w:lvlOverride.
					if (lind.hasStartOverride(i))
						lvlOverride.addElement("w:startOverride").addAttribute("w:val", Integer.toString(lind.getStartOverride(i)));
					// The bound check comes before getSublist so that a start override on a level
					// beyond the sublist count writes no w:lvl.
					if (i < lind.getNumSublist() && lind.getSublist(i) != null)
					{
						ParaSubList sub = lind.getSublist(i);
						writeLevel(lvlOverride, i, sub);
					}
				}
			}
			// The writer is completed before the entry is closed, so all buffered XML ends up in
			// this entry.
			writer.complete();
			zipWriter.closeEntry();
		}

		/// <summary>
		/// Walks every drawing of the story and every file of each drawing, writing a relationship
		/// part only for files that carry an associated rel file.
		/// </summary>
		private void  createDrawings(StoryInfo story)
		{
			Iterator iter = story.listDrawings.iterator();
			while (iter.hasNext())
			{
				ElementDrawing elemDraw = (ElementDrawing) iter.next();
				for (Iterator iter2 = elemDraw.getDrawingFiles().iterator(); iter2.hasNext(); )
				{
					ElementDrawing.DrawingFile df = (ElementDrawing.DrawingFile) iter2.next();
					if (df.containsAssociatedRelFile())
					{
						writeDrawingDataRels(elemDraw, df);
					}
				}
			}
		}

		/// <summary>
		/// Creates the namespaces for "main" story elements: header, footer, document
		/// </summary>
		/// <param name="root">ITinyWriteElement of story element to modify </param>
		private void  addStoryNamespaces(ITinyWriteElement root)
		{
			root.addNamespace("ve", "http://schemas.openxmlformats.org/markup-compatibility/2006");
			root.addNamespace("o", "urn:schemas-microsoft-com:office:office");
			root.addNamespace("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
			root.addNamespace("m", "http://schemas.openxmlformats.org/officeDocument/2006/math");
			root.addNamespace("v", "urn:schemas-microsoft-com:vml");
			root.addNamespace("wp", "http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing");
			root.addNamespace("w10", "urn:schemas-microsoft-com:office:word");
			root.addNamespace("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			root.addNamespace("wne", "http://schemas.microsoft.com/office/word/2006/wordml");
			root.addNamespace("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
			root.addNamespace("wpc", "http://schemas.microsoft.com/office/word/2010/wordprocessingCanvas");
			root.addNamespace("w14", "http://schemas.microsoft.com/office/word/2010/wordml");
			root.addNamespace("wp14", "http://schemas.microsoft.com/office/word/2010/wordprocessingDrawing");
			root.addNamespace("wpg", "http://schemas.microsoft.com/office/word/2010/wordprocessingGroup");
			root.addNamespace("wpi", "http://schemas.microsoft.com/office/word/2010/wordprocessingInk");
			root.addNamespace("wps", "http://schemas.microsoft.com/office/word/2010/wordprocessingShape");
			root.addNamespace("w15", "http://schemas.microsoft.com/office/word/2012/wordml");
			root.addNamespace("cx", "http://schemas.microsoft.com/office/drawing/2014/chartex");
			root.addNamespace("cx1", "http://schemas.microsoft.com/office/drawing/2015/9/8/chartex");
			root.addNamespace("cx2", "http://schemas.microsoft.com/office/drawing/2015/10/21/chartex");
			root.addNamespace("cx3", "http://schemas.microsoft.com/office/drawing/2016/5/9/chartex");
			root.addNamespace("cx4", "http://schemas.microsoft.com/office/drawing/2016/5/10/chartex");
			root.addNamespace("cx5", "http://schemas.microsoft.com/office/drawing/2016/5/11/chartex");
			root.addNamespace("cx6", "http://schemas.microsoft.com/office/drawing/2016/5/12/chartex");
			root.addNamespace("cx7", "http://schemas.microsoft.com/office/drawing/2016/5/13/chartex");
			root.addNamespace("cx8", "http://schemas.microsoft.com/office/drawing/2016/5/14/chartex");
			root.addNamespace("aink", "http://schemas.microsoft.com/office/drawing/2016/ink");
			root.addNamespace("am3d", "http://schemas.microsoft.com/office/drawing/2017/model3d");
			root.addNamespace("w16cid", "http://schemas.microsoft.com/office/word/2016/wordml/cid");
			root.addNamespace("w16se", "http://schemas.microsoft.com/office/word/2015/wordml/symex");
			root.addNamespace("a", "http://schemas.openxmlformats.org/drawingml/2006/main");
			root.addNamespace("pic", "http://schemas.openxmlformats.org/drawingml/2006/picture");
			root.addAttribute("mc:Ignorable", "http://schemas.openxmlformats.org/markup-compatibility/2006", "w14 w15 wp14");
		}

		/// <summary>
		/// The StoryInfo is found by the boxed identity hash of the header object, so the map must
		/// have been filled with the identity hash of that same object. When the lookup misses,
		/// storyInfoOn becomes null, hasRels returns false and nothing is written. storyInfoOn
		/// keeps this value after the method returns.
		/// </summary>
		private void  writeHeaderRels(HeaderInfo ctx, string name)
		{
			storyInfoOn = (StoryInfo) mapStoryInfo.get(Integer.valueOf(java.lang.System.identityHashCode(ctx.getHdr())));
			if (hasRels(storyInfoOn))
			{
				// The name is given without extension; for a name of header1 the entry is
				// word\_rels\header1.xml.rels.
				string relPath = string.Format("word\\_rels\\{0}.xml.rels", name);
				zipWriter.createEntry(relPath);
				ITinyWriteDocument relWriter = TinyWriteDocument.createDocument(zipWriter, false);
				ITinyWriteElement relRoot = relWriter.addElement("Relationships", "http://schemas.openxmlformats.org/package/2006/relationships");
				// createRels fills the Relationships root from the same StoryInfo that hasRels
				// just checked.
				createRels(storyInfoOn, relRoot);
				relWriter.complete();
				zipWriter.closeEntry();
			}
		}

		/// <summary>
		/// Opens the main document entry and leaves it open: wordMlDoc and the entry are not
		/// completed or closed here, and body content is added to bodyElem afterwards.
		/// </summary>
		private void  startDocument()
		{
			zipWriter.createEntry("word\\document.xml");
			wordMlDoc = TinyWriteDocument.createDocument(zipWriter, false);
			// Report info is embedded into the writer before the root element is added.
			embedReportInfo(wordMlDoc, proc);
			ITinyWriteElement root = wordMlDoc.addElement("w:document", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			addStoryNamespaces(root);

			if (docHdr.getBackground() != null)
			{
				ITinyWriteElement bg = root.addElement("w:background");
				// The plain RGB color is always written when a background exists; theme attributes
				// are only added on top of it.
				bg.addAttribute("w:color", docHdr.getBackground().getColorBackground().getRgbProperty().getValue());
				// Theme color, tint and shade are written only when the output is based on a docx
				// template that has a theme, and each only when its raw theme value is set.
				if (docHdr.isDocxTemplate() && docHdr.getTheme().hasTheme())
				{
					if (docHdr.getBackground().getColorBackground().getThemeColor() != null)
						bg.addAttribute("w:themeColor", docHdr.getBackground().getColorBackground().getThemeColor());
					if (docHdr.getBackground().getColorBackground().getThemeTint() != null)
						bg.addAttribute("w:themeTint", docHdr.getBackground().getColorBackground().getDocxThemeTint());
					if (docHdr.getBackground().getColorBackground().getThemeShade() != null)
						bg.addAttribute("w:themeShade", docHdr.getBackground().getColorBackground().getDocxThemeShade());
				}
			}

			// Resets the per-document writing state: the body becomes the current container, and
			// no paragraph, header or block is open.
			bodyElem = root.addElement("w:body");
			paraElem = null;
			hdrElem = null;
			blockElem.clear();
		}

		/// <summary>
		/// True when the story has at least one picture, object, drawing, chart, hyperlink or
		/// fallback; a null story counts as having nothing to relate.
		/// </summary>
		private bool hasRels(StoryInfo story)
		{
			if (story == null)
				return false;
			if (story.listPictures.size() > 0)
				return true;
			if (story.listObjects.size() > 0)
				return true;
			if (story.listDrawings.size() > 0)
				return true;
			if (story.listCharts.size() > 0)
				return true;
			if (story.listHyperlinks.size() > 0)
				return true;
			if (story.listFallbacks.size() > 0)
				return true;
			return false;
		}

		/// <summary>
		/// Convenience overload for targets next to the media folder, with no parent-directory
		/// prefix.
		/// </summary>
		private void  writeMediaRels(ITinyWriteElement root, string id, DocHeader.PictData pict)
		{
			writeMediaRels(root, id, pict, 0);
		}

		/// <summary>
		/// Writes one image Relationship. upLevels is the number of folders to climb from the part
		/// holding the relationship up to the folder that contains media.
		/// </summary>
		private void  writeMediaRels(ITinyWriteElement root, string id, DocHeader.PictData pict, int upLevels)
		{
			// A linked picture points at its external target name with TargetMode External and no
			// media path.
			if (pict.isLink())
			{
				root.addElement("Relationship").addAttribute("Id", id).addAttribute("Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/image").addAttribute("Target", pict.getTargetName()).addAttribute("TargetMode", "External");
			}
			else
			{
				string name = pict.getFilename();
				// Compressed EMZ and WMZ names get their last character replaced by f, so pic1.emz
				// becomes pic1.emf.
				if (pict.getBitmapType() == net.obteren.format.htm.HtmlImage.BITMAP_EMZ || pict.getBitmapType() == net.obteren.format.htm.HtmlImage.BITMAP_WMZ)
					// make sure it has the correct extension
					name = name.Substring(0, name.Length - 1) + 'f';
				StringBuilder buf = new StringBuilder();
				// Each level adds one parent prefix; upLevels 2 with pic1.png gives
				// ../../media/pic1.png.
				for (int i = 0; i < upLevels; i++)
					buf.Append("../");

				// some files will save with an invalid extension (i.e. .jpeg) -- these must be renamed.
				name = correctJPGExtension(name);
				string path = buf + "media/" + name;
				root.addElement("Relationship").addAttribute("Id", id).addAttribute("Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/image").addAttribute("Target", path);
			}
		}

		/// <summary>
		/// Writes one w:lvl for level num under a (a w:abstractNum or a w:lvlOverride). Elements
		/// are added in the fixed order the level schema expects, so new ones must be inserted at
		/// their schema position.
		/// </summary>
		private void  writeLevel(ITinyWriteElement a, int num, ParaSubList sub)
		{
			const string FIRST_LINE = "w:firstLine";

			ITinyWriteElement b = a.addElement("w:lvl");
			b.addAttribute("w:ilvl", Integer.toString(num));
			b.addElement("w:start").addAttribute("w:val", Integer.toString(sub.getStartAt().getValue()));
			b.addElement("w:numFmt").addAttribute("w:val", sub.getNumFmt().getDocxNumType());
			ParaStyle style;
			// The style name is resolved through docHdr; a name with no matching style writes no
			// w:pStyle.
			if (sub.getStyleOrDefault() != null)
			{
				style = docHdr.getStyle(sub.getStyleOrDefault());
				if (style != null)
					b.addElement("w:pStyle").addAttribute("w:val", style.getId());
			}
			if (sub.getLvlRestart().isSet())
				b.addElement("w:lvlRestart").addAttribute("w:val", Integer.toString(sub.getLvlRestart().getValue()));
			if (sub.isLegal().getValue())
				b.addElement("w:isLgl");
			// Suffix value 0 maps to tab, 1 to space and 2 to nothing; any other value writes no
			// w:suff element.
			if (sub.getSuffix().isSet())
			{
				switch (sub.getSuffix().getValue())
				{
					case 0:
						b.addElement("w:suff").addAttribute("w:val", "tab");
						break;
					case 1:
						b.addElement("w:suff").addAttribute("w:val", "space");
						break;
					case 2:
						b.addElement("w:suff").addAttribute("w:val", "nothing");
						break;
				}
			}
			b.addElement("w:lvlText").addAttribute("w:val", getWordMLBullet(sub));
			if (sub.align != null)
				b.addElement("w:lvlJc").addAttribute("w:val", sub.getJustify().getDocxJustify());
			// w:pPr is always written, even when it ends up with no tabs and no indent.
			ITinyWriteElement pPr = b.addElement("w:pPr");
			if (sub.hasTabs())
			{
				// Only the first tab of the sublist's tab list is written.
				TabAttributes tabAttr = sub.getTabList().getTab(0);
				pPr.addElement("w:tabs").
					addElement("w:tab").
					addAttribute("w:val", tabAttr.getDocxTabStop()).
					addAttribute("w:pos", Integer.toString(tabAttr.getPosition()));
			}
			IndentProperty indent = sub.getParaProps().getIndent();
			if (indent != null && sub.getParaProps().getIndent().isSet())
			{
				ITinyWriteElement ind = pPr.addElement("w:ind");
				// Each indent part is written only when set, so an indent may carry any subset of
				// left, firstLine and hanging.
				if (indent.getLeft() != null)
					ind.addAttribute("w:left", Integer.toString(indent.getLeft().intValue()));
				if (indent.getFirstLine() != null)
					ind.addAttribute(FIRST_LINE, Integer.toString(indent.getFirstLine().intValue()));
				if (indent.getHanging() != null)
					ind.addAttribute("w:hanging", Integer.toString(indent.getHanging().intValue()));
			}
			// inStyle is false, so the level's run properties never get a w:rStyle even when the
			// character has a style.
			buildStyleChar(b.addElement("w:rPr"), sub.getChar(), false);
		}

		// The "raw bullet" from the DocHeader doesn't follow normal word requirements. For more than a
		// given number (for example, 8 decimal digits), it uses two digits in their individual positions,
		// rather than interpreting them as two levels. I.e. if you entered "1.10.15", it would be read
		// as unique level (1, 10, 15)
		/// <summary>
		/// Checks raw bullet for delimiters, if they are there, returns converted bullet.
		/// </summary>
		/// <param name="sub">ParaSubList to evaluate </param>
		/// <returns>The bullet from the ParaSubList if no delimiters indicated, else a converted bullet
		/// that reflects the multilevel numbering</returns>
		private static string getWordMLBullet(ParaSubList sub)
		{
			// For a numbered sublist, getNumbers gives the character positions in the raw bullet
			// where a level number stands; each such position is replaced by a %n placeholder and
			// every other character is copied as is.
			string bullet = sub.getBullet(false);
			if (!sub.isNumbers())
				return bullet;
			int[] nums = sub.getNumbers();
			java.lang.StringBuffer newBullet = new java.lang.StringBuffer();
			for (int i = 0; i < bullet.Length; i++)
			{
				int levelIndex = -1;
				for (int j = 0; j < nums.Length; j++)
				{
					if (nums[j] == i)
					{
						// The positions map onto the deepest levels ending at this sublist's
						// level. With level 2, positions {0, 2, 4} and bullet x.x.x., the indexes
						// are 0, 1 and 2, giving %1.%2.%3.; with level 2 and one position {0}, the
						// index is 2 and the text becomes %3.
						levelIndex = j + sub.getLevel() + 1 - nums.Length;
						break;
					}
				}
				// Placeholders are 1-based, so levelIndex 0 becomes %1.
				if (levelIndex != -1)   // if this is a delimiter location, append %n
					newBullet.append('%').append(Integer.toString(levelIndex + 1));
				else
					newBullet.append(bullet[i]);
			}
			return newBullet.ToString();
		}

		/// <summary>
		/// Writes the character's run properties under a in the order the run-properties schema
		/// expects; a property that is null on the character writes nothing, so only explicitly set
		/// formatting reaches the output.
		/// </summary>
		private void  buildStyleChar(ITinyWriteElement a, ElementChar chr, bool inStyle)
		{
			// A character style is written only when building a style (inStyle true) and the style
			// name is non-empty.
			if (inStyle && chr.getStyleOrDefault() != null && chr.getStyleOrDefault().Length > 0)
				a.addElement("w:rStyle").addAttribute("w:val", chr.getStyleOrDefault());
			attrFont(a, chr, false);
			writeToggleElement(a, "w:b", chr.getBold());
			writeToggleElement(a, "w:bCs", chr.getBoldCs());
			writeToggleElement(a, "w:i", chr.getItalic());
			writeToggleElement(a, "w:iCs", chr.getItalicCs());
			writeToggleElement(a, "w:caps", chr.getAllCaps());
			writeToggleElement(a, "w:smallCaps", chr.getSmallCaps());
			// Both w:strike and w:dstrike are written together: STRIKE_SINGLE turns on only
			// strike, STRIKE_DOUBLE only dstrike, and any other value writes both as off.
			if (chr.getStrikeThrough() != null)
			{
				a.addElement("w:strike").addAttribute("w:val", attrOnOff(chr.getStrikeThrough().intValue() == ElementChar.STRIKE_SINGLE));
				a.addElement("w:dstrike").addAttribute("w:val", attrOnOff(chr.getStrikeThrough().intValue() == ElementChar.STRIKE_DOUBLE));
			}
			writeToggleElement(a, "w:outline", chr.getOutline());
			writeToggleElement(a, "w:shadow", chr.getShadow());
			writeToggleElement(a, "w:emboss", chr.getEmboss());
			if (chr.getEngrave() != null)
				a.addElement("w:imprint").addAttribute("w:val", attrOnOff(chr.getEngrave().booleanValue()));
			writeToggleElement(a, "w:vanish", chr.getHidden());
			if (chr.getForeColor() != null && chr.getForeColor().getRgbProperty() != null)
			{
				ITinyWriteElement foreColor = a.addElement("w:color");
				foreColor.addAttribute("w:val", chr.getForeColor().getRgbProperty().getValue());
				// Theme color, shade and tint are added only for docx-template output and only
				// when each raw theme value is set; the RGB value is always written.
				if (docHdr.isDocxTemplate())
				{
					if (chr.getForeColor().getThemeColor() != null)
						foreColor.addAttribute("w:themeColor", chr.getForeColor().getThemeColor());
					if (chr.getForeColor().getThemeShade() != null)
						foreColor.addAttribute("w:themeShade", chr.getForeColor().getDocxThemeShade());
					if (chr.getForeColor().getThemeTint() != null)
						foreColor.addAttribute("w:themeTint", chr.getForeColor().getDocxThemeTint());
				}
			}
			if (chr.getSpacing() != null)
				a.addElement("w:spacing").addAttribute("w:val", Integer.toString(chr.getSpacing().intValue()));
			if (chr.getScaleChars() != null)
				a.addElement("w:w").addAttribute("w:val", Integer.toString(chr.getScaleChars().intValue()));
			if (chr.getKern() != null)
				a.addElement("w:kern").addAttribute("w:val", Integer.toString(chr.getKern().intValue()));
			if (chr.getPosition() != null)
				a.addElement("w:position").addAttribute("w:val", Integer.toString(chr.getPosition().intValue()));
			if (chr.getFontSize() != null)
				a.addElement("w:sz").addAttribute("w:val", Integer.toString(chr.getFontSize().intValue()));
			if (chr.getFontSizeCs() != null)
				a.addElement("w:szCs").addAttribute("w:val", Integer.toString(chr.getFontSizeCs().intValue()));
			if (chr.getHighlight() != null)
				a.addElement("w:highlight").addAttribute("w:val", chr.getHighlight().getTextColor());
			// For template output every underline attribute is optional and the color may come
			// with theme attributes; otherwise only type and RGB color are written.
			if (chr.getUnderline() != null)
			{
				ITinyWriteElement under = a.addElement("w:u");
				if (docHdr.isDocxTemplate())
				{
					if (chr.getUnderline().getDocxVal() != null)
						under.addAttribute("w:val", chr.getUnderline().getDocxVal());
					if (chr.getUnderline().getColor() != null)
					{
						if (chr.getUnderline().getColor().getRgbProperty() != null)
							under.addAttribute("w:color", chr.getUnderline().getColor().getRgbProperty().getValue());
						if (chr.getUnderline().getColor().getThemeColor() != null)
							under.addAttribute("w:themeColor", chr.getUnderline().getColor().getThemeColor());
						if (chr.getUnderline().getColor().getThemeShade() != null)
							under.addAttribute("w:themeShade", chr.getUnderline().getColor().getDocxThemeShade());
						if (chr.getUnderline().getColor().getThemeTint() != null)
							under.addAttribute("w:themeTint", chr.getUnderline().getColor().getDocxThemeTint());
					}
				}
				else
				{
					if (chr.getUnderline().getDocxVal() != null)
						under.addAttribute("w:val", chr.getUnderline().getDocxVal());
					if (chr.getUnderline().getColor() != null)
						under.addAttribute("w:color", chr.getUnderline().getColor().getRgbProperty().getValue());
				}
			}
			if (chr.bdr != null)
			{
				try
				{
					// The border is stored as raw XML and inserted as is; a parse failure is
					// rethrown as OutputLimitationException naming the element.
					a.addInnerXml(chr.bdr);
				}
				catch (TinyException tex)
				{
					throw new OutputLimitationException(0, "tag " + a.ToString(), tex);
				}
			}
			if (chr.getBackground() != null)
				attrBackground(a, chr.getBackground());
			if (chr.fitText != null)
			{
				TRAP.trap();
				ITinyWriteElement fit = a.addElement("w:fitText");
				if (chr.fitText.getId() != null)
					fit.addAttribute("w:id", chr.fitText.getId());
				fit.addAttribute("w:val", Integer.toString(chr.fitText.getVal()));
			}
			if (chr.getVertAlign() != null)
			{
				// Vertical alignment values other than baseline, superscript and subscript write
				// no element.
				switch (chr.getVertAlign().intValue())
				{
					case ElementChar.ALIGN_BASELINE:
						a.addElement("w:vertAlign").addAttribute("w:val", "baseline");
						break;
					case ElementChar.ALIGN_SUPERSCRIPT:
						a.addElement("w:vertAlign").addAttribute("w:val", "superscript");
						break;
					case ElementChar.ALIGN_SUBSCRIPT:
						a.addElement("w:vertAlign").addAttribute("w:val", "subscript");
						break;
				}
			}
			// w:rtl is written only when ltr is explicitly false; a null ltr writes nothing.
			if (chr.ltr != null && !chr.ltr.booleanValue())
				a.addElement("w:rtl");
			if (chr.cs != null && chr.cs.booleanValue())
				a.addElement("w:cs");
			// Language attributes are written only when at least one of them is set.
			if (chr.getLang() != null && chr.getLang().anySet())
				writeLang(a, chr.getLang());
		}
	}
}
