using System.Drawing;

namespace net.obteren.env.printer
{
    /// <summary>
    /// Implement in one's own code a method that draws to the System.Drawing.Graphics object given when the method
    /// was called. You then place one of these in a <link>net.obteren.env.printer.PrintElement</link> and then use that
    /// print element in the report (just like it was the sort of element you were overriding e.g. a DatasourceBlock). When
    /// it comes to draw that element, the Graphics object is passed to you that draws where the context requires you.
    /// </summary>
    public interface IPrintElementDrawer
    {
        /// <summary>
        /// This method is called to draw your object. It is passed the object to draw on (image below etc).
        /// </summary>
        /// <param name="g"> graphics to draw on.  </param>
        void draw(Graphics g);
    }
}
