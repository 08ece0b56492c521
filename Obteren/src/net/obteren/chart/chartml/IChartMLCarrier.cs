/*
 * Carries a chart's XML along with what goes with it. Referenced files come as a List of
 * ContentTypeAndFileContents and referenced pictures as a Map from String to Integer. It also
 * holds a rels XML string, a drawing element, and the chart's width and height.
 */
using System;
using IKVM.Attributes;

namespace net.obteren.chart.chartml {
    public interface IChartMLCarrier {

        string getChartXml();

        [Signature("()Ljava/util/List<Lnet/obteren/format/ContentTypeAndFileContents;>;")]
        java.util.List getReferencedFiles();

        void setChartXml(string str1, string str2);

        void setOoxmlDrawingElement(string str);

        string getOoxmlDrawingElement();

        /// <summary>
        /// This is the only member that declares a checked exception, TinyException.
        /// </summary>
        [Throws(new string[] {"net.obteren.env.xml.TinyException"})]
        void updateOoxmlDrawingChartRelID(string str);

        [Signature("()Ljava/util/Map<Ljava/lang/String;Ljava/lang/Integer;>;")]
        java.util.Map getReferencedPics();

        string getChartRelsXmlString();

        int getWidth();

        int getHeight();
    }
}
