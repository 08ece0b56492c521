namespace net.obteren.util
{
	using System;
	
	/// <summary> A simple tuple that holds two elements.
	///
	/// </summary>
	[IKVM.Attributes.Signature("<T1:Ljava/lang/Object;T2:Ljava/lang/Object;>Ljava/lang/Object;")]
	public class TwoTuple:java.lang.Object
	{
		[IKVM.Attributes.Signature("TT1;")]
		internal Object item1;
		
		[IKVM.Attributes.Signature("TT2;")]
		internal Object item2;
		
		/// <summary> Construct from the two elements.
		/// 
		/// </summary>
		/// <param name="first"> The element 1 of the tuple               
		/// </param>
		/// <param name="second">The element 2 of the tuple               
		/// </param>
		[IKVM.Attributes.Signature("(TT1;TT2;)V")]
		public TwoTuple(Object first, Object second)
		{
			item1 = first;
			item2 = second;
		}
		
		/// <summary> Return the two elements as a string.
		/// 
		/// </summary>
		/// <returns> A tuple string representation.
		/// </returns>
		public override string toString()
		{
			return new java.lang.StringBuilder().append("(").append(item1).append(",").append(item2).append(")").toString();
		}
		
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Final)]
		public Object first
		{
			[IKVM.Attributes.HideFromJava]
			get
			{
				return item1;
			}
			
			[IKVM.Attributes.HideFromJava]
			private set
			{
				item1 = value;
			}
			
		}
		
		
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Final)]
		public Object second
		{
			[IKVM.Attributes.HideFromJava]
			get
			{
				return item2;
			}
			
			[IKVM.Attributes.HideFromJava]
			private set
			{
				item2 = value;
			}
			
		}
    }
}
