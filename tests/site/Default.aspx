<%@ Page Language="C#" %>
<%@ Import Namespace="System.Data" %>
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

    void Grid_Bind()
    {
        DataTable table = new DataTable();
        table.Columns.Add("ID", typeof(int));
        table.Columns.Add("NAME", typeof(string));
        table.Columns.Add("NAME_DESC", typeof(string));
        for (int i = 1; i <= 7; i++)
        {
            table.Rows.Add(i, "行" + i, "描述" + i * 3 % 7);
        }
        DataSet set = new DataSet();
        set.Tables.Add(table);
        Grid.DataSource = set;
    }
</script>
<html>
<head runat="server"><title>GridViewEx branches</title></head>
<body>
    <form id="MainForm" runat="server">
        <qx:GridViewEx ID="Grid" runat="server" AutoGenerateColumns="false" PageSize="3">
            <Columns>
                <asp:BoundField DataField="ID" HeaderText="编号" />
                <asp:BoundField DataField="NAME" HeaderText="名称" SortExpression="NAME" />
                <asp:BoundField DataField="NAME_DESC" HeaderText="描述" SortExpression="NAME_DESC" />
            </Columns>
            <CustomPage SelfMotion="true" CustomSupport="true" DisplayType="TextBoxAndButton" Position="Top" />
            <AutoSortSetting AutoSort="true" />
            <CustomColumns>
                <NumberColumn Visible="true" Width="40" Priority="1" />
                <MultiChooseColumn Visible="true" Width="30" Priority="2" />
                <RadioButtonColumn Visible="true" Width="30" Align="Custom" Position="3" />
            </CustomColumns>
        </qx:GridViewEx>
    </form>
</body>
</html>
