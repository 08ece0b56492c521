/*
 * Keeps drawing transforms in document units while the underlying Graphics2D draws in pixels.
 * initializeScaling has to run first: it records the graphics' current transform as the
 * document-unit transform and applies a uniform EMU-to-pixel factor. scale, setTransform and
 * transform change the recorded transform, then rebuild the device transform as the pixel scale
 * followed by it. As a result, getTransform returns only the document-unit part.
 */
namespace net.obteren.rendering
{
	public abstract class Scalable2DObject : Graphics2DObject
	{
		protected internal Scalable2DObject(int width, int height) : base(width, height)
		{
		}

		public override void scale(double sx, double sy)
		{
			unscaledTransform.scale(sx, sy);
			global::java.awt.geom.AffineTransform scaled = global::java.awt.geom.AffineTransform.getScaleInstance(scaleEmusToPixels, scaleEmusToPixels);
			// The pixel scale is the outer step, so document-unit operations apply first and the
			// result is then converted from EMUs to pixels.
			scaled.concatenate(unscaledTransform);
			graphics.setTransform(scaled);
		}

		public override global::java.awt.geom.AffineTransform getTransform()
		{
			// Returns a copy, so changes a caller makes to the result do not reach the recorded
			// transform or the graphics.
			return new global::java.awt.geom.AffineTransform(unscaledTransform);
		}

		public override void setTransform(global::java.awt.geom.AffineTransform Tx)
		{
			unscaledTransform = new global::java.awt.geom.AffineTransform(Tx);
			global::java.awt.geom.AffineTransform scaled = global::java.awt.geom.AffineTransform.getScaleInstance(scaleEmusToPixels, scaleEmusToPixels);
			scaled.concatenate(unscaledTransform);
			graphics.setTransform(scaled);
		}

		public override void transform(global::java.awt.geom.AffineTransform Tx)
		{
			unscaledTransform.concatenate(Tx);
			global::java.awt.geom.AffineTransform scaled = global::java.awt.geom.AffineTransform.getScaleInstance(scaleEmusToPixels, scaleEmusToPixels);
			scaled.concatenate(unscaledTransform);
			graphics.setTransform(scaled);
		}

		/// <summary>
		/// Translations and rotations are also recorded in the document-unit transform, so a later
		/// scale or transform rebuild keeps them and getTransform reports them.
		/// </summary>
		public override void translate(int x, int y)
		{
			unscaledTransform.translate(x, y);
			graphics.translate(x, y);
		}

		public override void translate(double tx, double ty)
		{
			unscaledTransform.translate(tx, ty);
			graphics.translate(tx, ty);
		}

		public override void rotate(double theta)
		{
			unscaledTransform.rotate(theta);
			graphics.rotate(theta);
		}

		public override void rotate(double theta, double x, double y)
		{
			unscaledTransform.rotate(theta, x, y);
			graphics.rotate(theta, x, y);
		}

		protected internal virtual void initializeScaling(global::java.awt.Graphics2D graphics, int dpi)
		{
			unscaledTransform = graphics.getTransform();
			// There are 914400 EMUs in an inch. At 96 dpi the factor is 96 / 914400, about
			// 0.000105 pixels per EMU, computed in float.
			scaleEmusToPixels = dpi / 914400f;
			global::java.awt.geom.AffineTransform scaled = global::java.awt.geom.AffineTransform.getScaleInstance(scaleEmusToPixels, scaleEmusToPixels);
			// transform appends the scale to the graphics' current transform, which gives the same
			// device transform that the other methods build as the scale followed by the recorded
			// transform.
			graphics.transform(scaled);
		}
	}
}
