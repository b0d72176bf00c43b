/*
 * A GridView item template that shows a one-based running row number in each data row.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace qualelor.asp.net.Controls
{
    public class NumberColumnItemTemplate : ITemplate
    {
        private GridView gridView;
        public NumberColumnItemTemplate(GridView gv)
        { 
            this.gridView = gv;
        }
        #region ITemplate 成员

        public void InstantiateIn(Control container)
        {
            Literal literal = new Literal();
            literal.DataBinding += new EventHandler(l_DataBinding);
            container.Controls.Add(literal);
        }

        private void l_DataBinding(object sender, EventArgs e)
        {
            Literal literal = sender as Literal;
            if (literal != null)
            {
                GridViewRow container = (GridViewRow)literal.NamingContainer;
                // DataItemIndex counts across the whole data source, so with paging the numbering
                // continues, e.g. the first row of the second ten-row page shows 11.
                literal.Text = (container.DataItemIndex + 1).ToString();
            }
        }
        #endregion
    }
}
