using System.Collections.Generic;
using System.Web.UI.WebControls;
using System.Data;
using System.Web.UI;

namespace qualelor.asp.net.Controls
{
    /// <summary>
    /// It takes no arguments, so handlers must read any state they need from the grid itself.
    /// </summary>
    public delegate void BindEventHandler();
    /// <summary>
    /// 创建列是的回调定义
    /// </summary>
    /// <param name="col">增加列所需的容器</param>
    public delegate void CreateColumnHandler(System.Collections.ICollection col);
    /// <summary>
    /// 在绑定数据完成后需要触发的事件
    /// </summary>
    /// <param name="dataSource">当前绑定的数据源</param>
    public delegate void BindCompleteHander(DataTable dataSource);
    /// <summary>
    /// 自定义输出
    /// </summary>
    /// <param name="writer"></param>
    public delegate void CustomRenderHander(HtmlTextWriter writer);
    /// <summary>
    /// 创建分页控件自定义项行时触发的事件
    /// </summary>
    /// <param name="table">自定义项行所在的Table</param>
    /// <param name="row">自定义项行</param>
    public delegate void CreateCustomPageRowHandler(Table table, GridViewRow row);
    /// <summary>
    /// 创建工具栏自定义项行时触发的事件
    /// </summary>
    /// <param name="table">工具栏table</param>
    /// <param name="row">自定义项行</param>
    public delegate void CreateToolBoxRowHandler(Table table, GridViewRow row);
}
