using System;
using System.Runtime.Serialization;

using net.obteren.env;

namespace net.obteren.xmlreport
{
	/// <summary> This is thrown if you try to create a set of XML tables twice.<p>
	///
	/// </summary>

	[Serializable]
	public class AlreadyProcessedException:ObterenException
	{
		/// <summary> You called processSetup twice!</summary>
		public const int SETUP_ALREADY_CALLED = 0;
		/// <summary> You tried to copy an object outside of processSetup / processComplete.</summary>
		public const int NOT_COPY_MODE = 1;
		/// <summary> You tried to get info from an object outside of processSetup / processComplete.</summary>
		public const int NOT_INFO_MODE = 2;
		/// <summary> You tried to apply data to an object outside of processSetup / processComplete.</summary>
		public const int NOT_DATA_MODE = 3;
		/// <summary> You did not call processSetup first.</summary>
		public const int SETUP_NOT_CALLED = 4;
		/// <summary> You called processComplete twice.</summary>
		public const int COMPLETE_ALREADY_CALLED = 5;
		/// <summary> You called getReport before calling processComplete.</summary>
		public const int COMPLETE_NOT_CALLED = 6;
		/// <summary> You called executeFastStart or getFirstPage before setting batch mode
		/// </summary>
		public const int NOT_BATCH_MODE = 7;

        private static System.String[] messages;

		/// <summary> Creates an AlreadyProcessedException for the problem number
		/// (one of the constants above).
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTableAttribute(new byte[]{11, 111})]
		public AlreadyProcessedException(int prob):base(messages[prob])
		{
		}
		
		/// <summary> Creates an AlreadyProcessedException for the problem number
		/// (one of the constants above).
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTableAttribute(new byte[]{16, 127, 27})]
		public AlreadyProcessedException(System.String message, int prob):base(message != null?(new System.Text.StringBuilder()).Append(message).Append(" ").Append(messages[prob]).ToString():messages[prob])
		{
		}

        [IKVM.Attributes.HideFromJavaAttribute]
        protected AlreadyProcessedException(SerializationInfo a, StreamingContext b)
            : base(a, b)
        {
        }

[IKVM.Attributes.LineNumberTableAttribute(50)]
static AlreadyProcessedException()
{
    messages = new System.String[]{
        "You already called processSetup - you may not do so twice.", 
        "You can only copy an object after calling processSetup and before calling processComplete",
        "You can only get info from an object after calling processSetup and before calling processComplete", 
        "You can only apply data to an object after calling processSetup and before calling processComplete", 
        "You must call processSetup first.", 
        "You already called processComplete - you may not do so twice.", 
        "You must call processComplete before calling getReport.",
        "You must call setBatchMode(true) to use this command."};
}

}
}
