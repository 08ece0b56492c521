using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Ixberia.Resources;

namespace Ixberia.net.obteren.controls
{
    // Note: This control does not support owner-disabled nodes - i.e. disabling a parent node
    // does not cause any of its children to also become disabled
    public class LinkTreeView : BufferedTreeView
    {
        private static readonly Bitmap deleteActive;
        private static readonly Bitmap deleteDisabled;
        private static readonly Rectangle rectDeleteBitmap;

        Brush disabledBrush;
        Brush foregroundBrush;
        Brush linkBrush;
        Brush visitedBrush;
        Brush backGroundBrush;
        Pen activeLinkPen;
        Pen linkPen;
        Pen visitedLinkPen;
        StringFormat format;

        private LinkTreeNode lastDrawUnderline;
        private Cursor cursorOnEntry = Cursors.Default;

        static LinkTreeView()
        {
            deleteActive = Resources.Resources.delete;
            deleteDisabled = Resources.Resources.deleteDisabled;
            rectDeleteBitmap = new Rectangle(0, 0, deleteActive.Width, deleteActive.Height);
        }

        public LinkTreeView()
        {
            InitializeComponent();
        }

        public LinkTreeView(IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);

            InitializeComponent();
        }

        private void CreateObjects()
        {
            this.disabledBrush = new SolidBrush(Color.Maroon);
            this.linkBrush = new SolidBrush(Color.Blue);
            this.visitedBrush = new SolidBrush(Color.Green);
            this.activeLinkPen = new Pen(Color.Red);
            this.linkPen = new Pen(Color.Blue);
            this.visitedLinkPen = new Pen(Color.Green);
            this.format = new StringFormat(StringFormatFlags.MeasureTrailingSpaces | StringFormat.GenericTypographic.FormatFlags);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            CreateObjects();
            base.OnHandleCreated(e);
        }

        /// <summary>
        /// Pens and brushes are released here, not in Dispose, and made again in OnHandleCreated.
        /// foregroundBrush and backGroundBrush are created lazily, so they may be null.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            this.disabledBrush.Dispose();
            this.linkBrush.Dispose();
            this.visitedBrush.Dispose();
            if (this.foregroundBrush != null)
                this.foregroundBrush.Dispose();
            if (this.backGroundBrush != null)
                this.backGroundBrush.Dispose();
            this.activeLinkPen.Dispose();
            this.linkPen.Dispose();
            this.visitedLinkPen.Dispose();
            this.format.Dispose();
            this.foregroundBrush = null;
            this.backGroundBrush = null;

            base.OnHandleDestroyed(e);
        }
        private const int WM_ERASEBKGND = 0x14;
        protected override void WndProc(ref Message msg)
        {
            // Background erase is skipped, and the control relies on owner drawing to paint the
            // background, to cut down flicker.
            if (msg.Msg == WM_ERASEBKGND)
                return;

            base.WndProc(ref msg);
        }

        private void LinkTreeView_DrawNode(object sender, DrawTreeNodeEventArgs ea)
        {
            LinkTreeView tree = (LinkTreeView)sender;
            LinkTreeNode node = ea.Node as LinkTreeNode;
            if (node == null)
                throw new InvalidCastException("TreeNode elements must be of type LinkTreeNode");

            // if this node doesn't have any chunks (i.e. it's not a link) or doesn't have any text, just draw it normally
            if (node.Chunks.Count == 0 || node.NodeText.Length == 0)
            {
                ea.DrawDefault = true;
                return;
            }
            DrawNodeText(ea.Graphics, tree, node);
        }

        private void DrawNodeText(Graphics graphics, Control tree, LinkTreeNode node)
        {
            // Both brushes are built from the colours in effect at the first draw; changes to
            // ForeColor or BackColor after that are not picked up.
            if (this.foregroundBrush == null)
            {
                this.foregroundBrush = new SolidBrush(this.ForeColor);
                this.backGroundBrush = new SolidBrush(this.BackColor);
            }

            // draw the text
            string nodeText = node.NodeText.Replace(' ', '\u00A0');	// use a special code for non-breaking space
            Font font = (node.NodeFont == null) ? tree.Font : node.NodeFont;
            using (Font underlineFont = new Font(font, FontStyle.Underline))
            {
                Rectangle rect = new Rectangle(node.Bounds.Location, node.Bounds.Size);

                graphics.FillRectangle(this.backGroundBrush, rect);

                // see if we need to resize the rect to accommodate the entire string (this can happen if the user has added
                // a bunch of extra space to a line - we don't want to clip him down to building width)
                SizeF stringSize = graphics.MeasureString(nodeText, font, int.MaxValue, format);
                // The node bounds can be narrower than the full text, for example with trailing
                // spaces, so the rectangle is widened to the measured width. Without this the
                // ranges past the edge would be clipped and would not be measured.
                rect.Width = Math.Max(rect.Width, (int)Math.Ceiling(stringSize.Width));

                ArrayList ranges = new ArrayList();
                List<Brush> chunkBrushes = new List<Brush>();
                int start = 0;
                int chunkIdx = 0;
                // Safe only because the caller has already returned when Chunks is empty; indexing
                // [0] on an empty list would throw.
                LinkTreeNodeChunk chunk = node.Chunks[0];
                // Splits the text into alternating plain and link ranges. Chunks must be sorted by
                // Start, must not overlap, and must lie within NodeText; otherwise start can pass
                // a chunk and a negative length results. Example: text length 20, one chunk at 5
                // with length 4 gives ranges (0,5), (5,4), (9,11).
                while (start < node.NodeText.Length)
                {
                    if (chunk == null || start < chunk.Start)
                    {
                        // add a non-link range
                        int len = (chunk == null) ? node.NodeText.Length - start : chunk.Start - start;
                        ranges.Add(new CharacterRange(start, len));
                        start += len;
                        chunkBrushes.Add(null);
                    }
                    else
                    {
                        // add the link range
                        ranges.Add(new CharacterRange(start, chunk.Length));
                        start += chunk.Length;
                        chunkBrushes.Add(chunk.Visited ? this.visitedBrush : this.linkBrush);

                        chunkIdx++;
                        chunk = (chunkIdx >= node.Chunks.Count) ? null : node.Chunks[chunkIdx];
                    }
                }
                CharacterRange[] characterRanges = (CharacterRange[])ranges.ToArray(typeof(CharacterRange));

                // This changes the shared format object. Anything else that measures with format
                // afterwards will see these ranges until they are set again.
                format.SetMeasurableCharacterRanges(characterRanges);
                Region[] charRegions = graphics.MeasureCharacterRanges(nodeText, font, rect, format);

                // One entry per range. Plain ranges keep an empty rectangle, so DrawUnderlines can
                // skip them by their zero width.
                node.under = new Rectangle[chunkBrushes.Count];
                for (int i = 0; i < chunkBrushes.Count; i++)
                {
                    if (i >= charRegions.Length)   // no idea why this happens, but not going to look a gift horse in the mouth
                        break;

                    Rectangle charBounds = Rectangle.Round(charRegions[i].GetBounds(graphics));
                    // Each range is drawn into the full-width rectangle moved to the range's left
                    // edge, so the pieces line up as one continuous line of text.
                    rect.X = charBounds.Left;

                    string str = nodeText.Substring(characterRanges[i].First, characterRanges[i].Length);
                    if (chunkBrushes[i] != null)
                        node.under[i] = charBounds;

                    Font useFont = (chunkBrushes[i] == null) ? font : underlineFont;
                    // A disabled node draws every range in the disabled brush and ignores link
                    // colours.
                    Brush brush = node.Enabled ? ((chunkBrushes[i] == null) ? this.foregroundBrush : chunkBrushes[i]) : this.disabledBrush;
                    graphics.DrawString(str, useFont, brush, rect, format);
                }

                // check if we need to draw the 'x' for deleting the row - only draw the 'X' if the cursor
                // is on the row (this helps reduce screen clutter)
                if (node.DeleteVisible && node.Enabled)
                {
                    // The icon goes 4 pixels to the right of the last measured range. Its size is
                    // the smaller of the bitmap height and the text height, kept square.
                    Rectangle charBounds = Rectangle.Round(charRegions[charRegions.Length - 1].GetBounds(graphics));
                    charBounds.Offset((charBounds.Right + 4) - charBounds.Left, 0);
                    int rectHeight = Math.Min(rectDeleteBitmap.Height, charBounds.Height);
                    if (rectHeight < rectDeleteBitmap.Height)
                        charBounds.Offset(0, (rectDeleteBitmap.Height - rectHeight) / 2);
                    charBounds.Height = charBounds.Width = rectHeight;
                    node.deleteRect = charBounds;

                    graphics.DrawImage(node.DeleteEnabled ? deleteActive : deleteDisabled,
                        node.deleteRect, rectDeleteBitmap, GraphicsUnit.Pixel);
                    // A disabled delete icon is still drawn, but it gets no hit rectangle, so
                    // clicks on it do nothing.
                    if (!node.DeleteEnabled)
                        node.deleteRect = Rectangle.Empty;
                }
                else
                    node.deleteRect = Rectangle.Empty;
            }
        }

        void DrawUnderlines(LinkTreeNode node, bool cursorOverLink)
        {
            using (Graphics graphics = CreateGraphics())
            {
                Point cursorPos = PointToClient(Cursor.Position);
                int chunkIdx = 0;
                // The nth non-empty rectangle is matched with the nth chunk. This depends on the
                // same ordering that DrawNodeText used when it filled under.
                foreach (Rectangle rect in node.under)
                {
                    if (rect.Width != 0)
                    {
                        if (chunkIdx >= node.Chunks.Count)
                            return;		// for some reason, live nodes have an under array with extra entries

                        Pen pen = node.Chunks[chunkIdx++].Visited ? this.visitedLinkPen : this.linkPen;
                        if (cursorOverLink && rect.Contains(cursorPos))
                            pen = this.activeLinkPen;
                        // The line is drawn straight onto the control outside a paint pass, so the
                        // next repaint replaces it.
                        graphics.DrawLine(pen, rect.Left + 1, rect.Bottom - 2, rect.Right + 2, rect.Bottom - 2);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the same ranges as DrawNodeText. Both methods must split and measure the text
        /// the same way, or hit testing will not line up with what is drawn.
        /// </summary>
        private LinkTreeNodeChunk GetChunkOn(LinkTreeNode node, Point location)
        {
            string nodeText = node.NodeText.Replace(' ', '\u00A0');	// use a special code for non-breaking space
            using (Graphics graphics = CreateGraphics())
            {
                Font font = (node.NodeFont == null) ? this.Font : node.NodeFont;
                Rectangle rect = new Rectangle(node.Bounds.Location, node.Bounds.Size);

                // see if we need to resize the rect to accommodate the entire string (this can happen if the user has added
                // a bunch of extra space to a line - we don't want to clip him down to building width)
                SizeF stringSize = graphics.MeasureString(nodeText, font, int.MaxValue, format);
                rect.Width = Math.Max(rect.Width, (int)Math.Ceiling(stringSize.Width));

                ArrayList ranges = new ArrayList();
                ArrayList chunks = new ArrayList();
                int start = 0;
                int chunkIdx = 0;
                LinkTreeNodeChunk chunk = node.Chunks[0];
                while (start < node.NodeText.Length)
                {
                    if (chunk == null || start < chunk.Start)
                    {
                        // add a non-link range
                        int len = (chunk == null) ? node.NodeText.Length - start : chunk.Start - start;
                        ranges.Add(new CharacterRange(start, len));
                        start += len;
                        chunks.Add(null);
                    }
                    else
                    {
                        // add the link range
                        ranges.Add(new CharacterRange(start, chunk.Length));
                        start += chunk.Length;
                        chunkIdx++;
                        chunks.Add(chunk);
                        chunk = (chunkIdx >= node.Chunks.Count) ? null : node.Chunks[chunkIdx];
                    }
                }
                CharacterRange[] characterRanges = (CharacterRange[])ranges.ToArray(typeof(CharacterRange));

                format.SetMeasurableCharacterRanges(characterRanges);
                Region[] charRegions = graphics.MeasureCharacterRanges(nodeText, font, rect, format);
                for (int i = 0; i < charRegions.Length; i++)
                {
                    rect = Rectangle.Truncate(charRegions[i].GetBounds(graphics));
                    // Shrinking each hit area by a pixel keeps a boundary point from matching two
                    // neighbouring ranges. Plain ranges return null from the chunks list.
                    rect.Inflate(-1, -1);
                    if (rect.Contains(location))
                        return (LinkTreeNodeChunk)chunks[i];
                }
                Rectangle rectDelete = node.deleteRect;
                if (rectDelete.Contains(location))
                    return new LinkTreeNodeChunk(node.NodeText.Length, 0, node.DeleteChunk);
                return null;
            }
        }

        private void LinkTreeView_MouseEnter(object sender, EventArgs e)
        {
            // The cursor is saved on entry so that leaving the control restores it after a hover
            // has switched it to Hand.
            this.cursorOnEntry = this.Cursor;
        }

        private void LinkTreeView_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = this.cursorOnEntry;
            if (this.lastDrawUnderline != null)
            {
                DrawUnderlines(this.lastDrawUnderline, false);
                this.lastDrawUnderline = null;
            }
        }

        private void LinkTreeView_MouseMove(object sender, MouseEventArgs e)
        {
            LinkTreeNode curNode = GetNodeAt(e.Location) as LinkTreeNode;
            if (curNode == null || !curNode.Enabled || curNode.Chunks.Count == 0)
            {
                this.Cursor = Cursors.Default;
                return;
            }
            LinkTreeNodeChunk chunk = GetChunkOn(curNode, e.Location);
            this.Cursor = (chunk == null) ? Cursors.Default : Cursors.Hand;

            // When the pointer moves to another node, the previous node's underlines are redrawn
            // in their normal colour first, so only one node shows the active colour.
            if ((this.lastDrawUnderline != null) && (!ReferenceEquals(this.lastDrawUnderline, curNode)))
            {
                // erase any existing lines - this happens when we have moved to a NEW node
                // this is OPTIONAL - it looks prettier this way (otherwise the underlines remain till the event is over)
                DrawUnderlines(this.lastDrawUnderline, false);
            }

            DrawUnderlines(curNode, chunk != null);
            this.lastDrawUnderline = curNode;
        }

        private void LinkTreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            EventHandler<LinkTreeNodeMouseClickEventArgs> handler = this.ChunkMouseClick;
            if (handler != null)
            {
                LinkTreeNode curNode = GetNodeAt(e.Location) as LinkTreeNode;
                // Clicks on nodes that are disabled or have no chunks are ignored. The handler
                // receives the chunk's Tag, not the chunk itself.
                if (curNode != null && curNode.Enabled && curNode.Chunks.Count != 0)
                {
                    LinkTreeNodeChunk chunk = GetChunkOn(curNode, e.Location);
                    if (chunk != null)
                        handler(this, new LinkTreeNodeMouseClickEventArgs(e, chunk.Tag));
                }
            }
        }
        public event EventHandler<LinkTreeNodeMouseClickEventArgs> ChunkMouseClick;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // LinkTreeView
            // 
            this.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.LinkTreeView_DrawNode);
            this.MouseEnter += new System.EventHandler(this.LinkTreeView_MouseEnter);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LinkTreeView_MouseMove);
            this.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.LinkTreeView_NodeMouseClick);
            this.MouseLeave += new System.EventHandler(this.LinkTreeView_MouseLeave);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
