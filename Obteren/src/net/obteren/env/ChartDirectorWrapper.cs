/*
 * Bridges the program's date values, image bytes and Java streams to the ChartDirector .NET API.
 * Dates go through ObjectFactory.toDateTimeOffset to a DateTime before they reach axes or layers.
 * Images are decoded with System.Drawing and then redrawn, scaled or re-encoded before
 * ChartDirector sees them. makeChart is the output path, turning a finished chart into a
 * ByteArrayInputStream. No state is shared apart from the logger.
 */
using ChartDirector;
using IKVM.Attributes;
using ikvm.@internal;
using ikvm.lang;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using java.io;
using java.lang;
using java.util;
using net.obteren.util;
using net.obteren.util.datetime;
namespace net.obteren.env
{
  public class ChartDirectorWrapper
  {
    public static Logger log;

    static ChartDirectorWrapper()
    {
      ChartDirectorWrapper.log = Logger.getLogger(ClassLiteral<ChartDirectorWrapper>.Value);
    }

    public ChartDirectorWrapper()
      : base()
    {
    }

    /// <summary>
    /// Each element becomes the clock time of its DateTimeOffset, with the offset dropped. The
    /// array keeps the input order and becomes the x-axis labels.
    /// </summary>
    public static void setXAxisDateLabels(XYChart xyc, IxriZa[] wdtarr)
    {
      DateTime[] dateTimeArray = new DateTime[wdtarr.Length];
      int index = 0;
      while (index < wdtarr.Length)
      {
        dateTimeArray[index] = ObjectFactory.toDateTimeOffset(wdtarr[index].getOffsetDateTime()).DateTime;
        checked { ++index;}
      }
      xyc.xAxis().setLabels2(dateTimeArray);
    }

    /// <summary>
    /// Same conversion, but the dates become the layer's x values.
    /// </summary>
    public static void setXAxisDateData(Layer l, IxriZa[] wdtarr)
    {
      DateTime[] dateTimeArray = new DateTime[wdtarr.Length];
      int index = 0;
      while (index < wdtarr.Length)
      {
        dateTimeArray[index] = ObjectFactory.toDateTimeOffset(wdtarr[index].getOffsetDateTime()).DateTime;
        checked { ++index;}
      }
      l.setXData(dateTimeArray);
    }

    public static void setDateScale(Axis a, IxriZa wdt1, IxriZa wdt2, double d1, double d2)
    {
      Axis axis = a;
      DateTime lowerLimit = ObjectFactory.toDateTimeOffset(wdt1.getOffsetDateTime()).DateTime;
      DateTime upperLimit = ObjectFactory.toDateTimeOffset(wdt2.getOffsetDateTime()).DateTime;
      axis.setDateScale(lowerLimit, upperLimit, d1, d2);
    }

    /// <summary>
    /// i1 picks the output: 10 gives SVG without its prologue, 11 gives format 7 at 300 dpi, and
    /// any other value gives format 0 rescaled as PNG to i2. Null-reference failures are rethrown
    /// as ObterenRuntimeException; other exceptions pass through.
    /// </summary>
    public static ByteArrayInputStream makeChart(BaseChart bc, int i1, int i2)
    {
      try
      {
        bc.getDrawArea().setEnableExceptions(true);
        byte[] bytes;
        switch (i1)
        {
          case 10:
            try
            {
              bytes = bc.makeChart2(5);
              string svg = java.lang.String.newhelper(bytes, "UTF-8");
              // Cuts through the first '>' after the DOCTYPE. With no DOCTYPE, indexOf gives -1,
              // which Java treats as 0, so the cut ends at the first '>' in the document.
              int end = java.lang.String.instancehelper_indexOf(svg, ">", java.lang.String.instancehelper_indexOf(svg, "<!DOCTYPE"));
              string svgBody = java.lang.String.instancehelper_trim(java.lang.String.instancehelper_substring(svg, checked (end + 1)));
              bytes = java.lang.String.instancehelper_getBytes(svgBody, "UTF-8");
            }
            catch (UnsupportedEncodingException ex)
            {
              throw new ObterenRuntimeException("Couldn't encode SVG file", ex);
            }
            break;
          case 11:
            bc.setOutputOptions("dpi=300");
            bytes = bc.makeChart2(7);
            break;
          default:
            // bytes already holds the unscaled image, so a failed rescale logs a warning and
            // returns that image unchanged.
            bytes = bc.makeChart2(0);
            try
            {
              bytes = ImageUtils.rescalePNG(bytes, i2).toByteArray();
              break;
            }
            catch (java.io.IOException ex)
            {
              log.warn("Could not rescale PNG for chart.", ex);
              break;
            }
        }
        return new ByteArrayInputStream(bytes);
      }
      catch (System.Exception ex) when (ex is NullPointerException || ex is NullReferenceException)
      {
        throw new ObterenRuntimeException("Unknown chart director error while creating chart.", ex);
      }
    }

    /// <summary>
    /// Builds a row-major array of 0xRRGGBB values and registers it with bc as a pattern colour,
    /// returning that colour's id. In a 4-pixel-wide image, pixel (1, 2) lands at index 1 + 2*4 =
    /// 9.
    /// </summary>
    public static int imageToIntArray(byte[] barr, BaseChart bc)
    {
      Bitmap decodedBitmap = (Bitmap) Image.FromStream(new MemoryStream(barr));
      Bitmap nonIndexedBitmap = ChartDirectorWrapper.CreateNonIndexedImage(decodedBitmap);
      int[] numArray = new int[checked (nonIndexedBitmap.Width * nonIndexedBitmap.Height)];
      int x = 0;
      while (x < nonIndexedBitmap.Width)
      {
        int y = 0;
        while (y < nonIndexedBitmap.Height)
        {
          Color pixel = nonIndexedBitmap.GetPixel(x, y);
          // ToHtml gives '#RRGGBB' without alpha, so '#FF8000' parses to 0xFF8000 = 16744448.
          string html = ColorTranslator.ToHtml(pixel);
          int rgb = System.Convert.ToInt32(html.Replace("#", ""), 16);
          numArray[checked (x + y * nonIndexedBitmap.Width)] = rgb;
          checked { ++y;}
        }
        checked { ++x;}
      }
      return bc.patternColor(numArray, nonIndexedBitmap.Height);
    }

    public static Bitmap CreateNonIndexedImage(Image i)
    {
      Bitmap bitmap = new Bitmap(i.Width, i.Height);
      Graphics graphics = Graphics.FromImage(bitmap);
      graphics.DrawImage(i, 0, 0);
      return bitmap;
    }

    /// <summary>
    /// SetResolution only changes the DPI metadata; pixel dimensions stay the same.
    /// </summary>
    public static byte[] rescalePNG(byte[] barr, int i)
    {
      MemoryStream input = new MemoryStream(barr);
      Bitmap bitmap = new Bitmap(input);
      bitmap.SetResolution(i, i);
      MemoryStream output = new MemoryStream();
      bitmap.Save(output, ImageFormat.Png);
      return output.ToArray();
    }

    /// <summary>
    /// NTime gives local time, which is moved to UTC. Subtracting 621355968000000000, the tick
    /// count of the Unix epoch, and dividing by 10000 turns 100-ns ticks into Java milliseconds.
    /// </summary>
    public static Date cdDateToJavaDate(double d)
    {
      DateTime localTime = Chart.NTime(d);
      DateTime utcTime = localTime.ToUniversalTime();
      long ticks = (utcTime.Ticks - 621355968000000000L) / 10000L;
      Date date = new Date(ticks);
      return date;
    }

    /// <summary>
    /// Scales the image by d with truncation, so 20x10 with d = 1.5 becomes 30x15, then uses it as
    /// the symbol of data set i1.
    /// </summary>
    [Throws(new string[] {"java.io.IOException"})]
    public static void setScatterLayerSymbol(LineLayer ll, int i1, byte[] barr, int i2, double d)
    {
      MemoryStream input = new MemoryStream(barr);
      Bitmap bitmap = new Bitmap(input);
      int width = (int) (bitmap.Width * d);
      int height = (int) (bitmap.Height * d);
      bitmap = new Bitmap(bitmap, width, height);
      MemoryStream pngStream = new MemoryStream();
      bitmap.Save(pngStream, ImageFormat.Png);
      // Save leaves the stream at its end; rewinding lets loadPNG read from the start.
      pngStream.Position = 0L;
      DrawArea drawArea = new DrawArea();
      drawArea.loadPNG(pngStream);
      ll.getDataSet(i1).setDataSymbol(drawArea);
    }
  }
}
