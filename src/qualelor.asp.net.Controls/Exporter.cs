/*
 * Turns a GridViewEx into a file download. Subclasses implement Export(grid) by calling the
 * protected Export with a file extension and content type. That method clears the response, writes
 * a charset meta tag and an attachment header, renders the grid to HTML, removes anchor tags and
 * ends the response. ExcelExporter sends this HTML with an .xls name and an Excel content type.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.IO;
using System.Text.RegularExpressions;

namespace qualelor.asp.net.Controls
{
    /// <summary>
    /// 导出的基类
    /// </summary>
    public abstract class Exporter : IExporter
    {
        private Encoding _responseEncoding;
        private string _exportFileName;

        public abstract void Export(GridViewEx grid);

        public Exporter(Encoding encoding, string outName)
        {
            _responseEncoding = encoding;
            _exportFileName = outName;
        }

        public Encoding ResponseEncoding
        {
            get
            {
                return _responseEncoding;
            }
        }

        /// <summary>
        /// 导出到的文件名
        /// </summary>
        public string ExportFileName
        {
            get
            {
                return _exportFileName;
            }
        }

        /// <summary>
        /// 取消HTML里的链接，如果有链接会导致打开导出的链接很慢或者无法打开
        /// </summary>
        /// <param name="html"></param>
        /// <returns></returns>
        protected string ReplaceHref(string html)
        {
            // Removes every opening <a ...> tag and every </a> while keeping the link text; for
            // example, <a href='x.aspx'>Name</a> becomes Name.
            string result = Regex.Replace(html, @"(<a[^>]+>)|(</a>)", "");
            return result;
        }

        //添加响应头部将数据写入到HttpResponse中导出
        protected virtual void Export(GridViewEx grid, string extension, string contentType)
        {
            HttpResponse resp = System.Web.HttpContext.Current.Response;
            // Clears anything already buffered, so the download holds only the meta tag and the
            // grid markup.
            resp.Clear();

            //设置头部
            StringBuilder sbContent = new StringBuilder();
            // The meta tag names the same charset that is set on the response below, so a program
            // opening the saved HTML decodes it the same way.
            sbContent.AppendFormat("<meta http-equiv='Content-Type' content='text/html; charset={0}'>", ResponseEncoding.WebName);

            resp.Write(sbContent);
            // The name is URL-encoded with the response encoding so that non-ASCII names survive
            // in the header; for example, ExportFileName "Report" with ".xls" gives Report.xls.
            string outFile = HttpUtility.UrlEncode(ExportFileName + extension, ResponseEncoding);
            resp.AddHeader("content-disposition", string.Format("attachment;filename={0}", outFile));


            //设置响应头部
            resp.Charset = ResponseEncoding.WebName;
            resp.ContentEncoding = ResponseEncoding;
            resp.ContentType = contentType;
            StringWriter sw = new StringWriter();
            HtmlTextWriter htw = new HtmlTextWriter(sw);
            // Renders the grid as it stands now, so columns already set invisible, for example by
            // HideUnExportedColumns, are left out of the file.
            grid.RenderControl(htw);
            string output = ReplaceHref(sw.ToString());
            resp.Write(output);
            // End stops the request after the write, so code after Export in the same request does
            // not run.
            resp.End();
        }
    }

    //将GridViewEx里的数据导出到Excel
    public class ExcelExporter : Exporter
    {
        /// <summary>
        /// The body stays an HTML table; only the name and content type make it open as a
        /// spreadsheet.
        /// </summary>
        private static readonly string extension = ".xls";
        private static readonly string contentType = @"application/vnd.xls";

        public ExcelExporter(Encoding encoding, string outName)
            : base(encoding, outName)
        {
        }

        #region IExporter 成员

        public override void Export(GridViewEx grid)
        {
            Export(grid, extension, contentType);
        }

        #endregion IExporter 成员
    }
}
