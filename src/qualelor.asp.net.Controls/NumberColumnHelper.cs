/*
 * Adds a row-number column to the column list when the grid's number column is visible. The column
 * is a left-aligned TemplateField headed 序号. Its cells are produced by NumberColumnItemTemplate
 * for the grid. It is placed at the left, at the right, or at a custom index, according to the
 * number-column settings.
 */
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web;
using System.Collections;

namespace qualelor.asp.net.Controls
{
    class NumberColumnHelper
    {
        public NumberColumnHelper()
        {
        }
        public static void Add(GridViewEx gv, ArrayList col)
        {
            if (gv.CustomColumns.NumberColumn.Visible)
            {
                TemplateField field = new TemplateField();
                // This width of 100 is overwritten two lines below by the configured width.
                field.HeaderStyle.Width = 100;
                field.ItemStyle.HorizontalAlign=HorizontalAlign.Left;
                field.HeaderStyle.HorizontalAlign = HorizontalAlign.Left;
                    field.HeaderStyle.Width = gv.CustomColumns.NumberColumn.Width;
                    field.ItemStyle.Width = gv.CustomColumns.NumberColumn.Width;
                NumberColumnItemTemplate temp = new NumberColumnItemTemplate(gv);
                field.ItemTemplate = temp;
                field.HeaderText = "序号";

                if (gv.CustomColumns.NumberColumn.Align == CustomColumnAlign.Left)
                {
                    // Index 0 puts this column before every column already in the list.
                    col.Insert(0, field);
                }
                else if (gv.CustomColumns.NumberColumn.Align == CustomColumnAlign.Right)
                {
                    col.Add(field);
                }
                else if (gv.CustomColumns.NumberColumn.Align == CustomColumnAlign.Custom)
                {
                    // Position must be from 0 to the list's current Count, or ArrayList.Insert
                    // throws ArgumentOutOfRangeException.
                    col.Insert(gv.CustomColumns.NumberColumn.Position, field);
                }
            }
        }
    }
}
