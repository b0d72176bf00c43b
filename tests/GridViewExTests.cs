/*
 * Checks GridViewEx and its settings with no web server: binding without a data source, and
 * carrying setting state from one instance to another through IStateManager.
 */
using System.Web.UI;
using Xunit;

namespace qualelor.asp.net.Controls.Tests
{
    /// <summary>
    /// 不经页面的GridViewEx与其设置
    /// </summary>
    public class GridViewExTests
    {
        [Fact]
        public void DataBindWithoutDataSourceLeavesAnEmptyGrid()
        {
            GridViewEx grid = new GridViewEx();
            grid.DataBind();

            Assert.Empty(grid.Rows);
        }

        [Fact]
        public void SettingsCarryTheirViewStateToTheNextRequest()
        {
            ExportSetting export = new ExportSetting();
            ((IStateManager)export).TrackViewState();
            export.UnExportedColumns = new[] { "城市" };
            ExportSetting next = new ExportSetting();
            ((IStateManager)next).LoadViewState(((IStateManager)export).SaveViewState());
            Assert.Equal(new[] { "城市" }, next.UnExportedColumns);

            IStateManager page = new CustomPageSetting();
            page.TrackViewState();
            ((IStateManager)new CustomPageSetting()).LoadViewState(page.SaveViewState());
        }
    }
}
