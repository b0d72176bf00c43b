using System;
using System.Text;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web.UI;

namespace qualelor.asp.net.Controls
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ExportSetting : CustomSetting, IStateManager
    {
        public ExportSetting()
        {
            _statebag = new StateBag();
        }
        string _exportFileName = "exportedgv";
        private static readonly string CopyRightInfo = "版权所有：fentetix,<a href='http://fentetix.example'>http://fentetix.example</a>";

        [Category("fentetix扩展")]
        [Description("指示工具行是否可见")]
        [NotifyParentProperty(true)]
        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; }
        }
        bool _visible = false;


        [Category("fentetix扩展")]
        [Description("工具栏的工具项中的分隔符"), NotifyParentProperty(true)]
        public string Sepeater
        {
            get { return _sepeater; }
            set { _sepeater = value; }
        }
        string _sepeater = "&nbsp;||&nbsp;";
        [Description("指示是否支持导出Excel功能")]
        [Category("fentetix扩展")]
        [NotifyParentProperty(true)]
        public bool ExportExcel
        {
            get { return _exportExcel; }
            set { _exportExcel = value; }
        }
        [Description("指示是否支持导出Word功能")]
        [Category("fentetix扩展"), NotifyParentProperty(true)]
        public bool ExportWord
        {
            get { return _exportWord; }
            set { _exportWord = value; }
        }
        bool _showCopyright = true;
        [Description("是否显示版权信息")]
        [Category("fentetix扩展"), NotifyParentProperty(true)]
        public bool ShowCopyRight
        {
            get { return _showCopyright; }
            set { _showCopyright = value; }
        }
        [Description("指示是否支持导出pdf功能")]
        [Category("fentetix扩展"), NotifyParentProperty(true)]
        public bool ExportPdf
        {
            get { return _exportPdf; }
            set { _exportPdf = value; }
        }
        [Category("fentetix扩展")]
        [Description("导出文件的名称"), NotifyParentProperty(true)]
        public string ExportFileName
        {
            get { return _exportFileName; }
            set { _exportFileName = value; }
        }
        [Category("fentetix扩展")]
        [Description("导出的时候排除在外的列集合"), NotifyParentProperty(true)]
        [TypeConverter(typeof(StringArrayConverter))]
        [Editor("System.Web.UI.Design.WebControls.DataFieldEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
        public string[] UnExportedColumns
        {
            get
            {
                // An unset key reads back as null, so this getter returns an empty array instead
                // and never returns null, while the setter stores whatever array it is given.
                string[] t = (string[])_statebag[unExportColumnsKey];
                if (t != null)
                    return t;
                return new string[0];
            }
            set
            {
                _statebag[unExportColumnsKey] = value;
            }
        }

        /// <summary>
        /// Both controls are created once per instance and reused each time the tool row is built,
        /// which is why the drop-down is cleared before it is refilled.
        /// </summary>
        DropDownList dropList = new DropDownList();
        Button exportBt = new Button();

        protected override void RegisterGridViewEvent()
        {
            if (Owner != null)
            {
                Owner.CreateToolBoxRowEvent += new CreateToolBoxRowHandler(Owner_CreateToolBoxRowEvent);
            }
        }

        private TableCell CreateToolBoxCell()
        {
            TableCell cell = new TableCell();
            if (Owner.HeaderRow != null)
            {
                // Spanning every header cell stretches the single tool cell across the grid; with
                // no header row the cell keeps its default span.
                cell.ColumnSpan = Owner.HeaderRow.Cells.Count;
            }
            return cell;
        }
        /// <summary>
        /// 根据设置初始化ToolBox行和内容
        /// </summary>
        /// <param name="table"></param>
        /// <param name="row"></param>
        void Owner_CreateToolBoxRowEvent(Table table, GridViewRow row)
        {
            if (!_visible)
                return;

            row.MergeStyle(_toolBoxRowStyle);
            TableCell cell = CreateToolBoxCell();

            dropList.Items.Clear();
            // This placeholder always sits at index 0, which is why exportBt_Click acts only when
            // SelectedIndex is greater than 0.
            dropList.Items.Add("选择导出类型");
            dropList.Width = 125;
            dropList.AutoPostBack = false;

            exportBt.Text = "导出";
            exportBt.Click += new EventHandler(exportBt_Click);
            bool hasSetting = false;
            if (_exportExcel)
            {
                dropList.Items.Add(new ListItem("Excel", "Excel"));
                hasSetting = true;
            }
            if (_exportWord)
            {
                dropList.Items.Add(new ListItem("Word", "Word"));
                hasSetting = true;
            }
            if (_exportPdf)
            {
                dropList.Items.Add(new ListItem("Pdf", "Pdf"));
                hasSetting = true;
            }
            if (hasSetting)
            {
                cell.Controls.Add(dropList);
                cell.Controls.Add(exportBt);
            }
            if (_showCopyright)
            {
                Literal lc = new Literal();
                lc.Text = CopyRightInfo;
                AddControl(cell, lc);
                hasSetting = true;
            }
            if (hasSetting)
            {
                row.Cells.Add(cell);
                // AddAt(0) places the tool row above every existing row, including the header.
                table.Rows.AddAt(0, row);
            }
        }

        void exportBt_Click(object sender, EventArgs e)
        {
            DropDownList list = dropList;
            if (list != null)
            {
                if (list.SelectedIndex > 0)
                {
                    string t = list.SelectedValue;
                    // The cases match the ListItem values added in Owner_CreateToolBoxRowEvent,
                    // and any other value does nothing. Each exporter receives the gb2312 encoding
                    // and ExportFileName.
                    switch (t)
                    {
                        case "Excel":
                            IExporter excelExporter = new ExcelExporter(Encoding.GetEncoding("gb2312"), _exportFileName);
                            ExporterHelper.Export(Owner, excelExporter);
                            break;
                        case "Word":
                            IExporter wordExporter = new WordExporter(Encoding.GetEncoding("gb2312"), _exportFileName);
                            ExporterHelper.Export(Owner, wordExporter);
                            break;
                        case "Pdf":
                            IExporter pdfExporter = new PdfExporter(Encoding.GetEncoding("gb2312"), _exportFileName);
                            ExporterHelper.Export(Owner, pdfExporter);
                            break;
                    }
                }
            }
        }

        void dropList_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        bool _exportExcel;
        bool _exportWord;
        bool _exportPdf;
        void AddControl(TableCell cell, Control c)
        {
            // The separator literal goes before the control, so with the default Sepeater the
            // notice is preceded by the spaced double bar; the trailing literal is added empty.
            Literal l = new Literal();
            l.Text = _sepeater;
            cell.Controls.Add(l);
            cell.Controls.Add(c);
            l = new Literal();
            cell.Controls.Add(l);
        }

        const string unExportColumnsKey = "UnExportedColumns";

        StateBag _statebag;

        /// <summary>
        /// Holds the column list copied out of the state bag on load, so SaveViewState can put it
        /// back when the key is absent.
        /// </summary>
        string[] _message;
        #region IStateManager 成员

        void IStateManager.LoadViewState(object savedState)
        {
            if (savedState != null)
            {
                ((IStateManager)_statebag).LoadViewState(savedState);
            }
            // This copy is taken even when savedState was null, in which case whatever the bag
            // already holds, possibly null, is copied.
            _message = (string[])_statebag[unExportColumnsKey];
        }

        object IStateManager.SaveViewState()
        {
            // When the key is missing, the bag is cleared and refilled with only the last loaded
            // list, so the saved state then carries that list and nothing else.
            if (!((System.Collections.IDictionary)_statebag).Contains(unExportColumnsKey))
            {
                _statebag.Clear();
                _statebag.Add(unExportColumnsKey, _message);
            }
            return ((IStateManager)_statebag).SaveViewState();
        }

        void IStateManager.TrackViewState()
        {
            ((IStateManager)_statebag).TrackViewState();
        }

        bool IStateManager.IsTrackingViewState
        {
            get { return ((IStateManager)_statebag).IsTrackingViewState; }
        }

        #endregion


        TableItemStyle _toolBoxRowStyle;
        [Description("工具行的样式")]
        [Category("fentetix扩展")]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotifyParentProperty(true)]
        public TableItemStyle ToolBoxRowStyle
        {
            get
            {
                // The style is created on first read and starts tracking view state at once, so
                // changes made after that point are the ones saved in view state.
                if (_toolBoxRowStyle == null)
                {
                    _toolBoxRowStyle = new TableItemStyle();
                    (_toolBoxRowStyle as IStateManager).TrackViewState();
                }
                return _toolBoxRowStyle;
            }
        }
    }
}
