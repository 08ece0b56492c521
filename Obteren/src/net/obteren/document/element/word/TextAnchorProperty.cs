/*
 * Holds a text-anchor setting as a byte code and converts it to and from DOCX and PPTX attribute
 * strings. The DOCX side knows only top, middle and bottom, while the PPTX side also knows
 * JUSTIFY. Unrecognized input is reported through TRAP.trap or AssertException._assert and
 * replaced by TOP.
 */
using IKVM.Attributes;
using java.lang;
using System.Runtime.CompilerServices;

namespace net.obteren.document.element.word
{
  public sealed class TextAnchorProperty : Object
  {
    public const byte TOP = 0;
    public const byte MIDDLE = 1;
    public const byte BOTTOM = 2;
    public const byte JUSTIFY = 10;
    [Modifiers(Modifiers.Private | Modifiers.Final)]
    private byte value;

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {159, 128, 131, 104, 103})]
    public TextAnchorProperty(byte value)
      : base()
    {
      this.value = value;
    }

    public byte getValue()
    {
      return (byte) (sbyte) this.value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {17, 104, 109})]
    public TextAnchorProperty(TextAnchorProperty src)
      : base()
    {
      this.value = (byte) (sbyte) src.value;
    }

    /// <summary>
    /// Only the exact names "top", "middle" and "bottom" are accepted, with no name for JUSTIFY.
    /// Any other string traps and becomes TOP.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {25, 168, 109, 103, 129, 109, 103, 129, 109, 103, 225, 98, 101, 103})]
    public TextAnchorProperty(string val)
      : base()
    {
      if (String.instancehelper_equals(val, "top"))
      {
        this.value = 0;
      }
      else
      {
        if (String.instancehelper_equals(val, "middle"))
        {
          this.value = 1;
          return;
        }
        if (String.instancehelper_equals(val, "bottom"))
        {
          this.value = 2;
          return;
        }
        net.obteren.env.TRAP.trap();
        this.value = 0;
      }
    }

    /// <summary>
    /// JUSTIFY and any other unlisted code trap and return "none", which the string constructor
    /// does not accept.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {88, 154, 134, 134, 230, 82, 101})]
    public string getDocxAnchor()
    {
      switch ((int) (sbyte) this.value)
      {
        case 0:
          return "top";
        case 1:
          return "middle";
        case 2:
          return "bottom";
        default:
          net.obteren.env.TRAP.trap();
          return "none";
      }
    }

    /// <summary>
    /// Calling equals on the literal keeps a null anchor from failing at the call. Null and unknown
    /// values reach the assertion and map to TOP.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {122, 109, 98, 109, 98, 109, 99, 109, 130, 102})]
    public static byte parsePptxTextAlign(string anchor)
    {
      if (String.instancehelper_equals("b", anchor))
        return 2;
      if (String.instancehelper_equals("ctr", anchor))
        return 1;
      if (String.instancehelper_equals("just", anchor))
        return 10;
      if (String.instancehelper_equals("t", anchor))
        return 0;
      net.obteren.util.AssertException._assert(false);
      return 0;
    }

    /// <summary>
    /// Inverse of parsePptxTextAlign for the four known codes, so those round-trip unchanged. Other
    /// codes assert and give "t".
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {160, 76, 159, 8, 134, 134, 134, 166, 102})]
    public string getPptxTextAlign()
    {
      switch ((int) (sbyte) this.getValue())
      {
        case 0:
          return "t";
        case 1:
          return "ctr";
        case 2:
          return "b";
        case 10:
          return "just";
        default:
          net.obteren.util.AssertException._assert(false);
          return "t";
      }
    }
  }
}
