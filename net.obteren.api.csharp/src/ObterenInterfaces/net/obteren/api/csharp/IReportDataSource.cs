namespace ObterenInterfaces.net.obteren.api.csharp
{
    /// <summary>
    /// A data source a report applies (Report.ProcessData) and a template's data source profile
    /// gives (TemplateMetrics.DataSourceProfile.GetReportDataSource): the *DataSourceImpl classes.
    /// </summary>
    public interface IReportDataSource
    {
    }
}
