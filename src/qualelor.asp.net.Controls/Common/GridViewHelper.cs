/*
 * Reads and trims the visible text of grid cells, and flattens a rendered GridView into a
 * DataTable of strings keyed by header text. Cell text comes from the cell's own Text, or failing
 * that from the first button or non-literal text control inside it. GridView2DataTable uses
 * GetCellText for both the header row and the data rows.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace qualelor.Common
{
    public class GridViewHelper
    {
        /// <summary>
        /// 获取GridView单元格的文本内容
        /// </summary>
        /// <param name="cell"></param>
        /// <returns>单元格的文本内容</returns>
        public static string GetCellText(TableCell cell)
        {
            string text = cell.Text;
            if (!string.IsNullOrEmpty(text))
            {
                return text;
            }
            foreach (Control c in cell.Controls)
            {
                if (c != null && c is IButtonControl)
                {
                    IButtonControl bc = c as IButtonControl;
                    text = bc.Text.Replace("\r\n", "").Trim();
                    break;
                }
                else if (c != null && c is ITextControl)
                {
                    // LiteralControls are skipped so that markup or whitespace between template
                    // controls is not mistaken for the cell's value.
                    LiteralControl l = c as LiteralControl;
                    if (l != null)
                    {
                        continue;
                    }
                    ITextControl tc = c as ITextControl;
                    text = tc.Text.Replace("\r\n", "").Trim();
                    break;
                }
            }
            return text;
        }

        /// <summary>
        /// 设置岁单元格的文本内容
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="maxLen">最大长度</param>
        public static void SetCellText(TableCell cell, int maxLen)
        {
            string text = cell.Text;
            if (!string.IsNullOrEmpty(text))
            {
                cell.Text = StringPlus.GetStrPartly(text, maxLen);
            }
            foreach (Control c in cell.Controls)
            {
                if (c != null && c is IButtonControl)
                {
                    IButtonControl bc = c as IButtonControl;
                    text = bc.Text.Replace("\r\n", "").Trim();
                    bc.Text = StringPlus.GetStrPartly(text, maxLen);
                    break;
                }
                else if (c != null && c is ITextControl)
                {
                    LiteralControl l = c as LiteralControl;
                    if (l != null)
                    {
                        continue;
                    }
                    ITextControl tc = c as ITextControl;
                    text = tc.Text.Replace("\r\n", "").Trim();
                    // A DataBoundLiteralControl's Text cannot be assigned, so its shortened text
                    // is written to the cell instead.
                    if (tc is DataBoundLiteralControl)
                    {
                        cell.Text = StringPlus.GetStrPartly(text, maxLen);
                        break;
                    }
                    tc.Text = StringPlus.GetStrPartly(text, maxLen);
                    break;
                }
            }
        }

        /// <summary>
        /// 把GridView转换成DataTable，没有实现数字列的转换，那样还要用到View
        /// </summary>
        /// <param name="gv"></param>
        /// <returns></returns>
        public static DataTable GridView2DataTable(GridView gv)
        {
            DataTable dt = new DataTable();
            int rowIndex = 0;
            List<string> columnNames = new List<string>();
            // Nothing is exported unless a header row exists; without one the empty table is
            // returned.
            if ((gv.ShowHeader || gv.Columns.Count > 0) && gv.HeaderRow != null)
            {
                GridViewRow hr = gv.HeaderRow;
                int columnCount = hr.Cells.Count;
                for (int i = 0; i < columnCount; i++)
                {
                    string text = GridViewHelper.GetCellText(hr.Cells[i]);
                    columnNames.Add(text);
                }
                foreach (GridViewRow row in gv.Rows)
                {
                    if (row.RowType == DataControlRowType.DataRow)
                    {
                        DataRow drow = dt.NewRow();
                        for (int i = 0; i < columnCount; i++)
                        {
                            string text = GridViewHelper.GetCellText(row.Cells[i]);
                            string columnName = columnNames[i];
                            //无标题或标题重复的列不导出
                            if (string.IsNullOrEmpty(columnName) || columnNames.IndexOf(columnName) != i)
                            {
                                continue;
                            }
                            if (rowIndex == 0)
                            {
                                DataColumn dc = dt.Columns.Add();
                                dc.ColumnName = columnName;
                                dc.DataType = typeof(string);
                            }
                            drow[columnName] = text;
                        }
                        // rowIndex counts exported data rows, so column creation happens only
                        // while rowIndex is 0, during the first of them.
                        rowIndex += 1;
                        dt.Rows.Add(drow);
                    }
                }
            }
            return dt;
        }
    }
}
