namespace net.obteren.document
{
    /// <summary>
    /// Implemented by anything containing a MasterProperty or BuiltInProperty - anything that
    /// can have properties reset when on a row. We add methods here to access that functionality.
    /// </summary>
    public interface ICachePropParent
    {
        /// <summary>
        /// Together these reset property values per row. Save must happen before the values are set
        /// again, or the saved copy is lost.
        /// </summary>
        void setAllCacheValues();

        void saveCacheValues();

        bool isCacheValuesSaved();
    }

}
