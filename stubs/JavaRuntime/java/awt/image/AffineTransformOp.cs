// Replacement for the Java runtime (JDK): java.awt.image.AffineTransformOp, an image mapped through an affine transform by System.Drawing.

using global::System.Drawing;
using GdiGraphics = global::System.Drawing.Graphics;
using global::System.Drawing.Drawing2D;

namespace java.awt.image
{
	public class AffineTransformOp : java.lang.Object, BufferedImageOp
	{
		public const int TYPE_NEAREST_NEIGHBOR = 1;
		public const int TYPE_BILINEAR = 2;
		public const int TYPE_BICUBIC = 3;

		private readonly java.awt.geom.AffineTransform xform;
		private readonly int interpolationType;

		public AffineTransformOp(java.awt.geom.AffineTransform xform, int interpolationType)
		{
			if (interpolationType < TYPE_NEAREST_NEIGHBOR || interpolationType > TYPE_BICUBIC)
			{
				throw new java.lang.IllegalArgumentException("Unknown interpolation type: " + interpolationType);
			}
			// Java also rejects a transform whose determinant is about zero, throwing
			// ImagingOpException; this stub copies the transform without that check.
			this.xform = new java.awt.geom.AffineTransform(xform);
			this.interpolationType = interpolationType;
		}

		// With no destination, one of the source's type is made, wide and high enough for the mapped source (from the origin).
		public virtual BufferedImage filter(BufferedImage src, BufferedImage dst)
		{
			if (src == null)
			{
				throw new java.lang.NullPointerException("src image is null");
			}
			if (src == dst)
			{
				throw new java.lang.IllegalArgumentException("src image cannot be the same as the dst image");
			}
			if (dst == null)
			{
				PointF[] corners = { new PointF(0, 0), new PointF(src.getWidth(), 0), new PointF(0, src.getHeight()), new PointF(src.getWidth(), src.getHeight()) };
				using (Matrix matrix = xform.toMatrix())
				{
					matrix.TransformPoints(corners);
				}
				float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
				foreach (PointF p in corners)
				{
					minX = global::System.Math.Min(minX, p.X);
					minY = global::System.Math.Min(minY, p.Y);
					maxX = global::System.Math.Max(maxX, p.X);
					maxY = global::System.Math.Max(maxY, p.Y);
				}
				int w = (int)minX + (int)(maxX - minX);
				int h = (int)minY + (int)(maxY - minY);
				if (w <= 0 || h <= 0)
				{
					throw new java.lang.IllegalArgumentException("Transformed width (" + w + ") and height (" + h + ") cannot be <= 0");
				}
				// Java makes a TYPE_INT_ARGB destination when interpolation is bilinear or bicubic
				// and the source is opaque or indexed; here the source's type is always kept.
				dst = new BufferedImage(w, h, src.getType());
			}
			lock (dst.bitmap)
			{
				using (GdiGraphics g = GdiGraphics.FromImage(dst.bitmap))
				{
					g.CompositingMode = CompositingMode.SourceCopy;
					g.PixelOffsetMode = PixelOffsetMode.Half;
					g.InterpolationMode = interpolationType == TYPE_NEAREST_NEIGHBOR ? InterpolationMode.NearestNeighbor
						: interpolationType == TYPE_BILINEAR ? InterpolationMode.Bilinear : InterpolationMode.HighQualityBicubic;
					using (Matrix matrix = xform.toMatrix())
					{
						g.Transform = matrix;
					}
					g.DrawImage(src.bitmap, new global::System.Drawing.Rectangle(0, 0, src.getWidth(), src.getHeight()), 0, 0, src.getWidth(), src.getHeight(), GraphicsUnit.Pixel);
				}
			}
			return dst;
		}
	}
}
