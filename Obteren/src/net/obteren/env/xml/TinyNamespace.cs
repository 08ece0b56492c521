using System;

namespace net.obteren.env.xml
{
/// <summary>
/// Holds a simple Namespace
/// @version 1.0
/// </summary>
	public class TinyNamespace : java.lang.Object
	{
		// uri of the namespace
		private System.String uri;
		// prefix of the namespace
		private System.String prefix;
		
		/// <summary> Constructor: can be used to create XML
		/// tags with namespace prefix.
		/// </summary>
		/// <param name="uri">
		/// URI of the namespace
		/// </param>
		/// <param name="prefix">
		/// prefix of the namespace
		/// </param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]{159, 154, 104, 103, 103})]
		internal TinyNamespace(System.String uri, System.String prefix) : base()
		{
			// This local is never read; removing it changes nothing.
			TinyNamespace _ = this;
			this.uri = uri;
			// Both values are stored as given, with no check for null or empty, so a null uri or
			// prefix only shows up later when a caller uses it.
			this.prefix = prefix;
		}
		
		/// <returns> String uri of the namespace
		/// 
		/// </returns>
		public virtual System.String getUri()
		{
			// Returns the same reference passed to the constructor.
			return uri;
		}
		
		/// <returns> String prefix of the namespace
		/// 
		/// </returns>
		public virtual System.String getPrefix()
		{
			return prefix;
		}
	}
}
