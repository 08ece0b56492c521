using net.obteren.format;

namespace net.obteren.document.element
{

    /// <summary>
    /// A form check box; the checked state is the value written into the output field.
    /// </summary>
    public interface IElementFormCheckBox : IElementForm
    {
        /// <returns> if it has already been checked. </returns>
        bool isChecked();

        /// <param name="b"> if it has already been checked. </param>
        void setChecked(bool b);

        /// <returns> default/suggested size in points. </returns>
        int getSize();

        /// <returns> if it should automatically size (scale larger than part of line above). </returns>
        bool isSizeAuto();

        /// <returns> the run formatting the check box is drawn with (its colour and size). </returns>
        ElementChar getCharFormatting();
    }

}
