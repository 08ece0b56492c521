/*
 * Turns the theme part of an Office package into a net.obteren.document.Theme, driven by streamed
 * start-element, end-element and character events. A stack of StackVars mirrors the open elements,
 * and an entry may hold a map from child element name to the ThemeMLControl that handles that
 * child. When an element opens, only the nearest ancestor entry that has a map is consulted.
 * Container controls then place the next level's static map on their own entry, so the maps form a
 * tree that starts at rootMap. Leaf controls write fonts, colors, outlines, effects and fills into
 * getTheme(), sharing colorSchemeOn and selectedList between steps. startDocument must run before
 * any element event, because it pushes the root entry.
 */
using System;

using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.format.pptx;
using net.obteren.xmlreport;
using net.obteren.xmlreport.errorhandling.officefeature;

namespace net.obteren.format
{
  // Parse the theme file of a docx/pptx/ppsx/potx/potm.
  // ignores all elements not valid for a theme file.

  internal class OfficeMLParseTheme : java.lang.Object, net.obteren.env.xml.TinyReadHandler
  {
    // key is single controlled element name, value is appropriate control
    private static java.util.Map rootMap = new java.util.HashMap(); // Map<String, ThemeMLControl>
    /// <summary>
    /// Each map below is the child table that one container control installs on its own stack
    /// entry; an element whose name is missing from the active table gets no control, and its own
    /// children are looked up in that same table.
    /// </summary>
    private static java.util.Map themeMap = new java.util.HashMap();
    private static java.util.Map themeElementsMap = new java.util.HashMap();
    private static java.util.Map fontSchemeMap = new java.util.HashMap();
    private static java.util.Map majorFontMap = new java.util.HashMap();
    private static java.util.Map minorFontMap = new java.util.HashMap();
    private static java.util.Map clrSchemeMap = new java.util.HashMap();
    private static java.util.Map colorMap = new java.util.HashMap();
    private static java.util.Map fmtSchemeMap = new java.util.HashMap();
    private static java.util.Map fillStyleLstMap = new java.util.HashMap();
    private static java.util.Map lnStyleLstMap = new java.util.HashMap();
    private static java.util.Map effectStyleLstMap = new java.util.HashMap();
    
    /// <summary>
    /// Builds the whole dispatch tree once per process; the control instances hold no state, so
    /// sharing one instance between several keys (for example all twelve color slots) is harmless.
    /// </summary>
    static OfficeMLParseTheme() {
      rootMap.put("a:theme", new themeControl());
      
      themeMap.put("a:themeElements", new themeElementsControl());
      
      themeElementsMap.put("a:fontScheme", new fontSchemeControl());
      themeElementsMap.put("a:clrScheme", new clrSchemeControl());
      themeElementsMap.put("a:fmtScheme", new fmtSchemeControl());
      
      fontSchemeMap.put("a:majorFont", new majorFontControl());
      fontSchemeMap.put("a:minorFont", new minorFontControl());
      
      majorFontMap.put("a:latin", new majorFont_latinControl());
      majorFontMap.put("a:ea", new majorFont_eaControl());
      majorFontMap.put("a:cs", new majorFont_csControl());
      majorFontMap.put("a:font", new majorFont_fontControl());
      
      minorFontMap.put("a:latin", new minorFont_latinControl());
      minorFontMap.put("a:ea", new minorFont_eaControl());
      minorFontMap.put("a:cs", new minorFont_csControl());
      minorFontMap.put("a:font", new minorFont_fontControl());
      
      // Every color slot uses the same colorControl, which records the slot's element name (for
      // example "a:dk2") as the current scheme name for the srgbClr or sysClr child that follows.
      clrSchemeMap.put("a:accent1", new colorControl());
      clrSchemeMap.put("a:accent2", new colorControl());
      clrSchemeMap.put("a:accent3", new colorControl());
      clrSchemeMap.put("a:accent4", new colorControl());
      clrSchemeMap.put("a:accent5", new colorControl());
      clrSchemeMap.put("a:accent6", new colorControl());
      clrSchemeMap.put("a:hlink", new colorControl());
      clrSchemeMap.put("a:folHlink", new colorControl());
      clrSchemeMap.put("a:dk1", new colorControl());
      clrSchemeMap.put("a:dk2", new colorControl());
      clrSchemeMap.put("a:lt1", new colorControl());
      clrSchemeMap.put("a:lt2", new colorControl());
      
      colorMap.put("a:srgbClr", new srgbClrControl());
      colorMap.put("a:sysClr", new sysClrControl());
      
      fmtSchemeMap.put("a:fillStyleLst", new fillStyleLstControl());
      fmtSchemeMap.put("a:lnStyleLst", new lnStyleLstControl());
      fmtSchemeMap.put("a:effectStyleLst", new effectStyleLstControl());
      fmtSchemeMap.put("a:bgFillStyleLst", new bgFillStyleLstControl());
      
      // All six fill kinds share fillControl, which checks selectedList to decide whether the fill
      // belongs to the normal list or the background list.
      fillStyleLstMap.put("a:noFill", new fillControl());
      fillStyleLstMap.put("a:solidFill", new fillControl());
      fillStyleLstMap.put("a:gradFill", new fillControl());
      fillStyleLstMap.put("a:blipFill", new fillControl());
      fillStyleLstMap.put("a:pattFill", new fillControl());
      fillStyleLstMap.put("a:grpFill", new fillControl());
      
      lnStyleLstMap.put("a:ln", new lnControl());
      
      effectStyleLstMap.put("a:effectStyle", new effectStyleControl());
    }

    /// <summary>
    /// Document handler received in startDocument; controls use it through handlerOf to start and
    /// complete fragments of the markup.
    /// </summary>
    private net.obteren.env.xml.TinyReadDocument handler;
    private OfficeZipParser docxFile; // document or theme file connected to the .xml
    private net.obteren.document.Theme initTheme;  // only normally set when in a .pptx
    /// <summary>
    /// One Theme per parsed document; the first slot holds initTheme itself, and later documents
    /// append new Theme objects.
    /// </summary>
    private java.util.ArrayList themes = new java.util.ArrayList();
    // when we get a start element, this stack handles setting the correct control for it so we can
    // pass it the characters.
    private java.util.List nodeStack = new net.obteren.document.ListWrapper();
    // count of all elements in the file - used in error messages
    int numElements;
    // if -1, we are in processable area of stylesheet.
    // otherwise, it is the level we need to get above to unskip it.
    int skipLevel = -1;
    /// <summary>
    /// Control of the element opened most recently; it is cleared on every start and end tag, so
    /// characters only reach a control between its start tag and the next tag.
    /// </summary>
    private ThemeMLControl ctrlOn;
    private string nameOn; // element we have when calling character()
    private string colorSchemeOn = null; // name of color scheme
    /// <summary>
    /// Shows which fill list is open (FILL or BACKGROUND_FILL) so that the shared fillControl
    /// appends to the right list; the list's end tag resets it to NONE.
    /// </summary>
    private StyleList selectedList = StyleList.NONE;
    private net.obteren.document.Document document;
    private ProcessReport processReport;

    /// <summary>
    /// One open element: its prefixed name, plus the child map its control installed, or null if no
    /// control installed one.
    /// </summary>
    internal class StackVars : java.lang.Object
    {
      public string name;
      public java.util.Map map;

      // create a new stack element
      internal StackVars(string a) {
        name = a;
        map = null; // child elements are never fields 
      }
    }

    // what processing tags are valid for the element with name as key
    private void setProcessControl(java.util.Map a) {
      ((StackVars)nodeStack.get(nodeStack.size() - 1)).map = a;
    }

    // return the full path of the current element in the tree
    private string getStackPath() {
      // Appends each stack name followed by '/', so for the root "" entry, a:theme and
      // a:themeElements the result is "/a:theme/a:themeElements/"; used only in error reports.
      java.lang.StringBuffer a= new java.lang.StringBuffer();
      for (int i = 0; i < nodeStack.size(); i++)
        a.append(((StackVars)nodeStack.get(i)).name).append('/');
      return a.substring(0, a.length());
    }

    /// <summary>
    /// Appends a fresh Theme, which getTheme then returns because it reads the last entry.
    /// </summary>
    public virtual void addTheme() {
      themes.add(new net.obteren.document.Theme());
    }
    
    /// <summary>
    /// Falls back to initTheme before startDocument has added anything; afterwards it returns the
    /// theme of the document being parsed, which is the last one added.
    /// </summary>
    public virtual net.obteren.document.Theme getTheme() {
      if (themes.size() == 0)
        return initTheme;
      return (net.obteren.document.Theme)themes.get(themes.size()-1);
    }
    
    // The list of the parent elements with the outermost first (does not include the current tag)
    protected internal virtual java.util.List createParentNodeList()
    {
      java.util.ArrayList parentNodes = new java.util.ArrayList();

      // Index 0 is the root "" entry and the last index is the element just pushed, so both are
      // skipped; with a stack of "", a:theme, a:themeElements, a:fontScheme the result is
      // [a:theme, a:themeElements].
      for (int i = 1; i < nodeStack.size()-1; i++)
      {
        StackVars sv = (StackVars)nodeStack.get(i);
        parentNodes.add(sv.name);
      }
      
      return parentNodes;
    }

    public virtual java.util.ArrayList getThemes()
    {
      return themes;
    }
    
    /// <summary>
    /// Linear search by the sanitized filename that themeControl stored; returns null when no
    /// parsed theme has that name.
    /// </summary>
    public virtual net.obteren.document.Theme getTheme(string a) {
      for (java.util.Iterator i = themes.iterator(); i.hasNext(); ) {
        net.obteren.document.Theme theme = (net.obteren.document.Theme)i.next();
        if (theme.getFilename().Equals(a))
          return theme;
      }
      return null;
    }

    /// <summary>
    /// The zip parser supplies the entry filename and relationships; b becomes the first theme and
    /// the template for later ones.
    /// </summary>
    internal OfficeMLParseTheme(OfficeZipParser a, net.obteren.document.Theme b, net.obteren.document.Document c, net.obteren.xmlreport.ProcessReport d) {
      docxFile = a;
      initTheme = b;
      this.document = c;  // may be null        
      this.processReport = d;
    }

    /// <summary>
    /// On the first document initTheme itself is filled in; on later ones a new Theme is added and
    /// given initTheme's template type. The root entry pushed here carries rootMap, so a:theme is
    /// the only top-level element that is handled.
    /// </summary>
    public virtual void startDocument(net.obteren.env.xml.TinyReadDocument a)  {
      if (themes.size() == 0) {
        themes.add(initTheme);
      } else {
        addTheme();
        getTheme().setTemplateType(initTheme.getTemplateType());
      }
      handler = a;
      nodeStack.add(new StackVars(""));
      setProcessControl(rootMap);
    }

    public virtual void endDocument()  {
    }
    
    public virtual void startPrefixMapping(string a, string b)  {
    }
    
    public virtual void endPrefixMapping(string a)  {
    }

    /// <summary>
    /// Pushes the element first, so the stack always mirrors nesting even for skipped or unhandled
    /// elements, and endElement can pop exactly once per element.
    /// </summary>
    public virtual void startElement(string a, string b, string c, net.obteren.env.xml.TinyReadAttributes d)  {
      try {
        string e = OfficeMLParserBase.getElementName(a, b);
        nodeStack.add(new StackVars(e));
        numElements++;
        ctrlOn = null;
        
        // Runs before the skip test, so elements inside skipped subtrees are still checked for
        // unsupported features.
        if (OfficeFeatureSupportHandler.shouldCheckUnsupportedFeature(c, document, processReport))
            OfficeFeatureSupportHandler.checkUnsupportedFeature(c, d.toMap(), createParentNodeList(), document, processReport);
        
        // skip everything inside a skipped element.
        if (skipLevel != -1 && nodeStack.size() >= skipLevel)
          return;
        
        // The iterator starts at the parent, because the new element sits at size-1 and previous()
        // first returns index size-2. Entries with a null map are passed over, and the first entry
        // with a map decides the outcome whether or not it has an entry for the element.
        for (java.util.ListIterator k = nodeStack.listIterator(nodeStack.size() - 1); k.hasPrevious(); ) {
          StackVars j = (StackVars)k.previous();
          if (j.map == null)
            continue;
          
          ctrlOn = (ThemeMLControl)j.map.get(e);
          if (ctrlOn == null) {
            // These names are left without a control and without skipping, so their children are
            // still matched against the same ancestor map.
            if (e.Equals("w:smartTag") || e.Equals("w:customXml"))
              return;
    
            // An element with a w, o or v prefix marks its depth in skipLevel. For example, w:foo
            // directly under a:theme gives stack size 3, every descendant then has size 4 or more
            // and returns early, and the skip ends when w:foo is popped.
            int i = e.IndexOf(':');
            if (i > 0) {
              string l = e.Substring(0, i);
              if (l.Equals("w") || l.Equals("o") || l.Equals("v")) {
                skipLevel = nodeStack.size();
                break;
              }
            }
            
            // Any other unknown element is ignored, but only this element: its children are looked
            // up again in the same ancestor map.
            return;
          }
          nameOn = e;
          ctrlOn.startElement(this, e, new OfficeMLParserBase.OfficeMLAttributes(d));
          break;
        }
      } catch (TemplateParseException ex) {
        throw new net.obteren.env.xml.TinyException(ex);
      }
    }

    /// <summary>
    /// Dispatch mirrors startElement: the closing element is still on top of the stack, so the
    /// lookup starts at its parent. Inside a skipped subtree no end handler runs at all.
    /// </summary>
    public virtual void endElement(string a, string b, string c)  {
      try {
        string a2 = OfficeMLParserBase.getElementName(a, b);

        if (skipLevel == -1) {
          // Only the nearest ancestor with a map is tried; the map the closing element installed
          // on its own entry is never consulted here.
          for (java.util.ListIterator k = nodeStack.listIterator(nodeStack.size() - 1); k.hasPrevious(); ) {
            StackVars j = (StackVars)k.previous();
            if (j.map == null)
              continue;

            ThemeMLControl nextCtrl = (ThemeMLControl)j.map.get(a2);
            if (nextCtrl == null) {
              break;
            }
            nextCtrl.endElement(this, a2);
            break;
          }
        }
        
        // Popping comes after the end handler, so controls such as fillControl can still inspect
        // the stack around the closing element.
        nodeStack.remove(nodeStack.size() - 1);
        ctrlOn = null;
        // skipLevel is the stack size the skipped element had, so the skip is lifted only once
        // that element itself is popped; while skipLevel is -1 the test is always false.
        if (nodeStack.size() < skipLevel)
          skipLevel = -1;
      } catch (TemplateParseException ex) {
        throw new net.obteren.env.xml.TinyException(ex);
      }
    }
    
    /// <summary>
    /// Text goes to the control of the innermost handled element; the controls in this class keep
    /// the base addText, which does nothing.
    /// </summary>
    public virtual void characters(char[] a, int b, int c) {
      try {
        if (ctrlOn != null) {
          ctrlOn.addText(this, nameOn, new string(a, b, c));
        }
      } catch (TemplateParseException ex) {
        throw new net.obteren.env.xml.TinyException(ex);
      }
    }

    /// <summary>
    /// Static accessors through which the nested control classes read and change this parser's
    /// state and reach the shared maps.
    /// </summary>
    internal static net.obteren.env.xml.TinyReadDocument handlerOf(OfficeMLParseTheme a)
    {
      return a.handler;
    }

    internal static OfficeZipParser docxFileOf(OfficeMLParseTheme a)
    {
      return a.docxFile;
    }

    internal static string stackPathOf(OfficeMLParseTheme a)
    {
      return a.getStackPath();
    }

    internal static int elementCountOf(OfficeMLParseTheme a)
    {
      return a.numElements;
    }

    internal static java.util.Map getThemeMap()
    {
      return themeMap;
    }

    internal static void setControl(OfficeMLParseTheme a, java.util.Map b)
    {
      a.setProcessControl(b);
    }

    internal static java.util.Map getThemeElementsMap()
    {
      return themeElementsMap;
    }

    internal static java.util.Map getFontSchemeMap()
    {
      return fontSchemeMap;
    }

    internal static java.util.Map getMajorFontMap()
    {
      return majorFontMap;
    }

    internal static java.util.Map getMinorFontMap()
    {
      return minorFontMap;
    }

    internal static java.util.Map getClrSchemeMap()
    {
      return clrSchemeMap;
    }

    /// <summary>
    /// Returns the stored name so the call can be used as an expression.
    /// </summary>
    internal static string setColorScheme(OfficeMLParseTheme a, string b)
    {
      a.colorSchemeOn = b;
      return b;
    }

    internal static java.util.Map getColorMap()
    {
      return colorMap;
    }

    internal static string colorSchemeOf(OfficeMLParseTheme a)
    {
      return a.colorSchemeOn;
    }

    internal static java.util.Map getFmtSchemeMap()
    {
      return fmtSchemeMap;
    }

    /// <summary>
    /// Returns the stored value, mirroring setColorScheme.
    /// </summary>
    internal static StyleList setSelectedList(OfficeMLParseTheme a, StyleList b)
    {
      a.selectedList = b;
      return b;
    }

    internal static java.util.Map getFillStyleLstMap()
    {
      return fillStyleLstMap;
    }

    internal static StyleList selectedListOf(OfficeMLParseTheme a)
    {
      return a.selectedList;
    }

    internal static java.util.List nodeStackOf(OfficeMLParseTheme a)
    {
      return a.nodeStack;
    }

    internal static java.util.Map getLnStyleLstMap()
    {
      return lnStyleLstMap;
    }

    internal static java.util.Map getEffectStyleLstMap()
    {
      return effectStyleLstMap;
    }

    /// <summary>
    /// Enum-style class that marks which fill list is open; values() hands out a clone so that
    /// callers cannot reorder the shared array.
    /// </summary>
    internal sealed class StyleList : java.lang.Enum
    {
      public static StyleList NONE;
      public static StyleList FILL;
      public static StyleList BACKGROUND_FILL;
      private static StyleList[] allValues;

      public static StyleList[] values()
      {
        return (StyleList[])allValues.Clone();
      }
      
      private StyleList(string a, int b) : base(a, b)
      {
      }

      public static StyleList valueOf(string a)
      {
        return (StyleList)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<StyleList>.Value, a);
      }

      static StyleList()
      {
        NONE = new StyleList("NONE", 0);
        FILL = new StyleList("FILL", 1);
        BACKGROUND_FILL = new StyleList("BACKGROUND_FILL", 2);
        allValues = new StyleList[]
	{
	    NONE,
	    FILL,
	    BACKGROUND_FILL
	};
      }
    }

    // parse a:theme sub tags
    internal class themeControl : ThemeMLControl {
      /// <summary>
      /// Reads the optional name attribute, starts capturing the theme's markup, loads the
      /// relationships of the current zip entry, and records the sanitized filename used by
      /// getTheme(string). An IOException is rethrown with the element path and count.
      /// </summary>
      internal override void startElement(OfficeMLParseTheme a, string b, OfficeMLParserBase.OfficeMLAttributes c) {
        try {
          string d = (c != null) ? c.getValue("name") : null;
          if (d != null) {
            a.getTheme().setThemeName(d);
          }
          // Must start before the children are parsed so that the string completed in endElement
          // spans the whole theme element.
          OfficeMLParseTheme.handlerOf(a).startFragment();
          string e = OfficeMLParseTheme.docxFileOf(a).getEntryFilename();
          // The relationship part's filename is derived from the entry filename before that name
          // is sanitized, so it still matches the name inside the package.
          string f = OfficeMLParserBase.makeFullRelsFilename(e);
          a.getTheme().setRelsMap(OfficeMLParseTheme.docxFileOf(a).getAllRelationships(f));
          e = OfficeMLParserBase.sanitizeFilename(e);
          a.getTheme().setFilename(e);
        } catch(java.io.IOException ioEx) {
          throw new TemplateParseException(ioEx, TemplateParseException.TYPE_PARSE_ERROR, OfficeMLParseTheme.stackPathOf(a), OfficeMLParseTheme.elementCountOf(a));
        }
        // Runs after the try block, so the child map is installed only if nothing above threw.
        OfficeMLParseTheme.setControl(a, OfficeMLParseTheme.getThemeMap());
      }
      /// <summary>
      /// Stores the captured fragment as the theme's file contents once the a:theme element closes.
      /// </summary>
      internal override void endElement(OfficeMLParseTheme a, string b) {
        try {
          string afV = OfficeMLParseTheme.handlerOf(a).completeFragment();
          a.getTheme().setFileContents(afV);
        } catch(java.io.IOException ioEx) {
          throw new TemplateParseException(ioEx, TemplateParseException.TYPE_PARSE_ERROR, OfficeMLParseTheme.stackPathOf(a), OfficeMLParseTheme.elementCountOf(a));
        }
      }
    }
    
    // <a:themeElements>
    internal class themeElementsControl : ThemeMLControl {
      internal override void startElement(OfficeMLParseTheme a, string b, OfficeMLParserBase.OfficeMLAttributes c) {
        OfficeMLParseTheme.setControl(a, OfficeMLParseTheme.getThemeElementsMap());
      }
    }
    
    // <a:fontScheme>
    internal class fontSchemeControl : ThemeMLControl {
      internal override void startElement(OfficeMLParseTheme a, string b, OfficeMLParserBase.OfficeMLAttributes c) {
        OfficeMLParseTheme.setControl(a, OfficeMLParseTheme.getFontSchemeMap());
      }
    }
    
    // <a:majorFont>
    internal class majorFontControl : ThemeMLControl {
      internal override void startElement(OfficeMLParseTheme a, string b, OfficeMLParserBase.OfficeMLAttributes c) {
        OfficeMLParseTheme.setControl(a, OfficeMLParseTheme.getMajorFontMap());
      }
    }
    
    // <a:majorFont><a:latin typeface="Calibri" panose="020F0502020204030204" pitchFamily="34" charset="0"/>
    internal class majorFont_latinControl : ThemeMLControl {
      internal override void startElement(OfficeMLParseTheme a, string b, OfficeMLParserBase.OfficeMLAttributes c) {
        // The latin typeface fills font slots 0 and 1; an empty or missing typeface, common for
        // a:ea, leaves the slots unchanged.
        string afV = c.getValue("typeface");
        if (afV != null && afV.Length > 0) {
          // Both slots get the same name, so a document using either one resolves to the Latin
          // face.
          a.getTheme().setFontMajor(0, afV);
          a.getTheme().setFontMajor(1, afV);
        }
      }
    }

    // <a:majorFont><a:ea typeface="" />
    internal class majorFont_eaControl : ThemeMLControl {
      internal override void startElement(OfficeMLParseTheme a, string b, OfficeMLParserBase.OfficeMLAttributes c) {
        // The ea typeface goes to slot 3 and the cs typeface (below) to slot 2; the minor font
        // controls use the same slot layout.
        string afV = c.getValue("typeface");
        if (afV != null && afV.Length > 0)
          a.getTheme().setFontMajor(3, afV);
      }
    }
    
    // <a:majorFont><a:cs typeface="Times New Roman" panose="020B0603050405020204" pitchFamily="18" charset="0"/>
    internal class majorFont_csControl : ThemeMLControl {
      internal override void startElement(OfficeMLParseTheme a, string b, OfficeMLParserBase.OfficeMLAttributes c) {
        string afV = c.getValue("typeface");
        if (afV != null && afV.Length > 0)
          a.getTheme().setFontMajor(2, afV);
      }
    }

    // <a:majorFont><a:font script="Jpan" typeface="ＭＳ Ｐゴシック" />
    internal class majorFont_fontControl : ThemeMLControl {
      internal override void startElement(OfficeMLParseTheme a, string b, OfficeMLParserBase.OfficeMLAttributes c) {
        // Script and typeface are passed as-is, even when null or empty, unlike the latin, ea and
        // cs controls.
        string afV1 = c.getValue("script");
        string afV2 = c.getValue("typeface");
        a.getTheme().setThemeMajorFont(afV1, afV2);
      }
    }
    
    // <a:minorFont>
    internal class minorFontControl : ThemeMLControl {
      internal override void startElement(OfficeMLParseTheme a, string b, OfficeMLParserBase.OfficeMLAttributes c) {
        OfficeMLParseTheme.setControl(a, OfficeMLParseTheme.getMinorFontMap());
      }
    }

    // <a:minorFont><a:latin typeface="Calibri" panose="020F0502020204030204" pitchFamily="34" charset="0"/>
    internal class minorFont_latinControl : ThemeMLControl {
      internal override void startElement(OfficeMLParseTheme a, string b, OfficeMLParserBase.OfficeMLAttributes c) {
        string afV = c.getValue("typeface");
        if (afV != null && afV.Length > 0) {
          a.getTheme().setFontMinor(0, afV);
          a.getTheme().setFontMinor(1, afV);
        }
      }
    }
    
    // <a:minorFont><a:ea typeface="" />
    internal class minorFont_eaControl : ThemeMLControl {
      internal override void startElement(OfficeMLParseTheme a, string b, OfficeMLParserBase.OfficeMLAttributes c) {
        string afV = c.getValue("typeface");
        if (afV != null && afV.Length > 0)
          a.getTheme().setFontMinor(3, afV);
      }
    }
    
    // <a:minorFont><a:cs typeface="Times New Roman" panose="020B0603050405020204" pitchFamily="18" charset="0"/>
    internal class minorFont_csControl : ThemeMLControl {
      internal override void startElement(OfficeMLParseTheme a, string b, OfficeMLParserBase.OfficeMLAttributes c) {
        string afV = c.getValue("typeface");
        if (afV != null && afV.Length > 0)
          a.getTheme().setFontMinor(2, afV);
      }
    }

    // <a:minorFont><a:font script="Jpan" typeface="ＭＳ Ｐゴシック" />
    internal class minorFont_fontControl : ThemeMLControl {
      internal override void startElement(OfficeMLParseTheme a, string b, OfficeMLParserBase.OfficeMLAttributes c) {
        string afV1 = c.getValue("script");
        string afV2 = c.getValue("typeface");
        a.getTheme().setThemeMinorFont(afV1, afV2);
      }
    }
    
    // <a:clrScheme>
    internal class clrSchemeControl : ThemeMLControl {
      internal override void startElement(OfficeMLParseTheme a, string b, OfficeMLParserBase.OfficeMLAttributes c) {
        OfficeMLParseTheme.setControl(a, OfficeMLParseTheme.getClrSchemeMap());
      }
    }
    
    // <a:dk2>
    internal class colorControl : ThemeMLControl {
      /// <summary>
      /// Here b is this element's own name, such as "a:accent1". It stays in colorSchemeOn until
      /// the next color slot opens, and the following srgbClr or sysClr child files its color under
      /// it.
      /// </summary>
      internal override void startElement(OfficeMLParseTheme a, string b, OfficeMLParserBase.OfficeMLAttributes c) {
        OfficeMLParseTheme.setColorScheme(a, b);
        OfficeMLParseTheme.setControl(a, OfficeMLParseTheme.getColorMap());
      }
    }
    
    // <a:srgbClr val="44546A"/>
    internal class srgbClrControl : ThemeMLControl {
      /// <summary>
      /// For val="44546A" inside a:dk2, the color is built from "0x44546A" and added under "a:dk2".
      /// </summary>
      internal override void startElement(OfficeMLParseTheme a, string b, OfficeMLParserBase.OfficeMLAttributes c) {
        string afV = c.getValue("val");
        net.obteren.document.RgbColor rgbColor = new net.obteren.document.RgbColor(new java.lang.StringBuilder().append("0x").append(afV).toString());
        a.getTheme().addColorToTheme(OfficeMLParseTheme.colorSchemeOf(a), rgbColor);
      }
    }
    
    // <a:sysClr val="windowText" lastClr="000000"/>
    internal class sysClrControl : ThemeMLControl {
      internal override void startElement(OfficeMLParseTheme a, string b, OfficeMLParserBase.OfficeMLAttributes c) {
        // A system color is stored by its lastClr value, with the val name kept next to it. For
        // lastClr="000000" the string passed to RgbColor is "0x000000".
        string afV = c.getValue("lastClr");
        net.obteren.document.RgbColor rgbColor = new net.obteren.document.RgbColor(new java.lang.StringBuilder().append("0x").append(afV).toString());
        string afV2 = c.getValue("val");
        a.getTheme().addSysColorToTheme(OfficeMLParseTheme.colorSchemeOf(a), afV2, rgbColor);
      }
    }
    
    // <a:fmtScheme name="Office">
    internal class fmtSchemeControl : ThemeMLControl {
      internal override void startElement(OfficeMLParseTheme a, string b, OfficeMLParserBase.OfficeMLAttributes c) {
        OfficeMLParseTheme.setControl(a, OfficeMLParseTheme.getFmtSchemeMap());
      }
    }
    
    // <a:fillStyleLst>
    internal class fillStyleLstControl : ThemeMLControl {
      /// <summary>
      /// Sets FILL before the children open, so each fillControl under this list appends to the
      /// theme's normal fill list.
      /// </summary>
      internal override void startElement(OfficeMLParseTheme a, string b, OfficeMLParserBase.OfficeMLAttributes c) {
        OfficeMLParseTheme.setSelectedList(a, StyleList.FILL);
        OfficeMLParseTheme.setControl(a, OfficeMLParseTheme.getFillStyleLstMap());
      }
      /// <summary>
      /// Resetting to NONE on close keeps fills from being filed under a list that has already
      /// ended.
      /// </summary>
      internal override void endElement(OfficeMLParseTheme a, string b) {
        OfficeMLParseTheme.setSelectedList(a, StyleList.NONE);
      }
    }
    
    // <a:bgFillStyleLst>
    internal class bgFillStyleLstControl : ThemeMLControl {
      internal override void startElement(OfficeMLParseTheme a, string b, OfficeMLParserBase.OfficeMLAttributes c) {
        OfficeMLParseTheme.setSelectedList(a, StyleList.BACKGROUND_FILL);
        OfficeMLParseTheme.setControl(a, OfficeMLParseTheme.getFillStyleLstMap());
      }
      internal override void endElement(OfficeMLParseTheme a, string b) {
        OfficeMLParseTheme.setSelectedList(a, StyleList.NONE);
      }
    }
    
    // <a:lnStyleLst>
    internal class lnStyleLstControl : ThemeMLControl {
      internal override void startElement(OfficeMLParseTheme a, string b, OfficeMLParserBase.OfficeMLAttributes c) {
        OfficeMLParseTheme.setControl(a, OfficeMLParseTheme.getLnStyleLstMap());
      }
    }
    
    // <a:ln w="12700" cap="flat">
    internal class lnControl : ThemeMLControl {
      internal override void startElement(OfficeMLParseTheme a, string b, OfficeMLParserBase.OfficeMLAttributes c) {
        // Each of w and cap becomes null when the attribute is missing. w is parsed with
        // Integer.valueOf and cap is passed as-is to Cap.valueOf, so a value those calls reject
        // ends the parse with an exception.
        net.obteren.document.OutlineStyle outlineStyle = new net.obteren.document.OutlineStyle(!c.contains("w") ? null : java.lang.Integer.valueOf(c.getValue("w")), !c.contains("cap") ? null : net.obteren.document.element.drawing.LineElements.Cap.valueOf(c.getValue("cap")));
        a.getTheme().appendOutline(outlineStyle);
      }
    }
    
    // <a:effectStyleLst>
    internal class effectStyleLstControl : ThemeMLControl {
      internal override void startElement(OfficeMLParseTheme a, string b, OfficeMLParserBase.OfficeMLAttributes c) {
        OfficeMLParseTheme.setControl(a, OfficeMLParseTheme.getEffectStyleLstMap());
      }
    }
    
    // <a:effectStyle>
    internal class effectStyleControl : ThemeMLControl {
      internal override void startElement(OfficeMLParseTheme a, string b, OfficeMLParserBase.OfficeMLAttributes c) {
        // Adds an empty EffectStyle for each a:effectStyle; the contents of the effect style are
        // not read.
        a.getTheme().appendEffect(new net.obteren.document.EffectStyle());
      }
    }
    
    // <a:fill><a:solidFill>
    internal class fillControl : ThemeMLControl {
      /// <summary>
      /// Appends a placeholder style to the list chosen by selectedList, then starts capturing this
      /// fill's markup so that endElement can read it.
      /// </summary>
      internal override void startElement(OfficeMLParseTheme a, string b, OfficeMLParserBase.OfficeMLAttributes c) {
        StyleList list = OfficeMLParseTheme.selectedListOf(a);
        if (list == StyleList.FILL)
          a.getTheme().appendFill(new net.obteren.document.FillStyle());
        else if (list == StyleList.BACKGROUND_FILL)
          a.getTheme().appendBackgroundFill(new BgFillStyle());
        else
          TRAP.trap();
        // Capturing starts for every fill, and endElement completes it for every fill, so starts
        // and completions stay paired.
        try {
          OfficeMLParseTheme.handlerOf(a).startFragment();
        } catch(java.io.IOException ioEx) {
          throw new TemplateParseException(ioEx, TemplateParseException.TYPE_PARSE_ERROR, OfficeMLParseTheme.stackPathOf(a), OfficeMLParseTheme.elementCountOf(a));
        }
      }
      internal override void endElement(OfficeMLParseTheme a, string b) {
        try {
          string s = OfficeMLParseTheme.handlerOf(a).completeFragment();
          // Only a blipFill whose direct parent is a:bgFillStyleLst has its captured markup parsed
          // and kept on the last background fill. Index size-2 is the parent, because the closing
          // element is still on top of the stack.
          if (OfficeMLParseTheme.selectedListOf(a) == StyleList.BACKGROUND_FILL && b.Equals("a:blipFill")
              && ((StackVars)OfficeMLParseTheme.nodeStackOf(a).get(OfficeMLParseTheme.nodeStackOf(a).size() - 2)).name.Equals("a:bgFillStyleLst")) {
            a.getTheme().getLastBgFillStyle().ndBlipFill = TinyDocument.loadFromUtf8String(s).getRootElement();
          }
        } catch(java.io.IOException ioEx) {
          throw new TemplateParseException(ioEx, TemplateParseException.TYPE_PARSE_ERROR, OfficeMLParseTheme.stackPathOf(a), OfficeMLParseTheme.elementCountOf(a));
        }
      }
    }

    // base parsing class - no content is valid
    internal abstract class ThemeMLControl : java.lang.Object
    {
      /// <summary>
      /// Default handlers do nothing, so a subclass overrides only the events it needs; any element
      /// that reaches only this base behaviour is accepted and ignored.
      /// </summary>
      internal virtual void startElement(OfficeMLParseTheme a, string afV, OfficeMLParserBase.OfficeMLAttributes mlattribs) { }

      internal virtual void endElement(OfficeMLParseTheme a, string afV) { }
      
      internal virtual void addText(OfficeMLParseTheme a, string afV, string characters) { }
    }
  }
}
