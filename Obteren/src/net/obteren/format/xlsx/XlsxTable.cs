/*
 * Holds a table's name, sheet name and location as plain strings. Setters store values as given
 * with no checks, and each getter returns null until its setter has been called.
 */
using System;
namespace net.obteren.format.xlsx
{
	
	public class XlsxTable:java.lang.Object
	{
		public virtual System.String getName()
		{
			return name;
		}
		
		public virtual void  setName(System.String name)
		{
			this.name = name;
		}
		
		public virtual System.String getSheetName()
		{
			return sheetName;
		}
		
		public virtual void  setSheetName(System.String sheetName)
		{
			this.sheetName = sheetName;
		}
		
		public virtual System.String getLocation()
		{
			return location;
		}
		
		public virtual void  setLocation(System.String location)
		{
			this.location = location;
		}
		
		private System.String name;
		private System.String sheetName;
		private System.String location;
	}
}
