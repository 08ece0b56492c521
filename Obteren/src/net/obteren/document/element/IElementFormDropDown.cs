namespace net.obteren.document.element
{
    /// <summary>
    /// A drop-down form field. The two indexes are -1 when no entry applies, so check for -1 before
    /// indexing getListEntries.
    /// </summary>
    public interface IElementFormDropDown : IElementForm
    {
        /// <returns> index of the default/selected entry (-1 if none). ignored if text input (editing allowed) </returns>
        int getIndexDefault();

        /// <returns> index of the entry to have values extracted from (-1 if none). ignored if text input (editing allowed). </returns>
        int getIndexResult();

        /// <returns> one entry per item (this can be null only temporarily). </returns>
        string[] getListEntries();

        /// <param name="strarr"> one entry per item (this can be null). </param>
        void setListEntries(string[] strarr);

        /// <returns> if true, then only list entries allowed, not user written text. </returns>
        bool isListOnly();

        /// <returns> default text (if entry not a listed entry) or null if non (must have default text if listOnly). </returns>
        string getDefaultTextValue();
    }

}
