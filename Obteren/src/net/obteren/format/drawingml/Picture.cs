/*
 * Builds an in-memory model of one VML drawing inside a WordprocessingML picture by feeding the
 * XML to a callback parser, which calls handle on whatever object the previous call returned.
 * Shape elements become a single Shape (or Rectangle, RoundRectangle, Oval or Line) held by the
 * Picture. Shapetype elements become ShapeType templates stored in the DocHeader's shape type map,
 * which every Picture built with the same header shares. Geometry is read lazily: position and
 * size come from the shape's Style string, and path parameters are resolved on request through
 * formulas, adj values and coordsize. Attribute text is stored raw and only converted to pixels,
 * colours or numbers when a getter is called.
 */
#pragma warning disable 108

namespace net.obteren.format.drawingml {

    /// <summary>
    /// Every piece of state is filled in by the constructor's parse run, so a Picture is complete
    /// as soon as it is constructed; afterwards only lookups into the shared shape type map can
    /// change what getShapeType returns.
    /// </summary>
    public class Picture : global::java.lang.Object, global::net.obteren.format.drawingml.Parsable {

        public Picture(string xml, global::net.obteren.document.DocHeader docHeader) {
            
            // Assigned before parsing because handle writes every shapetype it meets into
            // docHeader.getShapeTypes() during the parse; if the header were still null at that
            // point the first shapetype would fail.
            this.docHeader = docHeader;
            // The parse runs to completion inside the constructor and calls back into handle on
            // this instance; when it returns, shape holds the last VML shape element seen, or is
            // still null if there was none.
            new global::net.obteren.format.drawingml.Parser().parse(xml, this);
        }
        
        /// <summary>
        /// May be null when the markup held no VML shape element; the runtime class (Line, Oval,
        /// Rectangle, RoundRectangle or plain Shape) tells which element produced it.
        /// </summary>
        public virtual global::net.obteren.format.drawingml.Picture.Shape getShape() {
            return shape;
        }
        
        /// <summary>
        /// The lookup is repeated on every call rather than cached, so it sees any shapetype added
        /// to the shared header map later, including one registered by another Picture that uses
        /// the same DocHeader.
        /// </summary>
        public virtual global::net.obteren.format.drawingml.Picture.ShapeType getShapeType() {
            if (shape == null) {
                return null;
            }
            else {
                string name = shape.getType();
                // A type reference is stored without its leading '#', so it matches the shapetype
                // id directly.
                if (name != null && global::java.lang.String.instancehelper_length(name) > 0) {
                    // The map returns null for an id that was never registered, so an unknown type
                    // yields null just like a missing one.
                    return (global::net.obteren.format.drawingml.Picture.ShapeType)docHeader.getShapeTypes().get(name);
                }
                return null;
            }
        }
        
        /// <summary>
        /// Copies only the attributes that are present, so an absent attribute leaves the Shape
        /// default in place: false for nofill and noStroke, and a null string that the colour and
        /// weight getters later turn into their defaults.
        /// </summary>
        private void readCommonShapeAttrs(global::net.obteren.format.drawingml.Picture.Shape shape, global::net.obteren.env.xml.TinyElement element) {
            if (element.containsAttribute("style")) {
                shape.setStyle(element.getAttribute("style"));
            }
            if (element.containsAttribute("strokeweight")) {
                shape.setStrokeWeight(element.getAttribute("strokeweight"));
            }
            if (element.containsAttribute("strokecolor")) {
                shape.setStrokeColor(element.getAttribute("strokecolor"));
            }
            if (element.containsAttribute("fillcolor")) {
                shape.setFillColor(element.getAttribute("fillcolor"));
            }
            if (element.containsAttribute("filled")) {
                // Only the exact text "f" turns fill off; "t", "true", "false" or any other value
                // all give false, so filled="false" still leaves the shape filled.
                shape.setNoFill(global::java.lang.String.instancehelper_equals(element.getAttribute("filled"), "f"));
            }
            if (element.containsAttribute("stroked")) {
                shape.setNoStroke(global::java.lang.String.instancehelper_equals(element.getAttribute("stroked"), "f"));
            }
        }
        
        /// <summary>
        /// True only when the current shape names a registered shapetype whose path attribute
        /// produced at least one command; a shapetype without a path attribute keeps an empty list
        /// and so gives false.
        /// </summary>
        public virtual bool hasPath() {
            global::net.obteren.format.drawingml.Picture.ShapeType st = getShapeType();
            return st != null && st.getPath().size() > 0;
        }
        
        /// <summary>
        /// This is the parser callback. Returning a Parsable routes the element's children to it,
        /// and null means the children are ignored. Each VML shape element replaces this.shape, so
        /// only the last one survives.
        /// </summary>
        public virtual global::net.obteren.format.drawingml.Parsable handle(global::net.obteren.format.drawingml.Parser parser, global::net.obteren.env.xml.TinyElement elem, global::net.obteren.format.drawingml.QualifiedName name) {
            // Returning this for pict keeps the drawing's VML children coming back to this
            // handler; any other element in this namespace gets null, so nothing below it is
            // examined.
            if (global::java.lang.String.instancehelper_equals(name.uri, "http://schemas.openxmlformats.org/wordprocessingml/2006/main")) {
                if (global::java.lang.String.instancehelper_equals(name.localName, "pict")) {
                    return (global::net.obteren.format.drawingml.Parsable)(object)this;
                }
                return null;
            }
            if (global::java.lang.String.instancehelper_equals(name.uri, "urn:schemas-microsoft-com:vml")) {
                if (global::java.lang.String.instancehelper_equals(name.localName, "shape")) {
                    shape = new global::net.obteren.format.drawingml.Picture.Shape();
                    readCommonShapeAttrs(shape, elem);
                    // Only the plain shape element records a type, so getShapeType and hasPath can
                    // find a template only when the last shape seen was a v:shape; rect,
                    // roundrect, oval and line always leave type null.
                    if (elem.containsAttribute("type")) {
                        shape.setType(elem.getAttribute("type"));
                    }
                    // Only a plain shape receives its children, which means only it can pick up
                    // stroke arrows.
                    return shape;
                }
                if (global::java.lang.String.instancehelper_equals(name.localName, "shapetype")) {
                    // The id is the key under which the template is stored below and the value a
                    // shape's type attribute must match after its '#' is stripped.
                    string id = elem.getAttribute("id");
                    global::net.obteren.format.drawingml.Picture.ShapeType st = new global::net.obteren.format.drawingml.Picture.ShapeType();
                    // The path is tokenized right away, but each PathCommand reads coordsize only
                    // when getParam is called, so it does not matter that coordsize is set after
                    // the path here.
                    if (elem.containsAttribute("path")) {
                        st.setPath(elem.getAttribute("path"));
                    }
                    // Adj values are kept as text in attribute order; "#0" in a formula or path
                    // refers to the first of them.
                    if (elem.containsAttribute("adj")) {
                        st.setAdjParams(elem.getAttribute("adj"));
                    }
                    if (elem.containsAttribute("coordsize")) {
                        st.setCoordSize(elem.getAttribute("coordsize"));
                    }
                    if (elem.containsAttribute("filled")) {
                        st.setNoFill(global::java.lang.String.instancehelper_equals(elem.getAttribute("filled"), "f"));
                    }
                    if (elem.containsAttribute(""
                        + "fillcolor")) {
                        global::net.obteren.env.TRAP.trap();
                        // These fill and stroke settings stay on the ShapeType; the shape's own
                        // getters read only the shape's own attributes.
                        st.setFillColor(elem.getAttribute("fillcolor"));
                    }
                    if (elem.containsAttribute("stroked")) {
                        global::net.obteren.env.TRAP.trap();
                        st.setNoStroke(global::java.lang.String.instancehelper_equals(elem.getAttribute("stroked"), "f"));
                    }
                    if (elem.containsAttribute("strokecolor")) {
                        global::net.obteren.env.TRAP.trap();
                        st.setStrokeColor(elem.getAttribute("strokecolor"));
                    }
                    if (elem.containsAttribute("strokeweight")) {
                        global::net.obteren.env.TRAP.trap();
                        st.setStrokeWeight(elem.getAttribute("strokeweight"));
                    }
                    // The template is registered under its id in the document header, where
                    // getShapeType finds it through the shape's type attribute; a later shapetype
                    // with the same id replaces an earlier one.
                    docHeader.getShapeTypes().put(id, st);
                    // Returning the template routes the shapetype's children to ShapeType.handle,
                    // which is how the formulas element and its f entries are collected.
                    return st;
                }
                if (global::java.lang.String.instancehelper_equals(name.localName, "roundrect")) {
                    // Without an arcsize attribute the rounded rectangle keeps the 20 percent
                    // default set by its constructor.
                    shape = new global::net.obteren.format.drawingml.Picture.RoundRectangle();
                    readCommonShapeAttrs(shape, elem);
                    if (elem.containsAttribute("arcsize")) {
                        ((global::net.obteren.format.drawingml.Picture.RoundRectangle)shape).setArcSize(elem.getAttribute("arcsize"));
                    }
                }
                else if (global::java.lang.String.instancehelper_equals(name.localName, "rect")) {
                    shape = new global::net.obteren.format.drawingml.Picture.Rectangle();
                    readCommonShapeAttrs(shape, elem);
                }
                else if (global::java.lang.String.instancehelper_equals(name.localName, "oval")) {
                    shape = new global::net.obteren.format.drawingml.Picture.Oval();
                    readCommonShapeAttrs(shape, elem);
                }
                else if (global::java.lang.String.instancehelper_equals(name.localName, (object)"li"
                    + "ne")) {
                    // The from and to attributes are stored as raw text and parsed again on every
                    // coordinate getter call.
                    shape = new global::net.obteren.format.drawingml.Picture.Line();
                    readCommonShapeAttrs(shape, elem);
                    if (elem.containsAttribute("from")) {
                        ((global::net.obteren.format.drawingml.Picture.Line)shape).setFrom(elem.getAttribute("from"));
                    }
                    if (elem.containsAttribute("to")) {
                        ((global::net.obteren.format.drawingml.Picture.Line)shape).setTo(elem.getAttribute("to"));
                    }
                }
                // Rect, roundrect, oval and line return null, so their children, including the
                // stroke arrowheads, are not handled.
                return null;
            }
            // Elements in any other namespace get null, so their subtrees are skipped entirely.
            return null;
        }
        
        /// <summary>
        /// A Line can report a negative width, which passes through unchanged; for example a shape
        /// width of 12.7 becomes 12 and -3.4 becomes -3.
        /// </summary>
        public virtual int getWidth() {
            if (shape == null) {
                return (int)(global::System.Int64)(0);
            }
            // Width and height are truncated toward zero to whole pixels. f2i maps NaN to 0 and
            // clamps values outside the int range.
            return global::IKVM.Runtime.ByteCodeHelper.f2i(shape.getWidth());
        }
        
        /// <summary>
        /// Same rules as getWidth: 0 without a shape, otherwise the shape's height in pixels
        /// truncated toward zero.
        /// </summary>
        public virtual int getHeight() {
            if (shape == null) {
                return (int)(global::System.Int64)(0);
            }
            return global::IKVM.Runtime.ByteCodeHelper.f2i(shape.getHeight());
        }
        
        /// <summary>
        /// Shared with every other Picture built from the same header; it holds the shapetype
        /// registry that handle writes to and getShapeType reads from.
        /// </summary>
        private global::net.obteren.document.DocHeader docHeader;
        /// <summary>
        /// Holds the last VML shape element parsed; earlier ones are discarded when handle replaces
        /// it.
        /// </summary>
        private global::net.obteren.format.drawingml.Picture.Shape shape;
        
        /// <summary>
        /// One eqn entry of a ShapeType, kept as text and evaluated on demand; its parameters are
        /// resolved through the owning ShapeType, so results depend on that template's adj values,
        /// coordsize and other formulas.
        /// </summary>
        public class Formula : global::java.lang.Object {
            
            /// <summary>
            /// Turns one token into numeric text for evaluate to parse. Adj references return the
            /// raw adj text, formula references the other formula's rounded result, and "height"
            /// and "width" the coordsize extents; any other token is returned unchanged, so a
            /// literal such as "10800" passes straight through while a word not listed here reaches
            /// parseDouble and throws NumberFormatException.
            /// </summary>
            private string evaluateParam(string s) {
                if (global::java.lang.String.instancehelper_startsWith(s, "#")) {
                    // The text after the '#' must be a decimal integer; "#a" makes parseInt throw.
                    // The index is zero-based, so "#1" is the second adj value.
                    int adjParamIndex = global::java.lang.Integer.parseInt(global::java.lang.String.instancehelper_substring(s, (int)(global::System.Int64)(1)));
                    return st.getAdjParam(adjParamIndex);
                }
                else if (global::java.lang.String.instancehelper_startsWith(s, "@")) {
                    int formulaIndex = global::java.lang.Integer.parseInt(global::java.lang.String.instancehelper_substring(s, (int)(global::System.Int64)(1)));
                    // This recursion is what the evaluating flag on each formula guards against.
                    return st.getFormula(formulaIndex).evaluate();
                }
                else if (global::java.lang.String.instancehelper_equals(s, "height")) {
                    // "height" maps to the second coordsize entry and "width" to the first; with
                    // coordsize "21600,10800", "height" gives "10800" and "width" gives "21600".
                    return global::java.lang.String.valueOf((int)(global::System.Int64)(st.getCoordSizeY()));
                }
                else if (global::java.lang.String.instancehelper_equals(s, "width")) {
                    return global::java.lang.String.valueOf((int)(global::System.Int64)(st.getCoordSizeX()));
                }
                else {
                    return s;
                }
            }
            
            /// <summary>
            /// Nothing is cached: each call recomputes the whole chain, so a formula used by
            /// several others is evaluated once per use, and results always reflect the template's
            /// current adj values.
            /// </summary>
            public virtual string evaluate() {
                // A formula that refers back to itself through "@n" would recurse until the stack
                // overflows; this flag turns that into an IllegalStateException instead.
                if (evaluating) {
                    throw new global::java.lang.IllegalStateException("circular formula reference");
                }
                // Set before any parameter is resolved, so a reference that leads back here,
                // directly or through other formulas, finds the flag raised.
                evaluating = true;
                // The finally block clears the flag even when parsing or an index lookup throws,
                // so one failed evaluation does not make later calls report a circular reference.
                try {
                    // The equation must hold a space after the function name; with none, indexOf
                    // returns -1 and substring throws. Example: "sum #0 0 @1" gives func "sum" and
                    // rest "#0 0 @1".
                    int sindex = global::java.lang.String.instancehelper_indexOf(equation, (int)(global::System.Int64)(32));
                    string func = global::java.lang.String.instancehelper_substring(equation, (int)(global::System.Int64)(0), sindex);
                    string rest = global::java.lang.String.instancehelper_substring(equation, (int)(global::System.Int64)(sindex + 1));
                    // Tokens come from single spaces, and split keeps empty fields, so two spaces
                    // in a row produce an empty token; evaluateParam returns it unchanged and
                    // parseDouble then throws.
                    global::java.util.ArrayList tokens = new global::java.util.ArrayList();
                    global::net.obteren.format.drawingml.Picture.ShapeType.split(rest, ' ', tokens);
                    double v = 0;
                    // val uses only the first token and ignores any others; "val #2" returns the
                    // third adj value rounded, for example "5400.6" gives "5401".
                    if (global::java.lang.String.instancehelper_equals(func, "val")) {
                        string param = (string)tokens.get((int)(global::System.Int64)(0));
                        v = (double)global::java.lang.Double.parseDouble(evaluateParam(param));
                    }
                    else if (global::java.lang.String.instancehelper_equals(func, "sum")) {
                        // sum and prod need at least three tokens; with fewer, the list lookup
                        // throws an IndexOutOfBoundsException.
                        string p1 = (string)tokens.get((int)(global::System.Int64)(0));
                        string p2 = (string)tokens.get((int)(global::System.Int64)(1));
                        string p3 = (string)tokens.get((int)(global::System.Int64)(2));
                        // "sum a b c" means a + b - c. Example: with #0 = 5400, "sum #0 0 10800"
                        // gives -5400.
                        v = (double)(global::java.lang.Double.parseDouble(evaluateParam(p1)) + global::java.lang.Double.parseDouble(evaluateParam(p2)) - global::java.lang.Double.parseDouble(evaluateParam(p3)));
                    }
                    else if (global::java.lang.String.instancehelper_equals(func, "prod")) {
                        // Arguments are resolved left to right, and each may itself be a formula
                        // reference that is evaluated fully before the next argument.
                        string p1 = (string)tokens.get((int)(global::System.Int64)(0));
                        string p2 = (string)tokens.get((int)(global::System.Int64)(1));
                        string p3 = (string)tokens.get((int)(global::System.Int64)(2));
                        // "prod a b c" means a * b / c. Example: "prod 21600 1 2" gives 10800. A
                        // zero third argument yields infinity or NaN rather than an exception,
                        // since this is double arithmetic.
                        v = (double)global::java.lang.Double.parseDouble(evaluateParam(p1)) * global::java.lang.Double.parseDouble(evaluateParam(p2)) / global::java.lang.Double.parseDouble(evaluateParam(p3));
                    }
                    // The result is rounded to a whole number and returned as text, so chained
                    // formulas only ever see integers. Example: 2.5 gives "3". An unknown function
                    // name leaves v at 0 and returns "0".
                    return global::java.lang.String.valueOf(global::java.lang.Math.round(v));
                }
                finally {
                    evaluating = false;
                }
            }
            
            /// <summary>
            /// The equation is not checked here; malformed text only fails when evaluate is first
            /// called.
            /// </summary>
            public Formula(string @equation, global::net.obteren.format.drawingml.Picture.ShapeType st) {
                
                this.equation = @equation;
                this.st = st;
            }
            
            private string equation;
            private global::net.obteren.format.drawingml.Picture.ShapeType st;
            /// <summary>
            /// Per-formula recursion guard; it is true only while this formula's own evaluate call
            /// is on the stack.
            /// </summary>
            private bool evaluating;
        }
        
        /// <summary>
        /// A straight segment whose endpoints come from from and to attributes written as "x,y"
        /// lengths, for example "10pt,20pt"; position and size are derived from those two points
        /// instead of the style.
        /// </summary>
        public class Line : global::net.obteren.format.drawingml.Picture.Shape {
            
            public Line() {
            }
            
            /// <summary>
            /// Stored as is; a line element without a from attribute leaves this null.
            /// </summary>
            public virtual void setFrom(string value) {
                fromValue = value;
            }
            
            public virtual void setTo(string value) {
                toValue = value;
            }
            
            /// <summary>
            /// A point without a comma counts as 0. A null point, meaning the attribute was never
            /// set, throws in indexOf.
            /// </summary>
            private float readXValue(string point) {
                // The x coordinate is the text before the first comma, so "10pt,20pt" passes
                // "10pt" to Length.parse.
                int commaIndex = global::java.lang.String.instancehelper_indexOf(point, (int)(global::System.Int64)(44));
                if (commaIndex == -(int)(global::System.Int64)(1)) {
                    return 0;
                }
                return (float)net.obteren.format.drawingml.Length.parse(global::java.lang.String.instancehelper_substring(point, (int)(global::System.Int64)(0), commaIndex)).toPixels();
            }
            
            private float readYValue(string point) {
                int commaIndex = global::java.lang.String.instancehelper_indexOf(point, (int)(global::System.Int64)(44));
                if (commaIndex == -(int)(global::System.Int64)(1)) {
                    return 0;
                }
                // The y coordinate is everything after the first comma, so "1,2,3" passes "2,3" to
                // Length.parse.
                return (float)net.obteren.format.drawingml.Length.parse(global::java.lang.String.instancehelper_substring(point, commaIndex + (int)(global::System.Int64)(1))).toPixels();
            }
            
            /// <summary>
            /// Each getter reparses the stored point; nothing is cached between calls.
            /// </summary>
            public virtual float getFromX() {
                return readXValue(this.fromValue);
            }
            
            public virtual float getFromY() {
                return readYValue(this.fromValue);
            }
            
            public virtual float getToX() {
                return readXValue(this.toValue);
            }
            
            public virtual float getToY() {
                return readYValue(this.toValue);
            }
            
            public override global::net.obteren.format.drawingml.Parsable handle(global::net.obteren.format.drawingml.Parser parser, global::net.obteren.env.xml.TinyElement elem, global::net.obteren.format.drawingml.QualifiedName name) {
                return null;
            }
            
            /// <summary>
            /// A line's position is its "from" point, and its size is "to" minus "from". That size
            /// is negative when "to" lies left of or above "from".
            /// </summary>
            public override float getX() {
                return getFromX();
            }
            
            public override float getY() {
                return getFromY();
            }
            
            public override float getWidth() {
                // For example, a from x of 10 pixels and a to x of 4 pixels gives a width of -6.
                return (float)(double)(getToX() - getFromX());
            }
            
            public override float getHeight() {
                return (float)(double)(getToY() - getFromY());
            }
            
            private string fromValue;
            private string toValue;
        }
        
        /// <summary>
        /// An ellipse placed and sized by its style string; it reads only the attributes common to
        /// all shapes.
        /// </summary>
        public class Oval : global::net.obteren.format.drawingml.Picture.Shape {
            
            public Oval() {
            }
            
            public override global::net.obteren.format.drawingml.Parsable handle(global::net.obteren.format.drawingml.Parser parser, global::net.obteren.env.xml.TinyElement elem, global::net.obteren.format.drawingml.QualifiedName name) {
                return null;
            }
        }
        
        /// <summary>
        /// One path command letter together with its raw parameter strings; it keeps the ShapeType
        /// so that formula and adj references can be resolved later, when getParam is called.
        /// </summary>
        public class PathCommand : global::java.lang.Object {
            
            public PathCommand(string c, global::net.obteren.format.drawingml.Picture.ShapeType st) {
                
                this.command = c;
                this.st = st;
                // setPath appends parameters in the order they appear after the command letter, so
                // index 0 is the first number written.
                this.@params = new global::java.util.ArrayList();
            }
            
            public virtual string getCommand() {
                return command;
            }
            
            /// <summary>
            /// The count includes "0" entries produced by empty fields between separators.
            /// </summary>
            public virtual int getParamCount() {
                return @params.size();
            }
            
            /// <summary>
            /// Converts a path parameter into a fraction of the shape's coordinate space. Note that
            /// isWidth chooses the X extent and otherwise the Y extent. Example: 10800 with a
            /// coordsize of "21600,21600" gives 0.5.
            /// </summary>
            public virtual float getParam(int i, bool isWidth) {
                int p = isWidth ? 1 : 0;
                // An index at or beyond getParamCount makes the list lookup throw.
                string param = (string)@params.get(i);
                float val;
                // Formula results are whole-number text such as "10800", so parseFloat always
                // receives an integer here unless the formula's result itself overflowed.
                if (global::java.lang.String.instancehelper_startsWith(param, "@")) {
                    int fIndex = global::java.lang.Integer.parseInt(global::java.lang.String.instancehelper_substring(param, (int)(global::System.Int64)(1)));
                    var f = st.getFormula(fIndex);
                    val = global::java.lang.Float.parseFloat(f.evaluate());
                }
                else if (global::java.lang.String.instancehelper_startsWith(param, "#")) {
                    // An adj value is used as written, without formula evaluation, so "#0" with an
                    // adj list of "5400" gives 5400.
                    int pIndex = global::java.lang.Integer.parseInt(global::java.lang.String.instancehelper_substring(param, (int)(global::System.Int64)(1)));
                    val = global::java.lang.Float.parseFloat(st.getAdjParam(pIndex));
                }
                else {
                    // Literals may be negative, for example "-50", since setPath keeps minus signs
                    // in the parameter text.
                    val = global::java.lang.Float.parseFloat(param);
                }
                // The ShapeType needs both coordsize entries; if either is missing or not an
                // integer, this throws. A zero extent gives an infinite or NaN result.
                int coordSize = p == 0 ? st.getCoordSizeY() : st.getCoordSizeX();
                // Float division by the int extent; for example "@3" evaluating to "5400" with a Y
                // extent of 21600 and isWidth false gives 0.25.
                return (float)(val / coordSize);
            }
            
            public virtual void addParam(string p) {
                @params.add(p);
            }
            
            private string command;
            private global::java.util.ArrayList @params;
            private global::net.obteren.format.drawingml.Picture.ShapeType st;
        }
        
        /// <summary>
        /// A rectangle placed and sized by its style string; it reads only the attributes common to
        /// all shapes.
        /// </summary>
        public class Rectangle : global::net.obteren.format.drawingml.Picture.Shape {
            
            public Rectangle() {
            }
            
            public override global::net.obteren.format.drawingml.Parsable handle(global::net.obteren.format.drawingml.Parser parser, global::net.obteren.env.xml.TinyElement elem, global::net.obteren.format.drawingml.QualifiedName name) {
                return null;
            }
        }
        
        /// <summary>
        /// A rectangle with rounded corners whose arc size is stored as a percentage, either the
        /// default or one converted from the arcsize attribute.
        /// </summary>
        public class RoundRectangle : global::net.obteren.format.drawingml.Picture.Shape {
            
            /// <summary>
            /// 20 percent is used when the element has no arcsize attribute.
            /// </summary>
            public RoundRectangle() {
                // The attribute, when present, overwrites this default through setArcSize after
                // the object is created.
                arcSize = DEFAULT_ARC_SIZE_PERCENTAGE;
            }
            
            public virtual void setArcSize(string value) {
                // The last character is always dropped before parsing, which assumes a unit
                // suffix. A value ending in "f" is in 65536ths and is divided by 655.36 to get a
                // percentage. Example: "13107f" becomes 20. A value of one character leaves an
                // empty string, and parsing it throws.
                arcSize = global::java.lang.Float.parseFloat(global::java.lang.String.instancehelper_substring(value, (int)(global::System.Int64)(0), global::java.lang.String.instancehelper_length(value) - (int)(global::System.Int64)(1)));
                // A value with any other final character is used as parsed; for example "30%"
                // becomes 30 without division.
                if (global::java.lang.String.instancehelper_endsWith(value, "f"
                    )) {
                    arcSize = arcSize / 655.36f;
                }
            }
            
            public override global::net.obteren.format.drawingml.Parsable handle(global::net.obteren.format.drawingml.Parser parser, global::net.obteren.env.xml.TinyElement elem, global::net.obteren.format.drawingml.QualifiedName name) {
                return null;
            }
            
            /// <summary>
            /// The percentage form, after any 65536ths conversion, for example 20 for both the
            /// default and "13107f".
            /// </summary>
            public virtual float getArcSize() {
                return this.arcSize;
            }
            
            private const float DEFAULT_ARC_SIZE_PERCENTAGE = 20f;
            private float arcSize;
        }
        
        /// <summary>
        /// The shape model for a plain VML shape element and the base of the other shape kinds;
        /// attribute text is stored raw and converted to pixels, colours or booleans by the
        /// getters.
        /// </summary>
        public class Shape : global::java.lang.Object, global::net.obteren.format.drawingml.Parsable {
            
            /// <summary>
            /// Shared by every shape; filled once by the static constructor with sixteen lowercase
            /// names, and only read afterwards.
            /// </summary>
            private static global::java.util.Map namedColors;
            
            /// <summary>
            /// Reads the style's margin-left as the x position in pixels; 0 when there is no style
            /// or no such property.
            /// </summary>
            public virtual float getX() {
                return readCoordinate("margin-left");
            }
            
            public virtual float getY() {
                return readCoordinate("margin-top");
            }
            
            /// <summary>
            /// Fill and stroke start enabled; readCommonShapeAttrs changes them only when a filled
            /// or stroked attribute is present.
            /// </summary>
            public Shape() {
                
                this.nofill = false;
                this.noStroke = false;
            }
            
            /// <summary>
            /// Strips the leading '#' of a reference such as "#_x0000_t32" so that the stored value
            /// matches the shapetype id.
            /// </summary>
            public virtual void setType(string type) {
                if (global::java.lang.String.instancehelper_startsWith(type, "#")) {
                    this.type = global::java.lang.String.instancehelper_substring(type, (int)(global::System.Int64)(1));
                }
                else {
                    this.type = type;
                }
            }
            
            public virtual void setStyle(string style) {
                // The style string is parsed into name and value pairs right away; a second call
                // replaces the earlier style completely.
                this.style = new global::net.obteren.format.drawingml.Picture.Style(style);
            }
            
            /// <summary>
            /// Kept as text; getStrokeWeight converts it to pixels on each call.
            /// </summary>
            public virtual void setStrokeWeight(string value) {
                this.strokeweight = value;
            }
            
            public virtual void setStrokeColor(string value) {
                this.strokecolor = value;
            }
            
            public virtual void setFillColor(string value) {
                this.fillcolor = value;
            }
            
            /// <summary>
            /// True means fill is turned off; readCommonShapeAttrs passes true only for the exact
            /// value "f".
            /// </summary>
            public virtual void setNoFill(bool value) {
                int p = value ? 1 : 0;
                this.nofill = p != 0;
            }
            
            public virtual void setNoStroke(bool noStroke) {
                int p = noStroke ? 1 : 0;
                this.noStroke = p != 0;
            }
            
            /// <summary>
            /// Line overrides the size getters to derive them from its endpoints; other shapes use
            /// the style's width and height.
            /// </summary>
            public virtual float getWidth() {
                return readCoordinate("width");
            }
            
            public virtual float getHeight() {
                return readCoordinate("height");
            }
            
            /// <summary>
            /// Null when no type attribute was read, which is always the case for rect, roundrect,
            /// oval and line.
            /// </summary>
            public virtual string getType() {
                return this.type;
            }
            
            /// <summary>
            /// Returns 0 when there is no style or when the property is absent, because
            /// Style.getValue returns "" rather than null.
            /// </summary>
            private float readCoordinate(string attr) {
                if (style == null) {
                    return 0;
                }
                else {
                    string st = this.style.getValue(attr);
                    if (global::java.lang.String.instancehelper_length(st) == 0) {
                        return 0;
                    }
                    // Length.parse handles the number and its unit; for example "width:72pt" sends
                    // "72pt" to it.
                    return (float)net.obteren.format.drawingml.Length.parse(st).toPixels();
                }
            }
            
            /// <summary>
            /// Only the first token is used, up to the first space. "#rrggbb" is decoded as hex,
            /// and a leading letter looks up a basic named colour case-insensitively. Anything
            /// unknown falls back to defcolor. Example: "#ff0000 [2]" gives red.
            /// </summary>
            public static global::java.awt.Color makeColor(string s, global::java.awt.Color defcolor) {
                if (s == null || global::java.lang.String.instancehelper_length(s) == 0) {
                    return defcolor;
                }
                int startIndex = 0;
                // Only the text up to the first space is used, so trailing notes such as " [2]"
                // are dropped.
                int endIndex = global::java.lang.String.instancehelper_indexOf(s, (int)(global::System.Int64)(32));
                if (endIndex == -(int)(global::System.Int64)(1)) {
                    endIndex = global::java.lang.String.instancehelper_length(s);
                }
                if ((short)global::java.lang.String.instancehelper_charAt(s, (int)(global::System.Int64)(0)) == '#') {
                    // Skipping the '#' and prefixing "0x" makes "#ff0000" decode as 0xff0000; a
                    // three-digit "#f00" is read as 0x000f00, a dark green, because no digit
                    // doubling is done.
                    startIndex++;
                    // Color.decode throws on text that is not hex, such as "#zz".
                    return global::java.awt.Color.decode("0x" + global::java.lang.String.instancehelper_substring(s, startIndex, endIndex));
                }
                else if (global::java.lang.Character.isLetter((int)global::java.lang.String.instancehelper_charAt(s, (int)(global::System.Int64)(0)))) {
                    // Lowercasing makes "Red" and "RED" match "red"; names outside the sixteen in
                    // the table, such as "orange", return defcolor.
                    string cName = global::java.lang.String.instancehelper_toLowerCase(global::java.lang.String.instancehelper_substring(s, startIndex, endIndex));
                    if (namedColors.containsKey(cName)) {
                        return (global::java.awt.Color)namedColors.get(cName);
                    }
                    return defcolor;
                }
                else {
                    // Values starting with a digit or symbol other than '#', such as "0" or
                    // "(none)", return defcolor.
                    return defcolor;
                }
            }
            
            /// <summary>
            /// Null until a stroke child element with a startarrow attribute is handled.
            /// </summary>
            public virtual string getStartArrow() {
                return this.startArrow;
            }
            
            /// <summary>
            /// True when either arrowhead attribute holds a non-empty value.
            /// </summary>
            public virtual bool hasArrows() {
                // An empty string counts the same as a missing value, so startarrow="" alone gives
                // false.
                return ((this.startArrow == null || global::java.lang.String.instancehelper_length(this.startArrow) <= 0) && (this.endArrow == null || global::java.lang.String.instancehelper_length(this.endArrow) <= 0) ? 0 : 1) != 0;
            }
            
            public virtual string getEndArrow() {
                return this.endArrow;
            }
            
            public virtual global::net.obteren.format.drawingml.Parsable handle(global::net.obteren.format.drawingml.Parser parser, global::net.obteren.env.xml.TinyElement elem, global::net.obteren.format.drawingml.QualifiedName name) {
                // Only stroke children are read; each present arrow attribute overwrites the
                // earlier value, so a second stroke element with only endarrow keeps the first
                // one's startarrow.
                if (global::java.lang.String.instancehelper_equals(name.uri, "urn:schemas-microsoft-com:vml") && global::java.lang.String.instancehelper_equals(name.localName, "stroke")) {
                    if (elem.containsAttribute("startarrow")) {
                        this.startArrow = elem.getAttribute("startarrow");
                    }
                    if (elem.containsAttribute("endarrow")) {
                        this.endArrow = elem.getAttribute("endarrow");
                    }
                }
                // Returning null means no grandchild of the shape is examined.
                return null;
            }
            
            /// <summary>
            /// Defaults to 1 when no weight was set. Otherwise the value is parsed as a length and
            /// converted to pixels.
            /// </summary>
            public virtual float getStrokeWeight() {
                // The default weight of 1 is already in pixels and skips Length.parse.
                if (this.strokeweight == null || global::java.lang.String.instancehelper_length(this.strokeweight) == 0) {
                    return 1;
                }
                else {
                    return (float)net.obteren.format.drawingml.Length.parse(this.strokeweight).toPixels();
                }
            }
            
            /// <summary>
            /// Black is used when no strokecolor was set or when the value is not recognised.
            /// </summary>
            public virtual global::java.awt.Color getStrokeColor() {
                return makeColor(this.strokecolor, global::java.awt.Color.black);
            }
            
            /// <summary>
            /// White is used when no fillcolor was set or when the value is not recognised.
            /// </summary>
            public virtual global::java.awt.Color getFillColor() {
                return makeColor(this.fillcolor, global::java.awt.Color.white);
            }
            
            public virtual bool isNoFill() {
                return this.nofill;
            }
            
            public virtual bool isNoStroke() {
                return this.noStroke;
            }
            
            /// <summary>
            /// Spaces are removed so that values such as "x y" compare as "xy".
            /// </summary>
            public virtual string getFlip() {
                // With a style but no flip property, getValue returns "" and the loop produces ""
                // as well.
                if (style == null) {
                    return "";
                }
                string flip = this.style.getValue("flip");
                global::java.lang.StringBuffer sb = new global::java.lang.StringBuffer();
                for (int i = (int)(global::System.Int64)(0); i < global::java.lang.String.instancehelper_length(flip); i++) {
                    if (global::java.lang.String.instancehelper_charAt(flip, i) != ' ') {
                        sb.append(global::java.lang.String.instancehelper_charAt(flip, i));
                    }
                }
                return sb.toString();
            }
            
            private string type;
            private global::net.obteren.format.drawingml.Picture.Style style;
            private string strokecolor;
            private string fillcolor;
            private bool nofill;
            private bool noStroke;
            private string strokeweight;
            private string startArrow;
            private string endArrow;
            
            /// <summary>
            /// Runs once before any Shape member is used, so makeColor always finds the table
            /// filled.
            /// </summary>
            static Shape() {
                namedColors = new global::java.util.HashMap();
                namedColors.put("black", global::java.awt.Color.decode("0x000000"));
                namedColors.put("silver", global::java.awt.Color.decode("0xC0C0C0"));
                namedColors.put("gray", global::java.awt.Color.decode("0x808080"));
                namedColors.put("white", global::java.awt.Color.decode("0xFFFFFF"));
                namedColors.put("maroon", global::java.awt.Color.decode("0x800000"));
                namedColors.put("red", global::java.awt.Color.decode("0xFF0000"));
                namedColors.put("purple", global::java.awt.Color.decode("0x800080"));
                namedColors.put("fuchsia", global::java.awt.Color.decode("0xFF00FF"));
                namedColors.put("green", global::java.awt.Color.decode("0x008000"));
                namedColors.put("lime", global::java.awt.Color.decode("0x00FF00"));
                namedColors.put("olive", global::java.awt.Color.decode("0x808000"));
                namedColors.put("yellow", global::java.awt.Color.decode("0xFFFF00"));
                namedColors.put("navy", global::java.awt.Color.decode("0x000080"));
                namedColors.put("blue", global::java.awt.Color.decode("0x0000FF"));
                namedColors.put("teal", global::java.awt.Color.decode("0x008080"));
                namedColors.put("aqua", global::java.awt.Color.decode("0x00FFFF"));
            }
        }
        
        /// <summary>
        /// A reusable template registered by id: it holds the parsed path commands, adj values,
        /// formulas and coordsize that shapes referring to it share.
        /// </summary>
        public class ShapeType : global::java.lang.Object, global::net.obteren.format.drawingml.Parsable {
            
            public virtual string getAdjParam(int i) {
                // Indices come straight from "#n" references; a reference beyond the parsed adj
                // list throws.
                return (string)adjParams.get(i);
            }
            
            /// <summary>
            /// Indices are zero-based positions among the f elements that carried an eqn attribute,
            /// in document order.
            /// </summary>
            public virtual global::net.obteren.format.drawingml.Picture.Formula getFormula(int i) {
                return (global::net.obteren.format.drawingml.Picture.Formula)formulas.get(i);
            }
            
            /// <summary>
            /// The coordsize text is reparsed on each call; "21600,21600" gives 21600, and a
            /// coordsize with a single entry makes this lookup throw.
            /// </summary>
            public virtual int getCoordSizeY() {
                return global::java.lang.Integer.parseInt((string)coordSize.get((int)(global::System.Int64)(1)));
            }
            
            public virtual int getCoordSizeX() {
                return global::java.lang.Integer.parseInt((string)coordSize.get((int)(global::System.Int64)(0)));
            }
            
            public virtual global::java.util.ArrayList getPath() {
                return this.path;
            }
            
            /// <summary>
            /// All four lists start empty, so getPath never returns null and hasPath can test its
            /// size directly.
            /// </summary>
            public ShapeType() {
                
                this.formulas = new global::java.util.ArrayList();
                this.path = new global::java.util.ArrayList();
                this.adjParams = new global::java.util.ArrayList();
                this.coordSize = new global::java.util.ArrayList();
                this.nofill = false;
                this.noStroke = false;
            }
            
            /// <summary>
            /// A single pass tokenizer. Letters that start a command (e, l, m, r, x) create a new
            /// PathCommand. Digits and minus signs accumulate into the current parameter, and space
            /// or comma ends it. Example: "m0,0l21600,0e" gives m(0,0), l(21600,0), e().
            /// </summary>
            public virtual void setPath(string path) {
                global::java.lang.StringBuffer currentParamValue = new global::java.lang.StringBuffer();
                bool paramSet = false;
                net.obteren.format.drawingml.Picture.PathCommand pc = null;
                // A parameter still pending when the string ends is never added. For example, a
                // trailing "l5,7" with no terminating letter keeps only "5".
                for (int index = 0; index < global::java.lang.String.instancehelper_length(path); index++) {
                    // Characters not listed in the switch, including digits, '-', '.', '#' and
                    // unlisted letters, fall to the default case and become part of the current
                    // parameter text.
                    char currChar = global::java.lang.String.instancehelper_charAt(path, index);
                    switch (currChar) {
                        case ' ':
                        case ',':
                            // An empty field between separators becomes "0", so ",," still
                            // produces a parameter. pc is null until the first command letter, so
                            // a path that begins with a number or a separator throws.
                            pc.addParam(currentParamValue.length() > 0 ? currentParamValue.toString() : "0");
                            currentParamValue = new global::java.lang.StringBuffer();
                            paramSet = false;
                            break;
                        case '@':
                            // "@" starts a formula reference, so it also ends any number that is
                            // directly in front of it. Example: "10@2" gives the params "10" and
                            // "@2".
                            if (paramSet) {
                                pc.addParam(currentParamValue.length() > 0 ? currentParamValue.toString() : "0");
                                currentParamValue = new global::java.lang.StringBuffer();
                            }
                            // The '@' starts the new parameter's text; the digits that follow are
                            // added by the default case, so "@2" is stored whole.
                            currentParamValue.append(currChar);
                            break;
                        case 'a':
                        case 'n':
                        case 'q':
                        case 'w':
                            // two letter commands: skip the second letter
                            index++;
                            if (paramSet) {
                                pc.addParam(currentParamValue.length() > 0 ? currentParamValue.toString() : "0");
                                currentParamValue = new global::java.lang.StringBuffer();
                            }
                            paramSet = false;
                            break;
                        case 'c':
                        case 't':
                        case 'v':
                            // These commands only end the pending parameter; their own numbers
                            // join the previous command, as above.
                            if (paramSet) {
                                pc.addParam(currentParamValue.length() > 0 ? currentParamValue.toString() : "0");
                                currentParamValue = new global::java.lang.StringBuffer();
                            }
                            paramSet = false;
                            break;
                        case 'e':
                        case 'l':
                        case 'm':
                        case 'r':
                        case 'x':
                            if (paramSet) {
                                pc.addParam(currentParamValue.length() > 0 ? currentParamValue.toString() : "0");
                                currentParamValue = new global::java.lang.StringBuffer();
                            }
                            // A parameter typed right before the letter is flushed first, so it
                            // goes to the previous command, not to this one.
                            pc = new net.obteren.format.drawingml.Picture.PathCommand(global::java.lang.String.valueOf(currChar), this);
                            // Commands are added to the path in the order their letters appear,
                            // and later parameters attach to the command created most recently.
                            this.path.add(pc);
                            paramSet = false;
                            break;
                        default:
                            // Marks a parameter as pending so the next separator or command letter
                            // flushes it to the current command.
                            currentParamValue.append(currChar);
                            paramSet = true;
                            break;
                    }
                }
            }
            
            /// <summary>
            /// Values are appended, so adj "5400,,10800" stores "5400", "", "10800"; an empty entry
            /// fails only when a reference to it is parsed as a number.
            /// </summary>
            public virtual void setAdjParams(string @params) {
                net.obteren.format.drawingml.Picture.ShapeType.split(@params, ',', this.adjParams);
            }
            
            /// <summary>
            /// Entries are appended, so if coordsize were set twice the first pair would stay at
            /// indices 0 and 1 and remain the ones the getters read.
            /// </summary>
            public virtual void setCoordSize(string val) {
                net.obteren.format.drawingml.Picture.ShapeType.split(val, ',', this.coordSize);
            }
            
            public virtual void setNoFill(bool value) {
                int p = value ? 1 : 0;
                this.nofill = p != 0;
            }
            
            public virtual void setFillColor(string value) {
                this.fillcolor = value;
            }
            
            public virtual void setNoStroke(bool noStroke) {
                int p = noStroke ? 1 : 0;
                this.noStroke = p != 0;
            }
            
            public virtual void setStrokeColor(string value) {
                this.strokecolor = value;
            }
            
            public virtual void setStrokeWeight(string value) {
                this.strokeweight = value;
            }
            
            /// <summary>
            /// Appends to result and never clears it. An empty field between separators is kept as
            /// "", but an empty tail is dropped. Example: "a,,b," adds "a", "", "b".
            /// </summary>
            internal static void split(string toBeParsed, char separator, global::java.util.ArrayList result) {
                // indexOf takes the separator as an int character code.
                int iSeparator = separator;
                while (true) {
                    // Each round removes one field and its separator; for "21600,21600" the first
                    // round adds "21600" and leaves "21600", which the next round adds as the
                    // final field.
                    int index = global::java.lang.String.instancehelper_indexOf(toBeParsed, iSeparator);
                    if (index == -(int)(global::System.Int64)(1)) {
                        if (global::java.lang.String.instancehelper_length(toBeParsed) <= 0) {
                            break;
                        }
                        else {
                            result.add(toBeParsed);
                        }
                        break;
                    }
                    result.add(global::java.lang.String.instancehelper_substring(toBeParsed, (int)(global::System.Int64)(0), index));
                    toBeParsed = global::java.lang.String.instancehelper_substring(toBeParsed, index + (int)(global::System.Int64)(1));
                }
            }
            
            /// <summary>
            /// Fill, stroke and path data come from the shapetype's attributes; only the formulas
            /// come from its children.
            /// </summary>
            public virtual global::net.obteren.format.drawingml.Parsable handle(global::net.obteren.format.drawingml.Parser parser, global::net.obteren.env.xml.TinyElement elem, global::net.obteren.format.drawingml.QualifiedName name) {
                if (global::java.lang.String.instancehelper_equals(name.uri, "urn:schemas-microsoft-com:vml")) {
                    // The formulas element returns this, so each child f element with an eqn
                    // attribute is appended in document order. An "@n" reference relies on that
                    // order.
                    if (global::java.lang.String.instancehelper_equals(name.localName, (object)"formul"
                         + "as")) {
                        return (global::net.obteren.format.drawingml.Parsable)(object)this;
                    }
                    else if (global::java.lang.String.instancehelper_equals(name.localName, "f") && elem.containsAttribute("eqn")) {
                        // An f element without eqn is skipped and takes no index, so "@n" counts
                        // only the f elements that have one.
                        this.formulas.add(new net.obteren.format.drawingml.Picture.Formula(elem.getAttribute("eqn"), this));
                    }
                }
                // Returning null means the children of f elements and of any other element are not
                // examined.
                return null;
            }
            
            /// <summary>
            /// Same rule as the shape's weight: 1 pixel when unset or empty, otherwise the length
            /// in pixels.
            /// </summary>
            public virtual float getStrokeWeight() {
                if (this.strokeweight == null || global::java.lang.String.instancehelper_length(this.strokeweight) == 0) {
                    return 1;
                }
                else {
                    return (float)net.obteren.format.drawingml.Length.parse(this.strokeweight).toPixels();
                }
            }
            
            public virtual global::java.awt.Color getStrokeColor() {
                // The colour rules are those of Shape.makeColor, with black as the fallback for
                // stroke and white for fill.
                return global::net.obteren.format.drawingml.Picture.Shape.makeColor(this.strokecolor, global::java.awt.Color.black);
            }
            
            public virtual global::java.awt.Color getFillColor() {
                return global::net.obteren.format.drawingml.Picture.Shape.makeColor(this.fillcolor, global::java.awt.Color.white);
            }
            
            public virtual bool isNoFill() {
                return this.nofill;
            }
            
            public virtual bool isNoStroke() {
                return this.noStroke;
            }
            
            private global::java.util.ArrayList path;
            private global::java.util.ArrayList adjParams;
            private global::java.util.ArrayList formulas;
            private global::java.util.ArrayList coordSize;
            private string fillcolor;
            private string strokecolor;
            private string strokeweight;
            private bool nofill;
            private bool noStroke;
        }
        
        /// <summary>
        /// Holds a CSS-like style attribute as a name to value map; lookups are exact and
        /// case-sensitive.
        /// </summary>
        internal class Style : global::java.lang.Object {
            
            public Style(string s) {
                
                this.pairs = new global::java.util.HashMap();
                // The whole string is split once here; later lookups only read the map.
                this.splitStyleValue(s);
            }
            
            /// <summary>
            /// An absent name returns "", which the callers treat as missing.
            /// </summary>
            public virtual string getValue(string style) {
                if (this.pairs.containsKey(style)) {
                    return (string)this.pairs.get(style);
                }
                else {
                    return "";
                }
            }
            
            /// <summary>
            /// Splits on ';' into name:value pairs. Example: "width:10pt;height:5pt" gives two
            /// entries.
            /// </summary>
            private void splitStyleValue(string s) {
                int startIndex = (int)(global::System.Int64)(0);
                int endIndex;
                // 59 is the character code of ';'; for example "a:1;;b:2;" yields the pieces
                // "a:1", "", "b:2", and a final "" taken after the loop.
                while ((endIndex = global::java.lang.String.instancehelper_indexOf(s, (int)(global::System.Int64)(59), startIndex)) != -(int)(global::System.Int64)(1)) {
                    this.splitPair(global::java.lang.String.instancehelper_substring(s, startIndex, endIndex));
                    startIndex = endIndex + (int)(global::System.Int64)(1);
                }
                // The text after the last ';' is handled here, so a style without any ';' still
                // yields its single pair.
                this.splitPair(global::java.lang.String.instancehelper_substring(s, startIndex));
            }
            
            private void splitPair(string s) {
                if (s == null || global::java.lang.String.instancehelper_length(s) == 0) {
                    return;
                }
                // Only the first ':' splits the pair, so the value may itself contain colons. No
                // whitespace is trimmed, so " width" is a different key from "width".
                int index = global::java.lang.String.instancehelper_indexOf(s, (int)(global::System.Int64)(58), (int)(global::System.Int64)(0));
                if (index == -(int)(global::System.Int64)(1)) {
                    return;
                }
                string fieldName = global::java.lang.String.instancehelper_substring(s, (int)(global::System.Int64)(0), index);
                string fieldValue= global::java.lang.String.instancehelper_substring(s, index + (int)(global::System.Int64)(1));
                // Pairs with an empty name or value are dropped. A repeated name keeps its last
                // value.
                if (global::java.lang.String.instancehelper_length(fieldName) > 0 && global::java.lang.String.instancehelper_length(fieldValue) > 0) {
                this.pairs.put(fieldName,
      fieldValue);
                }
            }
            
            /// <summary>
            /// Keys and values are stored exactly as written, including any surrounding spaces.
            /// </summary>
            private global::java.util.HashMap pairs;
        }
    }
}

#pragma warning restore 108
