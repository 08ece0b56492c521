namespace net.obteren.format
{
	/// <summary>
	/// Carries the ChartML of one chart: the standalone chart XML, the drawing element that places it in
	/// a Word document, and the files and pictures the chart refers to.
	/// </summary>
	public interface IChartMLCarrier
	{
		/// <returns> the pictures the chart refers to (name to bytes), or null if none are tracked. </returns>
		java.util.Map getReferencedPics();

		/// <summary>Sets the standalone chart XML.</summary>
		/// <param name="filename"> the name of the chart part. </param>
		/// <param name="xml"> the chart XML. </param>
		void setChartXml(string filename, string xml);

		/// <returns> the standalone chart XML. </returns>
		string getChartXml();

		/// <summary>Sets the drawing element (Word XML) that places the chart.</summary>
		void setOoxmlDrawingElement(string drawingElement);

		/// <returns> the drawing element (Word XML) that places the chart. </returns>
		string getOoxmlDrawingElement();

		/// <summary>Points the chart reference of the drawing element at a new relationship id.</summary>
		void updateOoxmlDrawingChartRelID(string newChartRelId);

		/// <returns> the files and pictures the chart refers to, or null if none are tracked. </returns>
		java.util.List getReferencedFiles();

		/// <returns> the XML of the chart part's relationships, or null if it has none. </returns>
		string getChartRelsXmlString();
	}
}
