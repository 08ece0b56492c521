/*
 * Implements a deep-equality extension function that compares two sequences under a collation and
 * a set of option letters. The fourth argument is a flag string: a '!' in it logs both input
 * sequences as indented XML through the configuration's logger before anything is compared. The
 * third argument selects the collation, falling back to the configuration default, and each
 * recognised letter in the flag string sets one bit of an integer that is passed to Saxon's
 * built-in deep-equal routine along with a comparer built on that collation.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.util;
using javax.xml.transform;
using net.sf.saxon;
using net.sf.saxon.expr;
using net.sf.saxon.expr.sort;
using net.sf.saxon.functions;
using net.sf.saxon.lib;
using net.sf.saxon.om;
using net.sf.saxon.query;
using net.sf.saxon.trans;
using net.sf.saxon.value;
using System;
using System.Runtime.CompilerServices;

namespace com.weldelia.functions.extfn
{
  public class DeepEqual : SystemFunction
  {
    [Throws(new string[] {"net.sf.saxon.trans.XPathException"})]
    [LineNumberTable(new byte[] {6, 110, 142, 108, 102, 113, 113, 107, 116, 38, 133, 107, 116, 38, 165, 105, 104, 116, 107, 100, 127, 3, 108, 136, 106, 99, 127, 0, 134, 127, 0, 138, 127, 0, 134, 127, 0, 134, 127, 0, 134, 127, 0, 135, 127, 0, 135, 127, 0, 138, 127, 0, 138, 127, 0, 135, 127, 0, 138, 99, 50, 135})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual BooleanValue call(XPathContext context, Sequence[] arguments)
    {
      // The flag string is read once and is used both for the logging switch and for building the
      // option bits.
      string flagString = arguments[3].head().getStringValue();
      if (java.lang.String.instancehelper_indexOf(flagString, '!') >= 0)
      {
        Logger logger = context.getConfiguration().getLogger();
        Properties properties = new Properties();
        properties.setProperty("method", "xml");
        properties.setProperty("indent", "yes");
        logger.info("DeepEqual: first argument:");
        // Each argument is iterated afresh for logging, so the comparison below starts from new
        // iterators and still sees both sequences in full.
        QueryResult.serialize(QueryResult.wrap(arguments[0].iterate(), context.getConfiguration()), (Result) logger.asStreamResult(), properties);
        logger.info("DeepEqual: second argument:");
        QueryResult.serialize(QueryResult.wrap(arguments[1].iterate(), context.getConfiguration()), (Result) logger.asStreamResult(), properties);
      }
      Item collationItem = arguments[2].head();
      Configuration configuration = context.getConfiguration();
      // An empty collation argument makes head() null, which selects the configuration's default
      // collation name instead.
      string collationName = collationItem != null ? collationItem.getStringValue() : configuration.getDefaultCollationName();
      StringCollator collation = configuration.getCollation(collationName);
      // A name the configuration cannot resolve fails here with FOCH0002, before any items are
      // compared.
      if (collation == null)
      {
        XPathException xpathException = new XPathException("Unknown collation " + collationName);
        xpathException.setErrorCode("FOCH0002");
        throw xpathException;
      }
      GenericAtomicComparer genericAtomicComparer = new GenericAtomicComparer(collation, context);
      // Letters are matched case-sensitively and may appear in any order or be repeated; repeats
      // change nothing, because OR-ing a bit twice has no effect. Characters other than the eleven
      // tested are ignored. For example, "NC" gives 1 | 4 = 5, and "Nw" gives 1 | 16 = 17.
      int flags = 0;
      if (java.lang.String.instancehelper_contains(flagString, CharSequence.Cast("N")))
        flags |= 1;
      if (java.lang.String.instancehelper_contains(flagString, CharSequence.Cast("J")))
        flags |= 256;
      if (java.lang.String.instancehelper_contains(flagString, CharSequence.Cast("C")))
        flags |= 4;
      if (java.lang.String.instancehelper_contains(flagString, CharSequence.Cast("P")))
        flags |= 8;
      if (java.lang.String.instancehelper_contains(flagString, CharSequence.Cast("F")))
        flags |= 2;
      if (java.lang.String.instancehelper_contains(flagString, CharSequence.Cast("S")))
        flags |= 32;
      if (java.lang.String.instancehelper_contains(flagString, CharSequence.Cast("A")))
        flags |= 64;
      if (java.lang.String.instancehelper_contains(flagString, CharSequence.Cast("I")))
        flags |= 512;
      if (java.lang.String.instancehelper_contains(flagString, CharSequence.Cast("v")))
        flags |= 1024;
      if (java.lang.String.instancehelper_contains(flagString, CharSequence.Cast("w")))
        flags |= 16;
      if (java.lang.String.instancehelper_contains(flagString, CharSequence.Cast("?")))
        flags |= 128;
      // The items are compared with the collation-aware comparer and the accumulated bits.
      int result = net.sf.saxon.functions.DeepEqual.deepEqual(arguments[0].iterate(), arguments[1].iterate(), (AtomicComparer) genericAtomicComparer, context, flags) ? 1 : 0;
      return BooleanValue.get(result != 0);
    }

    [LineNumberTable(41)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public DeepEqual()
      : base()
    {
    }
  }
}
