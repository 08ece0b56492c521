namespace net.obteren.document.element.drawing
{
    /// <summary>
    /// Item may have a solid fill.
    /// </summary>
    public interface Fillable
    {
        /// <returns> true if the item has a solid fill. </returns>
        bool hasSolidFill();

        /// <returns> the solid fill. </returns>
        SolidFill getSolidFill();

        /// <param name="sf"> the solid fill to set. </param>
        void setSolidFill(SolidFill sf);
    }

}
