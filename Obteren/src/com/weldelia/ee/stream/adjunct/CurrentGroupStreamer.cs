/*
 * Judges whether a current-group() call can be streamed, and supplies its streaming pattern.
 * computeStreamability ties the call to the select expression of the for-each-group that controls
 * it. With no controlling instruction, or when the call sits in a higher-order operand, it adds a
 * reason if a list is given and returns akep. When the select expression's posture is akei it
 * returns akeq. Otherwise it returns the select expression's own posture and sweep.
 */
namespace com.weldelia.ee.stream.adjunct
{
	public class CurrentGroupStreamer : global::com.weldelia.ee.stream.adjunct.StreamingAdjunct
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void akhn()
		{
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(18)]
		public CurrentGroupStreamer()
		{
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Lcom/weldelia/ee/trans/ContextItemStaticInfoEE;Ljava/util/List<Ljava/lang/String;>;)Lcom" +
			"/weldelia/ee/stream/PostureAndSweep;")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 164, 108, 103, 99, 99, 140, 134, 110, 141, 
			102, 104, 99, 140, 134
		})]
		public override global::com.weldelia.ee.stream.PostureAndSweep computeStreamability(global::com.weldelia.ee.trans.ContextItemStaticInfoEE contextInfo, 
			global::java.util.List reasons)
		{
			// The cast needs the adjunct's expression to be a CurrentGroupCall.
			global::net.sf.saxon.functions.CurrentGroupCall currentGroupCall = 
				(global::net.sf.saxon.functions.CurrentGroupCall) this.getExpression();
			global::net.sf.saxon.expr.instruct.ForEachGroup controllingInstruction = currentGroupCall.getControllingInstruction();
			if (controllingInstruction == null)
			{
				// reasons may be null; a reason is recorded only when a list is supplied, and the
				// result is the same either way.
				if (reasons != null)
				{
					reasons.add((object) 
								"The current-group() function has no containing xsl:for-each-group instruction");
				}
				return global::com.weldelia.ee.stream.PostureAndSweep.akep;
			}
			// The call's streamability follows that of the group's select expression, judged with
			// the same context info and reasons list.
			global::com.weldelia.ee.stream.PostureAndSweep postureAndSweep = 
				global::com.weldelia.ee.stream.Streamability.getStreamability(
					controllingInstruction.getSelectExpression(), contextInfo, reasons);
			// This check comes before the higher-order check, so an akei posture gives akeq even
			// for a call inside a higher-order operand.
			if (postureAndSweep.getPosture() == global::com.weldelia.ee.stream.Posture.akei)
			{
				return global::com.weldelia.ee.stream.PostureAndSweep.akeq;
			}
			// A call inside a higher-order operand is rejected with a reason, even when the select
			// expression itself is streamable.
			if (currentGroupCall.isInHigherOrderOperand())
			{
				if (reasons != null)
				{
					reasons.add((object) 
								"The current-group() function is evaluated repeatedly");
				}
				return global::com.weldelia.ee.stream.PostureAndSweep.akep;
			}
			return postureAndSweep;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(55)]
		public override global::net.sf.saxon.pattern.Pattern toStreamingPattern(global::net.sf.saxon.Configuration config)
		{
			// Every call returns the same CurrentGroupPattern instance, whatever configuration is
			// passed.
			return (global::net.sf.saxon.pattern.Pattern) CurrentGroupPattern.getInstance();
		}
		
		[global::IKVM.Attributes.HideFromJava]
		static CurrentGroupStreamer()
		{
			global::com.weldelia.ee.stream.adjunct.StreamingAdjunct.aknu();
		}
	}
}
