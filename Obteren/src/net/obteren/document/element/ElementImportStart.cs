/*
 * An element that carries a file name and reports TYPE_IMPORT_START. Its identity rests on that
 * name: equals compares it with Java string equality and hashCode hashes it. Two starts with the
 * same name are therefore equal and hash alike. Copies go through the copy constructor, which
 * copies the reference to the name string.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using java.lang;
using String = java.lang.String;

namespace net.obteren.document.element
{
	[Serializable]
	public partial class ElementImportStart : Element
	{
		/// <summary>
		/// Name of the file, set only by the constructors; the class has no setter.
		/// </summary>
		internal string filename;

		[LineNumberTable(new byte[]
		{
			159,
			183,
			105,
			108
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public ElementImportStart(ElementImportStart src) : base(src)
		{
			filename = src.filename;
		}

		/// <summary>
		/// Both arguments are ignored, and the copy gets the same filename.
		/// </summary>
		[LineNumberTable(54), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ElementImportStart duplicate(int copyProps, int copyBody)
		{
			return new ElementImportStart(this);
		}

		[LineNumberTable(new byte[]
		{
			159,
			172,
			136,
			103
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public ElementImportStart(string filename)
		{
			this.filename = filename;
		}

		public override int getType()
		{
			return TYPE_IMPORT_START;
		}

		public virtual string getFilename()
		{
			return filename;
		}

		/// <summary>
		/// For the filename "part.docx" this gives "{import:part.docx}".
		/// </summary>
		[LineNumberTable(82), MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			return new StringBuilder().append("{import:").append(filename).append("}")
				.toString();
		}

		/// <summary>
		/// Needs another ElementImportStart whose filename equals this one; base state is not
		/// compared.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			36,
			104,
			98
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object o)
		{
			return o is ElementImportStart && String.instancehelper_equals(filename, ((ElementImportStart)o).filename);
		}

		/// <summary>
		/// Consistent with equals, because both methods use filename alone.
		/// </summary>
		[LineNumberTable(92), MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			return String.instancehelper_hashCode(filename);
		}

		/// <summary>
		/// Forwards both ints to duplicate, so a caller holding an Element reference gets an
		/// ElementImportStart back.
		/// </summary>
		[LineNumberTable(21), Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic), EditorBrowsable(EditorBrowsableState.Never), MethodImpl(MethodImplOptions.NoInlining)]
		public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return duplicate(i1, i2);
		}

		[HideFromJava]
		protected ElementImportStart(SerializationInfo a, StreamingContext b) : base(a, b)
		{
		}

		/// <summary>
		/// filename stays null unless fields supplies one.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		    {
		        46,
		        105,
		        116
		    })]
		public ElementImportStart(net.obteren.document.atweb.ElementImportStartFields fields) : base(
		    fields)
		{
		    net.obteren.document.element.ElementImportStart _ = this;
		    if (fields.filename != null)
		    {
		        filename = fields.filename;
		    }
		}
	}
}
