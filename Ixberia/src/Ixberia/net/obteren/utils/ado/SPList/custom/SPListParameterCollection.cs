using System;
using System.Data;
using System.Data.Common;
using System.Collections;

namespace Ixberia.net.obteren.utils.ado.SPList.custom
{

	/// <summary>
	///   In place of the Microsoft.Jet.OLEDB.4.0 .NET object named
	///   OleDbParameterCollection.  
	/// </summary>
	public class SPListParameterCollection : DbParameterCollection, IDataParameterCollection, IList, ICollection, IEnumerable
	{
		/// <summary>
		/// This untyped list may hold only SPListParameter instances. Add, Insert and AddRange
		/// check this, but SetParameter does not.
		/// </summary>
		private ArrayList parameters;

		/// <summary>
		///   Initialize this parameter collection.
		/// </summary>
		public SPListParameterCollection() {
			this.parameters = new ArrayList();
		}

		/// <summary>
		///   Gets the number of SPListParameter objects in the collection.  Read-only.
		/// </summary>
		public override int Count
		{
			get	{ return this.parameters.Count;	}
		}

		/// <summary>
		///   Gets a value indicating whether the SPListParameterCollection has a fixed size.
		///   Read-only.
		/// </summary>
		public override bool IsFixedSize
		{
			get { return this.parameters.IsFixedSize; }
		}
		/// <summary>
		///   Gets a value indicating whether the SPListParameterCollection is read-only.
		/// </summary>
		public override bool IsReadOnly
		{
			get { return this.parameters.IsReadOnly; }
		}

		/// <summary>
		///   Gets a value indicating whether access to the SPListParameterCollection is synchronized (thread safe).  Read-only.
		/// </summary>
		public override bool IsSynchronized
		{
			get { return this.parameters.IsSynchronized; }
		}

		/// <summary>
		///   Gets an object that can be used to synchronize access to the SPListParameterCollection.
		///   Read-only.
		/// </summary>
		public override object SyncRoot {
			get { return this.parameters.SyncRoot; }
		}

		/// <summary>
		///   Adds the specified SPListParameter object to the SPListParameterCollection.
		/// </summary>
		/// <param name="value"></param>
		public override int Add(object value)
		{
			// A null value fails the type test and then throws a NullReferenceException on
			// value.GetType(), not a DataException.
			if (!(value is SPListParameter))
				throw new DataException(string.Format("Cannot add object of type {0} to SPListParameterCollection.", value.GetType().ToString()));

			this.parameters.Add (value);
			// The index of the new item is the count minus one. For example, adding to an empty
			// collection returns 0.
			return this.parameters.Count-1;
		}

		/// <summary>
		///   Adds an array of items with the specified values to the SPListParameterCollection.
		/// </summary>
		public override void AddRange(System.Array values)
		{
			// Every element is checked before any is added. One bad element therefore leaves the
			// collection unchanged.
			ValidateRange(values);

			foreach (SPListParameter parameter in values)
				this.parameters.Add (parameter);
		}

		/// <summary>
		///   Removes all SPListParameter values from the SPListParameterCollection.
		/// </summary>
		public override void Clear() {
			this.parameters.Clear();
		}


		/// <summary>
		///   Gets a value indicating whether a SPListParameter in the SPListParameterCollection has the specified name.
		///   Return value: true if the SPListParameterCollection contains the value; otherwise, false.
		/// </summary>
		/// <param name="value">The name of the SPListParameter object to find.</param>
		public override bool Contains(string value)
		{
			// Names are compared with string.Equals, so the match is case sensitive: "@Id" does
			// not match "@id".
			if (value == null)
				throw new ArgumentNullException();

			foreach (SPListParameter p in parameters)
				if (value.Equals(p.ParameterName))
					return true;

			return false;
		}

		/// <summary>
		///   Gets a value indicating whether a SPListParameter is in the SPListParameterCollection.
		///   return value: true if the collection contains the SPListParameter object, otherwise false.
		/// </summary>
		/// <param name="value">The SPListParameter object to locate.</param>
		public override bool Contains(object value)
		{
			// This overload searches parameter values, not parameter objects. Passing an
			// SPListParameter is true only if some parameter's Value equals that object.
			foreach (SPListParameter p in parameters) {
				// A null search value matches any parameter whose Value is null.
				if (value == null) {
          if (p.Value == null)
            return true;
          continue;
        }
        if (value.Equals(p.Value))
					return true;
			}
			return false;
		}

		/// <summary>
		///   Copies SPListParameter objects from the SPListParameterCollection 
		///   to the specified array.
		/// </summary>
		/// <param name="array"></param>
		/// <param name="index"></param>
		public override void CopyTo(Array array, int index)
		{
			// The items being copied are validated, not the target array's current contents.
			ValidateRange(this.parameters.ToArray());
			// ArrayList.CopyTo throws if the array is too small from index onward.
			this.parameters.CopyTo (array, index);
		}

		private static void ValidateRange(System.Array values)
		{
			foreach (object value in values)
				if (!(value is SPListParameter))
					throw new DataException(string.Format("Cannot add object of type {0} to SPListParameterCollection.", value.GetType().ToString()));
		}

		/// <summary>
		///   Returns an enumerator that iterates through a distinctly typed collection, 
		///   and can be used to iterate through the parameter collection, for example.
		/// </summary>
		public override IEnumerator GetEnumerator() {
			return this.parameters.GetEnumerator();
		}

		/// <summary>
		///   Gets the SPListParameter object with the specified name.
		/// </summary>
		/// <param name="parameterName"></param>
		protected override DbParameter GetParameter(string parameterName)
		{
			if (parameterName == null)
				throw new ArgumentNullException();

			foreach (SPListParameter p in parameters)
        if (parameterName.Equals(p.ParameterName))
					return p;

			// A missing name throws an exception instead of returning null.
			throw new ArgumentOutOfRangeException(string.Format("No SPListParameter named {0}.", parameterName));
		}

		/// <summary>
		///   Gets the SPListParameter object at the specified index.
		/// </summary>
		/// <param name="index"></param>
		protected override DbParameter GetParameter(int index)
		{
			return (SPListParameter) this.parameters[index];
		}

		/// <summary>
		///   Gets the location of the SPListParameter object within the collection
		///   using the parameter name (case sensitive).
		/// </summary>
		/// <param name="parameterName"></param>
		public override int IndexOf(string parameterName)
		{
			if (parameterName == null)
				throw new ArgumentNullException();

			int i=0;
			foreach (SPListParameter p in parameters) {
        if (parameterName.Equals(p.ParameterName))
					return i;
				i++;
			}
		
			// A missing name throws ArgumentOutOfRangeException instead of returning -1, unlike
			// the usual IList behaviour.
			throw new ArgumentOutOfRangeException(string.Format("No SPListParameter named {0}.", parameterName));
		}

		/// <summary>
		///   Gets the location of the SPListParameter object in the collection.
		/// </summary>
		/// <param name="value"></param>
		public override int IndexOf(object value)
		{
			// This matches on the parameter object itself, by reference.
			int i=0;
			foreach (SPListParameter p in parameters) {
				if (object.ReferenceEquals(p, value))
					return i;
				i++;
			}
		
			// Only the first match is found. If the same object was added twice, the lower
			// index is returned.
			throw new ArgumentOutOfRangeException(string.Format("No SPListParameter {0} in the collection.", value));
		}

		/// <summary>
		///   Inserts a SPListParameter object into the SPListParameterCollection at the specified index.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="value"></param>
		public override void Insert(int index, object value)
		{
			// Index range checks are left to ArrayList.Insert, which throws for values outside
			// 0..Count.
			if (!(value is SPListParameter))
				throw new DataException(string.Format("Cannot add object of type {0} to SPListParameterCollection.", value.GetType().ToString()));

			this.parameters.Insert (index, value);
		}


		/// <summary>
		///   Removes the SPListParameter object from the SPListParameterCollection.
		/// </summary>
		/// <param name="value"></param>
		public override void Remove(object value)
		{
			// This removes by reference. If the object is not in the collection, nothing happens
			// and no exception is thrown.
			this.parameters.Remove (value);
		}

		/// <summary>
		///   Removes the SPListParameter object with the specified name from the SPListParameterCollection.
		/// </summary>
		/// <param name="parameterName"></param>
		public override void RemoveAt(string parameterName)
		{
			if (parameterName == null)
				throw new ArgumentNullException();

			// Only the first parameter with that name is removed. Returning at once avoids
			// changing the list while the foreach is still running.
			foreach (SPListParameter p in parameters) {
				if (parameterName.Equals(p.ParameterName)) {
					this.parameters.Remove (p);
					return;
				}
			}
		
			throw new ArgumentOutOfRangeException(string.Format("No SPListParameter named {0}.", parameterName));
		}

		/// <summary>
		///   Removes the SPListParameter object from the SPListParameterCollection at the specified location.
		/// </summary>
		/// <param name="index"></param>
		public override void RemoveAt(int index)
		{
			this.parameters.RemoveAt (index);
		}

		/// <summary>
		///   Sets the SPListParameter object with the specified name to a new value.
		/// </summary>
		/// <param name="parameterName"></param>
		/// <param name="value"></param>
		protected override void SetParameter(string parameterName, DbParameter value)
		{
			if (parameterName == null)
				throw new ArgumentNullException();

			int i=0;
			foreach (SPListParameter p in parameters) {
				if (parameterName.Equals(p.ParameterName)) {
					// The replacement object is not type-checked here. Anything other than an
					// SPListParameter would break later foreach loops over the collection.
					this.parameters[i] = value;
					return;
				}
				i++;
			}
		
			throw new ArgumentOutOfRangeException(string.Format("No SPListParameter named {0}.", parameterName));
		}

		/// <summary>
		///   Sets the SPListParameter object at the specified index to a new value.	
		///   </summary>
		/// <param name="index"></param>
		/// <param name="value"></param>
		protected override void SetParameter(int index, DbParameter value)
		{
			this.parameters[index] = value;
		}
	}
}
