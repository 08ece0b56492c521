/*
 * Pairs a chart style name with a tooltip and the bytes of a thumbnail image. StyleThumbnailSet
 * groups such thumbnails under a command string and a width and height. A set starts with an empty
 * list and has no add method, so callers fill it through the list that getThumbnails returns.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.chart
{
    public class StyleThumbnail : Object
    {
        private string style;

        private string tooltip;

        /// <summary>
        /// The byte array is stored and handed back as the same reference, so changes to it are
        /// visible through getThumbnail.
        /// </summary>
        private byte[] thumbnail;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 160, 104, 103, 103, 103
        })]
        public StyleThumbnail(string style, string tooltip, byte[] thumbnail)
        {
            this.style = style;
            this.tooltip = tooltip;
            this.thumbnail = thumbnail;
        }

        public virtual string getStyle()
        {
            return this.style;
        }

        public virtual string getTooltip()
        {
            return this.tooltip;
        }

        public virtual byte[] getThumbnail()
        {
            return this.thumbnail;
        }

        public class StyleThumbnailSet : Object
        {
            private string command;

            /// <summary>
            /// getThumbnails returns this list itself, so items a caller adds become part of this
            /// set.
            /// </summary>
            private ArrayList thumbnails;

            private int width;

            private int height;

            [MethodImpl(MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[]
            {
                7, 104, 103, 107, 103, 103
            })]
            public StyleThumbnailSet(string command, int width, int height)
            {
                this.command = command;
                this.thumbnails = new ArrayList();
                this.width = width;
                this.height = height;
            }

            public virtual string getCommand()
            {
                return this.command;
            }

            public virtual ArrayList getThumbnails()
            {
                return this.thumbnails;
            }

            public virtual int getWidth()
            {
                return this.width;
            }

            public virtual int getHeight()
            {
                return this.height;
            }
        }
    }
}
