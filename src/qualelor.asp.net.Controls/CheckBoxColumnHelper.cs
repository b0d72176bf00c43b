/*
 * Builds a checkbox selection column for a GridViewEx and adds it to the column list, but only
 * when the grid's multi-choose column is visible. The column is a centered TemplateField. Its
 * width comes from the multi-choose settings. The cells use CheckBoxItemTemplate, and the header
 * uses a CheckBoxHeaderTemplate bound to the grid.
 */
using System.Web.UI.WebControls;
using System.Collections;

namespace qualelor.asp.net.Controls
{
    class CheckBoxColumnHelper
    {
        public CheckBoxColumnHelper()
        {
        }
        public static void SettingCheckBoxColumn(GridViewEx gv, ArrayList col)
        {
            //如果选择列没被选中，则不显示该列
            if (gv.CustomColumns.MultiChooseColumn.Visible)
            {
                TemplateField field = new TemplateField();
                field.HeaderStyle.Width = gv.CustomColumns.MultiChooseColumn.Width;
                field.ItemStyle.HorizontalAlign = HorizontalAlign.Center;
                field.HeaderStyle.HorizontalAlign = HorizontalAlign.Center;
                CheckBoxItemTemplate temp = new CheckBoxItemTemplate();
                field.ItemTemplate = temp;
                field.ItemStyle.Width = gv.CustomColumns.MultiChooseColumn.Width;
                // Left inserts at index 0, ahead of any column already in the list. Right appends
                // the column. Custom inserts at Position, which must be between 0 and the current
                // Count, or ArrayList.Insert throws.
                if (gv.CustomColumns.MultiChooseColumn.Align == CustomColumnAlign.Left)
                {
                    col.Insert(0,field);
                }
                else if (gv.CustomColumns.MultiChooseColumn.Align == CustomColumnAlign.Right)
                {
                    col.Add(field);
                }
                else if (gv.CustomColumns.MultiChooseColumn.Align == CustomColumnAlign.Custom)
                {
                    col.Insert(gv.CustomColumns.MultiChooseColumn.Position, field);
                }
                CheckBoxHeaderTemplate checkbox = new CheckBoxHeaderTemplate(gv);
                field.HeaderTemplate = checkbox;
            }
        }
    }
}
