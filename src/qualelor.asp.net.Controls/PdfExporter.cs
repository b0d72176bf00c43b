/*
 * Streams a grid to the browser as a downloadable PDF. The grid is first flattened to a string
 * DataTable by GridViewHelper.GridView2DataTable, and columns named in the grid's export setting
 * are dropped. An iTextSharp table is then written straight into the response stream. The table
 * uses a SimSun font loaded from the Windows fonts folder so that Chinese text can be shown.
 */
using System;
using System.Data;
using System.Web;
using System.Text;
using System.Collections.Generic;

using iTextSharp;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.xml;

namespace qualelor.asp.net.Controls
{
    public class PdfExporter:Exporter
    {
        private static readonly string extension = ".pdf";
        private static readonly string contentType = "application/pdf";
        public PdfExporter(Encoding encoding, string outName)
            : base(encoding, outName)
        {
            
        }
        public override void Export(GridViewEx grid)
        {

            HttpResponse response = HttpContext.Current.Response;
            try
            {
                response.Clear();
                // The file name is URL-encoded with the response encoding so that non-ASCII names
                // survive in the header.
                string fileName = HttpUtility.UrlEncode(this.ExportFileName + extension, ResponseEncoding);
                response.AddHeader("content-disposition", string.Format("attachment;filename={0}", fileName));
                response.Charset = ResponseEncoding.WebName;
                response.ContentEncoding = ResponseEncoding;
                response.ContentType = contentType;

                DataTable dt = qualelor.Common.GridViewHelper.GridView2DataTable(grid);
                Document doc = new Document();
                // The writer ties the document to the response stream, so content added after Open
                // is written into the download.
                iTextSharp.text.pdf.PdfWriter.GetInstance(doc, response.OutputStream);
                doc.Open();
                // IDENTITY_H is iTextSharp's horizontal Unicode encoding; NOT_EMBEDDED leaves the
                // font out of the file.
                BaseFont bf = BaseFont.CreateFont("C:\\WINDOWS\\Fonts\\simsun.ttc,1", BaseFont.IDENTITY_H, BaseFont.NOT_EMBEDDED);
                iTextSharp.text.Font FontChinese = new iTextSharp.text.Font(bf, 9, iTextSharp.text.Font.NORMAL, BaseColor.Black);
                // When the grid yields no columns, the method returns before adding a table or
                // ending the response.
                if (dt.Columns.Count == 0) { return; }
                // Matching columns are collected first and removed afterwards, because removing
                // items from dt.Columns while enumerating it would throw.
                List<DataColumn> removeColumns = new List<DataColumn>();
                foreach (DataColumn cl in dt.Columns)
                {
                    string[] unExportedColumns = grid.ExportSetting.UnExportedColumns;
                    foreach (string name in unExportedColumns)
                    {
                        if (cl.ColumnName == name)
                        {
                            removeColumns.Add(cl);
                        }
                    }
                }
                foreach (DataColumn cl in removeColumns)
                {
                    dt.Columns.Remove(cl);
                }
                // A PdfPTable with n columns starts a new row after every n cells, so the header
                // names and then each row's values are added in reading order.
                PdfPTable table = new PdfPTable(dt.Columns.Count);
                //插入列标题 
                foreach (DataColumn cl in dt.Columns)
                {
                    table.AddCell(new Phrase(cl.ColumnName, FontChinese));
                }

                //插入记录
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        table.AddCell(new Phrase(dt.Rows[i][j].ToString(), FontChinese));
                    }
                }
                doc.Add(table);
                doc.Close();
                response.Flush();
                // Only DocumentException is caught; its text is written into the response.
                response.End();
            }
            catch (DocumentException ex)
            {
                response.Write(ex.ToString());
            }
        }
    }
}
