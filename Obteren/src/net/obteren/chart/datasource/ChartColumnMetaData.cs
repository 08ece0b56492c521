using System;
using System.Linq;

namespace net.obteren.chart.datasource
{
    /// <summary>
    /// Metadata describing a column from a data source.
    /// </summary>
    public class ChartColumnMetaData : java.lang.Object
    {
	    /// <summary>
	    /// Not set - can cause errors if set on a column and asked for its type.
	    /// </summary>
	    public const int DATA_TYPE_UNINITIALIZED = -1;
	    /// <summary>
	    /// Unknown type - will attempt to use ChartTextParser.determineColumnDataType to guess.
	    /// </summary>
	    public const int DATA_TYPE_OBJECT = 0;
	    /// <summary>
	    /// Number type.
	    /// </summary>
	    public const int DATA_TYPE_NUMBER = 1;
	    /// <summary>
	    /// A string (required for SglPieCht, HLOCGrp, and SglDimensionGrp).
	    /// </summary>
	    public const int DATA_TYPE_STRING = 2;
	    /// <summary>
	    /// A date or time.
	    /// </summary>
	    public const int DATA_TYPE_DATE = 3;

	    private int dataType;
	    private string name;
        private string description;

        /// <summary>
        /// Returns the type of data in the column.
        /// </summary>
        /// <returns>One of DATA_TYPE_ value.</returns>
        //
        public virtual int getDataType()
        {
            return dataType;
        }
        /// <summary>
        /// Returns the name of the column.
        /// </summary>
        /// <returns>Name.</returns>
        //
        public virtual string getName()
        {
            return name;
        }
        /// <summary>
        /// Returns true if the datatype is number or date.
        /// </summary>
        /// <returns>true if the datatype is number or date.</returns>
        //
        public virtual bool isNumOrDate()
        {
            // Only number and date columns count; DATA_TYPE_OBJECT and DATA_TYPE_UNINITIALIZED
            // give false even when their values look numeric.
            return (dataType == DATA_TYPE_NUMBER || dataType == DATA_TYPE_DATE) ? true : false;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dataType"> Column type.</param>
        /// <param name="name"> Column title.</param>
        //
        //
        public ChartColumnMetaData(int dataType, string name)
        {
            this.dataType = dataType;
            // The name is trimmed when stored, so getName never returns leading or trailing
            // whitespace; a null name throws here.
            this.name = java.lang.String.instancehelper_trim(name);
            // Description starts as an empty string rather than null, and no setter here changes
            // it.
            this.description = "";
        }
        /// <summary>
        /// Returns the descrption of the column.
        /// </summary>
        /// <returns>Description.</returns>
        //
        public virtual string getDescription()
        {
            return description;
        }
        /// <summary>
        /// Sets the column type.
        /// </summary>
        /// <param name="type">One of DATA_TYPE_ value.</param>
        //
        public virtual void setDataType(int type)
        {
            // The value is stored as given with no range check, so callers must pass one of the
            // DATA_TYPE_ constants.
            dataType = type;
	    }
    }
}
