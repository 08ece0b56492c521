using net.obteren.env.printer;
using net.obteren.format.printer;
using java.util;
using System.Drawing.Printing;
using System.Drawing;
using java.lang;
using net.obteren.document;
using net.obteren.document.element;
using System.IO;

namespace net.obteren.env.printer
{

	/// <summary>
	/// This class represents a single page in a print document.  You need
	/// one of these for every time you call NewPage() to begin a new physical paper, but
	/// the actual number of physical pages printed depends on how the pages fit on the
	/// sheets, how many sheets can be collated at once by the printer, and other
	/// such factors.  The margins on this page are the physical margins of the printing
	/// device, and not coordinates within the print canvas (they are in twips, 1/1440 of an inch).
	///
	/// As with PrinterDocument, this object is meant for use by the Java
	/// reports engine and is not particularly suited for developer use.
	/// </summary>
	public sealed class PrinterPage : Object
	{
		/// <summary>
		/// Constants for the CPrinterPage print orientation.
		/// </summary>
		public const int LANDSCAPE = 0;
		/// <summary>
		/// Constants for the CPrinterPage print orientation.
		/// </summary>
		public const int PORTRAIT = 1;

		/// <summary>
		/// The Printer Document.
		/// </summary>
		private PrinterDocument parentDoc; 

		/// <summary>
		/// The MS page settings.
		/// </summary>
		private PageSettings pageSettings;
 
		/// <summary>
		/// The IPrintElementDrawers used to draw this page's graphics, by layer.
		/// </summary>
		private TreeMap layers;

		/// <summary>
		/// The page index (1, 2, ...) relative to start of PrintDocument, as appendPage sets it. -1 if not known.
		/// </summary>
		private int pageIndex;

		///<summary>
		/// Draws all layers of this page.
		/// </summary> 
		public void draw(Graphics g)
		{
			// TreeMap keeps layers ordered by their integer key, so lower layers draw first and
			// later layers paint over them; within a layer drawers run in insertion order.
			java.util.Iterator iterator = layers.entrySet().iterator();
			while (iterator.hasNext())
			{
				java.util.Map.Entry entry = (java.util.Map.Entry)iterator.next();

				java.util.Iterator drawerIterator = ((java.util.LinkedList)entry.getValue()).iterator();
				while (drawerIterator.hasNext())
				{
					IPrintElementDrawer printElementDrawer = (IPrintElementDrawer)drawerIterator.next();
					printElementDrawer.draw(g);
				}
			}
		}

		/// <summary>
		/// Initializes new instance of the CPrintPage with the size of the given page properties.
		/// </summary>
		public PrinterPage(PrinterDocument pd, net.obteren.format.printer.PageProperties pp)
		{
			pageIndex = -1;
			layers = new TreeMap();
			// Layer 0 always exists, which the one-argument appendDrawer relies on.
			layers.put(new Integer(0), new java.util.LinkedList());
			pageSettings = new PageSettings();
			this.parentDoc = pd;
			// Page properties are in twips; dividing by 20 gives points, e.g. 12240 x 15840 twips
			// becomes 612 x 792 points.
			setPageSize((float)(pp.getWidth() / 20.0f), (float)(pp.getHeight() / 20.0f));
		}

		/// <summary>
		/// Sets the paper size (in points) and the matching orientation.
		/// </summary>
		public void setPageSize(float width, float height)
		{
			// PaperSize always takes the short side as width and the long side as height, in
			// hundredths of an inch; landscape is expressed by the orientation flag. Example: 792
			// x 612 points gives 850 x 1100 and Landscape true. Equal sides count as portrait.
			if (width > height)
			{
				this.setPageOrientation(0);
				this.pageSettings.PaperSize = new PaperSize("custom", IKVM.Runtime.ByteCodeHelper.f2i(height * 100.0f / 72.0f), IKVM.Runtime.ByteCodeHelper.f2i(width * 100.0f / 72.0f));
				return;
			}
			this.setPageOrientation(1);
			this.pageSettings.PaperSize = new PaperSize("custom", IKVM.Runtime.ByteCodeHelper.f2i(width * 100.0f / 72.0f), IKVM.Runtime.ByteCodeHelper.f2i(height * 100.0f / 72.0f));
		}


		/// <summary>
		/// Sets the page orientation (LANDSCAPE or PORTRAIT).
		/// </summary>
		public void setPageOrientation(int orientation)
		{
			// Only LANDSCAPE (0) sets landscape; any other value, not just PORTRAIT, gives
			// portrait.
			this.pageSettings.Landscape = orientation == 0;
		}

		/// <summary>
		/// Called when the PrintDocument prints this page. Draws the page in twips.
		/// </summary>
		protected internal void PrintPage(object obj, PrintPageEventArgs ppea)
		{
			Graphics graphics2D = ppea.Graphics;
			graphics2D.PageUnit = GraphicsUnit.Point;
			// Points scaled by 0.05 make one drawing unit a twip, so all drawers work in twips.
			graphics2D.PageScale = 0.05f;
			this.draw(graphics2D);
			// The page index must be set before printing; while it stays -1 the document always
			// reports more pages.
			ppea.HasMorePages = this.pageIndex < this.parentDoc.getNumPages();
		}

		/// <summary>
		/// Called when the PrintDocument queries the PageSettings for this page.
		/// Sets the PageSettings to our maintained instance of PageSettings.
		/// </summary>
		protected internal void QueryPageSettings(object obj, QueryPageSettingsEventArgs qpsea)
		{
			this.copyPageSettings(this.pageSettings, qpsea.PageSettings);
		}

		/// <summary>
		/// Sets the Page Index.
		/// </summary>
		public void setPageIndex(int i)
		{
			this.pageIndex = i;
		}

		/// <summary>
		/// Copies Page Settings from the given Source PageSettings object (a) to
		/// the given Destination PageSettings object (b).
		/// </summary>
		private void copyPageSettings(PageSettings a, PageSettings b)
		{
			b.Landscape = a.Landscape;
			// Margins are copied as-is from this page's settings, so they remain the PageSettings
			// defaults unless changed elsewhere.
			b.Margins = a.Margins;
			b.PaperSize = a.PaperSize;
		}


		/// <summary>
		/// Adds graphic to page.
		/// </summary>
		public void appendDrawer(IPrintElementDrawer iped, int i)
		{
			Integer layerKey = new Integer(i);
			if (!layers.containsKey(layerKey))
				layers.put(layerKey, new LinkedList());
            ((java.util.LinkedList)layers.get(layerKey)).addLast(iped);
		}

		/// <summary>
		/// Adds graphic to page in level 0
		/// </summary>
		public void appendDrawer(IPrintElementDrawer iped)
		{
            ((java.util.LinkedList)layers.get(new Integer(0))).addLast(iped);
		}

		/// <summary>
		/// Returns the page height in twips (1/20 of a point).
		/// </summary>
		public int getHeightTwips()
		{
			// Bounds are in hundredths of an inch, and an inch is 1440 twips.
			return this.pageSettings.Bounds.Height * 1440 / 100;
		}

		/// <summary>
		/// Returns the page width.
		/// </summary>
		public double getWidth()
		{
			return this.pageSettings.Bounds.Width;
		}

		public void setBackgroundImage(Document d, ElementSection es, int i)
		{
			DocHeader.PictData pictData = d.getHeader().getPicture(es.getCalculatedBackground().getPicInd().intValue());
			MemoryStream memoryStream = new MemoryStream(pictData.getData(), 0, pictData.getData().Length, false, true);
			Bitmap bitmap = new Bitmap(memoryStream);

			// Bitmap pixels are treated as points and turned into twips by multiplying by 20.
			int imageWidth = bitmap.Width * 20;
			int imageHeight = bitmap.Height * 20;
			float scale;
			// A landscape picture is scaled to the paper height and a portrait or square one to
			// the paper width, so the other side may overflow the page.
			if (imageHeight < imageWidth)
			{
				scale = (float)(es.getPaperHeight().getValue() / (float)(bitmap.Height * 20f));
				imageWidth = IKVM.Runtime.ByteCodeHelper.f2i(imageWidth * scale);
				imageHeight = IKVM.Runtime.ByteCodeHelper.f2i(imageHeight * scale);
			}
			else
			{
				scale = (float)(es.getPaperWidth().getValue() / (float)(bitmap.Width * 20f));
				imageWidth = IKVM.Runtime.ByteCodeHelper.f2i(imageWidth * scale);
				imageHeight = IKVM.Runtime.ByteCodeHelper.f2i(imageHeight * scale);
			}
			// The overflow is split evenly so the picture is centred; negative x and y crop equal
			// amounts from both sides. Example: 14000 twips wide on 12240 paper gives x = -880.
			scale = imageWidth - es.getPaperWidth().getValue();
			int x = IKVM.Runtime.ByteCodeHelper.f2i(0f - scale / 2f);
			float extraHeight = imageHeight - es.getPaperHeight().getValue();
			int y = IKVM.Runtime.ByteCodeHelper.f2i(0f - extraHeight / 2f);
			// Height is passed before width here, matching the Image constructor's parameter
			// order.
			Image image = new Image(pictData.getData(), pictData.getBitmapType(), x, y, imageHeight, imageWidth, i);
			ImageDrawer imageDrawer = new ImageDrawer(image);
			// Always goes on layer 0 so other content drawn on higher layers covers it.
			this.appendDrawer(imageDrawer, 0);
		}
	}
}
