/*
 * Base for the OpenXML report wrappers, ReportPptx and ReportXlsx among them, which set
 * engineProcess in their constructors. It holds the drawing, shape, chart and recalculation
 * switches they share. Each property casts engineProcess to ProcessOpenXmlAPI on every get and set
 * and forwards the call. If the engine is of another type, the cast throws InvalidCastException.
 */
namespace net.obteren.api.csharp
{
    public abstract class ReportOpenXml : Report
    {
        #region Public Properties

        public bool IsCopyDrawings
        {
            get { return ((net.obteren.xmlreport.ProcessOpenXmlAPI)engineProcess).isCopyDrawings(); }
            set { ((net.obteren.xmlreport.ProcessOpenXmlAPI)engineProcess).setCopyDrawings(value); }
        }

        public bool IsCopyShapes
        {
            get { return ((net.obteren.xmlreport.ProcessOpenXmlAPI)engineProcess).isCopyShapes(); }
            set { ((net.obteren.xmlreport.ProcessOpenXmlAPI)engineProcess).setCopyShapes(value); }
        }

        public bool IsChartsAsCharts
        {
            get { return ((net.obteren.xmlreport.ProcessOpenXmlAPI)engineProcess).isChartsAsCharts(); }
            set { ((net.obteren.xmlreport.ProcessOpenXmlAPI)engineProcess).setChartsAsCharts(value); }
        }

        public bool IsRecalculateOnOpen
        {
            get { return ((net.obteren.xmlreport.ProcessOpenXmlAPI)engineProcess).isRecalculateOnOpen(); }
            set { ((net.obteren.xmlreport.ProcessOpenXmlAPI)engineProcess).setRecalculateOnOpen(value); }
        }
        #endregion
    }
}
