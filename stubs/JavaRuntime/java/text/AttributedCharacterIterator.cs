// Replacement for the Java runtime (JDK): java.text.AttributedCharacterIterator and its Attribute (minimal; owned by slice C).

namespace java.text
{
	public interface AttributedCharacterIterator
	{
		char current();

		char setIndex(int position);

		int getBeginIndex();

		int getEndIndex();

		object getAttribute(Attribute attribute);

		int getRunLimit(Attribute attribute);

		[global::System.Serializable]
		public class Attribute : java.lang.Object, java.io.Serializable.__Interface
		{
			private readonly string name;

			protected Attribute(string name)
			{
				this.name = name;
			}

			protected virtual string getName()
			{
				return name;
			}
		}
	}
}
