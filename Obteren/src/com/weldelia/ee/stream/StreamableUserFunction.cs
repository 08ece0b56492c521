/*
 * Prepares a user-defined function for streaming. If the function's declared streamability is a
 * streaming one, prepareForStreaming first runs the streamability analysis on the body, with any
 * node allowed as the context item. It then builds a ComponentInversion of the body, which
 * getInversion returns afterwards.
 */
namespace com.weldelia.ee.stream
{
	using ComponentInversion = com.weldelia.ee.trans.inv.ComponentInversion;
	using ContextItemStaticInfoEE = com.weldelia.ee.trans.ContextItemStaticInfoEE;
	using UserFunction = net.sf.saxon.expr.instruct.UserFunction;
	

	public class StreamableUserFunction : UserFunction
	{
	    
		
		private ComponentInversion inversion;

	    public virtual void  makeInversion()
	    {
            // The inversion is built at most once. It is stored only after invert has returned, so
            // if inversion fails the field stays null and a later call tries again.
            if (inversion == null)
            {
                ComponentInversion inv = new ComponentInversion(getBody());
                // The stack frame map is given to the inversion before invert runs, so the
                // inverted body uses the function's own local-variable slots.
                inv.setStackFrame(getStackFrameMap());
                inv.invert(true);
                inversion = inv;
            }
        }

	    public virtual ComponentInversion getInversion()
	    {
	        return inversion;
	    }

	    public override void  prepareForStreaming()
		{
			if (getDeclaredStreamability().isStreaming())
			{
				Streamability.getStreamability(getBody(), ContextItemStaticInfoEE.ANY_NODE, new java.util.ArrayList());
	            makeInversion();
	        }
		}
	}
}
