/*
 * Adds click-to-sort to the owning grid by keeping the current sort expression in
 * Owner.AutoSortExpression as a column expression followed by " ASC" or " DESC". Each Sorting
 * event computes a new expression and asks the grid to rebind. Clicking the column that is already
 * sorted flips its direction, and any other column starts ascending. While header rows are
 * created, each sort link gets the current tip text, and the sorted column gets an ascending or
 * descending arrow image from the assembly's embedded resources. The tip text is set as a side
 * effect of computing the expression, so it describes the most recent choice.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace qualelor.asp.net.Controls
{
    /// <summary>
    /// 自动排序列设置
    /// </summary>
    public class AutoSortSetting : CustomSetting
    {
        private bool _autoSort = false;
        /// <summary>
        /// Tooltip text for header sort links; GetSortExpression and ChangeDirection overwrite it
        /// to describe the direction they just chose.
        /// </summary>
        private string _sortTip = "";

        protected override void RegisterGridViewEvent()
        {
            if (Owner != null)
            {
                // Sorting is switched on only when AutoSort is true; when it is false the grid's
                // own AllowSorting value is left alone.
                if (_autoSort)
                {
                    Owner.AllowSorting = true;
                }
                // Both handlers are attached whether or not AutoSort is set, so a sort still
                // updates the expression and rebinds; only the header decoration below is tied to
                // _autoSort.
                Owner.Sorting += new GridViewSortEventHandler(Owner_Sorting);
                Owner.RowCreated += new GridViewRowEventHandler(Owner_RowCreated);
            }
        }

        private void Owner_RowCreated(object sender, GridViewRowEventArgs e)
        {
            // Before the first sort there is no expression, so headers are left without tips or
            // arrows.
            if (_autoSort && !string.IsNullOrEmpty(Owner.AutoSortExpression))
            {
                //
                // 添加排序标志
                //
                if (e.Row.RowType == DataControlRowType.Header)
                {
                    foreach (TableCell tc in e.Row.Cells)
                    {
                        // Header cells with no child controls have no sort link and are skipped.
                        if (tc.Controls.Count == 0)
                        {
                            continue;
                        }
                        // A sortable header renders its first control as a LinkButton whose
                        // CommandArgument holds that column's sort expression; cells without one
                        // are left alone.
                        LinkButton lbt = tc.Controls[0] as LinkButton;
                        if (lbt == null)
                            continue;
                        lbt.ToolTip = _sortTip;
                        if (IsSortedBy(lbt.CommandArgument))
                        {
                            string path = "";
                            // The direction is read from the suffix of the stored expression, so
                            // the arrow matches whatever ChangeDirection or GetSortExpression last
                            // produced.
                            if (Owner.AutoSortExpression.EndsWith(" DESC"))
                            {
                                path = Owner.Page.ClientScript.GetWebResourceUrl(GetType(), "qualelor.asp.net.Controls.Resources.Desc.gif");
                            }
                            else
                            {
                                path = Owner.Page.ClientScript.GetWebResourceUrl(GetType(), "qualelor.asp.net.Controls.Resources.Asc.gif");
                            }
                            Image image = new Image();
                            image.ImageAlign = ImageAlign.AbsMiddle;
                            image.ImageUrl = path;
                            // The arrow is appended after the link, so it shows to the right of
                            // the header text.
                            tc.Controls.Add(image);
                        }
                    }
                }
            }
        }

        private void Owner_Sorting(object sender, GridViewSortEventArgs e)
        {
            // The new expression must be stored before OnBind so that the rebind and the header
            // rows it creates see it.
            Owner.AutoSortExpression = GetSortExpression(e);
            Owner.OnBind();
        }

        /// <summary>
        /// 根据选择的排序列得到，排序字符串
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        protected string GetSortExpression(GridViewSortEventArgs e)
        {
            string sortExpression = Owner.AutoSortExpression;
            if (!string.IsNullOrEmpty(sortExpression))
            {
                // Clicking the column already in use only flips direction, e.g. "Name ASC" becomes
                // "Name DESC".
                if (IsSortedBy(e.SortExpression))
                {
                    sortExpression = ChangeDirection(sortExpression);
                }
                else
                {
                    // A different column replaces the old expression entirely and always starts
                    // ascending.
                    sortExpression = e.SortExpression + " ASC";
                    _sortTip = "当前为升序排序";
                }
            }
            else
            {
                sortExpression = e.SortExpression + " ASC";
                _sortTip = "当前为升序排序";
            }
            // Leading and trailing commas are stripped, e.g. ",Name ASC" becomes "Name ASC".
            return sortExpression.Trim(',');
        }

        /// <summary>
        /// Swaps the direction suffix and sets the matching tip. For "Name ASC" (length 8),
        /// Substring(0, 5) keeps "Name " and "DESC" is appended. For "Name DESC" (length 9),
        /// Substring(0, 5) keeps "Name " and "ASC" is appended.
        /// </summary>
        protected string ChangeDirection(string sortExpression)
        {
            if (sortExpression.EndsWith(" ASC"))
            {
                _sortTip = "当前为降序排序";
                return sortExpression.Substring(0, sortExpression.Length - 3) + "DESC";
            }
            else if (sortExpression.EndsWith(" DESC"))
            {
                _sortTip = "当前为升序排序";
                return sortExpression.Substring(0, sortExpression.Length - 4) + "ASC";
            }
            else
            {
                // An expression with no direction suffix counts as unsorted and becomes ascending.
                _sortTip = "当前为升序排序";
                return sortExpression + " ASC";
            }
        }

        /// <summary>
        /// 指示当前是否按该排序表达式排序
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        private bool IsSortedBy(string expression)
        {
            string sortExpression = Owner.AutoSortExpression;
            // Matches the bare expression or the expression with either suffix, so for "Name" it
            // accepts "Name", "Name ASC" and "Name DESC", but not "Name,Age ASC".
            return sortExpression == expression || sortExpression == expression + " ASC" || sortExpression == expression + " DESC";
        }

        #region 供用户修改自动排序属性的的实现（供设计器使用）

        /// <summary>
        /// 指示是否支持自动排序
        /// </summary>
        [Category("fentetix扩展"),
        NotifyParentProperty(true),
        Description("指示是否支持自动排序")]
        public bool AutoSort
        {
            get { return _autoSort; }
            set { _autoSort = value; }
        }
        /// <summary>
        /// 显示在排序字段上的提示信息
        /// </summary>
        [Category("fentetix扩展"),
        NotifyParentProperty(true),
        Browsable(false),
        Description("显示在排序字段上的提示信息")]
        public string SortTip
        {
            get { return _sortTip; }
            set { _sortTip = value; }
        }

        #endregion
    }
}
