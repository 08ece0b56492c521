/*
 * Holds two mutable global settings: an Android mode flag, off by default, and a source path.
 */
using System;
namespace net.obteren.platform
{
	
	public class ObterenConstants:java.lang.Object
	{
		public static bool androidMode = false;
		public static System.String srcPath = "src\\";
	}
}
