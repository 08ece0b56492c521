using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using global::Ixberia.net.obteren.controls;
using global::Ixberia.net.obteren.utils.forms;
using Xunit;

namespace Tests.Ixberia
{
    // The WinForms controls in a window (under Xvfb, which .ci/run starts).
    public class ControlsTests
    {
        private class ClickableLinkTreeView : LinkTreeView
        {
            public void Click(TreeNode node, Point point)
            {
                OnNodeMouseClick(new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, point.X, point.Y));
            }
        }

        [Fact]
        public void ShowsTheControlsInAWindow()
        {
            var table = new PropertyTable();
            table.Properties.Add(new PropertySpecification("Server", typeof(string), "Connection", "The database server", "localhost"));
            table.Properties.Add(new PropertySpecification("Vendor", typeof(string), "Connection", null, null) { ValueList = new[] { "PostgreSQL", "MariaDB" } });
            table["Server"] = "db1";

            using (var form = new Form { Size = new Size(600, 300) })
            {
                var links = new ClickableLinkTreeView { Dock = DockStyle.Left, Width = 250 };
                var node = new LinkTreeNode("open the report");
                node.AddChunk(new LinkTreeNodeChunk(9, 6, "report"));
                links.Nodes.Add(node);
                object clicked = null;
                links.ChunkMouseClick += (s, e) => clicked = e.Tag;
                var tree = new BufferedTreeView { Dock = DockStyle.Left };
                tree.Nodes.Add("plain").Nodes.Add("child");
                var grid = new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = table };
                form.Controls.AddRange(new Control[] { grid, tree, links });
                form.Show();
                Application.DoEvents();

                var server = grid.SelectedGridItem.Parent.GridItems.Cast<GridItem>().Single(i => i.Label == "Server");
                Assert.Equal("db1", server.Value);
                server.PropertyDescriptor.SetValue(table, "db2");
                Assert.Equal("db2", table["Server"]);

                // "open the " is plain text, "report" the link.
                int y = node.Bounds.Y + node.Bounds.Height / 2;
                links.Click(node, new Point(node.Bounds.X + 2, y));
                Assert.Null(clicked);
                for (int x = node.Bounds.X; clicked == null && x < node.Bounds.Right; x += 2)
                    links.Click(node, new Point(x, y));
                Assert.Equal("report", clicked);
            }
        }

        [Fact]
        public void LinkTreeViewPaintsAfterItsWindowIsMadeAgain()
        {
            using (var dialog = new Form())
            {
                var links = new LinkTreeView { Dock = DockStyle.Fill };
                var node = new LinkTreeNode("open the report");
                node.AddChunk(new LinkTreeNodeChunk(9, 6, "report"));
                links.Nodes.Add(node);
                dialog.Controls.Add(links);
                dialog.Shown += (s, e) => dialog.Close();
                dialog.ShowDialog();
                // Closing the dialog destroyed its windows; showing it again makes new ones.
                dialog.Show();
                using (var bitmap = new Bitmap(200, 100))
                {
                    links.DrawToBitmap(bitmap, new Rectangle(0, 0, 200, 100));
                    links.CheckBoxes = true;
                    links.DrawToBitmap(bitmap, new Rectangle(0, 0, 200, 100));
                }
            }
        }
    }
}
