using System;
using System.Globalization;
using java.util;

using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.drawing;
using net.obteren.document.element.word;
using net.obteren.document.element.table;
using net.obteren.format;
using net.obteren.format.pptx;
using net.obteren.util;
using net.obteren.xmlreport;

namespace net.obteren.format.wordml{
    /// <summary>
    /// Parses the template, and creates an document model.  All information about the document
    /// (except binary elements such as images) are stored in the document object.
    /// </summary>
    public partial class WordMLParser
    {
        /// <summary>
        /// These controls are used to process events, typically sets of events that start/end an element in the template code. 
        /// They are very beefy: they actually perform the processing in many cases. This control handled the 
        /// start/end abstractNum tags, which define a list. 
        /// </summary>
        internal class abstractNumControl : WordMLControl
        {
            internal abstractNumControl() : base()
            {
            }
            
            /// <summary>
            /// Called when start tag is encountered while parsing template.  It will process it.
            /// </summary>
            /// <param name="parser">
            ///  Reference to the parent that has all the top level information
            ///  about the template being parsed.
            /// </param>
            /// <param name="attrs">
            ///  all the key-value attributes of the tag itself. 
            /// </param> 
            internal override void startElement(WordMLParser parser, string type, OfficeMLAttributes attrs)
            {
                // Resets the element set to the one used inside a list definition before any of
                // its children are read.
                parser.setProcessControl(listDefMap);
                parser.setParaList(new net.obteren.document.ParaList(parser.doc.getHeader()));
                // The id is set on the list before it is registered, so the header receives a list
                // that already carries its file id.
                int id = int.Parse(attrs.getValue("w:abstractNumId"));
                parser.getParaList().setId(id);
                int id2 = parser.doc.getHeader().addImportList(parser.getParaList(), false);
                // needed for numId values in paragraph properties. They are not referenced via w:abstractNumId, 
                // rather by (and are NOT) the same number as this w:abstractNumId attribute value
                parser.listIdMap.put(java.lang.Integer.valueOf(id), java.lang.Integer.valueOf(id2));
                // Uses the list held by the header under the returned index rather than the
                // freshly built one, so the child tags that follow edit the stored list.
                parser.setParaList(parser.doc.getHeader().getList(id2));
            }
        }

        /// <summary>
        /// This control handled the w:abstractNumId start/end tags.
        /// </summary>
        internal class abstractNumIdControl : WordMLControl
        {
            internal abstractNumIdControl() : base()
            {
            }
            
            /// <summary>
            /// Called when start tag is encountered while parsing template.  It will process it.
            /// </summary>
            /// <param name="parser">
            ///  Reference to the parent that has all the top level information
            ///  about the template being parsed.
            /// </param>
            /// <param name="attrs">
            ///  all the key-value attributes of the tag itself. 
            /// </param> 
            internal override void startElement(WordMLParser parser, string type, OfficeMLAttributes attrs)
            {
                int val = int.Parse(attrs.getValue("w:val"));
                // Looks up the header list index recorded by the matching abstractNum. The number
                // in the file is never used directly as a list index.
                java.lang.Integer id2 = (java.lang.Integer) parser.listIdMap.get(java.lang.Integer.valueOf(val));
                // Points the current w:num at the header list rather than at the file's
                // abstractNum number.
                parser.listIndexOn.setId(id2.intValue());
            }
        }
        
        /// <summary>
        /// This control handled the adec:decorative start/end tag.
        /// </summary>
        internal class adecDecorativeControl : WordMLControl
        {
            internal adecDecorativeControl() : base()
            {
            }
            
            /// <summary>
            /// Called when start tag is encountered while parsing template.  It will process it.
            /// </summary>
            /// <param name="parser">
            ///  Reference to the parent that has all the top level information
            ///  about the template being parsed.
            /// </param>
            /// <param name="attrs">
            ///  all the key-value attributes of the tag itself. 
            /// </param> 
            internal override void startElement(WordMLParser parser, string type, OfficeMLAttributes attrs)
            {
                string val = attrs.getValue("val");
                // Only the exact text "1" marks the drawing as decorative; a missing attribute or
                // any other value counts as not decorative.
                int v = (val != null && val.Equals("1")) ? 1 : 0;
                // Both a picture and a shape may be open at once, and each one that is open gets
                // the same flag.
                if (parser.getTopBlock().pictOn != null)
                {
                    parser.getTopBlock().pictOn.setDecorative(v == 1);
                }
                if (parser.getTopBlock().shapeOn != null)
                {
                    parser.getTopBlock().shapeOn.setDecorative(v == 1);
                }
            }
        }
        
        /// <summary>
        /// This control handled the a:alpha start/end tag.
        /// </summary>
        internal class alphaControl : WordMLControl
        {
            internal alphaControl() : base()
            {
            }
            
            /// <summary>
            /// Called when start tag is encountered while parsing template.  It will process it.
            /// </summary>
            /// <param name="parser">
            ///  Reference to the parent that has all the top level information
            ///  about the template being parsed.
            /// </param>
            /// <param name="attrs">
            ///  all the key-value attributes of the tag itself. 
            /// </param> 
            /// <throws>net.obteren.env.xml.TinyException</throws>
            /// <throws>net.obteren.format.TemplateParseException</throws>
            internal override void startElement(WordMLParser parser, string type, OfficeMLAttributes attrs)
            {
                // Applies to whichever colour owner is on top of the stack, so the enclosing
                // colour element must have pushed it before this tag is reached.
                Colorable co = (Colorable) parser.colorables.peek();
                
                string val = attrs.getValue("val");
                float transparency;
                // check for 23%
                if (val.EndsWith("%"))
                {
                    // Drops only the final "%" character, so "23%" parses as 23.
                    val = val.Substring(0, (val.Length - 1) - (0));
                    transparency = float.Parse(val, CultureInfo.InvariantCulture);
                }
                else
                {
                    transparency = float.Parse(val, CultureInfo.InvariantCulture) / 1000f;
                }
                TRAP.trap(transparency != 0); // completely transparent?
                
                // Maps a transparency percentage onto a 0-255 alpha channel, rounding halves away
                // from zero. Example: 23 becomes 23 * 255 / 100 = 58.65, stored as 59; 50 becomes
                // 127.5, stored as 128.
                co.getColor().setAlpha((int) Math.Round(transparency * 255f / 100f, MidpointRounding.AwayFromZero));
            }
        }
        
        /// <summary>
        /// This control handled the mc:AlternateContent start/end tag. It creates
        /// an ElementAlternateContent object and sets the parser property to point to this.
        /// At the end tag the ElementAlternateContent is added to the paragraph.
        /// </summary>
        internal class AlternateContentControl : WordMLControl
        {
            internal AlternateContentControl() : base()
            {
            }

            /// <summary>
            /// Called when start tag is encountered while parsing template.  It will process it.
            /// </summary>
            /// <param name="parser">
            ///  Reference to the parent that has all the top level information
            ///  about the template being parsed.
            /// </param>
            /// <param name="attrs">
            ///  all the key-value attributes of the tag itself. 
            /// </param> 
            /// <throws>net.obteren.env.xml.TinyException</throws>
            /// <throws>net.obteren.format.TemplateParseException</throws>
            internal override void startElement(WordMLParser parser, string type, OfficeMLAttributes attrs)
            {
                // A new holder is started for each mc:AlternateContent, and the element set is
                // switched so its Choice and Fallback children are read into it.
                parser.alternateContentOn = new ElementAlternateContent();
                parser.setProcessControl(alternateContentMap);
            }

            /// <summary>
            /// Called when end tag is encountered while parsing template.  It will process it.
            /// </summary>
            /// <param name="parser">
            ///  Reference to the parent that has all the top level information
            ///  about the template being parsed.
            /// </param>
            /// <param name="type">
            ///  the tag type.
            /// </param> 
            internal override void endElement(WordMLParser parser, string type)
            {
                // The finished alternate content goes into the current paragraph only at the end
                // tag, after all its branches have been collected.
                parser.getCurParaStatus().bodyOn.add(parser.alternateContentOn);
                // Cleared so that later tags outside this block cannot add to a finished holder.
                parser.alternateContentOn = null;
            }
        }
        
        /// <summary>
        /// This control handled the w:altName start/end tag.
        /// </summary>
        internal class altNameControl : WordMLControl
        {
            internal altNameControl() : base()
            {
            }
            
            /// <summary>
            /// Called when start tag is encountered while parsing template.  It will process it.
            /// </summary>
            /// <param name="parser">
            ///  Reference to the parent that has all the top level information
            ///  about the template being parsed.
            /// </param>
            /// <param name="attrs">
            ///  all the key-value attributes of the tag itself. 
            /// </param> 
            internal override void startElement(WordMLParser parser, string type, OfficeMLAttributes attrs)
            {
                parser.fontOn.setAltName(attrs.getValue("w:val"));
            }
        }
        
        /// <summary>
        /// This control handled the wp:anchor start/end tags. 
        /// </summary>
        /// <throws>net.obteren.env.xml.TinyException</throws>
        /// <throws>net.obteren.format.TemplateParseException</throws>
        internal class anchorControl : WordMLControl
        {
            internal anchorControl() : base()
            {
            }
            
            /// <summary>
            /// Called when start tag is encountered while parsing template.  It will process it.
            /// </summary>
            /// <param name="parser">
            ///  Reference to the parent that has all the top level information
            ///  about the template being parsed.
            /// </param>
            /// <param name="attrs">
            ///  all the key-value attributes of the tag itself. 
            /// </param> 
            /// <throws>net.obteren.env.xml.TinyException</throws>
            /// <throws>net.obteren.format.TemplateParseException</throws>
            internal override void startElement(WordMLParser parser, string type, OfficeMLAttributes attrs)
            {
                ElementBlock rui = parser.getTopBlock().blockOn;
                // Each anchor attribute changes the block only when it is present, so values
                // already set on the block are kept for any attribute that is left out.
                if (attrs.contains("allowOverlap"))
                {
                    rui.allowOverlap = java.lang.Boolean.valueOf(WordMLParser.isOnValue(attrs.getValue("allowOverlap")));
                }
                if (attrs.contains("behindDoc"))
                {
                    rui.getBehindDoc().setValue(WordMLParser.isOnValue(attrs.getValue("behindDoc")));
                }
                if (attrs.contains("relativeHeight"))
                {
                    // relativeHeight is kept as the block's z-order, parsed as a long.
                    rui.setZIndex(long.Parse(attrs.getValue("relativeHeight")));
                }
                if (attrs.contains("hidden"))
                {
                    // The file gives "hidden" but the model stores visibility, so the value is
                    // inverted.
                    rui.getVisible().setValue(!WordMLParser.isOnValue(attrs.getValue("hidden")));
                }
                if (attrs.contains("layoutInCell"))
                {
                    rui.getLayoutInCell().setValue(WordMLParser.isOnValue(attrs.getValue("layoutInCell")));
                }

                // Each wrap distance stays null unless its attribute is given, so setPadding can
                // tell "not specified" apart from zero.
                java.lang.Integer l = null, r = null, t = null, b = null;
                if (attrs.contains("distL"))
                {
                    // Distances are given in EMU and converted to twips. At 635 EMU per twip,
                    // 114300 EMU comes to 180 twips.
                    l = java.lang.Integer.valueOf(net.obteren.util.Convert.emuToTwips(attrs.getValue("distL")));
                }
                if (attrs.contains("distR"))
                {
                    r = java.lang.Integer.valueOf(net.obteren.util.Convert.emuToTwips(attrs.getValue("distR")));
                }
                if (attrs.contains("distT"))
                {
                    t = java.lang.Integer.valueOf(net.obteren.util.Convert.emuToTwips(attrs.getValue("distT")));
                }
                if (attrs.contains("distB"))
                {
                    b = java.lang.Integer.valueOf(net.obteren.util.Convert.emuToTwips(attrs.getValue("distB")));
                }
                // Padding is only touched when at least one side is given. Sides that were not
                // given are passed as null.
                if (l != null || t != null || r != null || b != null)
                {
                    rui.setPadding(l, t, r, b);
                }
                
                // Switches to the element set for the picture content nested in the anchor.
                parser.setProcessControl(anchorMap);
            }
        }
        
        /// <summary>
        /// This control handled the aml:annotation start/end tags for bookmark starts and ends.
        /// </summary>
        /// <throws>net.obteren.format.TemplateParseException</throws>
        internal class annotationControl : WordMLControl
        {
            internal annotationControl() : base()
            {
            }
            
            /// <summary>
            /// Called when start tag is encountered while parsing template.  It will process it.
            /// </summary>
            /// <param name="parser">
            ///  Reference to the parent that has all the top level information
            ///  about the template being parsed.
            /// </param>
            /// <param name="attrs">
            ///  all the key-value attributes of the tag itself. 
            /// </param> 
            /// <throws>net.obteren.format.TemplateParseException</throws>
            internal override void startElement(WordMLParser parser, string type, OfficeMLAttributes attrs)
            {

                string typeattr = attrs.getValue("w:type");
                // Bookmark starts and ends are separate tags linked only by aml:id. Starts are
                // held in marksOn until their end appears, which may be in a later paragraph.
                if ("Word.Bookmark.Start".Equals(typeattr))
                {
                    ElementMark mark = new ElementMark(attrs.getValue("w:name"));
                    int id = int.Parse(attrs.getValue("aml:id"));
                    parser.marksOn.add(new MarkPair(mark, id));
                    // The start mark goes into the paragraph where it appears. Its end mark is
                    // added wherever the matching end tag is found.
                    parser.getCurParaStatus().bodyOn.add(mark);
                }
                else if ("Word.Bookmark.End".Equals(typeattr))
                {
                    int id = int.Parse(attrs.getValue("aml:id"));
                    // Only the first open start with the same id is matched. An end with no open
                    // start adds nothing.
                    for (int i = 0; i < parser.marksOn.size(); i++)
                    {
                        MarkPair m = (MarkPair) parser.marksOn.get(i);
                        if (m.id == id)
                        {
                            parser.getCurParaStatus().bodyOn.add(new ElementMarkEnd(m.mark));
                            // The matched start is removed, so its id can be used again by a later
                            // bookmark.
                            parser.marksOn.remove(i);
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// This control handled the cp:AppVersion start/end tag (also meta:AppVersion and
        /// Application, since they are handled exactly the same).
        /// </summary>
        internal class AppVersionControl : WordMLControl
        {
            internal AppVersionControl() : base()
            {
            }
            
            /// <summary>
            /// Sets the Office version of the template from the cp:AppVersion value.
            /// </summary>
            /// <param name="parser">
            ///  Reference to the parent that has all the top level information
            ///  about the template being parsed.
            /// </param>
            /// <param name="type">
            ///  the tag type.
            /// </param>
            /// <param name="val">
            ///  the text with any escape characters replaced with their values.
            /// </param>
            internal override void addText(WordMLParser parser, string type, string val)
            {
                try
                {
                    // The version is read as a decimal number and then truncated, so "16.0000"
                    // gives 16 and "14.5" gives 14.
                    float floatVal = float.Parse(val, CultureInfo.InvariantCulture);
                    parser.doc.getHeader().setTemplateOfficeVersion((int) floatVal);
                    // Returns here after a successful parse. The trap below is reached only when
                    // the text is not a number.
                    return;
                }
                catch (System.FormatException)
                {
                }

                TRAP.trap();
            }
        }

        /// <summary>
        /// This control handled the w:attachedTemplate start/end tag.
        /// </summary>
        internal class attachedTemplateControl : WordMLControl
        {
            internal attachedTemplateControl() : base()
            {
            }

            /// <summary>
            /// Called when start tag is encountered while parsing template.  It will process it.
            /// Sets the master template from the w:val attribute, or else from the external
            /// target of the relationship named by r:id.
            /// </summary>
            /// <param name="parser">
            ///  Reference to the parent that has all the top level information
            ///  about the template being parsed.
            /// </param>
            /// <param name="attrs">
            ///  all the key-value attributes of the tag itself. 
            /// </param> 
            internal override void startElement(WordMLParser parser, string type, OfficeMLAttributes attrs)
            {
                string val = attrs.getValue("w:val");
                // A non-empty w:val takes priority, and the relationship is not consulted in that
                // case.
                if (val != null && val.Length > 0)
                {
                    parser.doc.getHeader().getMasterTemplate().setValue(val);
                    return;
                }

                string relId = attrs.getValue("r:id");
                // With neither w:val nor r:id, the master template is left unchanged.
                if (relId == null || relId.Length == 0)
                {
                    return;
                }
                string entryFilename = parser.docxFile.getEntryFilename();
                // The relationship is looked up in the rels part that belongs to the part being
                // parsed.
                string relsFilename = makeFullRelsFilename(entryFilename);
                RelationshipsPart rels = parser.docxFile.getAllRelationships(relsFilename);
                Relationship rel = rels.getRelationship(relId);
                // Only an external relationship is used as the master template. A missing or
                // internal one leaves the value unchanged.
                if (rel != null && rel.isExternal())
                {
                    parser.doc.getHeader().getMasterTemplate().setValue(rel.getTarget());
                }
            }
        }

        /// <summary>
        /// This control handled the w:author start/end tag, in the start/end
        /// element section. This is typically prior to the w:body section.
        /// </summary>
        internal class AuthorControl : WordMLControl
        {
            internal AuthorControl() : base()
            {
            }
            
            /// <summary>
            /// Appends the text to the author of the document properties. 
            /// </summary>
            /// <param name="parser">
            ///  Reference to the parent that has all the top level information
            ///  about the template being parsed.
            /// </param>
            /// <param name="type">
            ///  the tag type.
            /// </param>
            /// <param name="val">
            ///  the text with any escape characters replaced with their values.
            /// </param>
            internal override void addText(WordMLParser parser, string type, string val)
            {
                // The text may arrive in several pieces for one element, so each piece is appended
                // rather than replacing the author.
                parser.doc.getHeader().setAuthor(parser.doc.getHeader().getAuthor() + val);
            }
        }
        
        /// <summary>
        /// This control handled the w:autoHyphenation start/end tag.
        /// </summary>
        internal class autoHyphenation : WordMLControl
        {
            internal autoHyphenation() : base()
            {
            }
            
            /// <summary>
            /// Called when start tag is encountered while parsing template.  It will process it.
            /// </summary>
            /// <param name="parser">
            ///  Reference to the parent that has all the top level information
            ///  about the template being parsed.
            /// </param>
            /// <param name="attrs">
            ///  all the key-value attributes of the tag itself. 
            /// </param> 
            internal override void startElement(WordMLParser parser, string type, OfficeMLAttributes attrs)
            {
                string val = attrs.getValue("w:val");
                // A missing w:val means hyphenation is on, as with other on/off properties.
                parser.doc.getHeader().getHyphenateAutomatic().setValue(val == null || WordMLParser.isOnValue(val));
            }
        }
                
        /// <summary>
        /// This control handled the a:avLst start/end tag.
        /// </summary>
        internal class avLstControl : WordMLControl
        {
            internal avLstControl() : base()
            {
            }
        }
        
        /// <summary>
        /// This control handled the w:background start/end tag. 
        /// </summary>
        internal class backgroundControl : WordMLControl
        {
            internal backgroundControl() : base()
            {
            }
            
            /// <summary>
            /// Called when start tag is encountered while parsing template.  It will process it.
            /// </summary>
            /// <param name="parser">
            ///  Reference to the parent that has all the top level information
            ///  about the template being parsed.
            /// </param>
            /// <param name="attrs">
            ///  all the key-value attributes of the tag itself. 
            /// </param> 
            internal override void startElement(WordMLParser parser, string type, OfficeMLAttributes attrs)
            {
                string color = attrs.getValue("w:color");
                string themeColor = attrs.getValue("w:themeColor");
                string themeTint = attrs.getValue("w:themeTint");
                string themeShade = attrs.getValue("w:themeShade");
                // Replaces the whole header background with a colour-only background. Tint and
                // shade are converted only when given and are otherwise passed as null.
                parser.getDocument().getHeader().background = new Background(null,
                    new ColorProperty(color, themeColor, (themeTint != null) ? ColorProperty.convertDocxThemeTint(themeTint) : null, (themeShade != null) ? ColorProperty.convertDocxThemeShade(themeShade) : null),
                    null, null, null);
            }
        }
        /// <summary>
        /// This control handled the w:basedOn start/end tag.
        /// </summary>
        internal class basedOnControl : WordMLControl
        {
            internal basedOnControl() : base()
            {
            }
            
            /// <summary>
            /// Called when start tag is encountered while parsing template.  It will process it.
            /// </summary>
            /// <param name="parser">
            ///  Reference to the parent that has all the top level information
            ///  about the template being parsed.
            /// </param>
            /// <param name="attrs">
            ///  all the key-value attributes of the tag itself. 
            /// </param> 
            internal override void startElement(WordMLParser parser, string type, OfficeMLAttributes attrs)
            {
                parser.styleOn.setBasedOn(attrs.getValue("w:val"));
            }
        }
        
        /// <summary>
        /// This control handled the w:b start/end tag (bold).
        /// </summary>
        internal class bControl : WordMLControl
        {
            internal bControl() : base()
            {
            }
            
            /// <summary>
            /// Called when start tag is encountered while parsing template.  It will process it.
            /// </summary>
            /// <param name="parser">
            ///  Reference to the parent that has all the top level information
            ///  about the template being parsed.
            /// </param>
            /// <param name="attrs">
            ///  all the key-value attributes of the tag itself. 
            /// </param> 
            internal override void startElement(WordMLParser parser, string type, OfficeMLAttributes attrs)
            {
                // Bold is set to Off when w:val reads as false and to On otherwise.
                parser.getCurParaStatus().charOn.setBold(!WordMLParser.isOnValue(attrs.getValue("w:val")) ? ToggleProp.OFF : ToggleProp.ON);
            }
        }
        /// <summary>
        /// This control handled the w:bCs start/end tag (bold)
        /// </summary>
        internal class bcsControl : WordMLControl
        {
            internal bcsControl() : base()
            {
            }
            
            /// <summary>
            /// Called when start tag is encountered while parsing template.  It will process it.
            /// </summary>
            /// <param name="parser">
            ///  Reference to the parent that has all the top level information
            ///  about the template being parsed.
            /// </param>
            /// <param name="attrs">
            ///  all the key-value attributes of the tag itself. 
            /// </param> 
            internal override void startElement(WordMLParser parser, string type, OfficeMLAttributes attrs)
            {
                string onoff = attrs.getValue("w:val");
                // Only "off", "0" and "false" turn complex-script bold off, and any other given value turns
                // it on.
                if (onoff != null)
                { // if w:val not specified, default to on!
                    parser.getCurParaStatus().charOn.setBoldCs(new ToggleProp("off".Equals(onoff) || "0".Equals(onoff) || "false".Equals(onoff) ? false : true));
                }
                else 
                {
                    parser.getCurParaStatus().charOn.setBoldCs(ToggleProp.ON);
                }
            }
        }
    }
}
