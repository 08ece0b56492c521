/*
 * Splits a sequence lazily into arrays: a new group begins at each item for which a
 * caller-supplied predicate function returns true. The call method only wraps the input's iterator
 * and the function in a private iterator, so grouping happens as the result is consumed. That
 * iterator holds one item of look-ahead (the item that opened the next group) and a finished flag,
 * and it closes the underlying iterator when it is itself closed or disposed.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using net.sf.saxon;
using net.sf.saxon.expr;
using net.sf.saxon.expr.parser;
using net.sf.saxon.functions;
using net.sf.saxon.ma.arrays;
using net.sf.saxon.om;
using net.sf.saxon.trans;
using net.sf.saxon.tree.iter;
using System;
using System.Runtime.CompilerServices;

namespace com.weldelia.functions.extfn
{
  public partial class GroupStarting : SystemFunction
  {
    [Throws(new string[] {"net.sf.saxon.trans.XPathException"})]
    [LineNumberTable(new byte[] {159, 187, 100, 110})]
    [Signature("(Lnet/sf/saxon/expr/XPathContext;[Lnet/sf/saxon/om/Sequence;)Lnet/sf/saxon/om/ZeroOrMore<Lnet/sf/saxon/ma/arrays/ArrayItem;>;")]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual ZeroOrMore call(XPathContext context, Sequence[] arguments)
    {
      Sequence baseIterator = arguments[0];
      // The second argument is assumed to hold a function item, which is called with one argument
      // per input item.
      Function function = (Function) arguments[1].head();
      return new ZeroOrMore((SequenceIterator) new GroupStarting.GroupStartingFunctionIterator(baseIterator.iterate(), function, context));
    }

    [LineNumberTable(32)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public GroupStarting()
      : base()
    {
    }

    [InnerClass(null, Modifiers.Private | Modifiers.Static)]
    [Implements(new string[] {"net.sf.saxon.om.SequenceIterator"})]
    internal partial class GroupStartingFunctionIterator : java.lang.Object, SequenceIterator, java.io.Closeable, java.lang.AutoCloseable
    {
      // Builds an immutable array from the collected items. Any XPathException raised here is
      // rethrown as an unchecked AssertionError, so callers never see it as a checked failure.
      [Signature("(Ljava/util/List<Lnet/sf/saxon/om/Item;>;)Lnet/sf/saxon/ma/arrays/SimpleArrayItem;")]
      [LineNumberTable(new byte[] {41, 127, 2, 97})]
      [MethodImpl(MethodImplOptions.NoInlining)]
      private SimpleArrayItem makeSimpleArray(List list)
      {
        try
        {
          return SimpleArrayItem.makeSimpleArrayItem((SequenceIterator) new net.sf.saxon.tree.iter.ListIterator(list));
        }
        catch (XPathException ex)
        {
          throw new AssertionError((object) ex);
        }
      }

      // Returns the next group, or null once the input is exhausted. Trace with input (1,2,3,4)
      // and the predicate "is even": the first call adds 1, reads 2 (true), holds 2 back and
      // returns [1]. The second call starts from [2], adds 3, reads 4 (true) and returns [2,3].
      // The third call starts from [4], reaches the end of the input, sets finished and returns
      // [4]. The fourth call returns null.
      [LineNumberTable(new byte[] {16, 104, 130, 102, 104, 173, 111, 127, 2, 108, 99, 103, 138, 136, 98, 103, 103})]
      [MethodImpl(MethodImplOptions.NoInlining)]
      [Throws(new string[] {"net.sf.saxon.trans.XPathException"})]
      public virtual ArrayItem next()
      {
        if (this.finished)
          return (ArrayItem) null;
        ArrayList arrayList = new ArrayList();
        // The held-back item opens this group. The predicate was already called for it on the
        // previous call and is not called again.
        if (this.pending != null)
          ((List) arrayList).add((object) this.pending);
        Item obj;
        while ((obj = this.baseIterator.next()) != null)
        {
          // The predicate is called for every item read, including the first item of the input,
          // even though its result cannot split an empty group.
          Sequence sequence = this.function.call(this.context, SequenceTool.fromItems(new Item[1]
          {
            obj
          }));
          // Only the first item of the predicate's result is tested for effective boolean value.
          // A match splits only a non-empty group, so a matching first item just starts the first.
          if (!((List) arrayList).isEmpty() && ExpressionTool.effectiveBooleanValue(sequence.head()))
          {
            this.pending = obj;
            // The current group is returned without the matching item, which is held back for the
            // next call.
            return (ArrayItem) this.makeSimpleArray((List) arrayList);
          }
          ((List) arrayList).add((object) obj);
        }
        // The remainder is returned as the final group; it is empty only for an empty input, which
        // yields no group at all (as the registration's EMPTY result for an empty first argument).
        this.pending = (Item) null;
        // Once set, this flag makes every later call return null without reading the underlying
        // iterator again.
        this.finished = true;
        return ((List) arrayList).isEmpty() ? (ArrayItem) null : (ArrayItem) this.makeSimpleArray((List) arrayList);
      }

      [LineNumberTable(new byte[] {8, 232, 61, 103, 167, 103, 103, 103})]
      [MethodImpl(MethodImplOptions.NoInlining)]
      public GroupStartingFunctionIterator(SequenceIterator baseIterator, Function function, XPathContext context)
        : base()
      {
        this.pending = (Item) null;
        this.finished = false;
        this.baseIterator = baseIterator;
        this.function = function;
        this.context = context;
      }

      [LineNumberTable(new byte[] {49, 109})]
      [MethodImpl(MethodImplOptions.NoInlining)]
      public virtual void close()
      {
        // Closing stops the underlying iterator; the item held back and the groups already
        // returned are unaffected.
        this.baseIterator.close();
      }

      [LineNumberTable(50)]
      [MethodImpl(MethodImplOptions.NoInlining)]
      [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
      [Throws(new string[] {"net.sf.saxon.trans.XPathException"})]
      Item SequenceIterator.next()
      {
        // Satisfies the untyped interface method by returning the same array as a general item.
        return (Item) this.next();
      }

      [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
      public virtual EnumSet getProperties()
      {
        // Reports the interface's default properties, so consumers get no special capabilities
        // such as knowing the length in advance.
        return SequenceIterator.getPropertiesDefault((SequenceIterator) this);
      }

      [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
      public virtual void forEachOrFail(ItemConsumer action)
      {
        SequenceIterator.forEachOrFailDefault((SequenceIterator) this, action);
      }

      [HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
      public virtual GroundedValue materialize()
      {
        return SequenceIterator.materializeDefault((SequenceIterator) this);
      }

      void IDisposable.Dispose()
      {
        // Disposal is routed to close(), so a using block also releases the underlying iterator.
        this.close();
      }
    }
  }
}
