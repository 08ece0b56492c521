namespace net.obteren.chart
{
	/// <summary> Description of a chart column.  In the dataset each row is a column we could print in the chart (only at 
	/// important columns are shown - datasets can contain duplicate information). </summary>
	public class ChartColumnMetaData : System.Object
	{
		/// <summary>Get the column data type. </summary>
		/// <returns> One of DATA_TYPE_*. 
		/// </returns>
		public virtual int getDataType()
		{
			return dataType;
		}
		/// <summary>Return true if am a number or a date.</summary>
		/// <returns> True if the data is a number or a date.
		/// </returns>
		public virtual bool isNumOrDate()
		{
			// Only NUMBER and DATE count; OBJECT, STRING and UNINITIALIZED all give false.
			return (dataType == DATA_TYPE_NUMBER || dataType == DATA_TYPE_DATE)?true:false;
		}
		/// <summary>Get the column name. </summary>
		/// <returns> Name of the column. 
		/// </returns>
		public virtual string getName()
		{
			return name;
		}
		/// <summary>Get the column description. </summary>
		/// <returns> Discription of the column.
		/// </returns>
		public virtual string getDescription()
		{
			return description;
		}
		
		/// <summary>Column has not yet been initialized. </summary>
		public const int DATA_TYPE_UNINITIALIZED = - 1;
		/// <summary>Column is a object of some sort. </summary>
		public const int DATA_TYPE_OBJECT = 0;
		/// <summary>Column is a number of some sort. </summary>
		public const int DATA_TYPE_NUMBER = 1;
		/// <summary>Column is a string. </summary>
		public const int DATA_TYPE_STRING = 2;
		/// <summary>Column is a date of some sort. </summary>
		public const int DATA_TYPE_DATE = 3;
		/// <summary>Data type of the column. Must be one of DATA_TYPE_* constants.  If the column contains more than one type, 
		/// probably simplest to call it DATA_TYPE_OBJECT - if that seems inaccurate, choose one type (number, date or string) 
		/// and the library will convert (eg - a date column with "Jan 2004", "Feb 2005" and "Mar 2007" could be set as a date column).
		/// </summary>
		private int dataType;
		/// <summary>Name of the column (optional). </summary>
		private string name;
		/// <summary>Discription of the column (optional). </summary>
		private string description;
		/// <summary>Construct the column object. </summary>
		public ChartColumnMetaData(int dataType, string name):base()
		{
			this.dataType = dataType;
			// The name is trimmed once here, so getName never returns surrounding blanks; a null
			// name throws here, so callers must pass at least an empty string.
			this.name = name.Trim();
			// The description always starts empty; nothing shown here sets it afterwards.
			this.description = "";
		}
		/// <summary>Set the column data type. </summary>
		/// <param name="type">One of DATA_TYPE_*.
		/// </param>
		public virtual void  setDataType(int type)
		{
			// No check is made that the value is one of the DATA_TYPE_* constants.
			dataType = type;
		}
	}
}
