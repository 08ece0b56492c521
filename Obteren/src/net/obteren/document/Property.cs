using System;
using IKVM.Attributes;
using IKVM.Runtime;
using net.obteren.document.element;
using net.obteren.util;

namespace net.obteren.document
{
	using global::System.ComponentModel;
	using global::System.Runtime.CompilerServices;

	using global::java.lang;
	using global::java.io;
	using global::java.util;

	using global::System.Runtime.Serialization;
	
	
	
	/// <summary>
	/// Base class for formatting properties. The mode is a bit mask. Bits 1 to 8 (COPY_*) decide
	/// whether a value is copied, based on whether the destination and source are set. Bits 16 to
	/// 512 (SET_*) decide the destination's new set flag. COPY_NONE and SRC_IS_SET adjust the copy
	/// decision.
	/// </summary>
	[global::System.Serializable]
	public abstract class Property
		: java.lang.Object, java.io.Serializable.__Interface, ISerializable
	{
		/// <summary>if set, setDest set to TRUE executes the rule.</summary>
		/// <remarks>if set, setDest set to TRUE executes the rule.</remarks>
		/// <seealso cref="calcSet">
		/// valueCopied, setDest, setSrc, valueCopied, mode, calcSet, COPY_DEST_SET, COPY_DEST_UNSET, COPY_DEST_ALL,
		/// COPY_SRC_SET, COPY_SRC_UNSET, COPY_SRC_ALL, COPY_ALL, SET_UNCHANGED
		/// </seealso>
		public const int COPY_DEST_SET = 1;
		
		/// <summary>if set, setDest unset executes the rule.</summary>
		/// <remarks>if set, setDest unset executes the rule.</remarks>
		/// <seealso cref="calcSet">
		/// valueCopied, setDest, setSrc, valueCopied, mode, calcSet, COPY_DEST_SET, COPY_DEST_UNSET, COPY_DEST_ALL,
		/// COPY_SRC_SET, COPY_SRC_UNSET, COPY_SRC_ALL, COPY_ALL, SET_UNCHANGED
		/// </seealso>
		public const int COPY_DEST_UNSET = 2;
		
		/// <summary>if set, always execute the rule, regardless of value of set.</summary>
		/// <remarks>if set, always execute the rule, regardless of value of set.</remarks>
		/// <seealso cref="calcSet">
		/// valueCopied, setDest, setSrc, valueCopied, mode, calcSet, COPY_DEST_SET, COPY_DEST_UNSET, COPY_DEST_ALL,
		/// COPY_SRC_SET, COPY_SRC_UNSET, COPY_SRC_ALL, COPY_ALL, SET_UNCHANGED
		/// </seealso>
		public const int COPY_DEST_ALL = 3;
		
		/// <summary>if set, setSrc TRUE executes the rule.</summary>
		/// <remarks>if set, setSrc TRUE executes the rule.</remarks>
		/// <seealso cref="calcSet">
		/// valueCopied, setDest, setSrc, valueCopied, mode, calcSet, COPY_DEST_SET, COPY_DEST_UNSET, COPY_DEST_ALL,
		/// COPY_SRC_SET, COPY_SRC_UNSET, COPY_SRC_ALL, COPY_ALL, SET_UNCHANGED
		/// </seealso>
		public const int COPY_SRC_SET = 4;
		
		/// <summary>if set, setSrc FALSE executes the rule.</summary>
		/// <remarks>if set, setSrc FALSE executes the rule.</remarks>
		/// <seealso cref="calcSet">
		/// valueCopied, setDest, setSrc, valueCopied, mode, calcSet, COPY_DEST_SET, COPY_DEST_UNSET, COPY_DEST_ALL,
		/// COPY_SRC_SET, COPY_SRC_UNSET, COPY_SRC_ALL, COPY_ALL, SET_UNCHANGED
		/// </seealso>
		public const int COPY_SRC_UNSET = 8;
		
		/// <summary>if set, always copy src to dest, regardless of value of set.</summary>
		/// <remarks>if set, always copy src to dest, regardless of value of set.</remarks>
		/// <seealso cref="calcSet">
		/// valueCopied, setDest, setSrc, valueCopied, mode, calcSet, COPY_DEST_SET, COPY_DEST_UNSET, COPY_DEST_ALL,
		/// COPY_SRC_SET, COPY_SRC_UNSET, COPY_SRC_ALL, COPY_ALL, SET_UNCHANGED
		/// </seealso>
		public const int COPY_SRC_ALL = 12;
		
		/// <summary>all flags.</summary>
		/// <remarks>all flags.</remarks>
		/// <seealso cref="calcSet">
		/// valueCopied, setDest, setSrc, valueCopied, mode, calcSet, COPY_DEST_SET, COPY_DEST_UNSET, COPY_DEST_ALL,
		/// COPY_SRC_SET, COPY_SRC_UNSET, COPY_SRC_ALL, COPY_ALL, SET_UNCHANGED
		/// </seealso>
		public const int COPY_ALL = 15;
		
		/// <summary>don't change the set flag on destination.</summary>
		/// <remarks>don't change the set flag on destination.</remarks>
		/// <seealso cref="calcSet">
		/// valueCopied, setDest, setSrc, valueCopied, mode, calcSet, COPY_DEST_SET, COPY_DEST_UNSET, COPY_DEST_ALL,
		/// COPY_SRC_SET, COPY_SRC_UNSET, COPY_SRC_ALL, COPY_ALL, SET_UNCHANGED
		/// </seealso>
		public const int SET_UNCHANGED = 16;
		
		/// <summary>set flag is set the same as the set flag of the source.</summary>
		/// <remarks>set flag is set the same as the set flag of the source.</remarks>
		/// <seealso cref="calcSet">
		/// valueCopied, setDest, setSrc, valueCopied, mode, calcSet, COPY_DEST_SET, COPY_DEST_UNSET, COPY_DEST_ALL,
		/// COPY_SRC_SET, COPY_SRC_UNSET, COPY_SRC_ALL, COPY_ALL, SET_UNCHANGED
		/// </seealso>
		public const int SET_COPIED = 32;
		
		/// <summary>set flag is set to true if the value was copied or the destination was already set.</summary>
		/// <remarks>set flag is set to true if the value was copied or the destination was already set.</remarks>
		/// <seealso cref="calcSet">
		/// valueCopied, setDest, setSrc, valueCopied, mode, calcSet, COPY_DEST_SET, COPY_DEST_UNSET, COPY_DEST_ALL,
		/// COPY_SRC_SET, COPY_SRC_UNSET, COPY_SRC_ALL, COPY_ALL, SET_UNCHANGED
		/// </seealso>
		public const int SET_TRUE = 64;
		
		/// <summary>set flag is set to false if the value was copied, otherwise it is left as it was.</summary>
		/// <remarks>set flag is set to false if the value was copied, otherwise it is left as it was.</remarks>
		/// <seealso cref="calcSet">
		/// valueCopied, setDest, setSrc, valueCopied, mode, calcSet, COPY_DEST_SET, COPY_DEST_UNSET, COPY_DEST_ALL,
		/// COPY_SRC_SET, COPY_SRC_UNSET, COPY_SRC_ALL, COPY_ALL, SET_UNCHANGED
		/// </seealso>
		public const int SET_FALSE = 128;
		
		/// <summary>set flag is set to true if value is different than before.</summary>
		/// <remarks>set flag is set to true if value is different than before.</remarks>
		/// <seealso cref="calcSet">
		/// valueCopied, setDest, setSrc, valueCopied, mode, calcSet, COPY_DEST_SET, COPY_DEST_UNSET, COPY_DEST_ALL,
		/// COPY_SRC_SET, COPY_SRC_UNSET, COPY_SRC_ALL, COPY_ALL, SET_UNCHANGED
		/// </seealso>
		public const int SET_DIFFERENT = 256;
		
		/// <summary>set flag is set to true if value is same as before.</summary>
		/// <remarks>set flag is set to true if value is same as before.</remarks>
		/// <seealso cref="calcSet">
		/// valueCopied, setDest, setSrc, valueCopied, mode, calcSet, COPY_DEST_SET, COPY_DEST_UNSET, COPY_DEST_ALL,
		/// COPY_SRC_SET, COPY_SRC_UNSET, COPY_SRC_ALL, COPY_ALL, SET_UNCHANGED
		/// </seealso>
		public const int SET_SAME = 512;

		/// <summary>if set, the assignment always occurs.</summary>
		/// <remarks>if set, the assignment always occurs.</remarks>
		/// <seealso cref="calcSet">
		/// valueCopied, setDest, setSrc, valueCopied, mode, calcSet, COPY_DEST_SET, COPY_DEST_UNSET, COPY_DEST_ALL,
		/// COPY_SRC_SET, COPY_SRC_UNSET, COPY_SRC_ALL, COPY_ALL, SET_UNCHANGED
		/// </seealso>
		public const int COPY_NONE = 1024;
		
		/// <summary>if set, the source is treated as set.</summary>
		/// <remarks>if set, the source is treated as set.</remarks>
		/// <seealso cref="calcSet">
		/// valueCopied, setDest, setSrc, valueCopied, mode, calcSet, COPY_DEST_SET, COPY_DEST_UNSET, COPY_DEST_ALL,
		/// COPY_SRC_SET, COPY_SRC_UNSET, COPY_SRC_ALL, COPY_ALL, SET_UNCHANGED
		/// </seealso>
		public const int SRC_IS_SET = 2048;
		
		/// <summary>mode values used for copy (equal, set rules, copystyle) but use assignCopy to skip value copy.</summary>
		/// <remarks>mode values used for copy (equal, set rules, copystyle) but use assignCopy to skip value copy.</remarks>
		public const int MODE_ASSIGN = 47;
		
		/// <summary>mode values used for initial construction.</summary>
		/// <remarks>mode values used for initial construction.</remarks>
		public const int MODE_INIT = 143;
		
		/// <summary>mode for set assignments. Note this is overridden if copy not in style.</summary>
		/// <remarks>mode for set assignments. Note this is overridden if copy not in style.</remarks>
		public const int MODE_SET_SRC_SET = 71;
		
		/// <summary>
		/// Is property set or is it inherited from its parent.
		/// <P>
		/// <blockquote>
		/// <b>Design</b><p>
		/// Property may be set to null if the container class can
		/// specify Property is no longer set. <b>WARNING:</b> In this case (div,
		/// cell, table row) only check the properties that the class claims they
		/// check. In tables/rows, the cells and row both call and it may return
		/// that it isn't set, even if the table says it is... always check for the
		/// first container class that defines the input property.
		/// </blockquote>
		/// </summary>
		/// <remarks>
		/// Is property set or is it inherited from its parent.
		/// <P>
		/// <blockquote>
		/// <b>Design</b><p>
		/// Property may be set to null if the container class can
		/// specify Property is no longer set. <b>WARNING:</b> In this case (div,
		/// cell, table row) only check the properties that the class claims they
		/// check. In tables/rows, the cells and row both call and it may return
		/// that it isn't set, even if the table says it is... always check for the
		/// first container class that defines the input property.
		/// </blockquote>
		/// </remarks>
		/// <returns>
		/// <code>true</code> if property is explicitly set,
		/// <code>false</code> if not set or inherited from another class.
		/// </returns>
		public abstract bool isSet();
		
		/// <summary>
		/// Reset property to a known state (ie set=false, all values default).
		/// <P>
		/// <blockquote>
		/// <b>Design</b><p>
		/// If any property maintains dynamic data (references to anything they can set,
		/// for example), this is destroyed to make it 'safe'.
		/// </blockquote>
		/// </summary>
		/// <remarks>
		/// Reset property to a known state (ie set=false, all values default).
		/// <P>
		/// <blockquote>
		/// <b>Design</b><p>
		/// If any property maintains dynamic data (references to anything they can set,
		/// for example), this is destroyed to make it 'safe'.
		/// </blockquote>
		/// </remarks>
		public abstract void reset();
		
		/// <summary>Default ctor so we can serialize our own version.</summary>
		/// <remarks>Default ctor so we can serialize our own version.</remarks>
		[LineNumberTable(new byte[] { 72, 136 })]
		protected internal Property()
		{
		}
		
		/// <summary>calculate if the assignment should occur (if sets then calculate safely).</summary>
		/// <remarks>calculate if the assignment should occur (if sets then calculate safely).</remarks>
		/// <seealso cref="calcSet">
		/// valueCopied, setDest, setSrc, valueCopied, mode, calcSet, COPY_DEST_SET, COPY_DEST_UNSET, COPY_DEST_ALL,
		/// COPY_SRC_SET, COPY_SRC_UNSET, COPY_SRC_ALL, COPY_ALL, SET_UNCHANGED
		/// </seealso>
		/// <returns>TRUE if value to be assigned (see above comment).</returns>
		public static bool calcAssignMode(bool setDest, bool setSrc, int mode)
		{
			// COPY_NONE forces the assignment and overrides every other COPY bit.
			if ((mode & COPY_NONE) != 0)
			{
				return true;
			}
			// SRC_IS_SET makes an unset source count as set for the check below.
			if ((mode & SRC_IS_SET) != 0)
			{
				setSrc = true;
			}
			// Both conditions must pass: the destination bit for its set state, and the source bit
			// for its set state. For example, MODE_SET_SRC_SET (71 = 64|4|2|1) copies whatever the
			// destination's state, but only from a set source. MODE_ASSIGN (47 = 32|15) and
			// MODE_INIT (143 = 128|15) copy in every case.
			if ((mode & (setDest ? COPY_DEST_SET : COPY_DEST_UNSET)) != 0 && (mode & (setSrc ? COPY_SRC_SET : COPY_SRC_UNSET)) != 0)
			{
				return true;
			}
			return false;
		}
		
		/// <summary>Return TRUE if the mode compares the values (SET_DIFFERENT or SET_SAME).</summary>
		/// <remarks>Return TRUE if the mode compares the values (SET_DIFFERENT or SET_SAME).</remarks>
		/// <returns>TRUE if the values must be compared.</returns>
		protected internal virtual bool useEqual(int mode)
		{
			// Subclasses only need to compare old and new values when this returns true.
			return (mode & (SET_SAME | SET_DIFFERENT)) != 0;
		}
		
		/// <summary>calculate the new value of the set flag on the destination.</summary>
		/// <seealso cref="calcSet">
		/// valueCopied, setDest, setSrc, valueCopied, mode, calcSet, COPY_DEST_SET, COPY_DEST_UNSET, COPY_DEST_ALL,
		/// COPY_SRC_SET, COPY_SRC_UNSET, COPY_SRC_ALL, COPY_ALL, SET_UNCHANGED
		/// </seealso>
		[LineNumberTable(new byte[]
			{
				159, 102, 169, 191, 44, 130, 130, 139, 139, 136, 
				130, 102
			})]
		protected internal virtual bool calcSet(bool equalValues, bool setDest, bool setSrc, bool valueCopied, int mode)
		{
			// 1008 is the sum of all SET_* bits (16 through 512). Exactly one of them, or none,
			// may be present. A combination such as 64|128 reaches the default branch and fails
			// the assertion.
			switch (mode & 1008)
			{
				// With no SET bit, the destination's flag is kept, exactly as with SET_UNCHANGED.
				case 0:
				case SET_UNCHANGED:
					return setDest;
				case SET_COPIED:
					return setSrc;
				case SET_TRUE:
					// For example, under MODE_SET_SRC_SET a copied value marks the destination
					// set, and a skipped copy keeps the flag it had.
					return valueCopied || setDest;
				case SET_FALSE:
					// Under MODE_INIT a copy always clears the flag, and a skipped copy keeps the
					// existing flag.
					return !valueCopied && setDest;
				case SET_DIFFERENT:
					// Here the flag depends only on the value comparison, not on whether anything
					// was copied.
					return !equalValues;
				case SET_SAME:
					return equalValues;
				default:
					AssertException._assert(false);
					return false;
			}
		}

		/// <summary>Supports serialization.</summary>
		/// <remarks>Supports serialization.</remarks>
		[global::System.Security.SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(SerializationInfo p0, StreamingContext p1)
		{
			// Serialization is delegated to the IKVM runtime for the Java-style fields of the
			// subclass.
			ikvm.@internal.Serialization.writeObject(this, p0);
		}

		void ISerializable.GetObjectData(SerializationInfo p0, StreamingContext p1)
		{
			GetObjectData(p0, p1);
		}

		[HideFromJava]
		protected Property(SerializationInfo p0, StreamingContext p1)
		{
			// Fields are restored by the IKVM runtime, not by the protected parameterless
			// constructor.
			ikvm.@internal.Serialization.readObject(this, p0);
		}
	}
}
