namespace net.obteren.document.element
{
	/// <summary>
	/// Names for the element type codes (Element.getType()) the processing compares against,
	/// under their short, ET_ and ELEM_ names.
	/// </summary>
	public abstract class ElementType : java.lang.Object
	{
		public const int CELL = Element.TYPE_CELL;
		public const int ROW = Element.TYPE_ROW;
		public const int TABLE = Element.TYPE_TABLE;
		public const int PARA = Element.TYPE_PARA;

		public const int ELEM_TABLE = Element.TYPE_TABLE;
		public const int ELEM_TABLE_ROW = Element.TYPE_ROW;
		public const int ELEM_TABLE_CELL = Element.TYPE_CELL;

		public const int ET_CELL = Element.TYPE_CELL;
		public const int ET_CHAR = Element.TYPE_CHAR;
		public const int ET_PARA = Element.TYPE_PARA;
		public const int ET_TABLE = Element.TYPE_TABLE;
		public const int ET_ROW = Element.TYPE_ROW;
		public const int ET_END_TABLE = Element.TYPE_TABLE_END;
		// The pseudo end elements: the end of a cell, and the end of a paragraph.
		public const int ET_PSUEDO_CELL = Element.TYPE_CELL_END;
		public const int ET_PSUEDO_END = Element.TYPE_PARA_END;

		private ElementType()
		{
		}
	}
}
