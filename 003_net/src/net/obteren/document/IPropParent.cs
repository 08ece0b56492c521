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
    }
}
