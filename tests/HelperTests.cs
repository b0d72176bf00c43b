/*
 * Unit tests for StringPlus text trimming and for the GridViewHelper methods that read a cell's
 * visible text and copy a bound grid into a DataTable.
 */
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using qualelor.Common;
using Xunit;

namespace qualelor.asp.net.Controls.Tests
{
    public class HelperTests
    {
        [Fact]
        public void GetStrPartlyCutsLongTextAndLeavesItWholeAtZero()
        {
            // Worked cases: a limit of 3 on "abcdef" keeps "abc" and appends ".."; text no longer
            // than the limit comes back unchanged; a limit of 0 means no trimming.
            Assert.Equal("abc..", StringPlus.GetStrPartly("abcdef", 3));
            Assert.Equal("abc", StringPlus.GetStrPartly("abc", 3));
            Assert.Equal("abcdef", StringPlus.GetStrPartly("abcdef", 0));
        }

        [Fact]
        public void GetCellTextPassesOverLiteralControlsToTheButtonText()
        {
            TableCell cell = new TableCell();
            // The first control is a literal holding only a line break, so the text must come from
            // the button, with its surrounding whitespace trimmed.
            cell.Controls.Add(new LiteralControl("\r\n"));
            LinkButton button = new LinkButton();
            button.Text = "\r\n 查看 ";
            cell.Controls.Add(button);

            Assert.Equal("查看", GridViewHelper.GetCellText(cell));
        }

        [Fact]
        public void GridView2DataTableKeepsEachValueUnderItsHeader()
        {
            // A grid with no columns yields a table with no columns.
            Assert.Empty(GridViewHelper.GridView2DataTable(new GridView()).Columns);

            DataTable source = new DataTable();
            source.Columns.Add("A");
            source.Columns.Add("B");
            source.Columns.Add("C");
            source.Rows.Add("a1", "b1", "c1");
            source.Rows.Add("a2", "b2", "c2");
            GridView grid = new GridView();
            grid.AutoGenerateColumns = false;
            // Two fields share the header 名称. The expected row holds only a2 and c2, so a repeated
            // header gets one table column, filled from its first grid column.
            foreach (string[] field in new[] { new[] { "A", "名称" }, new[] { "B", "名称" }, new[] { "C", "城市" } })
            {
                BoundField column = new BoundField();
                column.DataField = field[0];
                column.HeaderText = field[1];
                grid.Columns.Add(column);
            }
            grid.DataSource = source;
            grid.DataBind();

            DataTable table = GridViewHelper.GridView2DataTable(grid);
            Assert.Equal(new object[] { "a2", "c2" }, table.Rows[1].ItemArray);
        }
    }
}
