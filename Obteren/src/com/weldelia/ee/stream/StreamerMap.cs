/*
 * Maps string keys to adjunct classes and hands out a fresh adjunct for a key. A static
 * constructor fills one shared HashMap once, and getStreamingAdjunct reads it, creating a new
 * instance by reflection on each call.
 */
using java.lang;
using java.util;

using net.sf.saxon.s9api;
using net.sf.saxon;
using net.sf.saxon.expr;
using net.sf.saxon.om;
using net.sf.saxon.pattern;

using net.sf.saxon.s9api.streams;
using net.sf.saxon.expr.parser;
using net.sf.saxon.value;

using com.weldelia.ee.stream.adjunct;

using StringValue = net.sf.saxon.value.StringValue;
using XPathException = net.sf.saxon.trans.XPathException;
using Exception = System.Exception;
using Location = net.sf.saxon.expr.parser.Location;
using net.sf.saxon.expr.sort;
using java.text;
using java.util.regex;

namespace com.weldelia.ee.stream
{
    public class StreamerMap : Object
    {
        /// <summary>
        /// Keys are the strings registered in the static constructor; values are Class objects of
        /// StreamingAdjunct subtypes. Each is instantiated on demand rather than shared.
        /// </summary>
        private static HashMap /*<String, Class<? extends StreamingAdjunct>>*/ map;

        /// <summary>
        /// Returns null for a key that was never registered, such as one with different case or
        /// without its "saxon:" prefix. Otherwise it returns a new adjunct from the class's
        /// no-argument constructor.
        /// </summary>
        public static StreamingAdjunct getStreamingAdjunct(string f) {
            try {
                Class c = (Class) map.get(f);
                // newInstance is called on every lookup, so callers never share adjunct state. Two
                // calls with "Count" yield two distinct CountStreamer objects.
                return c == null ? null : (StreamingAdjunct) c.newInstance();
            } catch (InstantiationException e) {
                // Instantiation or access failures are rethrown as AssertionError, so a registered
                // class without an accessible no-argument constructor fails loudly instead of
                // returning null.
                throw new AssertionError(e);
            } catch (IllegalAccessException e) {
                throw new AssertionError(e);
            }
        }

        /// <summary>
        /// Runs once before the first use of the class, so the map is complete before
        /// getStreamingAdjunct reads it. A key added twice would keep only the later class.
        /// </summary>
        static StreamerMap() {
            map = new HashMap();
            map.put("AccumulatorAfter", (Class) typeof(AccumulatorAfterStreamer));
            map.put("BooleanFn", (Class) typeof(BooleanFnStreamer));
            map.put("CodepointsToString", (Class) typeof(CodepointsToStringStreamer));
            map.put("Count", (Class) typeof(CountStreamer));
            map.put("CurrentGroup", (Class) typeof(CurrentGroupStreamer));
            map.put("CurrentMergeGroup", (Class) typeof(CurrentMergeGroupStreamer));
            map.put("DeepEqual", (Class) typeof(DeepEqualStreamer));
            map.put("DistinctValues", (Class) typeof(DistinctValuesStreamer));
            map.put("Empty", (Class) typeof(EmptyStreamer));
            map.put("Exists", (Class) typeof(ExistsStreamer));
            map.put("FilterFn", (Class) typeof(FilterFnStreamer));
            map.put("Fold", (Class) typeof(FoldStreamer));
            map.put("IndexOf", (Class) typeof(IndexOfStreamer));
            map.put("InsertBefore", (Class) typeof(InsertBeforeStreamer));
            map.put("Last", (Class) typeof(LastStreamer));
            map.put("MapEntry", (Class) typeof(MapEntryStreamer));
            map.put("Minimax", (Class) typeof(MinimaxStreamer));
            map.put("NewMap", (Class) typeof(NewMapStreamer));
            map.put("NotFn", (Class) typeof(NotFnStreamer));
            map.put("Outermost", (Class) typeof(OutermostStreamer));
            map.put("Remove", (Class) typeof(RemoveStreamer));
            map.put("Reverse", (Class) typeof(ReverseStreamer));
            map.put("Root", (Class) typeof(RootStreamer));
            map.put("SnapshotFn", (Class) typeof(SnapshotFnStreamer));
            map.put("StringFn", (Class) typeof(StringFnStreamer));
            map.put("Subsequence", (Class) typeof(SubsequenceStreamer));
            map.put("Trace", (Class) typeof(TraceStreamer));
            map.put("TreatFn", (Class) typeof(TreatFnStreamer));
            map.put("XmlToJsonFn", (Class) typeof(XmlToJsonFnStreamer));
            // These four keys carry a "saxon:" prefix and must be looked up with it.
            map.put("saxon:ItemsUntil", (Class) typeof(ItemsUntilStreamer));
            map.put("saxon:ItemsBefore", (Class) typeof(ItemsBeforeStreamer));
            map.put("saxon:ItemsFrom", (Class) typeof(ItemsFromStreamer));
            map.put("saxon:ItemsAfter", (Class) typeof(ItemsAfterStreamer));
        }

        public StreamerMap() {
        }
    }
}
