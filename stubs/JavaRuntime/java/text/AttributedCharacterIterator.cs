// Replacement for the Java runtime (JDK): java.text.AttributedCharacterIterator, iteration over text with attributes (with its Attribute keys).

namespace java.text
{
	public interface AttributedCharacterIterator
	{
		char setIndex(int position);

		int getBeginIndex();

		int getEndIndex();

		// The value of an attribute at the current character, or null.
		object getAttribute(Attribute attribute);

		// The end of the run over which the attribute keeps its value at the current character.
		int getRunLimit(Attribute attribute);

		[global::System.Serializable]
		public class Attribute : java.lang.Object, java.io.Serializable.__Interface
		{
			private readonly string name;

			protected Attribute(string name)
			{
				this.name = name;
			}

			public sealed override bool equals(object obj)
			{
				return ReferenceEquals(this, obj);
			}

			public sealed override int hashCode()
			{
				return base.hashCode();
			}

			public override string toString()
			{
				return GetType().FullName + "(" + name + ")";
			}
		}
	}
}
