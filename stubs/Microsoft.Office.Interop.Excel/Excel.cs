// Stand-in for the Excel interop assembly (Excel itself is a host program these machines lack):
// the interfaces with only the members that WPF_EXCEL calls. Excel's COM class is not here to create.
namespace Microsoft.Office.Interop.Excel
{
    public interface Application
    {
        bool Visible { get; set; }
        Workbooks Workbooks { get; }
        void Quit();
    }
    public interface Workbooks
    {
        Workbook Add(object Template);
        Workbook Open(string Filename);
    }
    public interface Workbook
    {
        Sheets Worksheets { get; }
        void Close(object SaveChanges);
    }
    public interface Sheets
    {
        int Count { get; }
        object this[object Index] { get; }
        /// <summary>
        /// Excel's interop makes Before and After optional.
        /// </summary>
        void Copy(object Before, object After);
    }
}
