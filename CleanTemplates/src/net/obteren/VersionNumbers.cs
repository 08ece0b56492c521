namespace net.obteren
{
    /// <summary>
    /// The static constant strings defining the product and release version tags.
    /// </summary>
    internal static class VersionNumbers
    {
        /// <summary>
        /// Returns the product version number at compile time as a string. Can be parsed
        /// into pieces as a.b.c.d.
        /// </summary>
        public const string VERSION_STR = "25.1.4.2";

        /// <summary>
        /// Returns the Arrow tag associated with the compile files, like "17.0.0.11945".
        /// </summary>
        public const string ARROW_VERSION_STR = "25.1.4.2";

        /// <summary>
        /// Returns the major Arrow version tag.
        /// </summary>
        public const string ARROW_MAJOR_VERSION_STR = "16.0.0.0";
    }
}
