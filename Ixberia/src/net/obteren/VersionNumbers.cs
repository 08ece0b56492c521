/*
 * Keeps version strings as compile-time constants, which are copied into the code that uses them
 * when it is compiled.
 */
namespace net.obteren {
    internal static class VersionNumbers
    {
        public const string VERSION_STR = "20.0.0.106";
        public const string ARROW_VERSION_STR = "20.0.0.106";
        public const string ARROW_MAJOR_VERSION_STR = "16.0.0.0";
    }
}
