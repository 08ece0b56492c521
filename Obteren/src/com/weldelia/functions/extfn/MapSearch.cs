/*
 * Searches nested XPath maps and arrays for maps that hold a given key, and returns one result map
 * per match. call takes the input sequence, the key and an optional predicate function, then hands
 * them to a recursive walk that appends results to a shared list. The walk descends into every
 * array member and every map value, wrapping arrays and maps in pedigree wrappers unless they
 * already are. A map's own match is added before any match found inside its values.
 */
using System.Runtime.CompilerServices;
using com.weldelia.functions.extfn;
using com.weldelia.xsltextn.pedigree;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using net.sf.saxon.expr;
using net.sf.saxon.functions;
using net.sf.saxon.ma.arrays;
using net.sf.saxon.ma.@map;
using net.sf.saxon.om;
using net.sf.saxon.trans;
using net.sf.saxon.value;
using Exception = System.Exception;

namespace com.weldelia.functions.extfn{

public class MapSearch : net.sf.saxon.functions.SystemFunction{
	/// <summary>
	/// Items that are neither arrays nor maps are skipped. For input map{"a":1,"b":map{"a":2}} and
	/// key "a" with no function, two results come out: the outer map with value 1, then the inner
	/// one with value 2.
	/// </summary>
	private void processSequence(
        GroundedValue sequenceValue, AtomicValue key, Function function, XPathContext target, List output){

        Sequence seq = sequenceValue.materialize();

		SequenceIterator myIterator = seq.iterate();
		while (true) {
			Item item;
			if ((item = myIterator.next()) == null) {
				break;
			}
			if(item is ArrayItem){
				ArrayItem arrayItem = (ArrayItem)item;
				if(!(arrayItem is com.weldelia.xsltextn.pedigree.PedigreeValue)){
					arrayItem = new PedigreeArrayItem(arrayItem);
				}
				var returnIterator = ((ArrayItem) arrayItem).members().iterator();
				while (returnIterator.hasNext()){
					GroundedValue value = (GroundedValue) returnIterator.next();

					processSequence(value, key, function, target, output);
				}
			}else if(item is MapItem){
				MapItem mapItem = (MapItem)item;
				if(!(mapItem is com.weldelia.xsltextn.pedigree.PedigreeValue)){
					mapItem = new PedigreeMapItem(mapItem);
				}
				// The value is looked up on the wrapped map, which is also what is stored under
				// "map" in each result.
				GroundedValue value = ((MapItem) mapItem).get(key);
				if(value != null){
					// With no function every present key matches; otherwise the function must
					// return a boolean as its first item.
					Sequence comparisonResult = function != null
						? function.call(target, new Sequence[]{value})
						: BooleanValue.TRUE;
					bool deep_comparison = ((BooleanValue) comparisonResult.head()).getBooleanValue();

					if(deep_comparison){
						DictionaryMap returnMap = new DictionaryMap();
						returnMap.initialPut("key", key);
						returnMap.initialPut("value", value);
						returnMap.initialPut("map", (GroundedValue) mapItem);
						output.add(returnMap);
					}
				}
				// Every value, matched or not, is searched recursively for further matches.
				var returnIterator = ((MapItem) mapItem).keyValuePairs().iterator();
				while (returnIterator.hasNext()){
					KeyValuePair keyValuePair = (KeyValuePair) returnIterator.next();
					processSequence(keyValuePair.value, key, function, target, output);
				}
			}
		}
	} 

	public MapSearch(){
	}

	public override Sequence call(
        XPathContext context, 
        Sequence[] arguments
    ) {
		ArrayList arrayList = new ArrayList();

        // Only the first item of the key argument is used; a third argument is optional.
        AtomicValue searchKey = (AtomicValue) arguments[1].head();
		Function comparison = arguments.Length > 2 ? (Function) arguments[2].head() : null;
        processSequence(
			arguments[0].materialize(),
            searchKey, 
            comparison, 
            context, 
            arrayList
        );

        return SequenceExtent.makeSequenceExtent(arrayList);
	}
}

}
