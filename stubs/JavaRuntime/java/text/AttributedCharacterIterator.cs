// Replacement for the Java runtime (JDK): java.text.AttributedCharacterIterator and its Attribute (minimal; owned by slice C).

namespace java.text
{
	public interface AttributedCharacterIterator : CharacterIterator
	{
		int getRunLimit();

		java.util.Map getAttributes();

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

			public override string toString()
			{
				return getClass().getName() + "(" + name + ")";
			}
		}
	}
}
