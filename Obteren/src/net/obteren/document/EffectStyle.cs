using System;

namespace net.obteren.document
{
    /// <summary>Border and background effects applied to an object
    ///  .
    /// <p/>
    /// Currently this object has no data.
    /// </summary>
    /// <stereotype>data-type</stereotype>
    [Serializable]
    public class EffectStyle : Object
    {
    }
}
