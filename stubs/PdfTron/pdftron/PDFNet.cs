// Stand-in for PDFTron PDFNet (pdftron.PDFNet): the SDK's start and end; the stand-in needs no set-up and takes no
// licence key.

namespace pdftron
{
	public static class PDFNet
	{
		private static bool initialized;

		public static void Initialize()
		{
			initialized = true;
		}

		public static void Terminate()
		{
			initialized = false;
		}

		internal static void check()
		{
			if (!initialized)
				throw new Common.PDFNetException("PDFNet is not initialized.");
		}
	}
}
