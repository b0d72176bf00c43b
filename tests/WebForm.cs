/*
 * Acts as a minimal browser for Web Forms pages. Open GETs Default.aspx, and PostBack or Submit
 * posts back to the same page, carrying the hidden fields scraped from the previous response. Each
 * response becomes a new WebForm, so tests chain the calls and keep the latest object. Find, Rows,
 * Column and PageInfo read the HTML with regular expressions, not a DOM.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace qualelor.asp.net.Controls.Tests
{
    /// <summary>
    /// 像浏览器一样请求Web Forms页面：GET，再带着页面的隐藏字段回发
    /// </summary>
    public class WebForm
    {
        public const string Example = "http://127.0.0.1:8080/";
        public const string TestSite = "http://127.0.0.1:8081/";

        /// <summary>
        /// A single client is shared by every instance and every test.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient();
        private readonly string _url;

        private WebForm(string url, HttpResponseMessage response)
        {
            _url = url;
            Response = response;
            Body = response.Content.ReadAsByteArrayAsync().Result;
            // Html always assumes UTF-8. Responses in another encoding are read from Body instead.
            Html = Encoding.UTF8.GetString(Body);
        }

        public HttpResponseMessage Response { get; private set; }

        public byte[] Body { get; private set; }

        public string Html { get; private set; }

        public static WebForm Open(string url)
        {
            // The url must end with a slash, because Default.aspx is appended directly.
            return new WebForm(url, Client.GetAsync(url + "Default.aspx").Result);
        }

        public static HttpResponseMessage Fetch(string url)
        {
            return Client.GetAsync(url).Result;
        }

        /// <summary>
        /// __doPostBack(target, argument)
        /// </summary>
        public WebForm PostBack(string target, string argument)
        {
            return Submit("__EVENTTARGET", target, "__EVENTARGUMENT", argument);
        }

        /// <summary>
        /// 回发页面，fields为成对的名称与值
        /// </summary>
        public WebForm Submit(params string[] fields)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            // Picks up only hidden inputs whose attributes appear in the order type, name, id,
            // value. Values are HTML-decoded so the server gets back its original view state.
            foreach (Match m in Regex.Matches(Html, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
            {
                form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
            }
            // Fields come in name/value pairs, and a pair overwrites any hidden field of the same
            // name; this is how __EVENTTARGET is set. An odd-length list throws when the missing
            // value is read.
            for (int i = 0; i < fields.Length; i += 2)
            {
                form[fields[i]] = fields[i + 1];
            }
            return new WebForm(_url, Client.PostAsync(_url + "Default.aspx", new FormUrlEncodedContent(form)).Result);
        }

        /// <summary>
        /// 页面中第一个匹配的分组1
        /// </summary>
        public string Find(string pattern)
        {
            Match m = Regex.Match(Html, pattern, RegexOptions.Singleline);
            // A missing match fails the test with the pattern in the message, instead of returning
            // an empty string.
            Assert.True(m.Success, "not found: " + pattern);
            return WebUtility.HtmlDecode(m.Groups[1].Value);
        }

        /// <summary>
        /// 链接文字为text的LinkButton回发的目标
        /// </summary>
        public string LinkTarget(string text)
        {
            // Matches only links whose postback argument is empty and whose text is exactly text.
            // Quotes in the href appear as &#39;.
            return Find("__doPostBack\\(&#39;([^&]+)&#39;,&#39;&#39;\\)\">" + text + "<");
        }

        /// <summary>
        /// 数据行（带多选框的行）各单元格的文本
        /// </summary>
        public List<string[]> Rows
        {
            get
            {
                // A row counts as data when ItemCheckBox appears before its closing tag; the
                // tempered group stops one match from running into a later row. Inner tags are
                // stripped, entities decoded and whitespace trimmed, so a check-box cell reads "".
                return Regex.Matches(Html, "<tr[^>]*>((?:(?!</tr>).)*ItemCheckBox.*?)</tr>", RegexOptions.Singleline)
                    .Cast<Match>()
                    .Select(row => Regex.Matches(row.Groups[1].Value, "<t[dh][^>]*>(.*?)</t[dh]>", RegexOptions.Singleline)
                        .Cast<Match>()
                        .Select(c => WebUtility.HtmlDecode(Regex.Replace(c.Groups[1].Value, "<[^>]+>", "")).Trim())
                        .ToArray())
                    .ToList();
            }
        }

        /// <summary>
        /// 各数据行第index个单元格的文本
        /// </summary>
        public string[] Column(int index)
        {
            // index is zero-based, and a row with too few cells throws.
            return Rows.Select(r => r[index]).ToArray();
        }

        /// <summary>
        /// 自定义分页行显示的当前页与记录数
        /// </summary>
        public string PageInfo
        {
            get
            {
                // Tags inside the matched span are removed, leaving text such as
                // "页次：2页/3页，共12条记录".
                return Regex.Replace(Find("(页次：.*?条记录)"), "<[^>]+>", "");
            }
        }
    }
}
