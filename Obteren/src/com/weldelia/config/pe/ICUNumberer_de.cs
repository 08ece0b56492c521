/*
 * Post-processes formatted ordinals by replacing a trailing e or E with a suffix taken from the
 * ordinal parameter; configuration passes straight through to the base numberer.
 */
using System;
using java = global::java;
namespace com.weldelia.config.pe
{
  public class ICUNumberer_de : global::com.weldelia.config.pe.ICUNumbererPE
  {
    public ICUNumberer_de()
    {
    }

    protected internal override void config(java.util.Locale locale, string privateUseExtension, net.sf.saxon.Configuration config)
    {
      base.config(locale, privateUseExtension, config);
    }

    public override string postProcessOrdinal(string result, string ordinalParam)
    {
      string str;
      // A parameter starting with a dash supplies the suffix, cased to match the replaced letter:
      // "erste" with "-en" gives "ersten" and "ERSTE" gives "ERSTEN"; any other input returns the
      // result unchanged.
      if (ordinalParam.StartsWith("-", StringComparison.Ordinal))
      {
        str = result.EndsWith("e", StringComparison.Ordinal) ? new java.lang.StringBuilder().append(result.Substring(0, result.Length - 1)).append(ordinalParam.ToLower().Substring(1)).ToString() : (result.EndsWith("E", StringComparison.Ordinal) ? new java.lang.StringBuilder().append(result.Substring(0, result.Length - 1)).append(ordinalParam.ToUpper().Substring(1)).ToString() : result);
      }
      else
      {
        str = result;
      }

      return str;
    }
  }
}
