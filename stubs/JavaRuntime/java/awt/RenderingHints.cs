// Replacement for the Java runtime (JDK): java.awt.RenderingHints, the quality settings of a graphics, handed on to System.Drawing's smoothing, text and interpolation modes.

using global::System.Collections.Generic;

namespace java.awt
{
	public class RenderingHints : java.lang.Object, java.lang.Cloneable.__Interface
	{
		/// <summary>
		/// Only these keys and values exist in this stub; Java also has off and default values such
		/// as VALUE_ANTIALIAS_OFF, and more keys such as KEY_STROKE_CONTROL.
		/// </summary>
		public static readonly Key KEY_ANTIALIASING = new HintKey(1, "Global antialiasing enable key");
		public static readonly object VALUE_ANTIALIAS_ON = new HintValue(KEY_ANTIALIASING, "Antialiased rendering mode");
		public static readonly Key KEY_RENDERING = new HintKey(2, "Global rendering quality key");
		public static readonly object VALUE_RENDER_QUALITY = new HintValue(KEY_RENDERING, "Highest quality rendering methods");
		public static readonly Key KEY_TEXT_ANTIALIASING = new HintKey(4, "Text-specific antialiasing enable key");
		public static readonly object VALUE_TEXT_ANTIALIAS_ON = new HintValue(KEY_TEXT_ANTIALIASING, "Antialiased text mode");
		public static readonly Key KEY_FRACTIONALMETRICS = new HintKey(7, "Fractional metrics enable key");
		public static readonly object VALUE_FRACTIONALMETRICS_ON = new HintValue(KEY_FRACTIONALMETRICS, "Fractional text metrics mode");
		public static readonly Key KEY_INTERPOLATION = new HintKey(8, "Image interpolation method key");
		public static readonly object VALUE_INTERPOLATION_NEAREST_NEIGHBOR = new HintValue(KEY_INTERPOLATION, "Nearest Neighbor image interpolation mode");
		public static readonly object VALUE_INTERPOLATION_BILINEAR = new HintValue(KEY_INTERPOLATION, "Bilinear image interpolation mode");
		public static readonly object VALUE_INTERPOLATION_BICUBIC = new HintValue(KEY_INTERPOLATION, "Bicubic image interpolation mode");

		internal readonly Dictionary<object, object> hints = new Dictionary<object, object>();

		internal RenderingHints()
		{
		}

		internal object get(Key key)
		{
			object value;
			return hints.TryGetValue(key, out value) ? value : null;
		}

		internal void put(Key key, object value)
		{
			if (!key.isCompatibleValue(value))
			{
				throw new java.lang.IllegalArgumentException(value + " incompatible with " + key);
			}
			hints[key] = value;
		}

		/// <summary>
		/// Java returns just the map's text, as {key=value, ...}; this stub puts the class name,
		/// hash and " hints=" in front.
		/// </summary>
		public override string toString()
		{
			global::System.Text.StringBuilder text = new global::System.Text.StringBuilder(getClass().getName()).Append("@").Append(java.lang.Integer.toHexString(hashCode())).Append(" hints={");
			bool first = true;
			foreach (KeyValuePair<object, object> hint in hints)
			{
				text.Append(first ? "" : ", ").Append(hint.Key).Append("=").Append(hint.Value);
				first = false;
			}
			return text.Append("}").ToString();
		}

		// A key of a hint; keys compare by identity.
		public abstract class Key : java.lang.Object
		{
			private readonly int privatekey;

			/// <summary>
			/// Java's constructor throws IllegalArgumentException when a key of the same class and
			/// number exists; this stub only stores the number.
			/// </summary>
			protected Key(int privatekey)
			{
				this.privatekey = privatekey;
			}

			public abstract bool isCompatibleValue(object val);
		}

		private sealed class HintKey : Key
		{
			private readonly string description;

			internal HintKey(int privatekey, string description)
				: base(privatekey)
			{
				this.description = description;
			}

			public override bool isCompatibleValue(object val)
			{
				return val is HintValue value && value.key == this;
			}

			public override string toString()
			{
				return description;
			}
		}

		private sealed class HintValue : java.lang.Object
		{
			internal readonly Key key;
			private readonly string description;

			internal HintValue(Key key, string description)
			{
				this.key = key;
				this.description = description;
			}

			public override string toString()
			{
				return description;
			}
		}
	}
}
