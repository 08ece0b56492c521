/*
 * Exposes a function item's annotations as XPath maps. call reads the annotation list and turns
 * each annotation into a map with its QName under "name" and its parameters, as an atomic array,
 * under "params". A static initializer builds a matching tuple type from two parallel lists and
 * exposes it through RETURN_TYPE.
 */
namespace com.weldelia.functions.extfn
{
	public class FunctionAnnotations : net.sf.saxon.functions.SystemFunction
	{
		private static global::java.util.List returnTypeNames;

		private static global::java.util.List returnTypeTypes;

		private static net.sf.saxon.ma.map.TupleItemType returnType;

		public FunctionAnnotations()
		{
		}

		public override net.sf.saxon.om.Sequence call(net.sf.saxon.expr.XPathContext context, net.sf.saxon.om.Sequence[] arguments)
		{
			// Only the first item of the argument is read; a function with no annotations gives an
			// empty sequence because the loop adds nothing.
			net.sf.saxon.om.Function function = (net.sf.saxon.om.Function)arguments[0].head();
			net.sf.saxon.query.AnnotationList annotations = function.getAnnotations();
			global::java.util.ArrayList arrayList = new global::java.util.ArrayList();
			global::java.util.Iterator iterator = annotations.iterator();
			while (iterator.hasNext())
			{
				net.sf.saxon.query.Annotation annotation = (net.sf.saxon.query.Annotation)iterator.next();
				net.sf.saxon.ma.map.DictionaryMap dictionaryMap = new net.sf.saxon.ma.map.DictionaryMap();
				dictionaryMap.initialPut("name",
					new net.sf.saxon.value.QNameValue(
						annotation.getAnnotationQName(),
						net.sf.saxon.type.BuiltInAtomicType.QNAME
					)
				);
				dictionaryMap.initialPut("params", new net.sf.saxon.om.AtomicArray(annotation.getAnnotationParameters()));
				arrayList.add(dictionaryMap);
			}
			return net.sf.saxon.value.SequenceExtent.makeSequenceExtent(arrayList);
		}

		/// <summary>
		/// Runs once before the class is first used; the two lists must be filled in step because
		/// the tuple type pairs each name with the type at the same index.
		/// </summary>
		static FunctionAnnotations()
		{
			returnTypeNames = new global::java.util.ArrayList();
			returnTypeTypes = new global::java.util.ArrayList();
			returnTypeNames.add("name");
			returnTypeTypes.add(net.sf.saxon.value.SequenceType.SINGLE_QNAME);
			returnTypeNames.add("params");
			returnTypeTypes.add(net.sf.saxon.value.SequenceType.ATOMIC_SEQUENCE);
			returnType = new net.sf.saxon.ma.map.TupleItemType(returnTypeNames, returnTypeTypes, false);
		}

		public static net.sf.saxon.ma.map.TupleItemType RETURN_TYPE
		{
			get
			{
				return returnType;
			}
		}
	}
}
