/*
 * Adds a custom pager row to the owning grid and can also handle the grid's built-in paging. When
 * the grid raises its custom-row event, this class builds page labels, first/previous/next/last
 * links, and either a page drop-down or a text box with a go button. It places them in one cell
 * spanning the header's columns and inserts that row at the top or bottom of the table. After each
 * bind, Owner_OnBindComplete fills the drop-down and labels and enables or disables the links from
 * PageIndex and PageCount. Both steps run only when CustomSupport is true, and the second uses
 * controls the first created. Every navigation handler sets Owner.PageIndex and then calls
 * Owner.OnBind.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.ComponentModel;

using System.Web.UI;
using System.Web.UI.WebControls;

namespace qualelor.asp.net.Controls
{
    /// <summary>
    /// 自定义分页设置
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class CustomPageSetting : CustomSetting, IStateManager
    {
        /// <summary>
        /// Key under which _message is stored in _statebag.
        /// </summary>
        private const string CustomPagingKey = "CustomePaging";

        /// <summary>
        /// Backs SelfMotion: when true, the grid's built-in paging is turned on and its
        /// PageIndexChanging event is honored.
        /// </summary>
        private bool _autoPage = false;
        /// <summary>
        /// Backs CustomSupport; when false, the custom pager row is neither built nor filled.
        /// </summary>
        private bool _customSupport = false;

        private StateBag _statebag;
        private string _message;
        private TableItemStyle _customPageRowStyle;
        
        public CustomPageSetting() : base()
        {
            // Passing false creates a StateBag whose keys are case-sensitive.
            this._statebag = new StateBag(false);
        }
        
        #region 通过触发GridView的事件，创建自动分页行

        protected override void RegisterGridViewEvent()
        {
            if (Owner != null)
            {
                // Built-in paging is switched on only when SelfMotion is true; when it is false
                // the grid's own AllowPaging value is left alone.
                if(_autoPage)
                {
                    Owner.AllowPaging = true;
                }
                Owner.PageIndexChanging += new GridViewPageEventHandler(Owner_PageIndexChanging);
                Owner.CreateCustomPageRowEvent += new CreateCustomPageRowHandler(Owner_CreateCustomPageRowEvent);
                // The bind-complete handler fills controls that Owner_CreateCustomPageRowEvent
                // creates, so it depends on that event having run earlier for the same request.
                Owner.OnBindComplete += new BindCompleteHander(Owner_OnBindComplete);
            }
        }

        private void Owner_OnBindComplete(DataTable dataSource)
        {
            // Without custom support the pager controls were never created, so there is nothing to
            // fill.
            if(!_customSupport)
                return;
            if ( dataSource == null)
                return;
            // PageIndex is zero-based while the labels, drop-down values and text box are
            // one-based, hence the +1.
            int pageCount = Owner.PageCount; //获取总页数
            int currentPageIndex = Owner.PageIndex + 1; //获取当前页索引
            // Adds one item per page, with the text "第i页" and the value i, e.g. three items valued
            // "1" to "3" when PageCount is 3.
            for (int i = 1; i <= pageCount; i++)
            {
                this.pageList.Items.Add(new ListItem("第"+i.ToString() + "页", i.ToString()));
            }
            //设置下拉列表显示
            this.pageList.SelectedValue = currentPageIndex.ToString();
            //设置文本框显示
            this.pageBox.Text = currentPageIndex.ToString();
            // Shows the row count of the whole bound DataTable, not just the rows on this page.
            this.lblRowsCount.Text = dataSource.Rows.Count.ToString();
            this.lblPageCount.Text = pageCount.ToString();
            this.lblCurrentPage.Text = currentPageIndex.ToString();

            #region 设置自定义导航按钮状态

            //设置自定义导航按钮状态
            this.btnFirst.Enabled = true;
            this.btnPrev.Enabled = true;
            this.btnNext.Enabled = true;
            this.btnLast.Enabled = true;
            // On the first page, First and Prev are disabled. When there are zero pages or one
            // page, Next and Last are disabled too, so all four links are off.
            if (Owner.PageIndex == 0)
            {
                this.btnFirst.Enabled = false;
                this.btnPrev.Enabled = false;

                if (pageCount == 0)
                {
                    this.btnNext.Enabled = false;
                    this.btnLast.Enabled = false;
                }
                if (Owner.PageCount == 1)
                {
                    this.btnLast.Enabled = false;
                    this.btnNext.Enabled = false;
                }
            }
            else
            {
                // On the last page, e.g. PageIndex 4 of PageCount 5, Next and Last are disabled.
                if (Owner.PageIndex == Owner.PageCount - 1)
                {
                    this.btnLast.Enabled = false;
                    this.btnNext.Enabled = false;
                }
            }

            #endregion

        }
        //处理自定义导航按钮的Command事件
        public void NavigateToPage(object sender, CommandEventArgs e)
        {
            //设置自定义导航按钮状态
            this.btnFirst.Enabled = true;
            this.btnPrev.Enabled = true;
            this.btnNext.Enabled = true;
            this.btnLast.Enabled = true;
            switch (e.CommandArgument.ToString())
            {
                case "Prev":
                    if (Owner.PageIndex > 0)
                        Owner.PageIndex -= 1;
                    break;
                case "Next":
                    if (Owner.PageIndex < Owner.PageCount - 1)
                        Owner.PageIndex += 1;
                    break;
                case "First":
                    Owner.PageIndex = 0;
                    break;
                case "Last":
                    Owner.PageIndex = Owner.PageCount - 1;
                    break;
            }
            //设置自定义导航按钮状态
            if (Owner.PageIndex == 0)
            {
                this.btnFirst.Enabled = false;
                this.btnPrev.Enabled = false;
                if (Owner.PageCount == 1)
                {
                    this.btnLast.Enabled = false;
                    this.btnNext.Enabled = false;
                }
            }
            else
            {
                if (Owner.PageIndex == Owner.PageCount - 1)
                {
                    this.btnLast.Enabled = false;
                    this.btnNext.Enabled = false;
                }
            }
            // Rebinding applies the new PageIndex and raises bind-complete again, which refills
            // the drop-down and labels.
            Owner.OnBind();
        }

        #endregion

        /// <summary>
        /// 自定义分页行的样式
        /// </summary>
        [
        DefaultValue(null),
        PersistenceMode(PersistenceMode.InnerProperty),
        Category("fentetix扩展"),
        Description("自定义分页行的样式"),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
        NotifyParentProperty(true),
        ]
        public TableItemStyle CusPageRowStyle
        {
            get
            {
                if (this._customPageRowStyle == null)
                {
                    this._customPageRowStyle = new TableItemStyle();
                    ((IStateManager)this._customPageRowStyle).TrackViewState();
                }
                return this._customPageRowStyle;
            }
        }

        #region 自定义操作控件

        /// <summary>
        /// Controls of the pager row; each is recreated every time the row is built.
        /// </summary>
        private Label lblCurrentPage = null;
        private Label lblPageCount = null;
        private Label lblRowsCount = null;
        private LinkButton btnFirst = null;
        private LinkButton btnPrev = null;
        private LinkButton btnNext=null;
        private LinkButton btnLast = null;
        private DropDownList pageList=null;
        private TextBox pageBox = null;
        private Button confirmBtn= null;
        
        #endregion

        #region 自定义方法
        private DisplayType _displayType = DisplayType.DropDownList;
        private Position _pos = Position.Top;
        /// <summary>
        /// Builds the pager row. The labels start at "1" and are corrected later by
        /// Owner_OnBindComplete. The navigation links share NavigateToPage and set CausesValidation
        /// to false, so page validators cannot block paging. DisplayType picks between the
        /// auto-posting drop-down and the text box with its go button.
        /// </summary>
        void Owner_CreateCustomPageRowEvent(Table table, GridViewRow row)
        {
            if ( !_customSupport)
                return;
            #region 创建自定义分页信息
            this.lblCurrentPage = new Label();
            this.lblCurrentPage.ForeColor = ColorTranslator.FromHtml("#e78a29");
            this.lblCurrentPage.Text = "1";
            this.lblPageCount = new Label();
            this.lblPageCount.Text = "1";
            this.lblRowsCount = new Label();
            this.lblRowsCount.ForeColor = ColorTranslator.FromHtml("#e78a29");

            this.btnFirst = new LinkButton();
            this.btnFirst.Text = "首页";
            this.btnFirst.Command += new CommandEventHandler(this.NavigateToPage);
            this.btnFirst.CommandName = "Pager";
            this.btnFirst.CommandArgument = "First";
            this.btnFirst.CausesValidation = false;

            this.btnPrev = new LinkButton();
            this.btnPrev.Text = "上一页";
            this.btnPrev.Command += new CommandEventHandler(this.NavigateToPage);
            this.btnPrev.CommandName = "Pager";
            this.btnPrev.CommandArgument = "Prev";
            this.btnPrev.CausesValidation = false;

            this.btnNext = new LinkButton();
            this.btnNext.Text = "下一页";
            this.btnNext.Command += new CommandEventHandler(this.NavigateToPage);
            this.btnNext.CommandName = "Pager";
            this.btnNext.CommandArgument = "Next";
            this.btnNext.CausesValidation = false;

            this.btnLast = new LinkButton();
            this.btnLast.Text = "尾页";
            this.btnLast.Command += new CommandEventHandler(this.NavigateToPage);
            this.btnLast.CommandName = "Pager";
            this.btnLast.CommandArgument = "Last";
            this.btnLast.CausesValidation = false; 
            #endregion

            this.pageList = new DropDownList();
            this.pageList.AutoPostBack = true;
            this.pageList.SelectedIndexChanged += new EventHandler(pageList_SelectedIndexChanged);

            this.pageBox = new TextBox();
            // A fixed ID keeps the text box's name the same across requests, so the posted page
            // number can be matched back to it after the row is rebuilt.
            this.pageBox.ID = "PageBox_Fentetix";
            this.pageBox.Width = 40;

            this.confirmBtn = new Button();
            this.confirmBtn.Text = "转到";
            this.confirmBtn.Click += new EventHandler(confirmBtn_Click);

            // Applies the configured row style through the backing field, so the style takes
            // effect only if it was created through CusPageRowStyle.
            row.MergeStyle(_customPageRowStyle);

            #region 自定义表格的分页信息

            TableCell cell = CreateCustomPageCell();
            Literal l = new Literal();
            l.Text="页次：";
            cell.Controls.Add(l);
            cell.Wrap = false;
            cell.Controls.Add(lblCurrentPage);
            l = new Literal();
            l.Text = "页/";
            cell.Controls.Add(l);
            cell.Controls.Add(lblPageCount);
            l = new Literal();
            l.Text = "页，共";
            cell.Controls.Add(l);
            cell.Controls.Add(lblRowsCount);
            l = new Literal();
            l.Text = "条记录";
            cell.Controls.Add(l);

            l = new Literal();
            l.Text = " [";
            cell.Controls.Add(l);
            cell.Controls.Add(btnFirst);
            l = new Literal();
            l.Text = "] ";
            cell.Controls.Add(l);

            l = new Literal();
            l.Text = " [";
            cell.Controls.Add(l);
            cell.Controls.Add(btnPrev);
            l = new Literal();
            l.Text = "] ";
            cell.Controls.Add(l);

            l = new Literal();
            l.Text = " [";
            cell.Controls.Add(l);
            cell.Controls.Add(btnNext);
            l = new Literal();
            l.Text = "] ";
            cell.Controls.Add(l);

            l = new Literal();
            l.Text = " [";
            cell.Controls.Add(l);
            cell.Controls.Add(btnLast);
            l = new Literal();
            l.Text = "] ";
            cell.Controls.Add(l);

            l = new Literal();
            l.Text = " &nbsp;转到:";
            cell.Controls.Add(l);
            if (_displayType == DisplayType.DropDownList)
            { 
                cell.Controls.Add(this.pageList);
            }
            else
            { 
                cell.Controls.Add(this.pageBox);
                cell.Controls.Add(this.confirmBtn);
            }
            row.Cells.Add(cell);

            #endregion

            if (_pos == Position.Top)
            {
                // Inserting at index 0 puts the pager above the header row; otherwise it is
                // appended after every existing row.
                table.Rows.AddAt(0, row); //把分页导航行插入到第一行
            }
            else
            {
                table.Rows.Add(row);
            }
        }
        /// <summary>
        /// Converts the typed one-based page number to a zero-based index, clamped below at 0, then
        /// rebinds. For example, "3" gives index 2, while "0", "-5" or "abc" all give index 0,
        /// because a failed parse counts as 0 before the decrement.
        /// </summary>
        private void confirmBtn_Click(object sender, EventArgs e)
        {
            Button btn = sender as Button;
            if (btn != null)
            {
                int i = 0;
                bool result = int.TryParse(this.pageBox.Text.Trim(), out i);
                if (!result) { i = 0; }
                i--;
                if (i < 0) { i = 0; }
                Owner.PageIndex = i;
                Owner.OnBind();
            }
        }

        /// <summary>
        /// Drop-down values are one-based page numbers, so a value of "3" selects PageIndex 2; the
        /// result is clamped below at 0.
        /// </summary>
        private void pageList_SelectedIndexChanged(object sender, EventArgs e)
        {
            DropDownList list = sender as DropDownList;
            if(list!=null)
            {
                int index = Convert.ToInt32(list.SelectedValue) - 1;
                if (index < 0) { index = 0; } 
                Owner.PageIndex = index;
                Owner.OnBind();
            }
        }
        //响应GridView的自动分页
        private void Owner_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            if(_autoPage)
            {
                Owner.PageIndex = e.NewPageIndex; //设置为新的索引
                Owner.OnBind();//重新绑定数据
            }
        }

        //创建一个分页的表格
        TableCell CreateCustomPageCell()
        {
            TableCell pageCell = new TableCell();
            if (Owner.HeaderRow != null)
            { //跨列
                pageCell.ColumnSpan = Owner.HeaderRow.Cells.Count;
            }
            return pageCell;
        }

        #endregion

        #region 用来设置属性

        /// <summary>
        /// 指示是否支持自动分页
        /// </summary>
        [Category("fentetix扩展"),
        NotifyParentProperty(true),
        Description("指示是否支持自动分页")]
        public bool SelfMotion
        {
            get
            {
                return _autoPage;
            }
            set
            {
                _autoPage = value;
            }
        }

        /// <summary>
        /// 显示分页的方式
        /// </summary>
        [Category("fentetix扩展"),
        NotifyParentProperty(true),
        Description("显示分页的方式")]
        public DisplayType DisplayType
        {
            get
            {
                return _displayType;

            }
            set
            {
                _displayType = value;
            }
        }
        /// <summary>
        /// 显示分页行的位置
        /// </summary>
        [Category("fentetix扩展"),
        NotifyParentProperty(true),
        Description("显示分页行的位置")]
        public Position Position
        {
            get
            {
                return _pos;

            }
            set
            {
                _pos = value;
            }
        }

        /// <summary>
        /// 指示是否支持自定义分页
        /// </summary>
        [Category("fentetix扩展"),
        NotifyParentProperty(true),
        Description("指示是否支持自定义分页")]
        public bool CustomSupport
        {
            get
            {
                return _customSupport;
            }
            set
            {
                _customSupport = value;
            }
        }
        #endregion

        #region IStateManager 成员

        /// <summary>
        /// Loads the saved StateBag when one is given and reads the message back from it; with null
        /// saved state the message comes from whatever the bag already holds.
        /// </summary>
        void IStateManager.LoadViewState(object savedState)
        {
            if (savedState != null)
            {
                ((IStateManager)(this._statebag)).LoadViewState(savedState);
            }
            this._message = (string)this._statebag[CustomPagingKey];
        }

        /// <summary>
        /// The bag is cleared and the message re-added when the key is missing or has changed, so
        /// at most that one entry is saved.
        /// </summary>
        object IStateManager.SaveViewState()
        {
            if (!((IDictionary)this._statebag).Contains(CustomPagingKey) || this._statebag.IsItemDirty(CustomPagingKey))
            {
                this._statebag.Clear();
                this._statebag.Add(CustomPagingKey, this._message);
            }
            return ((IStateManager)(this._statebag)).SaveViewState();
        }

        void IStateManager.TrackViewState()
        {
            ((IStateManager)this._statebag).TrackViewState();
        }
        bool IStateManager.IsTrackingViewState
        {
            get { return ((IStateManager)this._statebag).IsTrackingViewState; }
        }
        #endregion
    }
}
