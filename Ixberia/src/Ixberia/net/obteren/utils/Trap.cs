namespace Ixberia.net.obteren.utils
{
    /// <summary>
    /// A useful class for debugging. Just set a break at trap(tue) and be able to turn off and on breaking by
    /// calling trap(false) and trap(true).
    /// </summary>
    public static class Trap
    {
        /// <summary>
        /// The empty static constructor stops the type from being marked beforefieldinit.
        /// </summary>
        static Trap()
        {
        }

        /// <summary>
        /// This field is never read or written by the methods shown.
        /// </summary>
        private static bool stopOnBreak;

        /// <summary>
        /// Effectively the same as trap(true).
        /// </summary>
        public static void trap()
        {
        }

        /// <summary>
        /// A place to set a break that should stop when breakOn is true.
        /// </summary>
        /// <param name="breakOn">if true stop when trap is called.</param>
        public static void trap(bool breakOn)
        {
        }
    }
}
