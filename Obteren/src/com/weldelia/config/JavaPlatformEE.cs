/*
 * Extends the PE platform setup: after the base initialisation, it also registers the
 * DominoTreeModel external object model with the configuration.
 */
using com.weldelia.ee.domino;
using IKVM.Attributes;
using net.sf.saxon;
using System.Runtime.CompilerServices;

#nullable disable
namespace com.weldelia.config
{
  public class JavaPlatformEE : JavaPlatformPE
  {
    [LineNumberTable(new byte[] {159, 162, 104})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public JavaPlatformEE()
    {
    }

    [LineNumberTable(new byte[] {159, 170, 103, 109})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void initialize(Configuration config)
    {
      base.initialize(config);
      config.registerExternalObjectModel(DominoTreeModel.getInstance());
    }
  }
}
