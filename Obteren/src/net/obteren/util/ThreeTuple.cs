namespace net.obteren.util
{
	using System;
	
	/// <summary> A simple tuple that holds three elements.
	///
	/// </summary>
	[IKVM.Attributes.Signature("<T1:Ljava/lang/Object;T2:Ljava/lang/Object;T3:Ljava/lang/Object;>Lnet/obteren/util/TwoTuple<TT1;TT2;>;")]
	public class ThreeTuple:TwoTuple
	{
		[IKVM.Attributes.Signature("TT3;")]
		internal Object item3;
		
		/// <summary> Construct from the three elements.
		/// 
		/// </summary>
		/// <param name="first"> The element 1 of the tuple               
		/// </param>
		/// <param name="second">The element 2 of the tuple               
		/// </param>
		/// <param name="third"> The element 3 of the tuple               
		/// </param>
		[IKVM.Attributes.Signature("(TT1;TT2;TT3;)V")]
		public ThreeTuple(Object first, Object second, Object third):base(first, second)
		{
			item3 = third;
		}
		
		/// <summary> Return the three elements as a string.
		/// 
		/// </summary>
		/// <returns> A tuple string representation.
		/// 
		/// </returns>
		/// <seealso cref="net.obteren.util.TwoTuple.toString()">
		/// </seealso>
		public override System.String toString()
		{
			return new java.lang.StringBuilder().append("(").append(item1).append(",").append(item2).append(",").append(item3).append(")").toString();
		}
		
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Final)]
		public Object third
		{
			[IKVM.Attributes.HideFromJava]
			get
			{
				return item3;
			}
			
			[IKVM.Attributes.HideFromJava]
			private set
			{
				item3 = value;
			}
			
		}
    }
}
