/*
 * Checks a keyref constraint once the scope that holds it closes. During parsing, notifyActualKey
 * records each referencing key row through checkRow and remembers where the last one was seen. At
 * close, after the base class has finished, every table entry whose flags show a referencing row
 * is checked for exactly one matching key. Each failure is reported at the remembered location,
 * and reporting stops once 102 errors have been issued.
 */
using System.Collections;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using j2cs;

namespace com.weldelia.ee.validate {
  public class RefSelectorWatch : SelectorWatch {
    [MethodImpl(MethodImplOptions.NoInlining)]
    [SpecialName]
    public static void aktj() {}

    /// <summary>
    /// Location of the most recent referencing key. Every error from close points here, and it
    /// stays null if no key was ever notified.
    /// </summary>
    internal net.sf.saxon.s9api.Location lastLocation;

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[]{159, 171, 234, 54, 231, 75})]
    public RefSelectorWatch(ConstraintChecker checker, com.weldelia.ee.schema.KeyRef constraint) : base(checker, constraint) {
      this.lastLocation = null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
    [LineNumberTable(new byte[]{159, 183, 105, 108})]
    public virtual void notifyActualKey(net.sf.saxon.om.AtomicSequence[] keyValue, net.sf.saxon.s9api.Location locationId) {
      this.checkRow(keyValue, true, locationId);
      // Kept through saveLocation because close reports errors after this event has passed.
      this.lastLocation = locationId.saveLocation();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[]{"net.sf.saxon.trans.XPathException"})]
    [LineNumberTable(new byte[]{6, 98, 127, 9, 108, 114, 137, 109, 232, 69, 114, 156, 159, 30, 114, 127, 1, 110, 105, 194, 101})]
    public override void close() {
      // Runs first so the base class finishes its own work before the table is inspected.
      base.close();
      int count = 0;

      // Check if any of the keys was missing
      for (IEnumerator i = J2CsHelper.GetCsEnumerator(this.table.entrySet().iterator(), false); i.MoveNext(); ) {
        object current = RuntimeHelpers.GetObjectValue(i.Current);
        java.util.Map.Entry entry = (java.util.Map.Entry)current;
        com.weldelia.ee.validate.SelectorWatch.ValueEntry value = (com.weldelia.ee.validate.SelectorWatch.ValueEntry)entry.getKey();
        int counts = ((java.lang.Integer)entry.getValue()).intValue();
        // Bit 0 marks an entry that has a reference, and bits 16 to 31 hold the count. For
        // example, 0x00020001 gives a count of 2, so "More than one" is reported. A value of 1
        // gives a count of 0, so "No" is reported.
        if ((counts & 1) != 0 && (counts >> 16 & 65535) != 1) {
          java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder().append(((counts >> 16 & 65535) == 0) ? "No" : "More than one").append(" referenced value found for keyRef ").append(net.sf.saxon.trans.Err.wrap(this.identityConstraint.getName(), 3)).append(": ").append(RuntimeHelpers.GetObjectValue(value));
          net.sf.saxon.type.ValidationFailure transientInfo = new net.sf.saxon.type.ValidationFailure(stringBuilder.toString());
          transientInfo.setConstraintReference(1, "cvc-identity-constraint", "4.3");
          // The error code depends on whether the pipeline runs XSLT or not.
          transientInfo.setErrorCode(!this.getPipelineConfiguration().isXSLT() ? "XQDY0027" : "XTTE1555");
          this.reportValidationError(transientInfo, this.lastLocation);
          // Exit very early if this looks like a catastrophic error
          int reported = count;
          count++;
          // The check runs after reporting. Passes with count 0 to 101 each report, so at most 102
          // errors are issued before the loop stops.
          if (reported > 100) {
            break;
          }
        }
      }
    }

    [HideFromJava]
    static RefSelectorWatch() {
      com.weldelia.ee.validate.SelectorWatch.aktm();
    }
  }
}
