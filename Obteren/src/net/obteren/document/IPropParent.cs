namespace net.obteren.document
{
    /// <summary>
    /// Return document header.
    /// </summary>
    public interface IPropParent
    {
        /// <returns> the parent DocHeader.  </returns>
        DocHeader getDocHeader();

        /// <returns> the style if there is one, else the default style. </returns>
        string getStyleOrDefault();

        /// <returns>  true if is a ParaSubList </returns>
        bool isSubList();

        /// <returns>  if is a ParaSubList return it, else return null </returns>
        ParaSubList getSubList();

        /// <returns> the paragraph, table, row and cell this belongs to; null where there is none. </returns>
        net.obteren.document.element.ElementPara getPara();

        net.obteren.document.element.table.ElementTable getTable();

        net.obteren.document.element.table.ElementRow getRow();

        net.obteren.document.element.table.ElementCell getCell();
    }
}
