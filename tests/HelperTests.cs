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
            Assert.Equal("abc..", StringPlus.GetStrPartly("abcdef", 3));
            Assert.Equal("abc", StringPlus.GetStrPartly("abc", 3));
            Assert.Equal("abcdef", StringPlus.GetStrPartly("abcdef", 0));
        }

        [Fact]
        public void GetCellTextPassesOverLiteralControlsToTheButtonText()
        {
            TableCell cell = new TableCell();
            cell.Controls.Add(new LiteralControl("\r\n"));
            LinkButton button = new LinkButton();
            button.Text = "\r\n 查看 ";
            cell.Controls.Add(button);

            Assert.Equal("查看", GridViewHelper.GetCellText(cell));
        }
    }
}
