/*
 * Declares nothing beyond BytePropertyFields, so it inherits the Byte value and its set flag.
 */
namespace net.obteren.document.atweb
{
	public class BlockPositionPropertyFields : BytePropertyFields
	{
	}
}
