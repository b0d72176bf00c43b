using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
namespace qualelor.asp.net.Controls
{
    public class RadioColumItemTemplate:ITemplate
    {
        public RadioColumItemTemplate()
        {
        }
        public static string RadioButtonItemId
        {
            get { return "RadioColumnItem"; }
        }

        #region ITemplate 成员

        /// <summary>
        /// 必须实例化该模板，否则回发后该控件的值为空
        /// </summary>
        public void InstantiateIn(Control container)
        {
            HtmlGenericControl l = new HtmlGenericControl();
            l.DataBinding += new EventHandler(l_DataBinding);
            container.Controls.Add(l);
        }
        private void l_DataBinding(object sender, EventArgs e)
        {
            HtmlGenericControl Label1 = sender as HtmlGenericControl;
            if (Label1 != null)
            {
                GridViewRow container = (GridViewRow)Label1.NamingContainer;
                Label1.InnerHtml = "<input type='radio' name='" + RadioButtonItemId + "' value='" + container.DataItemIndex + "'/>";
            }
        }
        #endregion
    }
}
