/*
 * Extends GridView with option objects (paging, columns, export, mouse, sorting, trimming, header
 * locking and resizing), each tied to the grid by its property setter. It raises its own events at
 * fixed points: when columns are created, after child controls are built (toolbox and custom page
 * rows), before and after rendering, and after binding. OnBind lets a BindFun handler fill
 * DataSource, then wraps a DataTable, or the first table of a DataSet, in a DataView sorted by
 * AutoSortExpression, binds it and raises OnBindComplete. CheckedIndexs and CheckedDataKeys read
 * the ItemCheckBox in each current row. Client scripts are registered during PreRender.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using qualelor.Common;
using System.Web.UI.HtmlControls;

namespace qualelor.asp.net.Controls
{
    /// <summary>
    /// GridView扩展，具有导出数据列，自定义分页，鼠标效果，自定义列，自动排序，指定行的复选框的选中状态等功能
    /// </summary>
    [ToolboxData("<{0}:GridViewEx runat='server'></{0}:GridViewEx>")]
    public class GridViewEx : GridView
    {
        #region 私有字段

        /// <summary>
        /// These default instances start with no Owner; a setting's handlers are attached only when
        /// it is passed to the matching property setter.
        /// </summary>
        private CustomColumns _customColumns = new CustomColumns();
        private ExportSetting _exportSetting = new ExportSetting();
        private MouseBehavior _mouseBehaviorSetting = new MouseBehavior();
        private CustomPageSetting _pageSetting = new CustomPageSetting();
        private AutoSortSetting _sortSetting = new AutoSortSetting();
        private TrimLongStrSetting _trimSetting = new TrimLongStrSetting();

        //列
        private DataControlFieldCollection _columnCol = new DataControlFieldCollection();

        //固定表头
        private LockHeaderSetting _lockHeaderSetting = new LockHeaderSetting();

        //重设表头大小
        private ResizeHeaderSetting _resizeHeader = new ResizeHeaderSetting();
        #endregion

        #region 事件

        //绑定前事件
        public event BindEventHandler BindFun;
        //创建自定义列的事件
        public event CreateColumnHandler CreateColumnEvent;
        //创建包含分页条的行事件
        public event CreateToolBoxRowHandler CreateToolBoxRowEvent;
        //创建自定义分页行事件
        public event CreateCustomPageRowHandler CreateCustomPageRowEvent;
        //客户端预渲染后事件
        public event CustomRenderHander CustomPreRenderEvent;
        //客户端渲染完成后事件
        public event CustomRenderHander CustomeRenderComplete;
        //绑定完成后事件
        public event BindCompleteHander OnBindComplete;

        #endregion 事件

        #region public属性

        /// <summary>
        /// 自定义分页
        /// </summary>
        [Category("fentetix扩展"), Description("自定义分页设置"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceModeAttribute(PersistenceMode.InnerProperty)]
        public CustomPageSetting CustomPage
        {
            get
            {
                return _pageSetting;
            }
            // Assigning Owner here lets the setting attach its handlers immediately, so any flags
            // those handlers depend on, such as Support, must already be set on the value.
            set
            {
                _pageSetting = value;
                _pageSetting.Owner = this;
            }
        }

        /// <summary>
        /// 自定义的列
        /// </summary>
        [Category("fentetix扩展"), Description("自定义列的设置"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceModeAttribute(PersistenceMode.InnerProperty)]
        public CustomColumns CustomColumns
        {
            get
            {
                return _customColumns;
            }
            set
            {
                _customColumns = value;
                _customColumns.Owner = this;
            }
        }

        /// <summary>
        /// 导出设置
        /// </summary>
        [Category("fentetix扩展"), Description("导出到其他文件格式的设置"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceModeAttribute(PersistenceMode.InnerProperty)]
        public ExportSetting ExportSetting
        {
            get
            {
                return _exportSetting;
            }
            set
            {
                _exportSetting = value;
                _exportSetting.Owner = this;
            }
        }

        /// <summary>
        /// 鼠标效果设置
        /// </summary>
        [Category("fentetix扩展"), Description("鼠标效果设置"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceModeAttribute(PersistenceMode.InnerProperty)]
        public MouseBehavior MouseBehavior
        {
            get
            {
                return _mouseBehaviorSetting;
            }
            set
            {
                _mouseBehaviorSetting = value;
                _mouseBehaviorSetting.Owner = this;
            }
        }

        /// <summary> 
        /// 设置自动排序表达式
        /// </summary>
        [Category("fentetix扩展"), Description("排序表达式")]
        public string AutoSortExpression
        {
            get
            {
                // Kept in ViewState so the sort expression survives postbacks; a missing entry
                // reads as an empty string.
                if (ViewState["AutoSortExpressionByFentetix"] == null)
                {
                    return "";
                }
                else return ViewState["AutoSortExpressionByFentetix"].ToString();
            }
            set
            {
                ViewState["AutoSortExpressionByFentetix"] = value;
            }
        }

        /// <summary>
        /// 设置自动排序
        /// </summary>
        [Category("fentetix扩展"), Description("自动排序设置"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceModeAttribute(PersistenceMode.InnerProperty)]
        public AutoSortSetting AutoSortSetting
        {
            get
            {
                return _sortSetting;
            }
            set
            {
                _sortSetting = value;
                _sortSetting.Owner = this;
            }
        }

        /// <summary>
        /// 得到被选择项的索引,在所有页中
        /// </summary>
        [Category("fentetix扩展"), Description("CheckBox多选列选中的行索引集合")]
        public int[] CheckedIndexs
        {
            get
            {
                List<int> result = new List<int>();

                // When the multi-select column is hidden, no checkbox is read and the result is
                // empty.
                if (!CustomColumns.MultiChooseColumn.Visible)
                {
                    return result.ToArray();
                }

                // Rows holds the rows of the current page only; DataItemIndex is the row's
                // position in the whole data source, for example 12 for the third row of page 2
                // with PageSize 10 under built-in paging.
                foreach (GridViewRow r in Rows)
                {
                    CheckBox cb = r.FindControl(CheckBoxItemTemplate.CheckBoxItemId) as CheckBox;

                    if (null != cb && cb.Checked)
                    {
                        result.Add(r.DataItemIndex);
                    }
                }

                return result.ToArray();
            }
        }

        /// <summary>
        /// 得到被选择项的主键索引,在所有页中
        /// </summary>
        [Category("fentetix扩展"), Description("多选列选中的数据主键引集合")]
        public DataKey[] CheckedDataKeys
        {
            get
            {
                List<DataKey> result = new List<DataKey>();

                // DataKeys is filled only when DataKeyNames is set, so without key names the
                // result is empty.
                if (DataKeyNames == null || DataKeyNames.Length == 0)
                {
                    return result.ToArray();
                }

                if (!CustomColumns.MultiChooseColumn.Visible)
                {
                    return result.ToArray();
                }

                foreach (GridViewRow r in Rows)
                {
                    CheckBox cb = r.FindControl(CheckBoxItemTemplate.CheckBoxItemId) as CheckBox;

                    if (null != cb && cb.Checked)
                    {
                        // RowIndex is the position on the current page, which is how DataKeys is
                        // indexed; this differs from the DataItemIndex used by CheckedIndexs.
                        result.Add(DataKeys[r.RowIndex]);
                    }
                }

                return result.ToArray();
            }
        }

        /// <summary>
        /// 保存生成的列
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataControlFieldCollection ColumnsEx
        {
            get
            {
                // Holds the fields returned by the last CreateColumns call, refilled each time,
                // including any fields that CreateColumnEvent handlers added.
                return _columnCol;
            }
        }

        /// <summary>
        /// 是否将长的字符串变短显示，用...替代转义字符串
        /// </summary>
        [Category("fentetix扩展"), Description("指示是否将单元格较长数据变短，用...省略"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceModeAttribute(PersistenceMode.InnerProperty)]
        public TrimLongStrSetting TrimLongStrSetting
        {
            get
            {
                return _trimSetting;
            }
            set
            {
                _trimSetting = value;
                _trimSetting.Owner = this;
            }
        }

        /// <summary>
        /// 固定表头设置
        /// </summary>
        [Category("fentetix扩展"), Description("固定表头设置"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceModeAttribute(PersistenceMode.InnerProperty)]
        public LockHeaderSetting LockHeaderSetting
        {
            get
            {
                return _lockHeaderSetting;
            }
            set
            {
                _lockHeaderSetting = value;
                _lockHeaderSetting.Owner = this;
            }
        }

        /// <summary>
        /// 重设表头大小设置
        /// </summary>
        [Category("fentetix扩展"), Description("重设表头大小设置"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceModeAttribute(PersistenceMode.InnerProperty)]
        public ResizeHeaderSetting ResizeHeader
        {
            get
            {
                return _resizeHeader;
            }
            set
            {
                _resizeHeader = value;
                _resizeHeader.Owner = this;
            }
        }

        #endregion public属性

        #region public 保护的方法

        //创建列时触发自定义列事件并保存生成的列
        protected override ICollection CreateColumns(PagedDataSource dataSource, bool useDataSource)
        {
            // The cast relies on the base returning an ArrayList; CreateColumnEvent handlers
            // receive this same list, so fields they add or remove take part in building the rows
            // and are copied into ColumnsEx.
            ArrayList result = base.CreateColumns(dataSource, useDataSource) as ArrayList;
            //触发自定义列事件
            OnCreateColumn(result);

            // Cleared first because CreateColumns runs on every build of the rows; without it
            // ColumnsEx would collect duplicates.
            _columnCol.Clear();
            //保存生成的列
            foreach (DataControlField c in result)
            {
                _columnCol.Add(c);
            }

            return result;
        }

        //防止出现脚本丢失，客户端对象都未定义错误
        protected override void OnPreRender(EventArgs e)
        {
            // The script include is added only while the multi-select column is visible, since its
            // header checkbox runs client script on click.
            if (CustomColumns.MultiChooseColumn.Visible)
            {
                //注册客户端脚本
                if (!Page.ClientScript.IsClientScriptIncludeRegistered("lanbelio_gvex_script"))
                {
                    Page.ClientScript.RegisterClientScriptInclude("lanbelio_gvex_script",
                        Page.ClientScript.GetWebResourceUrl(GetType(), "qualelor.asp.net.Controls.Resources.srcipts.js"));
                }
            }

            // The resize script is included only when ResizeHeader.Support is on, under its own
            // key so it does not depend on the multi-select script.
            if (ResizeHeader.Support)
            {
                if (!Page.ClientScript.IsClientScriptIncludeRegistered("lanbelio_gvex_resizeheader_script"))
                {
                    Page.ClientScript.RegisterClientScriptInclude("lanbelio_gvex_resizeheader_script",
                        Page.ClientScript.GetWebResourceUrl(GetType(), "qualelor.asp.net.Controls.Resources.TableResize.js"));
                }
            }

            // Called last so that the base pre-render work and the PreRender event, which
            // LockHeaderSetting handles, run after the includes are registered.
            base.OnPreRender(e); //事件传递
        }

        //触发预渲染与渲染完成事件
        protected override void Render(HtmlTextWriter writer)
        {
            // Handlers write around the base markup: output from CustomPreRenderEvent comes before
            // the table, and output from CustomeRenderComplete comes after it.
            OnCustomPreRender(writer);
            base.Render(writer);
            OnCustomRenderComplete(writer);
        }
        //创建分页行与自定义分页行
        protected override int CreateChildControls(System.Collections.IEnumerable dataSource, bool dataBinding)
        {
            int result = base.CreateChildControls(dataSource, dataBinding);

            // The toolbox and custom page rows are added only when the source yields at least one
            // item; MoveNext on a fresh enumerator tests this without reading all the data.
            if (dataSource != null && dataSource.GetEnumerator().MoveNext())//不为空
            {
                OnCreateToolBoxRow();
                OnCreateCustomPageRow();
            }
            return result;
        }

        /// <summary>
        /// 绑定完成后调用事件
        /// </summary>
        /// <param name="dataSource"></param>
        public void BindComplete(DataTable dataSource)
        {
            if (OnBindComplete != null)
            {
                OnBindComplete(dataSource);
            }
        }

        /// <summary>
        /// 创建GridView内部的包括工具条的行，此未定义的行必须是空行（什么也不包含，只是一个承载工具的母体）
        /// </summary>
        public void OnCreateToolBoxRow()
        {
            // The 25-pixel empty row is passed to the handler together with the grid's inner
            // table; this method does not add the row itself, so the handler has to insert it, for
            // example with innerTable.Rows.Add(row).
            GridViewRow row = CreateRow();//创建一个空行为了兼容父类的创建基行的机制
            if (null != row)
            {
                // Controls[0] is the child table that the base GridView builds in
                // CreateChildControls; it exists only after that call, which is why these methods
                // run from the override.
                Table innerTable = this.Controls[0] as Table;
                if (null != innerTable)
                {
                    if (null != CreateToolBoxRowEvent)
                    {
                        CreateToolBoxRowEvent(innerTable, row);
                    }
                }
            }
        }

        /// <summary>
        /// 创建自定义分页行的函数
        /// </summary>
        public void OnCreateCustomPageRow()
        {
            // Same steps as OnCreateToolBoxRow with a new row of its own, for
            // CreateCustomPageRowEvent; it runs second, so if both handlers append, this row
            // follows the toolbox row.
            GridViewRow row = CreateRow();//创建一个空行为了兼容父类的创建基行的机制
            if (null != row)
            {
                Table innerTable = this.Controls[0] as Table;
                if (null != innerTable)
                {
                    if (null != CreateCustomPageRowEvent)
                    {
                        CreateCustomPageRowEvent(innerTable, row);
                    }
                }
            }
        }

        /// <summary>
        /// 触发客户端预渲染事件函数
        /// </summary>
        /// <param name="writer"></param>
        public void OnCustomPreRender(HtmlTextWriter writer)
        {
            if (null != CustomPreRenderEvent)
            {
                CustomPreRenderEvent(writer);
            }
        }

        /// <summary>
        /// 触发客户端预渲染完成事件函数
        /// </summary>
        /// <param name="writer"></param>
        public void OnCustomRenderComplete(HtmlTextWriter writer)
        {
            if (null != CustomeRenderComplete)
            {
                CustomeRenderComplete(writer);
            }
        }

        /// <summary>
        /// 创建自定义列事件
        /// </summary>
        /// <param name="col"></param>
        public void OnCreateColumn(ICollection col)
        {
            // Receives the ArrayList from CreateColumns itself, so changes the handler makes
            // affect the columns that are built.
            if (CreateColumnEvent != null)
            {
                CreateColumnEvent(col);
            }
        }

        /// <summary>
        /// 绑定数据调用事件
        /// </summary>
        public void OnBind()
        {
            //外部数据源绑定时，外部处理
            if (IsBoundUsingDataSourceID)
            {
                // When DataSourceID is used, the data source control drives binding, so BindFun
                // and AutoSortExpression are not applied here.
                return;
            }
            if (BindFun != null)
            {
                // After BindFun runs, DataSource is inspected: only a DataTable or a DataSet is
                // bound by this method, and any other kind of source is left for the caller to
                // bind.
                BindFun();
                if (DataSource is DataTable)
                {
                    DataTable dtb = DataSource as DataTable;
                    if (dtb != null)
                    {
                        BindDataTable(dtb);
                    }
                }
                else if (DataSource is DataSet)
                {
                    // Tables[0] is read without a count check, so the DataSet must hold at least
                    // one table.
                    DataTable dtb = (DataSource as DataSet).Tables[0];
                    if (dtb != null)
                    {
                        BindDataTable(dtb);
                    }
                }
            }
        }

        #endregion 

        #region 私有的方法


        private void BindDataTable(DataTable table)
        {
            DataView dv = new DataView(table);
            // For example, AutoSortExpression "Name DESC" orders the view by the Name column
            // descending; an empty string leaves the rows in table order.
            dv.Sort = AutoSortExpression;
            this.DataSource = dv;
            this.DataBind();
            // OnBindComplete receives the original unsorted table, not the sorted view that was
            // bound.
            BindComplete(table);
        }

        /// <summary>
        /// 自动隐藏手工设置为不可见的列
        /// </summary>
        public void HideUnExportedColumns()
        {
            // Headers are copied into a list so each column can be tested with Contains; matching
            // is on exact header text.
            List<string> unExportColumns = new List<string>();

            foreach (string header in _exportSetting.UnExportedColumns)
            {
                unExportColumns.Add(header);
            }

            foreach (DataControlField col in Columns)
            {
                if (!string.IsNullOrEmpty(col.HeaderText) && unExportColumns.Contains(col.HeaderText))
                    col.Visible = false;
            }
        }

        /// <summary>
        /// 指示是否选中了某个选项
        /// </summary>
        /// <param name="rowDataIndex"></param>
        /// <returns></returns>
        public bool IsChecked(int rowDataIndex)
        {
            // Each call rebuilds CheckedIndexs with a full pass over Rows; rowDataIndex must be a
            // DataItemIndex, not a RowIndex.
            foreach (int i in CheckedIndexs)
            {
                if (rowDataIndex == i)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 创建一个带高度的空行
        /// </summary>
        /// <returns></returns>
        private GridViewRow CreateRow()
        {
            // Indexes of -1 tie the row to no data item, and the EmptyDataRow type keeps it out of
            // data-row handling such as the DataRow filter in TrimLongStrSetting.
            GridViewRow row = CreateRow(-1, -1, DataControlRowType.EmptyDataRow, DataControlRowState.Normal);
            row.Height = 25;
            return row;
        }
        #endregion
    }
}
