/*
 * Maps color names to RgbColor values through one static map shared by every instance and
 * subclass. Each subclass supplies use, which turns a caller's name into the key form stored in
 * the map. contains and the string lookup pass the name through use, but the reverse lookup from a
 * color does not. The map starts empty here, so lookups return null or false until something fills
 * it. Serialization is delegated to IKVM's Java-style writeObject and readObject.
 */
namespace net.obteren.document
{
	
	[System.Serializable]
	[IKVM.Attributes.Implements(new string[] { "java.io.Serializable" })]
	public abstract class ColorMap : java.lang.Object, java.io.Serializable.__Interface, System.Runtime.Serialization.ISerializable
	{
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
		[IKVM.Attributes.Signature("Ljava/util/Map<Ljava/lang/String;Lnet/windward/document/RgbColor;>;")]
		internal static java.util.Map colors;
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Abstract)]
		internal abstract System.String use(System.String color);
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(22)]
		public ColorMap()
		{
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual System.String map(RgbColor color)
		{
			// Linear scan over all entries; when several names share one color, the one returned
			// depends on HashMap iteration order, and null means no entry matched.
			java.util.Iterator iterator = colors.entrySet().iterator();
			while (iterator.hasNext())
			{
				java.util.Map.Entry entry = (java.util.Map.Entry) iterator.next();
				if (((RgbColor) entry.getValue()).equals(color))
				{
					return (System.String) entry.getKey();
				}
			}
			return null;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual bool contains(System.String color)
		{
			return colors.containsKey(use(color));
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual RgbColor map(System.String color)
		{
			// Returns null when the name, after use, has no entry.
			return (RgbColor) colors.get(use(color));
		}
		static ColorMap()
		{
			colors = new java.util.HashMap();
		}
		
		[System.Security.SecurityCritical()]
		[IKVM.Attributes.HideFromJava()]
		protected virtual void  GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			this.GetObjectData(info, context);
		}
		
		// Restores instance fields through IKVM's readObject; the static map belongs to no
		// instance, so it is not restored here.
		[IKVM.Attributes.HideFromJava()]
		protected ColorMap(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
