/*
 * Adds mouse handlers to the owning grid's header cells when Support is true. It subscribes to the
 * owner's RowCreated event and adds onmousemove, onmousedown and onmouseup attributes that call
 * the page script functions move, down and up with the cell.
 */
using System.ComponentModel;
using System.Web.UI.WebControls;

namespace qualelor.asp.net.Controls
{
    /// <summary>
    /// 指示是否支持固定表头
    /// </summary>
    public class ResizeHeaderSetting : CustomSetting
    {
        bool _support = false;
        protected override void RegisterGridViewEvent()
        {
            if (Owner != null && _support)
            {
                Owner.RowCreated += new GridViewRowEventHandler(Owner_RowCreated);
            }
        }

        void Owner_RowCreated(object sender, GridViewRowEventArgs e)
        {
            // Support is read again here because it can be set to false after the handler was
            // attached while Support was true.
            if (!_support)
            {
                return;
            }

            if (e.Row.RowType == DataControlRowType.Header)
            {
                foreach (TableCell c in e.Row.Cells)
                {
                    c.Attributes.Add("onmousemove", "move(this)");
                    c.Attributes.Add("onmousedown", "down(this)");
                    c.Attributes.Add("onmouseup", "up(this)");
                }
            }
        }

        [Description("是否支持固定表头")]
        [Category("fentetix扩展")]
        [NotifyParentProperty(true)]
        public bool Support
        {
            get { return _support; }
            set { _support = value; }
        }
    }
}
