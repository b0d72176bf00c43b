/*
 * Exercises the example page's grid end to end: numbering, column width, built-in and custom
 * paging, sorting, export to Excel, Word and PDF, check-box and radio state across a postback,
 * text trimming, the row hover script and the embedded web resources. Each test opens a fresh page
 * and drives postbacks or form submits through WebForm. It then asserts either on the parsed data
 * cells or on the raw markup.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace qualelor.asp.net.Controls.Tests
{
    /// <summary>
    /// 示例页面上GridViewEx的各项功能
    /// </summary>
    public class ExamplePageTests
    {
        [Fact]
        public void FirstPageShowsNumberedRowsWithCheckBoxAndRadio()
        {
            WebForm page = WebForm.Open(WebForm.Example);

            // Rows are picked out by their ItemCheckBox, so the header is skipped. Keys start at
            // 100 on the first page of five, and column 1 numbers the rows from 1.
            Assert.Equal(new[] { "100", "101", "102", "103", "104" }, page.Column(2));
            Assert.Equal(new[] { "1", "2", "3", "4", "5" }, page.Column(1));
            Assert.Equal(5, Regex.Matches(page.Html, "type=\"checkbox\" name=\"[^\"]+\\$ItemCheckBox\"").Count);
            // Every radio input shares one name, so only one row can be chosen in the whole grid.
            Assert.Equal(5, Regex.Matches(page.Html, "type='radio' name='RadioColumnItem'").Count);
        }

        [Fact]
        public void NumberColumnTakesItsOwnWidth()
        {
            WebForm page = WebForm.Open(WebForm.Example);

            Assert.Contains("style=\"width:40px;\">序号</th>", page.Html);
            Assert.Contains("style=\"width:40px;\">1</td>", page.Html);
        }

        [Fact]
        public void BuiltInPagerShowsTheChosenPage()
        {
            // The page argument is 1-based: with 12 records at five per page, page 3 holds records
            // 11 and 12, whose keys are 110 and 111.
            WebForm page = WebForm.Open(WebForm.Example).PostBack("Grid", "Page$3");

            Assert.Equal(new[] { "110", "111" }, page.Column(2));
            Assert.Equal("页次：3页/3页，共12条记录", page.PageInfo);
        }

        [Fact]
        public void CustomPagerMovesThePage()
        {
            WebForm page = WebForm.Open(WebForm.Example);
            // On the first page, the first and previous links render disabled with no postback
            // href, so LinkTarget could not find them.
            Assert.Contains("<a class=\"aspNetDisabled\">首页</a>", page.Html);
            Assert.Contains("<a class=\"aspNetDisabled\">上一页</a>", page.Html);

            // LinkTarget reads the postback target from the link's href, and this link posts back
            // with an empty argument.
            page = page.PostBack(page.LinkTarget("下一页"), "");
            Assert.Equal("页次：2页/3页，共12条记录", page.PageInfo);
            Assert.Equal("105", page.Rows[0][2]);

            page = page.PostBack(page.LinkTarget("尾页"), "");
            Assert.Equal("页次：3页/3页，共12条记录", page.PageInfo);
            Assert.Contains("<a class=\"aspNetDisabled\">下一页</a>", page.Html);

            string list = page.Find("<select name=\"([^\"]+)\" onchange");
            // The page drop-down posts back with itself as the target, so the target, an empty
            // argument and the chosen value "2" must all go in one submit.
            page = page.Submit("__EVENTTARGET", list, "__EVENTARGUMENT", "", list, "2");
            Assert.Equal("页次：2页/3页，共12条记录", page.PageInfo);
            Assert.Equal("105", page.Rows[0][2]);
        }

        [Fact]
        public void ClickingAHeaderSortsAscendingThenDescending()
        {
            WebForm page = WebForm.Open(WebForm.Example).PostBack("Grid", "Sort$Score");
            // The first click on Score sorts ascending. The second click on the same column flips
            // to descending, and the header title changes with it.
            Assert.Equal(new[] { "51", "58", "60", "64", "70" }, page.Column(5));
            Assert.Contains("title=\"当前为升序排序\"", page.Html);

            page = page.PostBack("Grid", "Sort$Score");
            Assert.Equal(new[] { "99", "95", "93", "88", "85" }, page.Column(5));
            Assert.Contains("title=\"当前为降序排序\"", page.Html);
        }

        private static WebForm Export(string type)
        {
            WebForm page = WebForm.Open(WebForm.Example);
            // The export type list is found by its first option, "选择导出类型". Submitting the chosen
            // type together with the "导出" button pair triggers the export.
            string list = page.Find("<select name=\"([^\"]+)\"[^>]*>\\s*<option value=\"选择导出类型\"");
            return page.Submit(list, type, page.Find("name=\"([^\"]+)\" value=\"导出\""), "导出");
        }

        [Theory]
        [InlineData("Excel", ".xls")]
        [InlineData("Word", ".doc")]
        public void ExcelAndWordExportAllRowsWithoutTheUnexportedColumn(string type, string extension)
        {
            WebForm file = Export(type);
            // The export declares GB2312 in its meta tag, so the body is decoded from raw bytes
            // with that encoding instead of through the UTF-8 Html property.
            string text = Encoding.GetEncoding("gb2312").GetString(file.Body);

            Assert.Equal("attachment", file.Response.Content.Headers.ContentDisposition.DispositionType);
            Assert.Equal("exportedgv" + extension, file.Response.Content.Headers.ContentDisposition.FileName);
            Assert.StartsWith("<meta http-equiv='Content-Type' content='text/html; charset=gb2312'>", text);
            // Key 111 is only on page 3, so the export must hold every row and not only the
            // current page. The remark must appear at full length, not trimmed, and the unexported
            // 城市 column must be absent in both its header and its values.
            Assert.Contains("<td>111</td><td>Heidi</td><td>58</td>", text);
            Assert.Contains("第1位学生的备注，内容较长", text);
            Assert.DoesNotContain("城市", text);
            Assert.DoesNotContain("北京", text);
        }

        [Fact]
        public void PdfExportAnswersAPdf()
        {
            WebForm file = Export("Pdf");

            Assert.Equal("application/pdf", file.Response.Content.Headers.ContentType.MediaType);
            // Only the PDF header and end-of-file markers are checked, not the content.
            Assert.StartsWith("%PDF-", Encoding.ASCII.GetString(file.Body));
            Assert.Contains("%%EOF", Encoding.ASCII.GetString(file.Body));
        }

        [Fact]
        public void CheckedRowsAndChosenRadioComeBackAfterPostBack()
        {
            WebForm page = WebForm.Open(WebForm.Example);
            MatchCollection boxes = Regex.Matches(page.Html, "name=\"([^\"]+\\$ItemCheckBox)\"");

            // Boxes 1 and 3 (zero-based) are checked and radio value 2 is chosen before the show
            // button is pressed. On the first page key = 100 + index, which gives 101 and 103.
            page = page.Submit(boxes[1].Groups[1].Value, "on", boxes[3].Groups[1].Value, "on",
                "RadioColumnItem", "2", "ShowButton", "显示所选");

            Assert.Contains(">CheckedIndexs: 1,3; CheckedDataKeys: 101,103; Radio: 2<", page.Html);
        }

        [Fact]
        public void LongTextIsTrimmedOnEveryPage()
        {
            WebForm page = WebForm.Open(WebForm.Example);
            // Text is cut to eight characters plus "..": 第1位学生的备注 is eight characters, and so is
            // 第10位学生的备. Short text such as 张三 stays whole.
            Assert.Equal("第1位学生的备注..", page.Rows[0][6]);
            Assert.Equal("张三", page.Rows[0][3]);

            page = page.PostBack("Grid", "Page$2");
            Assert.Equal(new[] { "第6位学生的备注..", "第7位学生的备注..", "第8位学生的备注..", "第9位学生的备注..", "第10位学生的备.." }, page.Column(6));
        }

        [Fact]
        public void DataRowsCarryTheMouseOverColour()
        {
            WebForm page = WebForm.Open(WebForm.Example);

            // Quotes in the handler are HTML-encoded as &#39;. One handler is expected per data
            // row, five on the page.
            Assert.Equal(5, Regex.Matches(page.Html, "<tr onmouseover=\"currentcolor=this.style.backgroundColor;this.style.backgroundColor=&#39;#FFF3C4&#39;;\" onmouseout=\"this.style.backgroundColor=currentcolor\">").Count);
        }

        [Fact]
        public void WebResourcesAnswerWithTheirContent()
        {
            // The page is sorted first so that a sort arrow image is rendered. URLs are
            // HTML-decoded because their ampersands are encoded in the attribute.
            WebForm page = WebForm.Open(WebForm.Example).PostBack("Grid", "Sort$Score");
            string[] urls = Regex.Matches(page.Html, "(?:src|href)=\"(/WebResource.axd[^\"]+)\"").Cast<Match>()
                .Select(m => WebUtility.HtmlDecode(m.Groups[1].Value)).ToArray();
            // The trailing slash is trimmed because each resource URL already starts with one.
            HttpResponseMessage[] answers = urls.Select(u => WebForm.Fetch(WebForm.Example.TrimEnd('/') + u)).ToArray();
            string Content(string type)
            {
                // Joins the bodies of every response of one media type, so the function checks
                // below span all script files.
                return string.Join("\n", answers.Where(r => r.Content.Headers.ContentType.MediaType == type)
                    .Select(r => r.Content.ReadAsStringAsync().Result));
            }

            // Four URLs are expected: the style sheet, one arrow image and the scripts.
            Assert.Equal(4, urls.Length);
            Assert.All(answers, r => Assert.Equal(HttpStatusCode.OK, r.StatusCode));
            Assert.Contains(".LockingHeader", Content("text/css"));
            Assert.StartsWith("GIF89a", Content("image/gif"));
            string scripts = Content("text/javascript");
            foreach (string function in new[] { "CheckAll(box, gridId)", "move(cell)", "down(cell)", "up(cell)" })
            {
                Assert.Contains("function " + function, scripts);
            }
        }
    }
}
