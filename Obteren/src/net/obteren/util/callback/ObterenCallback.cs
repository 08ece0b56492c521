namespace net.obteren.util.callback
{
    /// <summary>
    /// Holds the callback the engine found in the assembly named by its settings.
    /// </summary>
    public class ObterenCallback : java.lang.Object
    {
        private static IObterenCallback callback;

        public static void init(IObterenCallback obterenCallback)
        {
            callback = obterenCallback;
        }
    }
}
