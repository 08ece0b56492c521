using System;

namespace net.obteren.util
{
    /// <summary>
    /// A utility class to convert various measure units
    /// </summary>
    sealed public class Convert
    {

        private Convert()
        {
        }

        /// <summary>
        /// Convert EMUs to twips (1 inch = 914400 EMU = 1440 twips), rounding to nearest (i.e. away from 0).<p/>
        /// 
        /// Note that this conversion is usually not necessary nor accurate when the unit of measure is a proportion of the
        /// page width or height.
        /// 
        /// pre emu is the number of EMU to convert
        /// post return twips is the number of twips to return
        /// </summary>
        public static int emuToTwips(float emu)
        {
            var twips = (float)((emu * 1440) / 914400);
            twips = roundDirectionally(twips);
            return (int)twips;
        }

        /// <summary>
        /// Convert EMUs to twips (1 inch = 914400 EMU = 1440 twips), rounding to nearest (i.e. away from 0).<p/>
        /// 
        /// Note that this conversion is usually not necessary nor accurate when the unit of measure is a proportion of the
        /// page width or height.
        ///
        /// pre emu is the EMU to convert
        /// post return returns the twips
        /// </summary>
        public static int emuToTwips(string value)
        {
            return emuToTwips(java.lang.Float.parseFloat(value));
        }

        /// <summary>
        /// Convert twips to EMUs (1 inch = 914400 EMU = 1440 twips), rounding to nearest (i.e. away from 0).<p/>
        /// 
        /// This conversion is usually not necessary for values given as a proportion or percentage of the page height/width.
        /// 
        /// pre twips the twips to convert
        /// post return emus the EMUs to return
        /// </summary>
        public static int twipsToEmu(int twips)
        {
            var emu = (float)((twips * 914400f) / 1440f);
            emu = roundDirectionally(emu);
            return (int)emu;
        }

        public static int ptsToTwips(float pts)
        {
            var twips = (float)(pts * 20);
            return (int)twips;
        }

        public static float roundDirectionally(float num)
        {
            if (num >= 0)
                return num + 0.5f;
            else
                return num - 0.5f;
        }

        public static float twipsToPts(float twips)
        {
            return (float)(twips / 20);
        }
    }

}
