// Replacement for Apache XML Graphics Commons (org.apache.xmlgraphics.java2d.GraphicContext): the state of a
// Java 2D graphics (transform, paint, background, stroke, font, composite, rendering hints and clip), kept apart
// from the surface it draws on, so that a graphics and its copies each carry their own.

using System.Collections.Generic;
using System.Drawing.Drawing2D;
using java.awt;
using java.awt.geom;

namespace org.apache.xmlgraphics.java2d
{
	public class GraphicContext : java.lang.Object, java.lang.Cloneable.__Interface
	{
		private AffineTransform userTransform = new AffineTransform();
		private Paint paint = Color.black;
		private Color foreground = Color.black;
		private Color background = Color.white;
		private Stroke stroke = new BasicStroke();
		private Font font = new Font("Dialog", Font.PLAIN, 12);
		private Composite composite;
		private readonly RenderingHints hints = new RenderingHints();
		// The clip as outlines in device space (each one narrows the ones before), or null for none.
		private List<GraphicsPath> clips;

		public GraphicContext()
		{
		}

		private GraphicContext(GraphicContext source)
		{
			userTransform = new AffineTransform(source.userTransform);
			paint = source.paint;
			foreground = source.foreground;
			background = source.background;
			stroke = source.stroke;
			font = source.font;
			composite = source.composite;
			foreach (KeyValuePair<object, object> hint in source.hints.hints)
			{
				hints.hints[hint.Key] = hint.Value;
			}
			if (source.clips != null)
			{
				clips = new List<GraphicsPath>();
				foreach (GraphicsPath clip in source.clips)
				{
					clips.Add((GraphicsPath)clip.Clone());
				}
			}
		}

		public new virtual object clone()
		{
			return new GraphicContext(this);
		}

		public virtual AffineTransform getTransform()
		{
			return new AffineTransform(userTransform);
		}

		public virtual void setTransform(AffineTransform tx)
		{
			userTransform = new AffineTransform(tx);
		}

		public virtual void transform(AffineTransform tx)
		{
			userTransform.concatenate(tx);
		}

		public virtual void translate(double tx, double ty)
		{
			userTransform.translate(tx, ty);
		}

		public virtual void rotate(double theta)
		{
			userTransform.rotate(theta);
		}

		public virtual void rotate(double theta, double x, double y)
		{
			userTransform.rotate(theta, x, y);
		}

		public virtual void scale(double sx, double sy)
		{
			userTransform.scale(sx, sy);
		}

		public virtual void shear(double shx, double shy)
		{
			userTransform.shear(shx, shy);
		}

		public virtual Paint getPaint()
		{
			return paint;
		}

		/// <summary>A colour is also the foreground; another paint is kept for getPaint only.</summary>
		public virtual void setPaint(Paint paint)
		{
			if (paint == null)
			{
				return;
			}
			this.paint = paint;
			if (paint is Color color)
			{
				foreground = color;
			}
		}

		public virtual Color getColor()
		{
			return foreground;
		}

		public virtual void setColor(Color color)
		{
			if (color != null)
			{
				foreground = color;
				paint = color;
			}
		}

		public virtual Color getBackground()
		{
			return background;
		}

		public virtual void setBackground(Color color)
		{
			background = color;
		}

		public virtual Stroke getStroke()
		{
			return stroke;
		}

		public virtual void setStroke(Stroke s)
		{
			stroke = s;
		}

		public virtual Font getFont()
		{
			return font;
		}

		public virtual void setFont(Font font)
		{
			if (font != null)
			{
				this.font = font;
			}
		}

		public virtual Composite getComposite()
		{
			return composite;
		}

		public virtual void setComposite(Composite comp)
		{
			composite = comp;
		}

		public virtual object getRenderingHint(RenderingHints.Key key)
		{
			return hints.get(key);
		}

		public virtual void setRenderingHint(RenderingHints.Key key, object value)
		{
			hints.put(key, value);
		}

		/// <summary>The hints of a map whose keys are rendering hint keys; other entries are left out.</summary>
		public virtual void addRenderingHints(java.util.Map map)
		{
			for (java.util.Iterator keys = map.keySet().iterator(); keys.hasNext(); )
			{
				RenderingHints.Key key = keys.next() as RenderingHints.Key;
				if (key != null)
				{
					hints.put(key, map.get(key));
				}
			}
		}

		public virtual void setRenderingHints(java.util.Map map)
		{
			hints.hints.Clear();
			addRenderingHints(map);
		}

		public virtual RenderingHints getRenderingHints()
		{
			RenderingHints copy = new RenderingHints();
			foreach (KeyValuePair<object, object> hint in hints.hints)
			{
				copy.hints[hint.Key] = hint.Value;
			}
			return copy;
		}

		/// <summary>The clip outlines in device space, or null when nothing is clipped.</summary>
		internal List<GraphicsPath> getDeviceClips()
		{
			return clips;
		}

		/// <summary>Replaces the clip with a shape in user space (null removes it).</summary>
		public virtual void setClip(Shape clip)
		{
			clips = null;
			if (clip != null)
			{
				clips = new List<GraphicsPath> { devicePath(clip) };
			}
		}

		/// <summary>Narrows the clip to a shape in user space (null removes it, as in Java).</summary>
		public virtual void clip(Shape s)
		{
			if (s == null)
			{
				clips = null;
				return;
			}
			if (clips == null)
			{
				clips = new List<GraphicsPath>();
			}
			clips.Add(devicePath(s));
		}

		/// <summary>The bounds of the clip in user space, or null when nothing is clipped.</summary>
		public virtual Shape getClip()
		{
			if (clips == null)
			{
				return null;
			}
			System.Drawing.RectangleF bounds = clips[0].GetBounds();
			for (int i = 1; i < clips.Count; i++)
			{
				bounds.Intersect(clips[i].GetBounds());
			}
			using (Matrix inverse = userTransform.toMatrix())
			{
				if (!inverse.IsInvertible)
				{
					return null;
				}
				inverse.Invert();
				using (GraphicsPath path = new GraphicsPath())
				{
					path.AddRectangle(bounds);
					path.Transform(inverse);
					System.Drawing.RectangleF user = path.GetBounds();
					return new Rectangle2D.Double(user.X, user.Y, user.Width, user.Height);
				}
			}
		}

		/// <summary>A shape's outline mapped to device space by the current transform.</summary>
		internal GraphicsPath devicePath(Shape s)
		{
			GraphicsPath path = ShapePaths.of(s);
			using (Matrix matrix = userTransform.toMatrix())
			{
				path.Transform(matrix);
			}
			return path;
		}
	}
}
