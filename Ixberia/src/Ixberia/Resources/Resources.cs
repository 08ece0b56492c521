using System.Drawing;
using System.Drawing.Drawing2D;

namespace Ixberia.Resources
{
    /// <summary>
    /// The bitmaps of the controls, drawn in code: a cross to delete a node, red when enabled, grey when disabled.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap delete => Cross(Color.Red);

        internal static Bitmap deleteDisabled => Cross(Color.Gray);

        private static Bitmap Cross(Color color)
        {
            Bitmap bitmap = new Bitmap(16, 16);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (Pen pen = new Pen(color, 2))
            {
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                graphics.DrawLine(pen, 4, 4, 11, 11);
                graphics.DrawLine(pen, 11, 4, 4, 11);
            }
            return bitmap;
        }
    }
}
