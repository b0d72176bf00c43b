/*
 * Exports a grid as a Word .doc download by passing its extension and content type to the shared
 * Exporter.Export overload.
 */
using System.Web;
using System.Text;


namespace qualelor.asp.net.Controls
{
     public class WordExporter : Exporter
     {
         private static readonly string extension=".doc";
         private static readonly string  contentType = "application/ms-word";
         public WordExporter(Encoding encoding, string outName)
            : base(encoding, outName)
        {
            
        }
        public override void Export(GridViewEx grid)
        {
            Export(grid, extension, contentType);
        }
     }
}
