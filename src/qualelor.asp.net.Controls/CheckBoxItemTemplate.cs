/*
 * Supplies the data-cell template of the multi-select column: each instance adds one checkbox with
 * the fixed ID ItemCheckBox, which GridViewEx.CheckedIndexs and CheckedDataKeys find in each row
 * with FindControl.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace qualelor.asp.net.Controls
{
    /// <summary>
    /// 模板类，用于创建GridView复杂行的数据项，本项目中用于CheckBox的创建
    /// </summary>
    public class CheckBoxItemTemplate : ITemplate
    {
        public static string CheckBoxItemId
        {
            get
            {
                return "ItemCheckBox";
            }
        }

        #region ITemplate 成员

        public void InstantiateIn(System.Web.UI.Control container)
        {
            CheckBox cb = new CheckBox();
            cb.ID = CheckBoxItemId;
            container.Controls.Add(cb);
        }

        #endregion ITemplate 成员
    }
}
