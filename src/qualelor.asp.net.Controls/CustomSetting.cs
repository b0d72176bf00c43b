/*
 * Base for GridViewEx option objects: each setting is tied to its grid through Owner, and
 * assigning a non-null Owner runs RegisterGridViewEvent so the subclass can attach to the grid's
 * events. TrimLongStrSetting attaches to Load and RowDataBound and passes every cell, along with
 * MaxLength, to GridViewHelper.SetCellText. Because handlers are attached inside the Owner setter,
 * Support has to be set before Owner is assigned.
 */
using System;
using System.ComponentModel;
using System.Web.UI.WebControls;
using System.Web.UI;
using qualelor.Common;
using System.Web.UI.HtmlControls;

namespace qualelor.asp.net.Controls
{
    //GridViewEx的自定义属性设置
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public abstract class CustomSetting
    {
        private GridViewEx gridView;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public GridViewEx Owner
        {
            get { return gridView; }
            // Each assignment of a non-null grid calls RegisterGridViewEvent again, so assigning
            // the same grid twice attaches the handlers twice; setting null detaches nothing.
            set
            {
                gridView = value;
                if (gridView != null)
                {
                    RegisterGridViewEvent();
                }
            }
        }

        /// <summary>
        /// Runs inside the Owner setter, so it sees the setting's properties as they are at that
        /// moment.
        /// </summary>
        protected abstract void RegisterGridViewEvent();
    }

    //自动长度变短的属性设置
    public class TrimLongStrSetting : CustomSetting
    {
        private bool _support = false;
        /// <summary>
        /// Default 100; it is passed unchanged to GridViewHelper.SetCellText for each cell.
        /// </summary>
        private int _maxLength = 100;

        /// <summary>
        /// Handlers are attached only if Support is already true when Owner is assigned; switching
        /// Support on afterwards attaches nothing.
        /// </summary>
        protected override void RegisterGridViewEvent()
        {
            if (Owner != null && _support)
            {
                Owner.Load += new EventHandler(Owner_Load);
                Owner.RowDataBound += new GridViewRowEventHandler(Owner_RowDataBound);
            }
        }

        /// <summary>
        /// Covers the rows the grid holds at Load, including rows recreated from view state on a
        /// postback, which never pass through RowDataBound.
        /// </summary>
        private void Owner_Load(object sender, EventArgs e)
        {
            // Re-checked because Support can be switched off after the handlers were attached.
            if (!_support)
            {
                return;
            }

            foreach (GridViewRow row in Owner.Rows)
            {
                foreach (TableCell cell in row.Cells)
                {
                    GridViewHelper.SetCellText(cell, _maxLength);
                }
            }
        }

        void Owner_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (!_support)
            {
                return;
            }

            // Only data rows are passed on, so header, footer and pager cells keep their text.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                foreach (TableCell cell in e.Row.Cells)
                {
                    GridViewHelper.SetCellText(cell, _maxLength);
                }
            }
        }

        /// <summary>
        /// 是否支持
        /// </summary>
        [NotifyParentProperty(true), Category("fentetix扩展"), Description("是否支持将单元格较长的字符串缩短，用...替代")]
        public bool Support
        {
            get
            {
                return _support;
            }
            set
            {
                _support = value;
            }
        }

        /// <summary>
        /// 字符的最大长度
        /// </summary>
        [NotifyParentProperty(true), Category("fentetix扩展"), Description("字符串的最大长度")]
        public int MaxLength
        {
            get
            {
                return _maxLength;
            }
            set
            {
                _maxLength = value;
            }
        }

    }
}
