<%@ Page Language="C#" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.Collections.Generic" %>
<%@ Register Assembly="qualelor.asp.net.Controls" Namespace="qualelor.asp.net.Controls" TagPrefix="qx" %>
<!DOCTYPE html>
<script runat="server">
    protected void Page_Init(object sender, EventArgs e)
    {
        Grid.BindFun += new BindEventHandler(Grid_Bind);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            Grid.OnBind();
        }
    }

    //示例数据
    void Grid_Bind()
    {
        string[] names = { "张三", "李四", "王五", "赵六", "Alice", "Bob", "Carol", "Dave", "Eve", "Frank", "Grace", "Heidi" };
        string[] cities = { "北京", "上海", "广州", "深圳" };
        int[] scores = { 72, 95, 64, 88, 51, 79, 93, 60, 85, 70, 99, 58 };
        DataTable table = new DataTable();
        table.Columns.Add("Id", typeof(int));
        table.Columns.Add("Name", typeof(string));
        table.Columns.Add("City", typeof(string));
        table.Columns.Add("Score", typeof(int));
        table.Columns.Add("Note", typeof(string));
        for (int i = 0; i < names.Length; i++)
        {
            table.Rows.Add(100 + i, names[i], cities[i % cities.Length], scores[i], "第" + (i + 1) + "位学生的备注，内容较长");
        }
        Grid.DataSource = table;
    }

    protected void ShowButton_Click(object sender, EventArgs e)
    {
        List<string> indexes = new List<string>();
        foreach (int i in Grid.CheckedIndexs)
        {
            indexes.Add(i.ToString());
        }
        List<string> keys = new List<string>();
        foreach (DataKey key in Grid.CheckedDataKeys)
        {
            keys.Add(key.Value.ToString());
        }
        Result.Text = "CheckedIndexs: " + string.Join(",", indexes.ToArray())
            + "; CheckedDataKeys: " + string.Join(",", keys.ToArray())
            + "; Radio: " + Grid.CustomColumns.RadioButtonColumn.GetRadioItemValue();
    }

    //导出时由GridViewEx自己输出表格
    public override void VerifyRenderingInServerForm(Control control)
    {
    }
</script>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>GridViewEx</title>
</head>
<body>
    <form id="MainForm" runat="server">
        <qx:GridViewEx ID="Grid" runat="server" DataKeyNames="Id" AutoGenerateColumns="false" PageSize="5">
            <Columns>
                <asp:BoundField DataField="Id" HeaderText="编号" />
                <asp:BoundField DataField="Name" HeaderText="姓名" SortExpression="Name" />
                <asp:BoundField DataField="City" HeaderText="城市" />
                <asp:BoundField DataField="Score" HeaderText="分数" SortExpression="Score" />
                <asp:BoundField DataField="Note" HeaderText="备注" />
            </Columns>
            <CustomPage SelfMotion="true" CustomSupport="true" DisplayType="DropDownList" Position="Bottom" />
            <AutoSortSetting AutoSort="true" />
            <MouseBehavior Support="true" MouseOverColor="#FFF3C4" />
            <CustomColumns>
                <NumberColumn Visible="true" Width="40" />
                <MultiChooseColumn Visible="true" Width="30" />
                <RadioButtonColumn Visible="true" Width="30" Align="Right" />
            </CustomColumns>
            <ExportSetting Visible="true" ExportExcel="true" ExportWord="true" ExportPdf="true" UnExportedColumns="城市" />
            <TrimLongStrSetting Support="true" MaxLength="8" />
            <LockHeaderSetting Support="true" />
            <ResizeHeader Support="true" />
        </qx:GridViewEx>
        <asp:Button ID="ShowButton" runat="server" Text="显示所选" OnClick="ShowButton_Click" />
        <asp:Label ID="Result" runat="server" />
    </form>
</body>
</html>
