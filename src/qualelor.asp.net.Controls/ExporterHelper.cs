/*
 * Prepares a GridViewEx for export and hands it to an exporter. It turns off paging and the
 * interactive extras, rebinds, hides the columns that are not exported, then calls the exporter.
 */
namespace qualelor.asp.net.Controls
{
    class ExporterHelper
    {
        public ExporterHelper()
        {
        }
        public static void Export(GridViewEx gv, IExporter exporter)
        {
            // These changes are made on the live grid and are not restored here.
            gv.AllowPaging = false;

            gv.CustomColumns.MultiChooseColumn.Visible = false;
            gv.CustomColumns.RadioButtonColumn.Visible = false;
            gv.CustomPage.CustomSupport = false;
            gv.TrimLongStrSetting.Support = false;
            gv.ResizeHeader.Support = false;
            gv.ExportSetting.Visible = false;
            gv.AutoSortSetting.AutoSort = false;
            // Runs after every setting above has changed, and before columns are hidden and the
            // exporter reads the grid.
            gv.OnBind();
            gv.HideUnExportedColumns();
            exporter.Export(gv);
        }
    }
}
