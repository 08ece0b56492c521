/*
 * Holds a by-name reference to an identity constraint and resolves it lazily. tryToResolve looks
 * first in the schema being prepared and then in the configuration's super schema; if both fail it
 * marks the reference dangling, and no later lookup is tried. getTarget throws while the reference
 * is unresolved, and setTarget binds a constraint directly and copies its name and a kind code.
 */
using System.Runtime.CompilerServices;
using net.sf.saxon.om;
using net.sf.saxon.type;
using IKVM.Attributes;
using javax.xml.transform;

namespace com.weldelia.ee.schema
{
[Implements(new string[] { "com.weldelia.ee.schema.ComponentReference" })]
public class IdentityConstraintReference : SchemaStructure, ComponentReference {
  private StructuredQName targetQName;
  private bool dangling;
  private IdentityConstraint target;
  // A kind code, set by the constructor or chosen per subclass by setTarget.
  private int expectedKind;
  
  [LineNumberTable(new byte[] { 102, 104, 104, 151, 104, 156, 104, 167 })]
  [MethodImpl(MethodImplOptions.NoInlining)]
  public virtual void tryToResolve(SchemaCompiler compiler, bool fatal)
  {
    // Once dangling, later calls return at once without looking again.
    if (!dangling)
    {
      if (target == null)
      {
        target = compiler.getPreparedSchema().getIdentityConstraint(getTargetComponentName());
      }
      if (target == null)
      {
        target = getConfiguration().getSuperSchema().getIdentityConstraint(getTargetComponentName());
      }
      if (target == null)
      {
        dangling = true;
      }
    }
  }
  
  public virtual bool isResolved()
  {
    return target != null;
  }

  public virtual StructuredQName getTargetComponentName()
  {
    return targetQName;
  }
  
  [LineNumberTable(new byte[] { 90, 104, 140 })]
  [Throws(new string[] { "net.sf.saxon.type.MissingComponentException" })]
  [MethodImpl(MethodImplOptions.NoInlining)]
  public virtual IdentityConstraint getTarget()
  {
    // An unresolved reference, dangling or not yet tried, throws instead of returning null.
    if (target == null)
    {
      throw new MissingComponentExceptionImpl(this);
    }
    return target;
  }
  
  public virtual int getExpectedKindOfConstraint()
  {
    return expectedKind;
  }
  
  [LineNumberTable(new byte[] { 159, 181, 136 })]
  [MethodImpl(MethodImplOptions.NoInlining)]
  public IdentityConstraintReference()
  {
  }

  [LineNumberTable(new byte[] { 3, 104, 103, 103, 103, 100, 170 })]
  [MethodImpl(MethodImplOptions.NoInlining)]
  public IdentityConstraintReference(StructuredQName targetQName, int kind, com.weldelia.config.EnterpriseConfiguration config, SourceLocator locator)
  {
    setConfiguration(config);
    this.targetQName = targetQName;
    expectedKind = kind;
    // The locator is optional; without one, no location is set.
    if (locator != null)
    {
      setLocator(locator);
    }
  }
  
  public virtual bool isDangling()
  {
    return dangling;
  }
  
  [LineNumberTable(new byte[] { 50, 135, 108, 104, 109, 104, 109, 104, 139 })]
  [MethodImpl(MethodImplOptions.NoInlining)]
  public virtual void setTarget(IdentityConstraint target)
  {
    this.target = target;
    targetQName = target.getConstraintName();
    if (target is Key)
    {
      // Each of the three subclasses gets its own code; any other target leaves expectedKind
      // unchanged.
      expectedKind = 599;
    }
    else if (target is Unique)
    {
      expectedKind = 625;
    }
    else if (target is KeyRef)
    {
      expectedKind = 600;
    }
  }
  
  public virtual int getSymbolSpace()
  {
    // Every reference of this class reports the same symbol space code.
    return 807;
  }

  SchemaComponent ComponentReference.getTarget()
  {
    return getTarget();
  }
}
}
