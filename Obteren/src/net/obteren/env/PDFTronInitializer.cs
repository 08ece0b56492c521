namespace net.obteren.env
{
	/// <summary>
	/// Starts the PDF renderer (PDFNet) once for the process, for the printer output and the Office conversion
	/// builder, and ends it at the engine's shutdown when it was started.
	/// </summary>
	public class PDFTronInitializer : java.lang.Object
	{
		private static readonly object sync = new object();

		private static bool initialized;

		/// <summary>Starts PDFNet unless it is already running.</summary>
		public static void init()
		{
			lock (sync)
			{
				if (initialized)
					return;
				pdftron.PDFNet.Initialize();
				initialized = true;
			}
		}

		public static bool isPDFNetInitialized()
		{
			lock (sync)
			{
				return initialized;
			}
		}

		/// <summary>Ends PDFNet; a later init starts it again.</summary>
		public static void terminatePDFNet()
		{
			lock (sync)
			{
				if (!initialized)
					return;
				pdftron.PDFNet.Terminate();
				initialized = false;
			}
		}
	}
}
