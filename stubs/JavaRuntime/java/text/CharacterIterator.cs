// Replacement for the Java runtime (JDK): java.text.CharacterIterator (minimal; owned by slice C).

namespace java.text
{
	public interface CharacterIterator
	{
		char current();

		char setIndex(int position);

		int getBeginIndex();

		int getEndIndex();
	}
}
