/*
 * Optional grid setting that highlights data rows under the mouse. When enabled, it adds inline
 * onmouseover and onmouseout script to each data row. Hovering sets the row background to
 * MouseOverColor, and leaving restores the previous color. The RowCreated handler is attached only
 * during RegisterGridViewEvent, so Support and the owner must already be set by then.
 */
namespace qualelor.asp.net.Controls
{
    using System.Drawing;
    
    using System.Web.UI.WebControls;

    /// <summary>
    /// Lets the designer show this setting as an expandable group of sub-properties.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class MouseBehavior : CustomSetting
    {
        private Color _onmouseOverColor;
        private bool _support = false;
        /// <summary>
        /// 构造函数
        /// </summary>
        public MouseBehavior()
            : base()
        {
        }
        /// <summary>
        /// 注册事件
        /// </summary>
        protected override void RegisterGridViewEvent()
        {
            // Support is read only at registration time; changing it later neither attaches nor
            // detaches the handler.
            if (_support && Owner != null)
            {
                Owner.RowCreated += new GridViewRowEventHandler(gv_RowCreated);
            }
        }
        void gv_RowCreated(object sender, GridViewRowEventArgs e)
        {
            // Header, footer and pager rows are skipped.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Saves the current background in the page-global script variable currentcolor
                // before recoloring. For example, Color.FromArgb(255,0,0) is written as '#FF0000'.
                e.Row.Attributes.Add("onmouseover", "currentcolor=this.style.backgroundColor;this.style.backgroundColor='" + ColorTranslator.ToHtml(_onmouseOverColor) + "';");
                // Restores from the same shared variable; this works because only one row is
                // hovered at a time.
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=currentcolor");
            }
        }
        #region properties
        /// <summary>
        /// 鼠标经过时的列表颜色
        /// </summary>
        [System.ComponentModel.Category("fentetix扩展")]
        [System.ComponentModel.Description("鼠标经过时的背景颜色")]
        [System.ComponentModel.NotifyParentProperty(true)]
        public Color MouseOverColor
        {
            get { return _onmouseOverColor; }
            set { _onmouseOverColor = value; }
        }
        /// <summary>
        /// 是否支持鼠标事件
        /// </summary>
        [System.ComponentModel.NotifyParentProperty(true)]
        [System.ComponentModel.Category("fentetix扩展")]
        [System.ComponentModel.Description("是否支持鼠标事件")]
        public bool Support
        {
            get { return _support; }
            set { _support = value; }
        }
        #endregion
    }
}
