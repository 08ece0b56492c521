/*
 * Handles spreadsheet XML elements for picture crop and stretch, the stylesheet root, the document
 * subject, font size, table ranges and table parts, table style info, table style elements and
 * text runs. Each nested control keeps the creating XlsxParser in its outer field and reacts
 * through startElement, addText or endElement. These handlers write into state held on the parser,
 * such as pictOn, posOn(), styleOn, tableStylePropsOn, sheetTable and doc. Several controls pass
 * one of the parser's maps to setProcessControl when their element opens. tableStylePropsOn is
 * filled by the table and table-definition controls, then merged, stored and cleared by
 * tableStyleInfoControl.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using System.Runtime.CompilerServices;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.format;
using net.obteren.util;

namespace net.obteren.format.xlsx
{
  public partial class XlsxParser
  {
    internal partial class srcRectControl : XlsxParser.XlsxControl
    {
      /// <summary>
      /// Passes null as the base's second argument and keeps the parser as outer, which
      /// startElement uses to reach readSrcRect.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      [LineNumberTable(2652)]
      private srcRectControl(XlsxParser thisf) : base(thisf, null)
      {
        this.outer = thisf;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      [LineNumberTable(new byte[] {169, 237, 127, 0})]
      internal override void startElement(XlsxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
      {
        // readSrcRect turns the element's attributes into a crop using the current block, and the
        // crop is stored on the picture being built, so pictOn must already be set when this
        // element opens.
        parser.pictOn.setCrop(this.outer.readSrcRect(parser.blockOn, attrs));
      }
    }

    [InnerClass((string)null, Modifiers.Private)]
    internal class stretchControl : XlsxParser.XlsxControl
    {
      /// <summary>
      /// The parser that created this control; the handlers use it to reach the parser's maps and
      /// helpers, while per-element state goes through the parser argument.
      /// </summary>
      [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
      internal XlsxParser outer;

      /// <summary>
      /// Forwards to the private constructor; the AccessMarker argument is not read and only
      /// selects this overload.
      /// </summary>
      [Modifiers(Modifiers.Synthetic)]
      [MethodImpl(MethodImplOptions.NoInlining)]
      [LineNumberTable(2703)]
      internal stretchControl(XlsxParser param0, XlsxParser.AccessMarker param1)
        : this(param0)
      {
      }

      [LineNumberTable(2703)]
      [MethodImpl(MethodImplOptions.NoInlining)]
      private stretchControl(XlsxParser thisf)
        : base(thisf, null)
      {
        this.outer = thisf;
      }

      [LineNumberTable(new byte[] {170, 31, 115})]
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal override void startElement(XlsxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
      {
        // Installs stretchMap as the process control when the stretch element opens, so its child
        // elements are handled through that map.
        parser.setProcessControl(this.outer.stretchMap);
      }

      [LineNumberTable(new byte[] {170, 37, 109, 115})]
      [MethodImpl(MethodImplOptions.NoInlining)]
      [Throws(new string[] {"net.windward.env.xml.TinyException", "net.windward.format.TemplateParseException"})]
      internal override void endElement(XlsxParser parser, string name)
      {
        // A child element may already have set a stretch on the picture; in that case it is kept
        // as it is.
        if (parser.pictOn.getStretch() != null)
          return;
        // With no stretch set by a child, a default ElementStretch built from null is attached, so
        // the picture still records a stretch.
        parser.pictOn.setStretch(new net.obteren.document.element.ElementPict.ElementStretch(null));
      }
    }

    [InnerClass((string)null, Modifiers.Private)]
    internal class StylesControl : XlsxParser.XlsxControl
    {
      [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
      internal XlsxParser outer;

      [Modifiers(Modifiers.Synthetic)]
      [MethodImpl(MethodImplOptions.NoInlining)]
      [LineNumberTable(5560)]
      internal StylesControl(XlsxParser param0, XlsxParser.AccessMarker param1)
        : this(param0)
      {
      }

      [LineNumberTable(5560)]
      [MethodImpl(MethodImplOptions.NoInlining)]
      private StylesControl(XlsxParser thisf)
        : base(thisf, null)
      {
        this.outer = thisf;
      }

      [Throws(new string[] {"net.windward.format.TemplateParseException", "net.windward.env.xml.TinyException"})]
      [LineNumberTable(new byte[] {181, 73, 137, 104, 115})]
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal override void startElement(XlsxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
      {
        // Runs the base start handling first, then marks the parser as being inside the
        // stylesheet.
        base.startElement(parser, name, attrs);
        // onStyles stays true until the matching endElement clears it, so handlers called in
        // between can tell they are inside the stylesheet.
        parser.onStyles = true;
        // Installs excel_styleSheetMap as the process control for the stylesheet's nested
        // elements.
        parser.setProcessControl(this.outer.excel_styleSheetMap);
      }

      [Throws(new string[] {"net.windward.env.xml.TinyException", "net.windward.format.TemplateParseException"})]
      [LineNumberTable(new byte[] {181, 81, 136, 104})]
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal override void endElement(XlsxParser parser, string name)
      {
        // Base end handling runs before the flag is cleared, so it still sees onStyles as true.
        base.endElement(parser, name);
        parser.onStyles = false;
      }
    }

    [InnerClass((string)null, Modifiers.Private)]
    internal class SubjectControl : XlsxParser.XlsxControl
    {
      [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
      internal XlsxParser outer;

      [Modifiers(Modifiers.Synthetic)]
      [LineNumberTable(1608)]
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal SubjectControl(XlsxParser param0, XlsxParser.AccessMarker param1)
        : this(param0)
      {
      }

      [LineNumberTable(1608)]
      [MethodImpl(MethodImplOptions.NoInlining)]
      private SubjectControl(XlsxParser thisf)
        : base(thisf, null)
      {
        this.outer = thisf;
      }

      [LineNumberTable(new byte[] {165, 217, 159, 24})]
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal override void addText(XlsxParser parser, string name, string value)
      {
        // One element's text can arrive in several addText calls, so each chunk is appended to the
        // subject already stored instead of replacing it.
        parser.doc.getHeader().setSubject(new java.lang.StringBuilder().append(parser.doc.getHeader().getSubject()).append(value).toString());
      }
    }

    [InnerClass((string)null, Modifiers.Private)]
    internal class szControl : XlsxParser.XlsxControl
    {
      [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
      internal XlsxParser outer;

      [MethodImpl(MethodImplOptions.NoInlining)]
      [Modifiers(Modifiers.Synthetic)]
      [LineNumberTable(1809)]
      internal szControl(XlsxParser param0, XlsxParser.AccessMarker param1)
        : this(param0)
      {
      }

      [LineNumberTable(1809)]
      [MethodImpl(MethodImplOptions.NoInlining)]
      private szControl(XlsxParser thisf)
        : base(thisf, null)
      {
        this.outer = thisf;
      }

      [LineNumberTable(new byte[] {166, 162, 113, 116, 105, 127, 9})]
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal override void startElement(XlsxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
      {
        // val holds the size as a decimal string, for example "10.5".
        float size = java.lang.Float.parseFloat(attrs.getValue("val"));
        // For xlsx and xlsm packages the size is doubled before rounding.
        if (parser.version == net.obteren.xmlreport.ProcessReport.TEMPLATE_TYPE_XLSX || parser.version == net.obteren.xmlreport.ProcessReport.TEMPLATE_TYPE_XLSM)
          size = (float) ((double) size * 2.0);
        // Adding 0.5 before the cast to int rounds half up. In an xlsx package, 10.5 becomes 21.0,
        // then 21.5, then 21. In other packages, 10.5 becomes 11.0, then 11, and 10.25 becomes
        // 10.75, then 10.
        parser.posOn().charOn.setFontSize(java.lang.Integer.valueOf(ByteCodeHelper.d2i((double) size + 0.5)));
      }
    }

    [InnerClass((string)null, Modifiers.Private)]
    internal class tableControl : XlsxParser.XlsxControl
    {
      [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
      internal XlsxParser outer;

      [Modifiers(Modifiers.Synthetic)]
      [LineNumberTable(2078)]
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal tableControl(XlsxParser param0, XlsxParser.AccessMarker param1)
        : this(param0)
      {
      }

      [LineNumberTable(2078)]
      [MethodImpl(MethodImplOptions.NoInlining)]
      private tableControl(XlsxParser thisf)
        : base(thisf, null)
      {
        this.outer = thisf;
      }

      [LineNumberTable(new byte[] {167, 174, 104, 147, 108, 122, 115, 103, 104, 104, 145, 117})]
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal override void startElement(XlsxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
      {
        // A paragraph style is created only when none is active, so an existing styleOn is kept
        // for the table.
        if (parser.styleOn == null)
          parser.styleOn = ParaStyle.createStyle(XlsxParser.getDocHeader(parser), 1);
        // ref is a range such as "A1:C5". The part after the colon becomes rangeEnd ("C5") and the
        // part before it becomes rangeStart ("A1").
        string cellRange = attrs.getValue("ref");
        string rangeEnd = java.lang.String.instancehelper_substring(cellRange, java.lang.String.instancehelper_indexOf(cellRange, ":") + 1, java.lang.String.instancehelper_length(cellRange));
        string rangeStart = java.lang.String.instancehelper_substring(cellRange, 0, java.lang.String.instancehelper_indexOf(cellRange, ":"));
        // ConvertToCellPosition turns both corner references into PointInt positions: cell for the
        // start and cellPosition for the end.
        PointInt cell = net.obteren.util.ExcelReference.Cell.ConvertToCellPosition(rangeStart);
        PointInt cellPosition = net.obteren.util.ExcelReference.Cell.ConvertToCellPosition(rangeEnd);
        // With no pending props, a new TableStyleProps holds just the range; otherwise
        // dupWithOverrides copies the pending props with the new corners.
        if (parser.tableStylePropsOn == null)
          parser.tableStylePropsOn = new TableStyleProps(cell, cellPosition);
        else
          parser.tableStylePropsOn = parser.tableStylePropsOn.dupWithOverrides(cell, cellPosition);
      }
    }

    [InnerClass((string)null, Modifiers.Private)]
    internal class TableDefinitionControl : XlsxParser.XlsxControl
    {
      [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
      internal XlsxParser outer;

      [LineNumberTable(5605)]
      [MethodImpl(MethodImplOptions.NoInlining)]
      [Modifiers(Modifiers.Synthetic)]
      internal TableDefinitionControl(XlsxParser param0, XlsxParser.AccessMarker param1)
        : this(param0)
      {
      }

      [LineNumberTable(5605)]
      [MethodImpl(MethodImplOptions.NoInlining)]
      private TableDefinitionControl(XlsxParser thisf)
        : base(thisf, null)
      {
        this.outer = thisf;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      [Throws(new string[] {"net.windward.format.TemplateParseException", "net.windward.env.xml.TinyException"})]
      [LineNumberTable(new byte[] {181, 118, 137, 113, 115, 108, 122, 115, 108, 102, 99, 104, 108, 108, 104, 108, 42, 134})]
      internal override void startElement(XlsxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
      {
        base.startElement(parser, name, attrs);
        // Installs tablepartMap as the process control for the definition's nested elements.
        parser.setProcessControl(this.outer.tablepartMap);
        // Unlike tableControl, this always replaces styleOn with a new paragraph style.
        parser.styleOn = ParaStyle.createStyle(XlsxParser.getDocHeader(parser), 1);
        // The range is split at the colon the same way tableControl does it, so "B2:D9" gives
        // rangeStart "B2" and rangeEnd "D9".
        string cellRange = attrs.getValue("ref");
        string rangeEnd = java.lang.String.instancehelper_substring(cellRange, java.lang.String.instancehelper_indexOf(cellRange, ":") + 1, java.lang.String.instancehelper_length(cellRange));
        string rangeStart = java.lang.String.instancehelper_substring(cellRange, 0, java.lang.String.instancehelper_indexOf(cellRange, ":"));
        string headerRowCount = attrs.getValue("headerRowCount");
        java.lang.Boolean headerRow = null;
        java.lang.Boolean totalsRow = null;
        // headerRow becomes true only when headerRowCount is absent; any value present, including
        // "0", leaves it null.
        if (headerRowCount == null)
          headerRow = java.lang.Boolean.valueOf(true);
        string totalsRowCount = attrs.getValue("totalsRowCount");
        // totalsRow becomes true only when totalsRowCount parses to a number above zero; "0" or an
        // absent attribute leaves it null.
        if (totalsRowCount != null && java.lang.Integer.parseInt(totalsRowCount) > 0)
          totalsRow = java.lang.Boolean.valueOf(true);
        PointInt cell = net.obteren.util.ExcelReference.Cell.ConvertToCellPosition(rangeStart);
        PointInt cellPosition = net.obteren.util.ExcelReference.Cell.ConvertToCellPosition(rangeEnd);
        // A new TableStyleProps is always built here, dropping any earlier pending props, so this
        // definition's range and header and totals flags are what tableStyleInfoControl later
        // merges into.
        parser.tableStylePropsOn = new TableStyleProps(headerRow, totalsRow, cell, cellPosition);
      }
    }

    [InnerClass((string)null, Modifiers.Private)]
    internal class tablePartControl : XlsxParser.XlsxControl
    {
      [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
      internal XlsxParser outer;

      [Modifiers(Modifiers.Synthetic)]
      [LineNumberTable(2071)]
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal tablePartControl(XlsxParser param0, XlsxParser.AccessMarker param1)
        : this(param0)
      {
      }

      [LineNumberTable(2071)]
      [MethodImpl(MethodImplOptions.NoInlining)]
      private tablePartControl(XlsxParser thisf)
        : base(thisf, null)
      {
        this.outer = thisf;
      }

      [LineNumberTable(new byte[] {167, 167, 120})]
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal override void startElement(XlsxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
      {
        // Adds the r:id relationship id to the current sheet, one entry for each tablePart
        // element.
        parser.sheetOn.addTbPart(attrs.getValue("r:id"));
      }
    }

    [InnerClass((string)null, Modifiers.Private)]
    internal class tablePartsControl : XlsxParser.XlsxControl
    {
      [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
      internal XlsxParser outer;

      [MethodImpl(MethodImplOptions.NoInlining)]
      [LineNumberTable(2065)]
      [Modifiers(Modifiers.Synthetic)]
      internal tablePartsControl(XlsxParser param0, XlsxParser.AccessMarker param1)
        : this(param0)
      {
      }

      [LineNumberTable(2065)]
      [MethodImpl(MethodImplOptions.NoInlining)]
      private tablePartsControl(XlsxParser thisf)
        : base(thisf, null)
      {
        this.outer = thisf;
      }

      [LineNumberTable(new byte[] {167, 161, 115})]
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal override void startElement(XlsxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
      {
        // Installs excel_TablePartsMap as the process control, so the tablePart children are
        // handled through it.
        parser.setProcessControl(this.outer.excel_TablePartsMap);
      }
    }

    [InnerClass((string)null, Modifiers.Private)]
    internal class tableStyleInfoControl : XlsxParser.XlsxControl
    {
      [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
      internal XlsxParser outer;

      [Modifiers(Modifiers.Synthetic)]
      [MethodImpl(MethodImplOptions.NoInlining)]
      [LineNumberTable(2116)]
      internal tableStyleInfoControl(XlsxParser param0, XlsxParser.AccessMarker param1)
        : this(param0)
      {
      }

      [LineNumberTable(2116)]
      [MethodImpl(MethodImplOptions.NoInlining)]
      private tableStyleInfoControl(XlsxParser thisf)
        : base(thisf, null)
      {
        this.outer = thisf;
      }

      [LineNumberTable(new byte[] {167, 213, 127, 1, 136, 109, 100, 109, 109, 100, 109, 109, 100, 109, 109, 100, 141, 109, 104, 148, 122, 118, 104})]
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal override void startElement(XlsxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
      {
        // The style name is added to the table's style list before the props are built, so each
        // element adds one entry to the name list and one to the props list.
        parser.sheetTable.getProps().addToTblStylesList(new StringProperty(attrs.getValue("name")));
        // Each flag stays null when its attribute is absent, which keeps an unset option apart
        // from an explicit false.
        java.lang.Boolean showFirstColumn = null;
        java.lang.Boolean showLastColumn = null;
        java.lang.Boolean showRowStripes = null;
        java.lang.Boolean showColumnStripes = null;
        string firstColumnValue = attrs.getValue("showFirstColumn");
        if (firstColumnValue != null)
          showFirstColumn = java.lang.Boolean.valueOf(OfficeMLParserBase.isTrueAttribute(firstColumnValue));
        string lastColumnValue = attrs.getValue("showLastColumn");
        if (lastColumnValue != null)
          showLastColumn = java.lang.Boolean.valueOf(OfficeMLParserBase.isTrueAttribute(lastColumnValue));
        string rowStripesValue = attrs.getValue("showRowStripes");
        if (rowStripesValue != null)
          showRowStripes = java.lang.Boolean.valueOf(OfficeMLParserBase.isTrueAttribute(rowStripesValue));
        string columnStripesValue = attrs.getValue("showColumnStripes");
        if (columnStripesValue != null)
          showColumnStripes = java.lang.Boolean.valueOf(OfficeMLParserBase.isTrueAttribute(columnStripesValue));
        string styleName = attrs.getValue("name");
        // With no pending props, a new TableStyleProps takes the four flags and the name.
        // Otherwise dupWithOverrides copies the pending props, such as the range from the table
        // definition, with these values and null in its second and fourth flag positions.
        if (parser.tableStylePropsOn == null)
          parser.tableStylePropsOn = new TableStyleProps(showFirstColumn, showLastColumn, showRowStripes, showColumnStripes, styleName);
        else
          parser.tableStylePropsOn = parser.tableStylePropsOn.dupWithOverrides(showFirstColumn, null, showLastColumn, null, showRowStripes, showColumnStripes, styleName);
        // The finished props are stored on the sheet table's properties next to the style name
        // added above.
        parser.sheetTable.getProps().addToTblStylesPropsList(parser.tableStylePropsOn);
        // Clearing the pending props after storing them lets the next table start from null
        // instead of inheriting this table's range and flags.
        parser.tableStylePropsOn = null;
      }
    }

    [InnerClass((string)null, Modifiers.Private)]
    internal class tabStyleElement_Control : XlsxParser.XlsxControl
    {
      [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
      internal XlsxParser outer;

      [MethodImpl(MethodImplOptions.NoInlining)]
      [LineNumberTable(3689)]
      [Modifiers(Modifiers.Synthetic)]
      internal tabStyleElement_Control(XlsxParser param0, XlsxParser.AccessMarker param1)
        : this(param0)
      {
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      [LineNumberTable(3689)]
      private tabStyleElement_Control(XlsxParser thisf)
        : base(thisf, null)
      {
        this.outer = thisf;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      [LineNumberTable(new byte[] {173, 249, 108, 99, 113, 223, 10})]
      internal override void startElement(XlsxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
      {
        string str = attrs.getValue("dxfId");
        // Elements without a dxfId leave the table style unchanged.
        if (str == null)
          return;
        // dxfId is used as a zero-based list index into dxfTbs, so the entry must already be
        // there. The entry is cast to TableStyle and set under the element's type attribute, for
        // example dxfId "2" picks the third entry.
        int index = java.lang.Integer.parseInt(attrs.getValue("dxfId"));
        parser.tableStylesOn.setTableStyle(attrs.getValue("type"), (TableStyle) parser.dxfTbs.@get(index));
      }

      /// <summary>
      /// The empty override means nothing runs when this element closes.
      /// </summary>
      internal override void endElement(XlsxParser parser, string name)
      {
      }
    }

    [InnerClass((string)null, Modifiers.Private)]
    internal class tabStyles_Control : XlsxParser.XlsxControl
    {
      [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
      internal XlsxParser outer;

      [LineNumberTable(3661)]
      [MethodImpl(MethodImplOptions.NoInlining)]
      [Modifiers(Modifiers.Synthetic)]
      internal tabStyles_Control(XlsxParser param0, XlsxParser.AccessMarker param1)
        : this(param0)
      {
      }

      [LineNumberTable(3661)]
      [MethodImpl(MethodImplOptions.NoInlining)]
      private tabStyles_Control(XlsxParser thisf)
        : base(thisf, null)
      {
        this.outer = thisf;
      }

      [LineNumberTable(new byte[] {173, 221, 115})]
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal override void startElement(XlsxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
      {
        // Installs excel_TableStylesMap as the process control for the table style elements nested
        // here.
        parser.setProcessControl(this.outer.excel_TableStylesMap);
      }
    }

    [InnerClass((string)null, Modifiers.Private)]
    internal class tControl : XlsxParser.XlsxControl
    {
      [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
      internal XlsxParser outer;
      /// <summary>
      /// Reused across elements: created on the first startElement and emptied on each later one,
      /// so it holds only the text of the element being read.
      /// </summary>
      private java.lang.StringBuffer buf;

      [MethodImpl(MethodImplOptions.NoInlining)]
      [LineNumberTable(1869)]
      [Modifiers(Modifiers.Synthetic)]
      internal tControl(XlsxParser param0, XlsxParser.AccessMarker param1)
        : this(param0)
      {
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      [LineNumberTable(1869)]
      private tControl(XlsxParser thisf)
        : base(thisf, null)
      {
        this.outer = thisf;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      [LineNumberTable(new byte[] {166, 224, 104, 141, 120})]
      internal override void startElement(XlsxParser parser, string name, OfficeMLParserBase.OfficeMLAttributes attrs)
      {
        // Clearing rather than reallocating keeps one buffer for the life of the control.
        if (this.buf == null)
          this.buf = new java.lang.StringBuffer();
        else
          this.buf.delete(0, this.buf.length());
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      [LineNumberTable(new byte[] {166, 231, 109})]
      internal override void addText(XlsxParser parser, string name, string value)
      {
        // Text can arrive in several chunks between start and end, so the chunks are gathered here
        // and handled once in endElement.
        this.buf.append(value);
      }

      [Throws(new string[] {"net.windward.env.xml.TinyException", "net.windward.format.TemplateParseException"})]
      [MethodImpl(MethodImplOptions.NoInlining)]
      [LineNumberTable(new byte[] {166, 236, 118, 172, 127, 17, 127, 1, 182, 103, 108, 118, 159, 4, 124, 182, 135, 109, 109, 104, 104, 138, 104, 147, 149, 107, 129, 104, 99, 99, 105, 108, 101, 100, 142, 103, 108, 147, 161, 100, 108, 133, 103, 108, 179, 114, 119, 168, 102, 97, 100, 101})]
      internal override void endElement(XlsxParser parser, string name)
      {
        AssertException._assert(parser.posOn().mode != 2);
        string val = this.buf.toString();
        // When the run set no character properties of its own and the current format differs from
        // the paragraph's, the current format is reset to a copy of the paragraph format with ltr
        // set to true.
        if (!parser.posOn().haveRunChar && !parser.posOn().charOn.equals(parser.posOn().charPara))
        {
          ElementChar.__clinit();
          parser.posOn().charOn = new net.obteren.document.element.ElementChar(parser.posOn().charPara);
          parser.posOn().charOn.ltr = java.lang.Boolean.valueOf(true);
          // If the last body element is already a character element, it is overwritten with the
          // new format and reused, so two format elements never sit next to each other here;
          // otherwise the new format element is added to the body.
          Element byCell = parser.getLastElement();
          if (byCell != null && byCell.getType() == Element.TYPE_CHAR)
          {
            ((ElementChar) byCell).assign(parser.posOn().charOn);
            parser.posOn().charOn = parser.posOn().charLast = (ElementChar) byCell;
          }
          else
            parser.posOn().bodyOn.add(parser.posOn().charOn);
          // charLast tracks the format element now in force, whichever branch supplied it.
          parser.posOn().charLast = parser.posOn().charOn;
        }
        Element element = parser.getLastElement();
        ElementChar charOn = parser.posOn().charOn;
        ElementText elementText;
        // Adjacent text is merged: the value is appended to a trailing ElementText and val becomes
        // the combined text, so the newline split below works on the merged string.
        if (element != null && element.getType() == Element.TYPE_TEXT)
        {
          elementText = (ElementText) element;
          elementText.append(val);
          val = elementText.getText();
        }
        else
        {
          elementText = new ElementText(val);
          parser.posOn().bodyOn.add(elementText);
        }
        // The font region is computed from the full text before any split and stored on the
        // current character format.
        charOn.setCharset(this.outer.calculateFontRegion(val, charOn));
        // Text with no newline stays as a single text element and needs no further work.
        if (java.lang.String.instancehelper_indexOf(val, 10) == -1)
          return;
        int length = java.lang.String.instancehelper_length(val);
        int start = 0;
        int first = 1;
        // For "ab\n\ncd", the range 0 to 2 ("ab") is written into the existing element and two
        // ElementEoln are added for positions 2 and 3. start then becomes 4, no newline remains,
        // and "cd" goes into a new ElementText.
        while (start < length)
        {
          int pos = java.lang.String.instancehelper_indexOf(val, 10, start);
          if (pos == -1)
          {
            // The first segment reuses elementText and overwrites its text with just that range;
            // each later segment gets a new ElementText added to the body.
            if (first != 0)
              elementText.setText(val, start, length);
            else
            {
              elementText = new ElementText();
              elementText.setText(val, start, length);
              parser.posOn().bodyOn.add(elementText);
            }
            return;
          }
          if (first != 0)
          {
            elementText.setText(val, start, pos);
            first = 0;
          }
          else
          {
            elementText = new ElementText();
            elementText.setText(val, start, pos);
            parser.posOn().bodyOn.add(elementText);
          }
          // Each newline in a run adds its own ElementEoln, so consecutive newlines keep their
          // blank lines.
          while (pos < length && java.lang.String.instancehelper_charAt(val, pos) == '\n')
          {
            parser.posOn().bodyOn.add(new ElementEoln(1));
            ++pos;
          }
          // Text that ends in newlines, such as "ab\n", stops here after its ElementEoln, so no
          // empty text element is added at the end.
          if (pos >= length)
            break;
          // The next segment starts at the first character after the run of newlines.
          start = pos;
        }
      }
    }

    [InnerClass((string)null, Modifiers.Private)]
    internal partial class ThreadedCommentControl : XlsxParser.XlsxControl
    {
      [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
      internal XlsxParser outer;

      /// <summary>
      /// Forwards to the private constructor; the AccessMarker argument is not read and only
      /// selects this overload.
      /// </summary>
      [LineNumberTable(5654)]
      [Modifiers(Modifiers.Synthetic)]
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal ThreadedCommentControl(XlsxParser param0, XlsxParser.AccessMarker param1)
        : this(param0)
      {
      }

      /// <summary>
      /// Passes null as the base's second argument and keeps the parser as outer for the handlers
      /// of this class.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      [LineNumberTable(5654)]
      private ThreadedCommentControl(XlsxParser thisf)
        : base(thisf, null)
      {
        this.outer = thisf;
      }
    }
  }
}
