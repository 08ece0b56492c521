/*
 * Turns on the native tree control's double-buffered painting as soon as its window handle is
 * created, before the base handler runs.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ixberia.net.obteren.controls
{
    public class BufferedTreeView : TreeView
    {
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);
        private const int TVM_SETEXTENDEDSTYLE = 0x112C;
        private const int TVM_GETEXTENDEDSTYLE = 0x112D;

        private const int TVS_EX_DOUBLEBUFFER = 0x00000004;

        protected override void OnHandleCreated(EventArgs e)
        {
            // Passing the flag as both mask and value changes only double buffering and leaves
            // other extended styles alone.
            SendMessage(Handle, TVM_SETEXTENDEDSTYLE, (IntPtr)TVS_EX_DOUBLEBUFFER, (IntPtr)TVS_EX_DOUBLEBUFFER);
            base.OnHandleCreated(e);
        }
    }
}
