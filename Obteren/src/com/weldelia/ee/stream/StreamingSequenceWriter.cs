/*
 * Adapts an Outputter to the SequenceWriter contract by passing each written item straight to the
 * Outputter's append method.
 */
using net.sf.saxon.@event;
using net.sf.saxon.om;
using net.sf.saxon.trans;


namespace com.weldelia.ee.stream
{
    public class StreamingSequenceWriter : SequenceWriter
    {
        private readonly Outputter @out;

        
        public StreamingSequenceWriter(PipelineConfiguration pipe, Outputter @out )
            : base(pipe)
        {
            this.@out = @out;
        }

        
        public override void write(Item item)
        {
            @out.append(item);
        }
    }
}
