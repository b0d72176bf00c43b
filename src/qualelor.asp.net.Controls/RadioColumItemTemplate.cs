/*
 * Item template for the radio column. Each cell gets an empty generic HTML element. Its
 * DataBinding handler writes a radio input into it, named RadioButtonItemId. Because every row
 * shares that name, the browser treats all rows as one group and allows a single choice.
 */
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
            HtmlGenericControl control = sender as HtmlGenericControl;
            if (control != null)
            {
                // The cast throws InvalidCastException if the template is used outside a
                // GridViewRow.
                GridViewRow container = (GridViewRow)control.NamingContainer;
                // The value is the row's DataItemIndex, so a row bound to item 2 renders
                // value='2'.
                control.InnerHtml = "<input type='radio' name='" + RadioButtonItemId + "' value='" + container.DataItemIndex + "'/>";
            }
        }
        #endregion
    }
}
