/*
 * Contract for an export target: the encoding and file name used for the output, and an Export
 * method that receives the prepared grid.
 */
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace qualelor.asp.net.Controls
{
    public interface IExporter
    {
        Encoding ResponseEncoding
        {
            get;
        }
        /// <summary>
        /// 导出的文件名
        /// </summary>
        string ExportFileName
        {
            get;
        }
        /// <summary>
        /// 根据所提供的GridView执行导出操作
        /// </summary>
        /// <param name="grid">包含数据的GridView</param>
        void Export(GridViewEx grid);
    }
}
