/*
 * Holds one font's raw bytes, a target string and its original rId, all fixed at construction. The
 * new rId and font key start null and change only through their setters.
 */
using IKVM.Attributes;
using System.Runtime.CompilerServices;

namespace net.obteren.document
{
  public class EmbeddedFont : java.lang.Object
  {
    private byte[] fontData;
    private string target;
    private string originalRId;
    private string newRId;
    private string fontKey;

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {159, 166, 104, 103, 103, 103})]
    public EmbeddedFont(byte[] fontData, string target, string orid)
      : base()
    {
      // The array is kept by reference, so later changes the caller makes to it show through
      // getData.
      this.fontData = fontData;
      this.target = target;
      this.originalRId = orid;
    }

    public virtual string getTarget()
    {
      return this.target;
    }

    public virtual byte[] getData()
    {
      return this.fontData;
    }

    public virtual string getOriginalRId()
    {
      return this.originalRId;
    }

    public virtual string getNewRId()
    {
      return this.newRId;
    }

    public virtual void setNewRId(string id)
    {
      this.newRId = id;
    }

    public virtual string getFontKey()
    {
      return this.fontKey;
    }

    public virtual void setFontKey(string key)
    {
      this.fontKey = key;
    }
  }
}
