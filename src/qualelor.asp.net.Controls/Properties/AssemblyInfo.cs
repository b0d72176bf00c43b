using System.Web.UI;

//GridViewEx及其设置通过WebResource.axd引用的嵌入资源
[assembly: WebResource("qualelor.asp.net.Controls.Resources.srcipts.js", "text/javascript")]
[assembly: WebResource("qualelor.asp.net.Controls.Resources.TableResize.js", "text/javascript")]
[assembly: WebResource("qualelor.asp.net.Controls.Resources.lockheader.css", "text/css")]
[assembly: WebResource("qualelor.asp.net.Controls.Resources.Asc.gif", "image/gif")]
[assembly: WebResource("qualelor.asp.net.Controls.Resources.Desc.gif", "image/gif")]
