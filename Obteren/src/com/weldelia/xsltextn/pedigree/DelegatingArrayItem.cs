using System.Runtime.CompilerServices;
using net.sf.saxon.ma.arrays;
using net.sf.saxon.om;
using net.sf.saxon.trans;
using IKVM.Runtime;
using ikvm.runtime;
using IKVM.Attributes;
using net.sf.saxon.dotnet;
using net.sf.saxon.functions;
using net.sf.saxon.z;
using java.io;
using java.lang;
using java.util;
using java.util.concurrent.atomic;
using javax.xml.transform;


namespace com.weldelia.xsltextn.pedigree{
	/// <summary>Implements an identity map around some other array for which explicit paths
	/// are not required. The underlying array items will have explicit pedigree nodes.
	/// 
	/// Each method delegates to the corresponding method of the base.
	/// </summary>

	public abstract class DelegatingArrayItem:AbstractArrayItem
	{
		private ArrayItem _base;
		
		public DelegatingArrayItem(ArrayItem @base)
		{
			this._base = @base;
		}

		/// <summary>
		/// Every read and update goes straight to the wrapped array, so results reflect that array
		/// and not any state held by the subclass.
		/// </summary>
		public override GroundedValue get(int index)
		{
			return _base.get(index);
		}
		
		public override ArrayItem put(int index, GroundedValue newValue)
		{
			// Updates return the wrapped array's result, which is a plain array rather than
			// another wrapper of this subclass.
			return _base.put(index, newValue);
		}
		
		public override int arrayLength()
		{
			return _base.arrayLength();
		}
		
		public override bool isEmpty()
		{
			return _base.isEmpty();
		}
		
		public override Iterable members()
		{
			return _base.members();
		}
		
		public override ArrayItem concat(ArrayItem other)
		{
			return _base.concat(other);
		}
		
		public override ArrayItem remove(int index)
		{
			return _base.remove(index);
		}
		
		public override ArrayItem removeSeveral(IntSet positions)
		{
			return _base.removeSeveral(positions);
		}
		
		public override ArrayItem subArray(int start, int end)
		{
			return _base.subArray(start, end);
		}
		
		public override ArrayItem insert(int position, GroundedValue member)
		{
			return _base.insert(position, member);
		}

		/// <summary>
		/// Gives access to the wrapped array itself, for callers that need the array rather than
		/// this wrapper.
		/// </summary>
		public virtual ArrayItem getBaseItem()
		{
			return _base;
		}
	}
}
