/*
 * Implements a switch-style conditional that evaluates its subject once, turns the atomic result
 * into a match key using the stored collation and the context's implicit timezone, and looks that
 * key up in a map of action positions; a hit runs that action and a miss or an empty subject runs
 * the default. SwitchCaseInfo gathers parallel lists of case values and actions, and its makeIndex
 * turns them into a key-to-expression index that the public constructor reads. That constructor
 * folds keys that share the same action object onto one operand, so map values are positions in
 * actions, not one entry per key. The four evaluation methods repeat the same lookup, while the
 * type, cardinality, copy and export methods walk every action plus the default.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using net.sf.saxon.@event;
using net.sf.saxon.expr;
using net.sf.saxon.expr.instruct;
using net.sf.saxon.expr.parser;
using net.sf.saxon.expr.sort;
using net.sf.saxon.lib;
using net.sf.saxon.om;
using net.sf.saxon.trace;
using net.sf.saxon.trans;
using net.sf.saxon.type;
using net.sf.saxon.value;
using java.lang;
using java.util;

namespace com.weldelia.ee.optim
{
    [Implements(new[] {"net.sf.saxon.expr.instruct.TailCallReturner", "net.sf.saxon.expr.instruct.ConditionalInstruction"})]
    public class SwitchExpression : Expression, TailCallReturner, ConditionalInstruction
    {
        // Operand holding the subject expression whose value selects the branch.
        private Operand subjectOp;
        
        // Distinct action operands; several keys in map may point at the same position here.
        [Signature("Ljava/util/List<Lnet/sf/saxon/expr/Operand;>;")]
        private List actions;
        
        // Maps each match key to an index into actions; lookups must build keys the same way, with
        // the same collation.
        [Signature("Ljava/util/Map<Lnet/sf/saxon/expr/sort/AtomicMatchKey;Ljava/lang/Integer;>;")]
        private Map map;
        
        // Maps each match key back to the atomic value it was built from; in this class it is read
        // only by export, and copy shares the same map object.
        [Signature("Ljava/util/Map<Lnet/sf/saxon/expr/sort/AtomicMatchKey;Lnet/sf/saxon/value/AtomicValue;>;")]
        private Map originalValues;
        
        // Operand for the branch taken when the subject is empty or its key is not in map.
        private Operand defaultActionOp;
        
        // Collation passed to getXPathComparable both when keys are looked up and, through
        // SwitchCaseInfo, when they are built.
        private StringCollator collation;
        
        // Starts false and changes only through setInstruction; isInstruction reports it.
        private bool instruction;
        
        internal static OperandRole subjectRole;
        
        [LineNumberTable(44)]
        static SwitchExpression() {
            Expression.alqi();
            OperandRole.alvo();
            // Built once here and shared by the subject operand of every instance; exposed as
            // SUBJECT.
            SwitchExpression.subjectRole = new OperandRole(0, OperandUsage.alvp, SequenceType.aqoo);
        }
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static OperandRole SUBJECT {
            [HideFromJava]
            get {
                return subjectRole;
            }
        }
        
        [LineNumberTable(119)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Expression getSubjectExpression() {
            return this.subjectOp.getChildExpression();
        }
        
        public virtual StringCollator getCollation() {
            return collation;
        }
        
        [LineNumberTable(139)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Expression getOtherwiseExpression() {
            return this.defaultActionOp.getChildExpression();
        }
        
        [Signature("()Ljava/util/Map<Lnet/sf/saxon/expr/sort/AtomicMatchKey;Ljava/lang/Integer;>;")]
        public virtual Map getCaseMap() {
            return this.map;
        }
        
        [Signature("()Ljava/util/List<Lnet/sf/saxon/expr/Operand;>;")]
        public virtual List getActions() {
            return this.actions;
        }
        
        [LineNumberTable(new byte[] {161, 28, 104, 144, 104})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {"net.sf.saxon.trans.XPathException"})]
        private TailCall doTailCall(Expression @base, Outputter @out, XPathContext context) {
            if (@base is TailCallReturner) {
                return ((TailCallReturner) @base).processLeavingTail(@out, context);
            }
            @base.process(@out, context);
            return null;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {3, 104, 108, 119, 118, 123, 127, 9, 108, 108, 99, 114, 122, 4, 232, 69, 101, 109, 152, 121, 101, 119, 108})]
        public SwitchExpression(SwitchCaseInfo switchCaseInfo) {
            // Shares the originalValues map object of the info rather than copying it.
            this.originalValues = switchCaseInfo.originalValues;
            this.subjectOp = new Operand(this, switchCaseInfo.commonlhs, SwitchExpression.subjectRole);
            // Both collections are sized from the index, the most entries they can need.
            this.map = new HashMap(switchCaseInfo.index.size());
            this.actions = new ArrayList(switchCaseInfo.index.size());
            // The order of positions in actions follows HashMap iteration, so it is not the order
            // of the cases as written.
            Iterator iterator = switchCaseInfo.index.entrySet().iterator();
            while (iterator.hasNext()) {
                Map.Entry entry = (Map.Entry) iterator.next();
                Expression expression = (Expression) entry.getValue();
                int num = -1;
                // Matches by reference identity, so two equal-looking but distinct expressions get
                // separate positions; since each expression is added once, at most one position
                // can match.
                for (int index = 0; index < actions.size(); ++index) {
                    if (((Operand) actions.get(index)).getChildExpression() == expression) {
                        num = index;
                    }
                }
                // Example: index {k1→A, k2→B, k3→A} visited in that order gives actions [A, B] and
                // map {k1→0, k2→1, k3→0}.
                if (num == -1) {
                    num = actions.size();
                    actions.add(new Operand(this, expression, Choose.amcy));
                }
                map.put(entry.getKey(), Integer.valueOf(num));
            }
            // The default takes no part in the key map and is never deduplicated against the
            // actions.
            this.defaultActionOp = new Operand(this, switchCaseInfo.defaultAction, Choose.amcy);
            this.collation = switchCaseInfo.collation;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Lnet/sf/saxon/expr/Expression;Ljava/util/Map<Lnet/sf/saxon/expr/sort/AtomicMatchKey;Ljava/lang/Integer;>;Ljava/util/List<Lnet/sf/saxon/expr/Operand;>;Lnet/sf/saxon/expr/Expression;Lnet/sf/saxon/lib/StringCollator;)V")]
        [LineNumberTable(new byte[] {28, 104, 114, 108, 118, 123, 104, 57, 134, 98, 115, 104})]
        private SwitchExpression(Expression subject, Map caseMap, List actionList, Expression otherwise, StringCollator collation) {
            this.subjectOp = new Operand(this, subject, SwitchExpression.subjectRole);
            this.map = new HashMap(caseMap);
            this.actions = new ArrayList(actionList.size());
            Iterator iterator = actionList.iterator();
            while (iterator.hasNext()) {
                Operand operand = (Operand) iterator.next();
                // Each action expression is copied once more here with an empty RebindingMap
                // before being wrapped.
                this.actions.add(new Operand(this, operand.getChildExpression().copy(new RebindingMap()), OperandRole.alvb));
            }
            this.defaultActionOp = new Operand(this, otherwise, OperandRole.alvb);
            this.collation = collation;
        }

        // Marks whether this switch acts as an instruction; nothing else in the class reads the
        // flag besides isInstruction.
        public virtual void setInstruction(bool inst)
        {
            instruction = inst;
        }
        
        public override bool isInstruction() {
            return this.instruction;
        }
        
        [LineNumberTable(143)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Operand getAction(int index) {
            return (Operand) this.actions.get(index);
        }
        
        public virtual Operand getOtherwiseOperand() {
            return this.defaultActionOp;
        }
        
        [Signature("()Ljava/lang/Iterable<Lnet/sf/saxon/expr/Operand;>;")]
        [LineNumberTable(new byte[] {106, 102, 109, 109, 109})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Iterable operands() {
            // Order is subject, default, then the distinct actions; a caller indexing this list
            // must skip the first two entries to reach action positions.
            ArrayList arrayList = new ArrayList();
            arrayList.add(this.subjectOp);
            arrayList.add(this.defaultActionOp);
            arrayList.addAll((java.util.Collection) this.actions);
            return arrayList;
        }
        
        [LineNumberTable(new byte[] {160, 68, 108, 127, 1, 114, 104, 130, 98})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override int computeCardinality() {
            // Starts from the default and unions in each action; a branch never chosen still
            // widens the result.
            int num = getOtherwiseExpression().getCardinality();
            Iterator iterator = this.actions.iterator();
            while (iterator.hasNext()) {
                Operand operand = (Operand) iterator.next();
                num = Cardinality.union(num, operand.getChildExpression().getCardinality());
                // Once the union reaches 57344 the loop stops, and the actions not yet visited are
                // left out of the result.
                if (num == 57344) {
                    return num;
                }
            }
            return num;
        }
        
        public override bool allowExtractingCommonSubexpressions() {
            return false;
        }
        
        [LineNumberTable(new byte[] {160, 100, 102, 127, 1, 126, 98, 97, 179, 151, 108})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Expression copy(RebindingMap rebindings) {
            ArrayList actionsCopy = new ArrayList();
            Iterator iterator = this.actions.iterator();
            while (iterator.hasNext()) {
                Operand operand = (Operand) iterator.next();
                actionsCopy.add(new Operand(this, operand.getChildExpression().copy(rebindings), Choose.amcy));
            }
            SwitchExpression switchExpression = new SwitchExpression(this.getSubjectExpression().copy(rebindings), this.map, actionsCopy, this.getOtherwiseExpression().copy(rebindings), this.collation);
            // Shares the same originalValues map object with this instance rather than a copy.
            switchExpression.originalValues = this.originalValues;
            return switchExpression;
        }
        
        [LineNumberTable(new byte[] {160, 124, 109, 109, 150, 107, 108, 127, 9, 109, 119, 119, 124, 103, 101, 107, 108, 103})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {"net.sf.saxon.trans.XPathException"})]
        public override void export(ExpressionPresenter @out) {
            @out.startElement("switch", this);
            // Compares by reference, so only a collator other than that exact CodepointCollator
            // instance gets a coll attribute.
            if (!object.ReferenceEquals(this.collation, CodepointCollator.getInstance()))
                @out.emitAttribute("coll", this.collation.getCollationURI());
            @out.setChildRole("value");
            this.getSubjectExpression().export(@out);
            // Writes one case per key in map iteration order, so an action shared by several keys
            // is exported once for each of them.
            Iterator iterator = this.map.keySet().iterator();
            while (iterator.hasNext()) {
                AtomicMatchKey atomicMatchKey = (AtomicMatchKey) iterator.next();
                @out.startElement("case", this);
                // Exports the value as first written, read from originalValues, rather than the
                // match key; every key in map needs an entry there.
                Literal.exportAtomicValue((AtomicValue) this.originalValues.get((object) atomicMatchKey), @out);
                int actionIndex = ((Integer) this.map.get((object) atomicMatchKey)).intValue();
                ((Operand) this.actions.get(actionIndex)).getChildExpression().export(@out);
                @out.endElement();
            }
            @out.setChildRole("default");
            this.getOtherwiseExpression().export(@out);
            @out.endElement();
        }
        
        [LineNumberTable(new byte[] {160, 157, 108, 108, 108, 104, 113, 110, 98})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ItemType getItemType() {
            // Folds in each action's type with getCommonSuperType, starting from the default, so
            // the result covers every branch.
            ItemType itemType = this.getOtherwiseExpression().getItemType();
            Iterator iterator = this.actions.iterator();
            TypeHierarchy typeHierarchy = this.getConfiguration().getTypeHierarchy();
            while (iterator.hasNext()) {
                Expression expression = ((Operand) iterator.next()).getChildExpression();
                itemType = Type.getCommonSuperType(itemType, expression.getItemType(), typeHierarchy);
            }
            return itemType;
        }
        
        [LineNumberTable(new byte[] {159, 69, 68, 127, 1, 111, 106, 136, 98, 120})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {"net.sf.saxon.trans.XPathException"})]
        public override Expression unordered(bool retainAllNodes, bool forStreaming) {
            // Each action is rewritten in place and only when unordered returns a different
            // object; the default is always reset, and this same object is returned.
            Iterator iterator = this.actions.iterator();
            while (iterator.hasNext()) {
                Operand operand = (Operand) iterator.next();
                Expression expression = operand.getChildExpression().unordered(retainAllNodes, forStreaming);
                if (!object.ReferenceEquals((object) expression, (object) operand.getChildExpression()))
                    operand.setChildExpression(expression);
            }
            this.defaultActionOp.setChildExpression(this.getOtherwiseExpression().unordered(retainAllNodes, forStreaming));
            return (Expression) this;
        }
        
        [LineNumberTable(new byte[] {160, 204, 114, 99, 143, 116, 114, 99, 143})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {"net.sf.saxon.trans.XPathException"})]
        public override Item evaluateItem(XPathContext context) {
            // The subject is taken as a single item and cast to AtomicValue; an empty result gives
            // null and falls straight to the default.
            AtomicValue atomicValue = (AtomicValue) this.getSubjectExpression().evaluateItem(context);
            if (atomicValue == null)
                return this.getOtherwiseExpression().evaluateItem(context);
            // Builds the key with ordering off, the stored collation and the context's implicit
            // timezone, so a value equal to a case under that collation finds that case's action.
            Integer num = (Integer) this.map.get((object) atomicValue.getXPathComparable(false, this.collation, context.getImplicitTimezone()));
            return num == null ? this.getOtherwiseExpression().evaluateItem(context) : ((Operand) this.actions.get(num.intValue())).getChildExpression().evaluateItem(context);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {"net.sf.saxon.trans.XPathException"})]
        [LineNumberTable(new byte[] {160, 234, 114, 99, 143, 116, 114, 99, 143})]
        public override SequenceIterator iterate(XPathContext context) {
            // Same selection as evaluateItem, but returns the chosen branch's iterator so a branch
            // may yield any number of items.
            AtomicValue atomicValue = (AtomicValue) this.getSubjectExpression().evaluateItem(context);
            if (atomicValue == null)
                return this.getOtherwiseExpression().iterate(context);
            Integer num = (Integer) this.map.get((object) atomicValue.getXPathComparable(false, this.collation, context.getImplicitTimezone()));
            return num == null ? this.getOtherwiseExpression().iterate(context) : ((Operand) this.actions.get(num.intValue())).getChildExpression().iterate(context);
        }
        
        [Throws(new string[] {"net.sf.saxon.trans.XPathException"})]
        [LineNumberTable(new byte[] {160, 255, 114, 99, 111, 129, 116, 114, 99, 143, 159, 5})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void process(Outputter output, XPathContext context) {
            // Same selection again, writing the chosen branch straight to the outputter instead of
            // returning a value.
            AtomicValue atomicValue = (AtomicValue) this.getSubjectExpression().evaluateItem(context);
            if (atomicValue == null) {
                this.getOtherwiseExpression().process(output, context);
            } else {
                Integer num = (Integer) this.map.get((object) atomicValue.getXPathComparable(false, this.collation, context.getImplicitTimezone()));
                if (num == null)
                    this.getOtherwiseExpression().process(output, context);
                else
                    ((Operand) this.actions.get(num.intValue())).getChildExpression().process(output, context);
            }
        }
        
        [LineNumberTable(new byte[] {161, 14, 114, 99, 145, 116, 114, 99, 145})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] {"net.sf.saxon.trans.XPathException"})]
        public virtual TailCall processLeavingTail(Outputter output, XPathContext context) {
            // Same selection as the other evaluation methods; the chosen branch goes through
            // doTailCall so a tail call in it is handed back instead of run here.
            AtomicValue atomicValue = (AtomicValue) this.getSubjectExpression().evaluateItem(context);
            if (atomicValue == null)
                return this.doTailCall(this.getOtherwiseExpression(), output, context);
            Integer num = (Integer) this.map.get((object) atomicValue.getXPathComparable(false, this.collation, context.getImplicitTimezone()));
            return num == null ? this.doTailCall(this.getOtherwiseExpression(), output, context) : this.doTailCall(((Operand) this.actions.get(num.intValue())).getChildExpression(), output, context);
        }
        
        public override int getImplementationMethod() {
            return 7;
        }
        
        public override string getExpressionName() {
            return "switch";
        }
        
        public override string getStreamerName() {
            return "SwitchExpression";
        }

        // Collects what the constructor needs: fill values and actions as parallel lists and set
        // commonlhs, collation and defaultAction, then call makeIndex before passing this to the
        // SwitchExpression constructor.
        public class SwitchCaseInfo : Object
        {
            /// <summary>
            /// Built by makeIndex: match key to the action of the first value that produced that
            /// key.
            /// </summary>
            [Signature("Ljava/util/HashMap<Lnet/sf/saxon/expr/sort/AtomicMatchKey;Lnet/sf/saxon/expr/Expression;>;")]
            public HashMap index;
            
            [Signature("Ljava/util/HashMap<Lnet/sf/saxon/expr/sort/AtomicMatchKey;Lnet/sf/saxon/value/AtomicValue;>;")]
            public HashMap originalValues;
            /// <summary>
            /// Becomes the subject expression of the switch.
            /// </summary>
            public Expression commonlhs;
            public BuiltInAtomicType commontype;
            public StringCollator collation;
            
            [Signature("Ljava/util/List<Lnet/sf/saxon/value/AtomicValue;>;")]
            public List values;
            
            [Signature("Ljava/util/List<Lnet/sf/saxon/expr/Expression;>;")]
            public List actions;
            public Expression defaultAction;
            
            [LineNumberTable(new byte[] {161, 58, 104, 107, 107, 103, 103, 103, 107, 107})]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public SwitchCaseInfo() {
                this.index = new HashMap();
                this.originalValues = new HashMap();
                this.commonlhs = null;
                this.commontype = null;
                this.collation = null;
                this.values = new ArrayList();
                this.actions = new ArrayList();
                this.defaultAction = null;
            }
            
            [LineNumberTable(new byte[] {161, 74, 115, 114, 146, 147, 99, 101, 110, 110, 252, 69, 2, 97, 226, 50, 233, 81})]
            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual bool makeIndex() {
                // Walks values by position and reads actions at the same position, so actions must
                // have at least as many entries as values.
                for (int index = 0; index < this.values.size(); ++index) {
                    AtomicValue atomicValue = (AtomicValue) this.values.get(index);
                    Expression expression = (Expression) this.actions.get(index);
                    AtomicMatchKey xpathComparable;
                    try {
                        // The key is built with int.MaxValue as the timezone argument, and with
                        // the same collation later used for lookups.
                        xpathComparable = atomicValue.getXPathComparable(false, this.collation, int.MaxValue);
                        // A null key makes the whole index fail with false, leaving whatever
                        // entries were already added in index and originalValues.
                        if (xpathComparable == null)
                            return false;
                        // When two values give the same key, the first one's action and original
                        // value are kept and later ones are ignored.
                        if (this.index.get((object) xpathComparable) == null) {
                            this.index.put((object) xpathComparable, (object) expression);
                            this.originalValues.put((object) xpathComparable, (object) atomicValue);
                        }
                    } catch (NoDynamicContextException) {
                        return false;
                    }
                }
                // Reached only when every value produced a key; an empty values list returns true
                // with an empty index.
                return true;
            }
        }
    }
}
