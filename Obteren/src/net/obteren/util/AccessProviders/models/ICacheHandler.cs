namespace net.obteren.util.AccessProviders.models
{
    /// <summary>
    /// Interface with methods to manipulate an IResource. 
    /// </summary>
    public interface ICacheHandler
    {
        /// <summary>
        /// Get the Cach directory. </summary>
        /// <returns> CachDirectory. </returns>
        string getCachDir();

        /// <summary>
        /// Get the given Resources file extention. </summary>
        /// <returns> String file extention. </returns>
        string getFileExtension(string filename);

        /// <summary>
        /// Get the Resources cache HashTable.
        /// </summary>
        /// <returns> ResourceCache </returns>
        java.util.Hashtable getResourceCache();

        /// <summary>
        /// Sets the Resource cache HashMap.
        /// </summary>
        void setResourceCache(java.util.Hashtable h);

        /// <summary>
        /// Sets the Cach directory. </summary>
        void setCachDir(string dir);

        /// <summary>
        /// Add a resource to the resource cache HashMap. </summary>
        /// <exception cref="java.lang.Exception"> </exception>
        void AddTemplate(CachedResource cr);

        /// <summary>
        /// Get the given resource from the cached table or null if it is not there. </summary>
        /// <param name="refresh"> </param>
        CachedResource getResourceFromCache(string resname, bool refresh);

        /// <returns> list of resources in the cache. </returns>
        java.util.List getResourceListFromCache();

        /// <summary>
        /// Deletes a resource from the cache.
        /// </summary>
        void DeleteResource(string resourceName);

        /// <summary>
        /// Deletes all the contents of the cache. 
        /// Initializes the cache if it does not already exist.
        /// </summary>
        void clearCache();
    }
}
