/*
 * Supplies the header cell of a GridView checkbox column: each time ASP.NET instantiates the
 * template it adds one checkbox labelled "全选" whose client click runs CheckAll with the checkbox
 * itself and the grid's client ID.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace qualelor.asp.net.Controls
{
    /// <summary>
    /// 复选框模板类，用于创建GridView复杂行的标题项，本项目中用于全选按钮的创建
    /// </summary>
    public class CheckBoxHeaderTemplate : ITemplate
    {
        //父组件
        private GridView _gv;

        public CheckBoxHeaderTemplate(GridView gv)
        {
            _gv = gv;
        }

        public GridView GridView
        {
            get
            {
                return _gv;
            }
        }

        public static string CheckBoxItemId
        {
            get
            {
                return "HeaderCheckBox";
            }
        }

        #region ITemplate 成员

        /// <summary>
        /// Reads _gv.ClientID at instantiation time, so the grid passed to the constructor must be
        /// non-null by the time ASP.NET builds the header.
        /// </summary>
        public void InstantiateIn(System.Web.UI.Control container)
        {
            CheckBox cb = new CheckBox();
            cb.ID = CheckBoxItemId;
            //增加客户端单击时的脚本
            cb.Attributes.Add("onclick", "CheckAll(this,'" + _gv.ClientID + "')");
            cb.Text = "全选";
            container.Controls.Add(cb);
        }

        #endregion ITemplate 成员
    }
}
