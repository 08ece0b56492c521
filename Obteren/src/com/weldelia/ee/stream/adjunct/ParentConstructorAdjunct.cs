/*
 * Declares an abstract StreamingAdjunct subtype with no members of its own, which
 * ResultDocumentAdjunct extends.
 */
namespace com.weldelia.ee.stream.adjunct
{
	public abstract class ParentConstructorAdjunct : StreamingAdjunct
	{
	}
}
