/*
 * Turns a DrawingML picture or drawing into encoded bitmap bytes by painting it with Java2D onto
 * an in-memory image, then passing that image and the DPI from DrawingMLGraphics to
 * ImageHandler.imageToBitmap. For a picture, the shape's outline comes from a fixed AWT geometry
 * class or, when the picture has a path, from makePath. makePath also builds Arrow objects, which
 * drawArrow paints rotated about their tips. The finished image may then be mirrored by flipImage.
 * For a drawing, each shape is painted in turn as a preset rectangle or ellipse, or as a dashed
 * gray placeholder, and its text runs are then drawn over it.
 */
using System;

namespace net.obteren.util.image
{
    /// <summary>
    /// Has only static members, so no state is shared between calls; each render call creates and
    /// disposes its own image and Graphics2D.
    /// </summary>
    public class ImageGraphics : global::java.lang.Object
    {
                /// <summary>
                /// Paints one picture's shape, sized from the picture's width and height, and
                /// returns the encoded bitmap, or null when either dimension is 0. Shapes with
                /// arrows get 16 extra pixels in each dimension and an 8-pixel translation, which
                /// leaves an 8-pixel margin on every side. That margin equals the arrow length, so
                /// arrowheads near the edge stay on the canvas. A picture with no shape still
                /// produces a blank transparent image of the requested size.
                /// </summary>
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "java.io.IOException"})]
        
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            39, 166, 103, 135, 102, 130, 135, 107, 111, 207, 106, 137, 209, 134, 103, 103, 
            104, 200, 104, 109, 115, 101, 104, 148, 104, 113, 104, 145, 104, 165, 175, 127, 
            4, 100, 109, 169, 99, 100, 108, 175, 104, 103, 121, 169, 103, 159, 4, 100, 109, 
            188, 100, 109, 188, 131, 108, 187, 108, 181, 175, 135})]
        public static byte[] render(global::net.obteren.format.drawingml.Picture picture, int imgType) {
            int dpi = global::net.obteren.format.drawingml.DrawingMLGraphics.getDPI();
            int imgWidth = picture.getWidth();
            int height = picture.getHeight();
            if (imgWidth == 0 || height == 0) {
                return null;
            }
            global::net.obteren.format.drawingml.Picture.Shape shape = picture.getShape();
            if (shape != null && shape.hasArrows()) {
                imgWidth = (int)(imgWidth + 16f);
                height = (int)(height + 16f);
            }
            // Image type 2 is BufferedImage.TYPE_INT_ARGB, so pixels that nothing is painted on
            // stay transparent.
            global::java.awt.image.BufferedImage bufferedImage = new global::java.awt.image.BufferedImage(imgWidth, height, 2);
            global::java.awt.Graphics2D graphics2D = bufferedImage.createGraphics();
            graphics2D.setRenderingHint(global::java.awt.RenderingHints.KEY_ANTIALIASING, global::java.awt.RenderingHints.VALUE_ANTIALIAS_ON);
            if (shape != null) {
                float single = 0f;
                float single1 = 0f;
                float width = shape.getWidth();
                float height1 = shape.getHeight();
                object rectangle;
                // Every geometry is anchored at (0,0) with the shape's own width and height.
                // RoundRectangle is tested before Rectangle, so it is matched ahead of the plainer
                // rectangle case. A Line runs diagonally from (0,0) to (width,height); for
                // example, 100 by 50 gives a segment to (100,50).
                if (shape is global::net.obteren.format.drawingml.Picture.RoundRectangle) {
                    float arcSize = ((global::net.obteren.format.drawingml.Picture.RoundRectangle)shape).getArcSize();
                    rectangle = new global::java.awt.geom.RoundRectangle2D.Float(single, single1, width, height1, arcSize, arcSize);
                }
                else if (shape is global::net.obteren.format.drawingml.Picture.Rectangle) {
                    rectangle = new global::java.awt.geom.Rectangle2D.Float(single, single1, width, height1);
                }
                else if (shape is global::net.obteren.format.drawingml.Picture.Oval) {
                    rectangle = new global::java.awt.geom.Ellipse2D.Float(single, single1, width, height1);
                }
                else if (shape is global::net.obteren.format.drawingml.Picture.Line) {
                    rectangle = new global::java.awt.geom.Line2D.Float(single, single1, width, height1);
                }
                else if (!picture.hasPath()) {
                    rectangle = new global::java.awt.geom.Rectangle2D.Float(single, single1, width, height1);
                }
                else {
                    rectangle = null;
                }
                // The stroke is switched off if either the picture's shape type or the shape
                // itself says so; the result is kept as a 1/0 flag for the later paint step.
                int noStroke = (picture.getShapeType() != null && picture.getShapeType().isNoStroke() || shape.isNoStroke() ? 1 : 0);
                if (noStroke == 0) {
                    global::java.awt.BasicStroke basicStroke = new global::java.awt.BasicStroke(shape.getStrokeWeight());
                    graphics2D.setStroke(basicStroke);
                }
                global::java.util.ArrayList arrayLists = null;
                if (rectangle == null) {
                    // Only path-based shapes reach here, so only they can get arrows; arrayLists
                    // stays null for the fixed geometries, and the arrow steps below skip them.
                    arrayLists = ImageGraphics.makePath(picture, width, height1);
                    rectangle = (global::java.awt.Shape)arrayLists.get(0);
                }
                if (shape.hasArrows()) {
                    // The translation changes the Graphics2D transform for every later fill, draw
                    // and arrow, so it must come before the painting. It also only happens when
                    // arrows caused the canvas to grow by 16.
                    global::java.awt.geom.AffineTransform affineTransform = new global::java.awt.geom.AffineTransform();
                    affineTransform.setToTranslation(8, 8);
                    graphics2D.transform(affineTransform);
                }
                if (rectangle != null) {
                    // Fill is painted before the outline, so the stroke sits on top of the filled
                    // interior.
                    int noFill = (picture.getShapeType() != null && picture.getShapeType().isNoFill() || shape.isNoFill() ? 1 : 0);
                    if (noFill == 0) {
                        graphics2D.setPaint(shape.getFillColor());
                        graphics2D.fill((global::java.awt.Shape)rectangle);
                    }
                    if (noStroke == 0) {
                        graphics2D.setPaint(shape.getStrokeColor());
                    }
                    graphics2D.draw((global::java.awt.Shape)rectangle);
                }
                // Index 0 of the list from makePath is always the GeneralPath. Arrows follow it,
                // with the start arrow first when there is one. The end arrow of the last command
                // is the last entry in the list.
                int arrowIndex = 1;
                if (shape.getStartArrow() != null && arrayLists != null) {
                    ImageGraphics.drawArrow(graphics2D, (ImageGraphics.Arrow)arrayLists.get(arrowIndex++));
                }
                if (shape.getEndArrow() != null && arrayLists != null) {
                    ImageGraphics.drawArrow(graphics2D, (ImageGraphics.Arrow)arrayLists.get(arrayLists.size() - 1));
                }
                // Flipping works on the finished pixels and returns a new image, so it must follow
                // all drawing. The Graphics2D disposed below belongs to the pre-flip image.
                bufferedImage = ImageGraphics.flipImage(bufferedImage, shape.getFlip());
            }
            graphics2D.dispose();
            return global::net.obteren.env.image.ImageHandler.imageToBitmap(bufferedImage, dpi, imgType);
        }

                /// <summary>
                /// Renders a whole drawing. The canvas is the drawing's extent converted to pixels
                /// plus 2 in each direction, so an outline on the far edge still fits. Shapes are
                /// painted in array order, so later shapes cover earlier ones. Each shape's text is
                /// drawn right after that shape, so the text lies above its own shape but below any
                /// later shape.
                /// </summary>
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        
        [global::IKVM.Attributes.ThrowsAttribute(new string[] {
            "java.io.IOException"})]
        
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 177, 166, 103, 114, 178, 110, 105, 177, 104, 106, 172, 105, 140, 170, 234, 
            54, 232, 77, 135})]
        public static byte[] render(global::net.obteren.format.drawingml.Drawing drawing, int imgType) {
            int dpi = global::net.obteren.format.drawingml.DrawingMLGraphics.getDPI();
            global::net.obteren.format.drawingml.Drawing.Transform2D.Extents extents = drawing.getExtents();
            int widthPx = (int)global::net.obteren.format.drawingml.DrawingMLGraphics.emuToPx(extents.getCx(), dpi);
            int heightPx = (int)global::net.obteren.format.drawingml.DrawingMLGraphics.emuToPx(extents.getCy(), dpi);
            global::java.awt.image.BufferedImage bufferedImage = new global::java.awt.image.BufferedImage(widthPx + 2, heightPx + 2, 2);
            global::java.awt.Graphics2D graphics2D = bufferedImage.createGraphics();
            graphics2D.setRenderingHint(global::java.awt.RenderingHints.KEY_ANTIALIASING, global::java.awt.RenderingHints.VALUE_ANTIALIAS_ON);
            object[] shapes = drawing.getShapes();
            for (int i = 0; i < shapes.Length; i++) {
                global::net.obteren.format.drawingml.Drawing.Shape shape = (global::net.obteren.format.drawingml.Drawing.Shape)shapes[i];
                // A shape with no preset geometry is shown as a dashed placeholder box rather than
                // skipped.
                if (shape.getPresetShape() == null) {
                    ImageGraphics.drawDummyShape(shape, graphics2D, dpi);
                }
                else {
                    ImageGraphics.drawPresetShape(shape, graphics2D, dpi);
                }
                ImageGraphics.drawText(shape, graphics2D, dpi);
            }
            graphics2D.dispose();
            return global::net.obteren.env.image.ImageHandler.imageToBitmap(bufferedImage, dpi, imgType);
        }

		/// <summary>
		/// Draws a rectangle or ellipse preset at the shape's converted offset and extent. A solid
		/// fill takes priority: when both a fill and an outline exist, only the fill is painted. An
		/// outline uses its own line width, converted from EMU like the geometry, and its own fill
		/// colour. Any other preset kind is drawn as the dummy placeholder instead.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            160, 203, 103, 103, 167, 109, 110, 110, 142, 131, 104, 112, 104, 144, 168, 103, 
            139, 104, 136, 100, 104, 138, 100, 143, 105, 136, 105, 136, 170})]
        private static void drawPresetShape(global::net.obteren.format.drawingml.Drawing.Shape shape, global::java.awt.Graphics2D graphic2D, int imgDPI) {
            global::net.obteren.format.drawingml.Drawing.PresetGeometry.PresetShape presetShape = shape.getPresetShape();
            global::net.obteren.format.drawingml.Drawing.Transform2D.Offset offset = shape.getOffset();
            global::net.obteren.format.drawingml.Drawing.Transform2D.Extents extent = shape.getExtents();
            float x = global::net.obteren.format.drawingml.DrawingMLGraphics.emuToPx(offset.getX(), imgDPI);
            float y = global::net.obteren.format.drawingml.DrawingMLGraphics.emuToPx(offset.getY(), imgDPI);
            float width = global::net.obteren.format.drawingml.DrawingMLGraphics.emuToPx(extent.getCx(), imgDPI);
            float height = global::net.obteren.format.drawingml.DrawingMLGraphics.emuToPx(extent.getCy(), imgDPI);
            global::java.awt.geom.RectangularShape rectangle2D = null;
            if (presetShape is global::net.obteren.format.drawingml.Drawing.PresetGeometry.RectangleShape) {
                rectangle2D = new global::java.awt.geom.Rectangle2D.Float(x, y, width, height);
            }
            else if (presetShape is global::net.obteren.format.drawingml.Drawing.PresetGeometry.EllipseShape) {
                rectangle2D = new global::java.awt.geom.Ellipse2D.Float(x, y, width, height);
            }
            else {
                ImageGraphics.drawDummyShape(shape, graphic2D, imgDPI);
            }
            if (rectangle2D != null) {
                // Black is set first as the default colour, so it stays in effect when setFill is
                // handed a null fill, such as an outline without its own fill.
                graphic2D.setColor(global::java.awt.Color.black);
                global::net.obteren.format.drawingml.Drawing.SolidFill fill = shape.getFill();
                global::net.obteren.format.drawingml.Drawing.Outline outline = shape.getOutline();
                if (fill != null) {
                    ImageGraphics.setFill(fill, graphic2D);
                    graphic2D.fill(rectangle2D);
                }
                else if (outline != null) {
                    float lineWidth = global::net.obteren.format.drawingml.DrawingMLGraphics.emuToPx(outline.getLineWidth(), imgDPI);
                    global::java.awt.BasicStroke basicStroke = new global::java.awt.BasicStroke(lineWidth);
                    graphic2D.setStroke(basicStroke);
                    fill = outline.getFill();
                    ImageGraphics.setFill(fill, graphic2D);
                    graphic2D.draw(rectangle2D);
                }
            }
        }

		/// <summary>
		/// Draws a 1-pixel gray dashed rectangle at the shape's position to mark a shape that
		/// cannot be drawn properly. If the offset or the extent is missing, nothing is drawn at
		/// all.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            160, 251, 103, 135, 140, 109, 109, 110, 142, 141, 104, 105, 105, 122, 136, 139, 
            138})]
        private static void drawDummyShape(global::net.obteren.format.drawingml.Drawing.Shape shape, global::java.awt.Graphics2D graphic2D, int imgDPI) {
            global::net.obteren.format.drawingml.Drawing.Transform2D.Offset offset = shape.getOffset();
            global::net.obteren.format.drawingml.Drawing.Transform2D.Extents extent = shape.getExtents();
            if (offset != null && extent != null) {
                float x = global::net.obteren.format.drawingml.DrawingMLGraphics.emuToPx(offset.getX(), imgDPI);
                float y = global::net.obteren.format.drawingml.DrawingMLGraphics.emuToPx(offset.getY(), imgDPI);
                float width = global::net.obteren.format.drawingml.DrawingMLGraphics.emuToPx(extent.getCx(), imgDPI);
                float height = global::net.obteren.format.drawingml.DrawingMLGraphics.emuToPx(extent.getCy(), imgDPI);
                global::java.awt.geom.Rectangle2D.Float rect = new global::java.awt.geom.Rectangle2D.Float(x, y, width, height);
                // The dash pattern draws 5 pixels, then skips 5; the stroke uses butt caps, miter
                // joins and a miter limit of 10, starting at dash phase 0.
                float[] singleArray = new float[] { 5, 5 };
                // This stroke stays set on the shared Graphics2D after the method returns, so
                // later draws that do not set their own stroke inherit the dashes.
                global::java.awt.BasicStroke basicStroke = new global::java.awt.BasicStroke(1, 0, 0, 10, singleArray, 0);
                graphic2D.setStroke(basicStroke);
                graphic2D.setColor(global::java.awt.Color.gray);
                graphic2D.draw(rect);
            }
        }

		/// <summary>
		/// Draws the shape's text, which is a list of lines where each line is a list of TextRun
		/// objects. A first pass builds one plain Helvetica font for each distinct size and finds
		/// the largest size. A second pass draws each line's runs left to right.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            161, 31, 103, 99, 193, 103, 99, 137, 167, 109, 142, 163, 103, 112, 111, 113, 
            112, 108, 105, 107, 111, 140, 102, 228, 55, 11, 235, 80, 139, 112, 143, 135, 
            103, 142, 113, 144, 108, 105, 148, 169, 104, 118, 137, 140, 242, 48, 235, 56, 
            235, 91})]
        private static void drawText(global::net.obteren.format.drawingml.Drawing.Shape shape, global::java.awt.Graphics2D graphic2D, int imgDPI) {
            global::java.util.ArrayList arrayLists = shape.getText();
            if (arrayLists == null) {
                return;
            }
            global::java.util.HashMap size = new global::java.util.HashMap();
            global::net.obteren.format.drawingml.Drawing.Transform2D transform2D = shape.getTextTransform2D();
            global::net.obteren.format.drawingml.Drawing.Transform2D.Offset offset;
            // The text's own transform, when present, gives its position; otherwise the text is
            // placed at the shape's offset.
            if (transform2D != null)
                offset = transform2D.getOffset();
            else
                offset = shape.getOffset();
            float left = global::net.obteren.format.drawingml.DrawingMLGraphics.emuToPx(offset.getX(), imgDPI);
            float top = global::net.obteren.format.drawingml.DrawingMLGraphics.emuToPx(offset.getY(), imgDPI);
            int maxSize = 0;
            for (int i = 0; i < arrayLists.size(); i++) {
                global::java.util.ArrayList arrayLists1 = (global::java.util.ArrayList)arrayLists.get(i);
                for (int j = 0; j < arrayLists1.size(); j++) {
                    global::net.obteren.format.drawingml.Drawing.TextRun textRun = (global::net.obteren.format.drawingml.Drawing.TextRun)arrayLists1.get(j);
                    // Run sizes are divided by 100 with integer division, so 1200 gives 12 and
                    // 1250 also gives 12.
                    int size1 = textRun.getSize() / 100;
                    global::java.lang.Integer sizeKey = global::java.lang.Integer.valueOf(size1);
                    // The map caches one Font per size, so runs of equal size share a font.
                    // maxSize is the largest size seen; it only needs updating when a new size is
                    // added, because repeated sizes cannot raise it.
                    if (!size.containsKey(sizeKey)) {
                        global::java.awt.Font font = new global::java.awt.Font("Helvetica", 0, size1);
                        size.put(sizeKey, font);
                        if (maxSize < size1) {
                            maxSize = size1;
                        }
                    }
                }
            }
            graphic2D.setColor(global::java.awt.Color.black);
            for (int k = 0; k < arrayLists.size(); k++) {
                global::java.util.ArrayList arrayLists2 = (global::java.util.ArrayList)arrayLists.get(k);
                float gap = 3f;
                float penX = (float)((double)left + (double)gap);
                float baseline = (float)((double)top + maxSize * (double)(k + 1));
                for (int l = 0; l < arrayLists2.size(); l++) {
                    global::net.obteren.format.drawingml.Drawing.TextRun textRun1 = (global::net.obteren.format.drawingml.Drawing.TextRun)arrayLists2.get(l);
                    int size2 = textRun1.getSize() / 100;
                    global::java.lang.Integer sizeKey = global::java.lang.Integer.valueOf(size2);
                    // The lookup always succeeds, because the first pass added a font for every
                    // size that can occur here.
                    graphic2D.setFont((global::java.awt.Font)size.get(sizeKey));
                    string text = textRun1.getText();
                    global::java.awt.font.FontRenderContext fontRenderContext = graphic2D.getFontRenderContext();
                    global::java.awt.Font font1 = graphic2D.getFont();
                    global::java.awt.font.TextLayout textLayout = new global::java.awt.font.TextLayout(text, font1, fontRenderContext);
                    global::java.awt.geom.Rectangle2D bounds = textLayout.getBounds();
                    textLayout.draw(graphic2D, penX, baseline);
                    // The pen advances by the run's visual bounds plus the 3-pixel gap. For
                    // example, with left 10 the first run starts at 13, and a run 40 wide moves
                    // the next one to 56.
                    penX = (float)((double)penX + (bounds.getWidth() + (double)gap));
                }
            }
        }

		/// <summary>
		/// Builds the picture's outline from its shape type's path commands: "m" moves, "l" draws
		/// lines to absolute points, "r" draws lines by relative offsets, and "x" closes to the
		/// last move point. Any other command is ignored. The returned list holds the GeneralPath
		/// at index 0, followed by Arrow objects in the order they were created. Before any "m",
		/// the move point and pen start at (0,0).
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            160, 119, 134, 103, 135, 134, 136, 110, 174, 104, 113, 112, 137, 110, 111, 143, 
            143, 127, 0, 113, 100, 132, 112, 178, 110, 100, 166, 104, 136, 138, 108, 149, 
            117, 245, 42, 237, 90, 110, 234, 26, 235, 109})]
        private static global::java.util.ArrayList makePath(global::net.obteren.format.drawingml.Picture picture, float width, float height) {
            global::java.util.ArrayList arrayLists = new global::java.util.ArrayList();
            global::net.obteren.format.drawingml.Picture.ShapeType shapeType = picture.getShapeType();
            global::net.obteren.format.drawingml.Picture.Shape shape = picture.getShape();
            global::java.awt.geom.GeneralPath generalPath = new global::java.awt.geom.GeneralPath();
            arrayLists.add(generalPath);
            float moveX = 0f;
            float moveY = 0f;
            float penX = 0f;
            float penY = 0f;
            global::java.util.ArrayList path = shapeType.getPath();
            for (int i = 0; i < path.size(); i++) {
                global::net.obteren.format.drawingml.Picture.PathCommand pathCommand = (global::net.obteren.format.drawingml.Picture.PathCommand)path.get(i);
                string command = pathCommand.getCommand();
                if (command == "m") {
                    // Param values are fractions of the shape box; for example, 0.5 with width 200
                    // gives x = 100. The last move point (moveX, moveY) is kept so that "x" can
                    // close back to it.
                    moveX = (float)(pathCommand.getParam(0, true) * width);
                    moveY = (float)(pathCommand.getParam(1, false) * height);
                    generalPath.moveTo(moveX, moveY);
                    penX = moveX;
                    penY = moveY;
                }
                else {
                    if (command == "l" || command == "r") {
                        // Parameters come in (x, y) pairs, so a command with 6 parameters draws
                        // three segments. prevX and prevY remember where each segment begins, for
                        // the end arrow.
                        for (int j = 0; j < pathCommand.getParamCount(); j = j + 2) {
                            float prevX = penX;
                            float prevY = penY;
                            float pointX = (float)(pathCommand.getParam(j, true) * width);
                            float pointY = (float)(pathCommand.getParam(j + 1, false) * height);
                            if (command == "l") {
                                penX = pointX;
                                penY = pointY;
                            }
                            else {
                                // For "r", each point is an offset from the current pen position
                                // (prevX, prevY). The summed value is what carries into the
                                // next pair.
                                penX = (float)(prevX + pointX);
                                penY = (float)(prevY + pointY);
                            }
                            generalPath.lineTo(penX, penY);
                            // A start arrow is made for the first pair of each "l" or "r" command.
                            // Its tip is placed at the last move point, and it is aimed from the
                            // first point the line reaches.
                            if (shape.getStartArrow() != null && j == 0) {
                                arrayLists.add(ImageGraphics.createArrow(penX, penY, moveX, moveY, true));
                            }
                            // An end arrow is made only for the last pair of each command. Its tip
                            // is at that segment's end, and it is aimed along the segment from
                            // prevX, prevY.
                            if (shape.getEndArrow() != null && j == pathCommand.getParamCount() - 2) {
                                arrayLists.add(ImageGraphics.createArrow(prevX, prevY, penX, penY, false));
                            }
                        }
                    }
                    else if (command == "x") {
                        // Closing draws a segment back to the last move point and moves the pen
                        // there, so a following "r" counts its offsets from the move point.
                        generalPath.lineTo(moveX, moveY);
                        penX = moveX;
                        penY = moveY;
                    }
                }
            }
            return arrayLists;
        }

		/// <summary>
		/// Rotates about the arrow tip for the draw and then restores the transform, so later
		/// draws on this Graphics2D are not rotated and the two arrows rotate independently.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            160, 114, 122, 110})]
        private static void drawArrow(global::java.awt.Graphics2D graphic2D, ImageGraphics.Arrow arrow) {
            // The current transform already contains the 8-pixel translation from render, so the
            // rotation is added on top of it and the arrow lands in the same space as the path.
            global::java.awt.geom.AffineTransform affineTransform = graphic2D.getTransform();
            graphic2D.rotate(arrow.angle, arrow.x, arrow.y);
            graphic2D.draw(arrow.path);
            graphic2D.setTransform(affineTransform);
        }
        
        /// <summary>
        /// Holds one arrowhead: an open two-segment path built in unrotated position, plus the
        /// angle and tip point used to rotate it into place.
        /// </summary>
        [global::IKVM.Attributes.InnerClassAttribute((string)null, (global::IKVM.Attributes.Modifiers)10)]
        internal class Arrow : global::java.lang.Object
        {
            /// <summary>
            /// Arrow length in pixels; createArrow uses the same value 8 directly, and render's
            /// 8-pixel margin matches it.
            /// </summary>
            public const float length = 8f;

            /// <summary>
            /// Half-width to length ratio; 8 times 0.5 gives the 4-pixel wing offset that
            /// createArrow uses directly.
            /// </summary>
            public const float ratio = 0.5f;

            /// <summary>
            /// The arrowhead outline, drawn as a stroke and never filled.
            /// </summary>
            public global::java.awt.geom.Path2D.Float path;

            /// <summary>
            /// Rotation in radians from atan2, applied about (x, y).
            /// </summary>
            public double angle;

            /// <summary>
            /// Tip x coordinate, which is also the rotation centre.
            /// </summary>
            public float x;

            /// <summary>
            /// Tip y coordinate, which is also the rotation centre.
            /// </summary>
            public float y;


            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            26, 104, 107})]
            public Arrow() {
                // An empty path is created up front so that createArrow can append to it at once.
                this.path = new global::java.awt.geom.Path2D.Float();
            }
        }

		/// <summary>
		/// Mirrors the image according to the flip string: "x" mirrors left to right, "y" mirrors
		/// top to bottom, and "xy" or "yx" apply both in the order written. An empty string or any
		/// other value returns the image unchanged. Each flip yields a new image, not a change to
		/// the input.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            160, 78, 104, 130, 109, 106, 109, 106, 109, 104, 138, 109, 104, 168})]
        private static global::java.awt.image.BufferedImage flipImage(global::java.awt.image.BufferedImage img, string flip) {
            if (flip.Length == 0) {
                return img;
            }
            if (flip == "x") {
                img = ImageGraphics.flipGraphicsAlongYAxis(img);
            }
            else if (flip == "y") {
                img = ImageGraphics.flipGraphicsAlongXAxis(img);
            }
            else if (flip == "xy") {
                img = ImageGraphics.flipGraphicsAlongYAxis(img);
                img = ImageGraphics.flipGraphicsAlongXAxis(img);
            }
            else if (flip == "yx") {
                img = ImageGraphics.flipGraphicsAlongXAxis(img);
                img = ImageGraphics.flipGraphicsAlongYAxis(img);
            }
            return img;
        }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            160, 107, 116, 116, 104})]
        private static global::java.awt.image.BufferedImage flipGraphicsAlongYAxis(global::java.awt.image.BufferedImage img) {
            // A scale of -1 on x followed by a shift of -width maps each x to width - x; for
            // example, with width 100, x 10 becomes 90. This mirrors the image left to right.
            global::java.awt.geom.AffineTransform instanceX = global::java.awt.geom.AffineTransform.getScaleInstance(-1, 1);
            instanceX.translate(-img.getWidth(null), (double)0f);
            // Type 1 is AffineTransformOp.TYPE_NEAREST_NEIGHBOR. Since the mirror maps pixels one
            // to one, no interpolation is needed. A null destination makes filter create the new
            // image.
            global::java.awt.image.AffineTransformOp affineTransformOp = new global::java.awt.image.AffineTransformOp(instanceX, 1);
            return affineTransformOp.filter(img, null);
        }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            160, 99, 116, 116, 104})]
        private static global::java.awt.image.BufferedImage flipGraphicsAlongXAxis(global::java.awt.image.BufferedImage img) {
            // This is the vertical counterpart of the left-right mirror: each y maps to height -
            // y, so with height 50, y 5 becomes 45.
            global::java.awt.geom.AffineTransform instanceX = global::java.awt.geom.AffineTransform.getScaleInstance(1, -1);
            instanceX.translate((double)0f, -img.getHeight(null));
            global::java.awt.image.AffineTransformOp affineTransformOp = new global::java.awt.image.AffineTransformOp(instanceX, 1);
            return affineTransformOp.filter(img, null);
        }

		/// <summary>
		/// Builds an arrowhead with its tip at (toX, toY) and its wings 8 pixels along the x axis
		/// and 4 pixels above and below. A start arrow's wings lie on the +x side and an end
		/// arrow's on the -x side. The angle is then chosen so that, after rotation about the tip,
		/// the wings lie along the line. For example, an end arrow from (0,0) to (10,0) has angle
		/// 0, and its wings sit at (2,-4) and (2,4), behind the tip.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            159, 68, 131, 134, 152, 117, 111, 149, 114, 146, 112, 104, 136})]
        private static ImageGraphics.Arrow createArrow(float fromX, float fromY, float toX, float toY, bool isStart) {
            ImageGraphics.Arrow arrow = new ImageGraphics.Arrow();
            float single = (float)((double)toX + 8);
            if (!isStart) {
                single = (float)((double)toX - 8);
            }
            arrow.path.moveTo(single, (float)((double)toY - 4));
            arrow.path.lineTo(toX, toY);
            arrow.path.lineTo(single, (float)((double)toY + 4));
            // For a start arrow the direction runs from the tip back toward the from point, which
            // is where its +x wings must face. For an end arrow it runs from the from point to the
            // tip, keeping its -x wings behind.
            single = (float)((double)fromX - (double)toX);
            if (!isStart) {
                single = (float)((double)toX - (double)fromX);
            }
            float length = (float)((double)fromY - (double)toY);
            if (!isStart) {
                length = (float)((double)toY - (double)fromY);
            }
            arrow.angle = global::java.lang.Math.atan2((double)length, (double)single);
            arrow.x = toX;
            arrow.y = toY;
            return arrow;
        }

		/// <summary>
		/// Sets the Graphics2D colour from the fill's RGBA components; a null fill leaves the
		/// current colour unchanged. The colour stays set for everything drawn afterwards on the
		/// same Graphics2D.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
            161, 20, 99, 103, 127, 4, 137})]
        private static void setFill(global::net.obteren.format.drawingml.Drawing.SolidFill fill, global::java.awt.Graphics2D graphic2D) {
            if (fill != null) {
                global::net.obteren.format.drawingml.Drawing.RgbColor color = fill.getColor();
                global::java.awt.Color color1 = new global::java.awt.Color(color.getR(), color.getG(), color.getB(), color.getA());
                graphic2D.setColor(color1);
            }
        }


        /// <summary>
        /// The public constructor takes no arguments and sets up no state; all real work is in the
        /// static methods.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(32)]
        public ImageGraphics() {
        }


    }
}
