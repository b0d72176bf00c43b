/*
 * Drives the test site's grid through WebForm by opening the page, posting sort commands or
 * submitting the top pager's text box, and then reading cells, pager text or raw markup. Each test
 * starts from a fresh GET. State carries between steps only through the hidden fields that each
 * postback sends again.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace qualelor.asp.net.Controls.Tests
{
    /// <summary>
    /// 测试页面：文本框分页行在顶部、DataSet数据源、自定义位置的单选列与按优先级排列的列
    /// </summary>
    public class BranchPageTests
    {
        [Fact]
        public void DataSetRowsShowWithColumnsInPriorityAndCustomPosition()
        {
            WebForm page = WebForm.Open(WebForm.TestSite);

            // Cells of the first data row run: sequence number, check-box cell (no text), code,
            // radio cell (no text), name, description, so the radio column sits fourth, ahead of
            // the name.
            Assert.Equal(new[] { "1", "", "1", "", "行1", "描述3" }, page.Rows[0]);
            Assert.Equal(new[] { "行1", "行2", "行3" }, page.Column(4));
            // Header order is checked on the raw markup. Only the name header is a link, so it is
            // the only sortable column here.
            Assert.Matches("<th[^>]*>序号</th><th[^>]*><input[^>]*HeaderCheckBox[^<]*<label[^>]*>全选</label></th><th[^>]*>编号</th><th[^>]*>单选列</th><th[^>]*><a[^>]*>名称</a></th>", page.Html);
        }

        [Fact]
        public void SortKeepsToTheClickedColumnWhenNamesHoldOneAnotherOrADirection()
        {
            // The sort expression NAME_DESC contains another column's name and ends in what looks
            // like a direction word, yet it must sort its own column. Exactly one sort arrow image
            // is expected.
            WebForm page = WebForm.Open(WebForm.TestSite).PostBack("Grid", "Sort$NAME_DESC");
            Assert.Equal(new[] { "行7", "行5", "行3" }, page.Column(4));
            Assert.Single(Regex.Matches(page.Html, "<img[^>]*WebResource"));

            page = page.PostBack("Grid", "Sort$NAME");
            Assert.Equal(new[] { "行1", "行2", "行3" }, page.Column(4));
            Assert.Contains("title=\"当前为升序排序\"", page.Html);

            // After NAME, two more clicks on NAME_DESC give 行2, 行4, 行6 and a third gives 行7, 行5,
            // 行3 again, so each click on the same expression flips the direction.
            page = page.PostBack("Grid", "Sort$NAME_DESC").PostBack("Grid", "Sort$NAME_DESC");
            Assert.Equal(new[] { "行2", "行4", "行6" }, page.Column(4));
            page = page.PostBack("Grid", "Sort$NAME_DESC");
            Assert.Equal(new[] { "行7", "行5", "行3" }, page.Column(4));
        }

        private static WebForm GoTo(WebForm page, string text)
        {
            // Fills the pager text box whose name ends in PageBox_Fentetix and sends the "转到"
            // button's name/value pair, which is what makes the server raise the button's click.
            return page.Submit(page.Find("name=\"([^\"]+PageBox_Fentetix)\""), text, page.Find("name=\"([^\"]+)\" value=\"转到\""), "转到");
        }

        [Fact]
        public void TopPagerGoesToTheTypedPageAndToTheFirstOnText()
        {
            WebForm page = WebForm.Open(WebForm.TestSite);
            // The pager must be the table's first row, which means it sits above the data rows.
            Assert.Matches("<table[^>]*id=\"Grid\"[^>]*>\\s*<tr[^>]*>\\s*<td[^>]*>页次", page.Html);

            page = GoTo(page, "2");
            Assert.Equal("页次：2页/3页，共7条记录", page.PageInfo);
            Assert.Equal(new[] { "行4", "行5", "行6" }, page.Column(4));

            // Non-numeric text falls back to page 1; 7 records at three per page make 3 pages.
            page = GoTo(page, "abc");
            Assert.Equal("页次：1页/3页，共7条记录", page.PageInfo);
            Assert.Equal("行1", page.Rows[0][4]);
        }
    }
}
