using net.obteren.document;
using net.obteren.env.xml;
using net.obteren.format.drawingml;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace net.obteren.document.element.drawing
{
    /// <summary>
    /// A drawing added in the Word OpenXML format.
    ///
    /// We do some brief validation only as we've no need to understand the full format and this allows us to not
    /// worry if the drawing schema changes.
    /// </summary>
    [Serializable]
    public partial class ElementDrawing
        : Element
    {

        /// <summary>
        /// The xml - this can be anything: will usually start with &lt;w:[type]&gt;. Null if bad drawing.
        /// </summary>
        private String xmlDrawing;

        /// <summary>
        /// The extra drawing files. May be empty array.
        /// </summary>
        private java.util.List drawingFiles;

        /// <summary>
        /// The media.
        /// </summary>
        private java.util.List media;

        /// <summary>
        /// Create an instance from an existing Drawing.
        /// </summary>
        /// <param name="src">object being duplicated.</param>
        public ElementDrawing(
                ElementDrawing src)
            : base(src)
        {
            xmlDrawing = src.xmlDrawing;
            themeXml = src.themeXml;

            // Copies the list itself so changes to one drawing's list don't affect the other, but
            // the items in it are still shared.
            drawingFiles = new java.util.ArrayList(src.drawingFiles);
            media = new java.util.ArrayList(src.media);
            left = src.left;
            top = src.top;
        }

        ///===================== Java Constructors ========================

        /// <summary>
        /// Create an instance. Usually created during parsing.
        /// </summary>
        public ElementDrawing()
            : base()
        {
            xmlDrawing = "";
            themeXml = "";
            drawingFiles = new java.util.ArrayList();
            media = new java.util.ArrayList();
            // Both positions start at -1, meaning not set, so a new drawing is not positioned
            // until set otherwise.
            this.top = -1;
            this.left = -1;
        }

        /// <summary>
        /// Duplicate this element. Must override in child classes.
        /// </summary>
        /// <param name="copyProps">If zero, only do a shallow
        ///              copy of properties and ignore logFont. Use PROP_XXX flags if you only want to copy
        ///              properties that have changed.</params>
        /// <param name="copyBody">If zero, ok to ignore this element's body (replacing it with empty
        ///              one). Else use BODY_XXX flags to indicate which body text to duplicate.</params>
        /// <return>a duplicate of current element.</returns>
        public override Element duplicate(int copyProps, int copyBody)
        {
            // The copy constructor shares the DrawingFile objects, so they are replaced here with
            // new ones, giving the duplicate files of its own.
            ElementDrawing dup = new ElementDrawing(this);
            ElementDrawing.copyDrawingFiles(this, dup);
            return dup;
        }

        /// <summary>
        /// Copy all drawing files from one to another
        /// </summary>
        /// <param name="src">The drawing the files are copied from.</param>
        /// <param name="dest">The drawing the files are copied to.</param>
        private static void copyDrawingFiles(ElementDrawing src, ElementDrawing dest)
        {
            // Clears the destination first so the shared entries from the copy constructor are not
            // kept next to their copies.
            dest.drawingFiles.clear();
            java.util.Iterator it = src.drawingFiles.iterator();
            while (it.hasNext())
            {
                DrawingFile file = (DrawingFile)it.next();
                // Each copy keeps the source id, since ids only need to be unique within a drawing.
                String id = file.getId();
                String filename = file.getFilename();
                DrawingFile copy = new DrawingFile(id, file.getType(), file.getContentType(), filename,
                    file.getFileContents(), file.containsAssociatedRelFile());
                dest.drawingFiles.add(copy);
            }
        }

        /**
         * Cheap finder for a CSS property value assuming keys and values do not have any whitespace within them
         */
        private String findPropertyValue(String xmlStyle, String key)
        {
            if (xmlStyle == null || xmlStyle.Length == 0)
            {
                return null;
            }
            String prefix = "" + key + ":";
            int start = xmlStyle.IndexOf(prefix, StringComparison.Ordinal);
            if (start == -1)
            {
                return null;
            }
            int end = xmlStyle.IndexOf(";", start, StringComparison.Ordinal);
            if (end == -1)
            {
                return null;
            }
            int valueStart = start + prefix.Length;
            return xmlStyle.Substring(valueStart, end - valueStart);
        }

        /// <summary>
        /// x-axis position of top left of drawing if the parent is anchored, or -1 if not set.
        /// </summary>
        private int left;

        /// <summary>
        /// Set x-axis position of top left of drawing if the parent is anchored, or -1 if not set or image is scaled.
        /// </summary>
        /// <param name="left">top left x value, or -1 if not set or image is scaled.</param>
        public virtual void setLeft(int left)
        {
            this.left = left;
        }

        /// <summary>
        /// Get x-axis position of top left of drawing point if the parent is aligned, or -1 if not set or image is scaled.
        /// </summary>
        /// <return>top left x value, or -1 if not set or image is scaled.</returns>
        public virtual int getLeft()
        {
            return left;
        }

        /// <summary>
        /// The y-axis position of top left of drawing if anchored, or -1 if not set.
        /// </summary>
        private int top;

        /// <summary>
        /// Set y-axis position of top left of drawing point image if aligned, or -1 if not set or image is scaled.
        /// </summary>
        /// <param name="top">top left y value, or -1 if not set or image is scaled.</param>
        public virtual void setTop(int top)
        {
            this.top = top;
        }

        /// <summary>
        /// Get y-axis position of top left of image point if aligned, or -1 if not set or image is scaled.
        /// </summary>
        /// <return>top left y value, or -1 if not set or image is scaled.</returns>
        public virtual int getTop()
        {
            return top;
        }

        /// <summary>
        /// Indicates if the element has any mso-position-horizontal or vertical set to absolute.
        /// </summary>
        /// <returns>Style position element has a valid value</returns>
        public virtual bool isPositionAbsolute()
        {
            // An empty or null drawing is never absolute. Otherwise this is a plain text search
            // anywhere in the xml, not a parse of the style.
            if (this.xmlDrawing == null || this.xmlDrawing.Length == 0)
            {
                return false;
            }
            return this.xmlDrawing.IndexOf("position:absolute", StringComparison.Ordinal) != -1;
        }

        /// <summary>
        /// Return the z level.
        /// </summary>
        /// <returns>
        /// -1 is none set.
        /// </returns>
        public virtual long getZLevel()
        {
            String zIndex = findPropertyValue(this.xmlDrawing, "z-index");
            // A value that isn't a valid long throws NumberFormatException, so whitespace inside
            // the value will make this fail.
            return zIndex == null ? -1L : java.lang.Long.parseLong(zIndex);
        }

        /// <summary>
        /// Return the wrap element.
        /// </summary>
        /// <returns>The wrap property of the drawing.</returns>
        public virtual WrapProperty getWrap()
        {
            String wrap = findPropertyValue(this.xmlDrawing, "mso-wrap-style");
            // With no wrap style found, the wrap is built from a fixed byte code instead of from
            // text.
            return wrap == null ? new WrapProperty(WrapProperty.TYPE_NONE) : new WrapProperty(wrap);
        }

        /// <summary>
        /// Get the type.
        /// </summary>
        /// <return>This element's type.</returns>
        public override int getType()
        {
            return TYPE_DRAWING;
        }

        /// <summary>
        /// Gets the value of the xmlDrawing property.
        /// </summary>
        /// <returns>The xml.</returns>
        public virtual String getXmlDrawing()
        {
            return this.xmlDrawing;
        }

        /// <summary>
        /// Sets the value of the xmlDrawing property.
        /// </summary>
        /// <value>The xml.</value>
        public virtual void setXmlDrawing(String xmlDrawing)
        {
            this.xmlDrawing = xmlDrawing;
        }

        /// <summary>
        /// Gets the media.
        /// </summary>
        /// <returns>The media.</returns>
        public virtual java.util.List getMedia()
        {
            return this.media;
        }

        /// <summary>
        /// Adds media.
        /// </summary>
        /// <param name="image">The media being added.</param>
        public virtual void addMedia(DrawingImage image)
        {
            // Media are unique by rId, so adding a second image with the same rId is ignored.
            if (this.media.stream().anyMatch(new SameRidPredicate(image)))
            {
                return;
            }
            this.media.add(image);
        }

        /// <summary>
        /// True if the given media has the same rId as the image.
        /// </summary>
        private static bool hasSameRid(DrawingImage image, object other)
        {
            // Throws if the stored image has a null rId; two images with the same rId are treated
            // as the same media.
            return ((DrawingImage)other).get_rId().Equals((object)image.get_rId());
        }

        /// <summary>
        /// Adds all media.
        /// </summary>
        /// <param name="rIds">The media being added.</param>
        public virtual void addAllMedia(java.util.List rIds)
        {
            // Unlike addMedia, this does no duplicate rId check, so the same rId can end up in the
            // list more than once.
            media.addAll(rIds);
        }

        /// <summary>
        /// Theme xml.
        /// </summary>
        private String themeXml;

        /// <summary>
        /// Set the theme xml.
        /// </summary>
        /// <param name="xml">The theme xml.</param>
        public virtual void setThemeXml(String xml)
        {
            this.themeXml = xml;
        }

        /// <summary>
        /// Get the theme xml.
        /// </summary>
        /// <return>The theme xml.</returns>
        public virtual String getThemeXml()
        {
            return this.themeXml;
        }

        /// <summary>
        /// Get the drawing download files added to the zip file along with the drawing. Note tehse are the "real" definitions used
        /// so if you modify them, they will be exported.
        /// </summary>
        /// <returns>The array of DrawingFile objects added to the downloaded drawing.</returns>
        public virtual java.util.List getDrawingFiles()
        {
            // Returns the list itself and not a copy, so changes made by callers become part of
            // what is exported.
            return drawingFiles;
        }

        /// <summary>
        /// Add a file to be added to the zip file being downloaded to the browser along with this drawing.
        /// </summary>
        /// <param name="id">unique within any drawing</param>
        /// <param name="type">for quick search</param>
        /// <param name="contentType">The content type of the file, e.g. "application/vnd.openxmlformats-officedocument.wordprocessingml.styles+xml"</param>
        /// <param name="filename">The relative path and filename (no leading slash), e.g. "word/styles.xml"</param>
        /// <param name="fileContents">The byte contents of the file.</param>
        /// <param name="containsAssociatedRelFile">If file contains a rel file.</param>
        public virtual void addDrawingFile(
            String id, // unique within any draing
            String type, // for quick search
            String contentType, // e.g. "application/vnd.openxmlformats-officedocument.wordprocessingml.styles+xml"
            String filename, // This will contain the relative path, and overriding filename (no leading slash), e.g. "word/styles.xml"
            byte[] fileContents,
            bool containsAssociatedRelFile) //If file contains a rel file
        {
            drawingFiles.add(new DrawingFile(id, type, contentType, filename, fileContents, containsAssociatedRelFile));
        }

        /**
         * Convert the drawing into PNG. The caller is responsible for closing the input stream.
         *
         * @param docHeader The current document handler.
         * @return The PNG data.
         */
        public virtual java.io.InputStream toPNG(DocHeader docHeader)
        {
            byte[] data;
            try
            {
                // A null result from the renderer and a TinyException both give a null return, so
                // callers must check for null.
                data = DrawingMLGraphics.render(this, docHeader);
                if (data == null)
                {
                    return null;
                }
            }
            catch (TinyException)
            {
                return null;
            }
            return new java.io.ByteArrayInputStream(data);
        }

        /// <summary>
        /// Scale data in this element.
        /// </summary>
        /// <param name="section">section being processed.</param>
        /// <param name="pct">pct element is being scaled.</param>
        public override void scale(ElementSection section, double pct)
        {
            // The base class is scaled first, then this element's own positions. The scaleX/scaleY
            // helpers are used so a -1 position is handled by those helpers rather than multiplied
            // directly.
            base.scale(section, pct);
            // use this way in case left/top = -1
            this.left = scaleX(section, this.left, pct);
            this.top = scaleY(section, this.top, pct);
        }

        /// <summary>
        /// Create an instance during deserialization.
        /// </summary>
        protected ElementDrawing(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// A drawing file for an object/drawing
        /// </summary>
        [Serializable()]
        public partial class DrawingFile : java.lang.Object, java.io.Serializable.__Interface, ISerializable
        {
            /// <summary>
            /// The unique id for this file. The id we use.
            /// </summary>
            private String id;
            /// <summary>
            /// The other file ids connected to this file.
            /// </summary>
            private String type;

            /// <summary>
            /// The content type of the file, e.g. "application/vnd.openxmlformats-officedocument.wordprocessingml.styles+xml"
            /// </summary>
            private String contentType;

            /// <summary>
            /// Gets the filename. This will contain the relative path, and overriding filename (no leading slash), e.g. "word/styles.xml"
            /// </summary>
            /// <returns>The filename.</returns>
            public virtual String getFilename()
            {
                return this.filename;
            }

            /// <summary>
            /// The filename.
            /// </summary>
            private String filename;

            public virtual String getType()
            {
                return this.type;
            }

            public virtual String getContentType()
            {
                return this.contentType;
            }

            /// <summary>
            /// The contents of the file.
            /// </summary>
            private byte[] fileContents;

            public virtual byte[] getFileContents()
            {
                return this.fileContents;
            }

            /// <summary>
            /// Does this file have an associated .rel file?
            /// </summary>
            private bool hasAssociatedRelFile;

            public virtual bool containsAssociatedRelFile()
            {
                return this.hasAssociatedRelFile;
            }

            /// <summary>
            /// Create an instance of the object holding a "file" added with a drawing for download.
            /// </summary>
            /// <param name="id">The unique id for this file.</param>
            /// <param name="type">The type of file (usually Word file name without extension).</param>
            /// <param name="contentType">The content type of the file, e.g. "application/vnd.openxmlformats-officedocument.wordprocessingml.styles+xml"</param>
            /// <param name="filename">This will contain the relative path, and overriding filename (no leading slash), e.g. "word/styles.xml"</param>
            /// <param name="fileContents">The byte contents of the file.</param>
            /// <param name="containsAssociatedRelFile">Does this file have an associated .rel file.</param>
            internal DrawingFile(
                  String id,
                  String type,
                  String contentType,
                  String filename,
                  byte[] fileContents,
                  bool containsAssociatedRelFile)
            {
                this.id = id;
                this.type = type;
                this.contentType = contentType;
                this.filename = filename;
                this.fileContents = fileContents;
                this.hasAssociatedRelFile = containsAssociatedRelFile;
            }

            /// <summary>
            /// Returns the id of this object.
            /// See <see cref="id" /> for more details.
            /// </summary>
            /// <returns>
            /// The 'this.id' value of this object.
            /// </returns>
            public virtual String getId()
            {
                return this.id;
            }

            /// <summary>
            /// Sets the id of this object.
            /// See <see cref="id" /> for more details.
            /// <remarks>
            /// This method will set the value of <b>this.id</b> to
            /// the given <paramref name="id" />.
            /// </remarks>
            /// </summary>
            /// <param name="id">The value to assign to <b>this.id</b></param>
            public virtual void setId(String id)
            {
                this.id = id;
            }

            /// <summary>
            /// Sets the filename to te given value.
            /// See <see cref="filename" /> for more details.
            /// <remarks>
            /// This method will set the value of <b>this.filename</b> to
            /// the given <paramref name="name" />.
            /// </remarks>
            /// </summary>
            /// <param name="name">The value to assign to <b>this.filename</b></param>
            public virtual void setFilename(String name)
            {
                this.filename = name;
            }

            public static implicit operator java.io.Serializable(DrawingFile value)
            {
                return java.io.Serializable.Cast(value);
            }

            [System.Security.SecurityCritical]
            protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                ikvm.@internal.Serialization.writeObject(this, info);
            }

            void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
            {
                this.GetObjectData(info, context);
            }

            protected DrawingFile(SerializationInfo info, StreamingContext context)
            {
                ikvm.@internal.Serialization.readObject(this, info);
            }
        }

        /// <summary>
        /// The id of a media, and its number. One of these exists for every rid in the rels, but since they are all
        ///  just images, we can get by by putting them in a list with only the index used.
        /// </summary>
        [Serializable()]
        public class DrawingImage : java.lang.Object, java.io.Serializable.__Interface, ISerializable
        {
            /// <summary>
            /// The rId (read directly by the parser).
            /// </summary>
            internal String rId;

            /// <summary>
            /// Get the value of the rId property.
            /// </summary>
            /// <returns>The rId.</returns>
            public virtual string get_rId()
            {
                return this.rId;
            }

            /// <summary>
            /// Create an instance, setting the immutable properties.
            /// </summary>
            /// <param name="rId">The rId.</param>
            /// <param name="imageIndex">The imageNum.</param>
            public DrawingImage(String rId, int imageIndex)
            {
                this.rId = rId;
                this.imageIndex = imageIndex;
            }

            /// <summary>
            /// Gets the index to the image - saves looking up rel sceond time.
            /// </summary>
            /// <returns>The imageNum.</returns>
            private int imageIndex;

            public virtual int getImageIndex()
            {
                return this.imageIndex;
            }

            public static implicit operator java.io.Serializable(DrawingImage value)
            {
                return java.io.Serializable.Cast(value);
            }

            [System.Security.SecurityCritical]
            protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                ikvm.@internal.Serialization.writeObject(this, info);
            }

            void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
            {
                this.GetObjectData(info, context);
            }

            protected DrawingImage(SerializationInfo info, StreamingContext context)
            {
                ikvm.@internal.Serialization.readObject(this, info);
            }
        }

        /// <summary>
        /// Matches media that has the same rId as a given image.
        /// </summary>
        private sealed class SameRidPredicate : java.util.function.Predicate
        {
            private readonly DrawingImage image;

            internal SameRidPredicate(DrawingImage image)
            {
                this.image = image;
            }

            public bool test(object other)
            {
                return ElementDrawing.hasSameRid(image, other);
            }

            public java.util.function.Predicate @and(java.util.function.Predicate other)
            {
                return java.util.function.Predicate.__DefaultMethods.and(this, other);
            }

            public java.util.function.Predicate negate()
            {
                return java.util.function.Predicate.__DefaultMethods.negate(this);
            }

            public java.util.function.Predicate @or(java.util.function.Predicate other)
            {
                return java.util.function.Predicate.__DefaultMethods.or(this, other);
            }
        }
    }
}
