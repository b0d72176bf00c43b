/*
 * Locks the grid header with a stylesheet. When Support is true at the moment Owner is assigned,
 * it attaches to the grid's PreRender, which adds a link to the embedded lockheader.css to the
 * page head and sets the header row's CSS class to LockingHeader. It also attaches to the grid's
 * two custom render events.
 */
using System;
using System.ComponentModel;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace qualelor.asp.net.Controls
{
    /// <summary>
    /// 固定表头类
    /// </summary>
    public class LockHeaderSetting : CustomSetting
    {
        //是否固定表头
        private bool _supportLock = false;

        //表体的宽度与高度，高度默认值800
        private Unit _width;
        /// <summary>
        /// An int converts to Unit as pixels, so the default is 800 pixels.
        /// </summary>
        private Unit _height = 800;

        protected override void RegisterGridViewEvent()
        {
            if (Owner != null)
            {
                // Support must be true before Owner is set; setting it later attaches nothing.
                if (_supportLock)
                {
                    Owner.PreRender += new EventHandler(Owner_PreRender);

                    Owner.CustomPreRenderEvent += new CustomRenderHander(Owner_CustomPreRenderEvent);

                    Owner.CustomeRenderComplete += new CustomRenderHander(Owner_CustomeRenderComplete);
                }
            }
        }

        void Owner_CustomeRenderComplete(HtmlTextWriter writer)
        {
        }

        void Owner_CustomPreRenderEvent(HtmlTextWriter writer)
        {
        }

        void Owner_PreRender(object sender, EventArgs e)
        {
            // Runs on every PreRender of the grid, and each grid with this setting adds its own
            // link, so two locked grids on one page add two identical links.
            HtmlLink link = new HtmlLink();
            link.Attributes["type"] = "text/css";
            link.Attributes["rel"] = "stylesheet";
            // GetWebResourceUrl takes this.GetType(), so the resource is looked up in the assembly
            // of this setting's runtime type.
            link.Attributes["href"] = Owner.Page.ClientScript.GetWebResourceUrl(this.GetType(),
                       "qualelor.asp.net.Controls.Resources.lockheader.css");
            // Page.Header is the head element marked runat=server; without one it is null and this
            // line throws.
            Owner.Page.Header.Controls.Add(link);
            // Sets the header row's class to LockingHeader, the name this setting pairs with the
            // stylesheet linked above.
            Owner.HeaderStyle.CssClass = "LockingHeader";
        }

        /// <summary>
        /// 是否使用
        /// </summary>
        [NotifyParentProperty(true), Category("fentetix扩展"), Description("是否支持固定表头")]
        public bool Support
        {
            get
            {
                return _supportLock;
            }
            set
            {
                _supportLock = value;
            }
        }

        /// <summary>
        /// 使用表格的宽度
        /// </summary>
        [NotifyParentProperty(true), Category("fentetix扩展"), Browsable(false), Description("当宽度超出此值的时候出现滚动条")]

        public Unit Width
        {
            get
            {
                return _width;
            }
            set
            {
                _width = value;
            }
        }

        /// <summary>
        /// 使用表格的高度
        /// </summary>
        [NotifyParentProperty(true), Category("fentetix扩展"), Browsable(false), Description("当高度超出此值的时候出现滚动条")]
        public Unit Height
        {
            get
            {
                return _height;
            }
            set
            {
                _height = value;
            }
        }
    }
}
