/*
 * Reads a chart-drawing relative-size anchor element into a text box: four coordinates from its
 * from and to markers, plus an optional text body rebuilt from the shape's txBody XML. All parsing
 * happens once in the constructor, and the getters only return the stored values.
 */
namespace net.obteren.chart.chartml {

  public class TextBox : java.lang.Object {
    private net.obteren.format.drawingml.text.TextBody textBody;
    private double fromX;
    private double fromY;
    private double toX;
    private double toY;
    public virtual double getFromX() {
      return fromX;
    }

    public virtual double getFromY() {
      return fromY;
    }

    public virtual net.obteren.format.drawingml.text.TextBody getNdTxBody() {
      return textBody;
    }

    /// <summary>
    /// Each coordinate is parsed with Double.parseDouble, which throws NumberFormatException on
    /// non-numeric text; for example, an x text of "0.25" gives fromX 0.25.
    /// </summary>
    public TextBox(net.obteren.env.xml.TinyElement ndRelSizeAnchor) {
      string fromXText = ndRelSizeAnchor.selectSingleNode("cdr", "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing", "cdr:from/cdr:x").getText();
      fromX = java.lang.Double.parseDouble(fromXText);
      string fromYText = ndRelSizeAnchor.selectSingleNode("cdr", "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing", "cdr:from/cdr:y").getText();
      fromY = java.lang.Double.parseDouble(fromYText);
      string toXText = ndRelSizeAnchor.selectSingleNode("cdr", "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing", "cdr:to/cdr:x").getText();
      toX = java.lang.Double.parseDouble(toXText);
      string toYText = ndRelSizeAnchor.selectSingleNode("cdr", "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing", "cdr:to/cdr:y").getText();
      toY = java.lang.Double.parseDouble(toYText);
      net.obteren.env.xml.TinyElement ndTxBody = (net.obteren.env.xml.TinyElement) ndRelSizeAnchor.selectSingleNode("cdr", "http://schemas.openxmlformats.org/drawingml/2006/chartDrawing", "cdr:sp/cdr:txBody");
      // If the anchor has no sp/txBody child, textBody stays null, so getNdTxBody returns null for
      // shapes without text.
      if (ndTxBody != null)
        textBody = (net.obteren.format.drawingml.text.TextBody) net.obteren.document.xml.BaseXmlProperty.createFromXml(ndTxBody.getXmlString(), ikvm.@internal.ClassLiteral<net.obteren.format.drawingml.text.TextBody>.Value);
    }

    public virtual double getToX() {
      return toX;
    }

    public virtual double getToY() {
      return toY;
    }
  }

}
