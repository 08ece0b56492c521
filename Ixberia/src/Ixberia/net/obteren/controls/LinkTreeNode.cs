/*
 * A tree node that keeps its raw text apart from the displayed Text, along with chunks (start,
 * length, visited flag, tag) kept in order and without overlap. Changing the text, the chunks or
 * delete visibility recomputes Text as the raw text followed by trailing spaces. A click event
 * args type adds a tag to the tree's click data.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace Ixberia.net.obteren.controls
{
    public class LinkTreeNode : TreeNode
    {
        private readonly LinkTreeNodeChunkCollection collChunks;
        /// <summary>
        /// Raw text without padding; the base Text holds this plus trailing spaces.
        /// </summary>
        private string text;
        internal Rectangle[] under;
        internal Rectangle deleteRect;
        private bool deleteVisible = true;
        public bool DeleteEnabled { get; set; } = true;
        public bool Enabled { get; set; } = true;

        public LinkTreeNode(string text, int imageIndex, int selectedImageIndex) : base(text, imageIndex, selectedImageIndex)
        {
            this.text = text;
            collChunks = new LinkTreeNodeChunkCollection();
            under = new Rectangle[0];
            CalcText();
        }

        public LinkTreeNode(string text) : base(text)
        {
            this.text = text;
            collChunks = new LinkTreeNodeChunkCollection();
            under = new Rectangle[0];
            CalcText();
        }

        public LinkTreeNode() : base()
        {
            collChunks = new LinkTreeNodeChunkCollection();
        }

        public string NodeText
        {
            get { return text; }
            set
            {
                text = value;
                CalcText();
            }
        }

        public bool DeleteVisible
        {
            get { return this.deleteVisible; }
            set
            {
                this.deleteVisible = value;
                CalcText();
            }
        }

        public Object DeleteChunk { get; set; }

        /// <summary>
        /// Padding is two spaces per chunk, plus one per ten characters rounded down, plus four
        /// when delete is visible: three chunks, 25 characters and delete shown give 6 + 2 + 4 = 12
        /// spaces.
        /// </summary>
        private void CalcText()
        {
            int sz = collChunks.Count*2 + text.Length/10;
            if (DeleteVisible)
                sz += 4;
            Text = text + new String(' ', sz);
        }

        public void ClearChunks()
        {
            collChunks.Clear();
            CalcText();
        }

        /// <summary>
        /// The collection's own Add neither sorts, checks overlap nor repads; AddChunk does all
        /// three.
        /// </summary>
        public LinkTreeNodeChunkCollection Chunks
        {
            get { return collChunks; }
        }

        /// <summary>
        /// Inserts the chunk before the first chunk that starts later, after checking it against
        /// every earlier one, so the list stays ordered by Start.
        /// </summary>
        public void AddChunk(LinkTreeNodeChunk chunk)
        {
            for (int i = 0; i < collChunks.Count; i++)
            {
                if (chunk.Start < collChunks[i].Start)
                {
                    // The comparison is >=, so touching counts as overlap: a chunk at 2 of length
                    // 3 ends where one at 5 starts and is rejected.
                    if (chunk.Start + chunk.Length >= collChunks[i].Start)
                        throw new IndexOutOfRangeException("LinkTreeNodeChunk overlap");
                    collChunks.Insert(i, chunk);
                    CalcText();
                    return;
                }
                // An existing chunk at 5 of length 3 blocks any new chunk starting at 8 or
                // earlier, so a duplicate Start is rejected too.
                if (collChunks[i].Start + collChunks[i].Length >= chunk.Start)
                    throw new IndexOutOfRangeException("LinkTreeNodeChunk overlap");
            }
            collChunks.Add(chunk);
            CalcText();
        }
    }

    public class LinkTreeNodeChunk
    {
        private readonly int start;
        private readonly int length;
        private bool visited;
        private readonly Object tag;


        public LinkTreeNodeChunk(int start, int length, Object tag)
        {
            this.start = start;
            this.length = length;
            visited = false;
            this.tag = tag;
        }

        internal int Start
        {
            get { return start; }
        }

        internal int Length
        {
            get { return length; }
        }

        public bool Visited
        {
            get { return visited; }
            set { visited = value; }
        }

        internal Object Tag
        {
            get { return tag; }
        }
    }

    public class LinkTreeNodeChunkCollection : Collection<LinkTreeNodeChunk>
    {
        public void Add(int start, int length, Object tag)
        {
            base.Add(new LinkTreeNodeChunk(start, length, tag));
        }
    }

    public class LinkTreeNodeMouseClickEventArgs : TreeNodeMouseClickEventArgs
    {
        private readonly Object tag;

        /// <summary>
        /// Copies node, button, click count and position from the tree's click event and adds the
        /// tag.
        /// </summary>
        public LinkTreeNodeMouseClickEventArgs(TreeNodeMouseClickEventArgs parent, Object tag) : base(parent.Node, parent.Button, parent.Clicks, parent.X, parent.Y)
        {
            this.tag = tag;
        }

        public Object Tag
        {
            get { return tag; }
        }
    }

}
