// Stands in for Microsoft.Office.Interop.Excel (Excel's COM automation, which needs Excel installed on Windows
// and can't be had under Mono). Only what the pages call: an application holds workbooks, a workbook its
// worksheets; a worksheet keeps its cells' values, fonts and merged ranges in memory and SaveAs writes them
// to an .xlsx file (Office Open XML, written by XlsxWriter).
namespace Microsoft.Office.Interop.Excel
{
    /// <summary>The Excel application: its workbooks, the active workbook's sheets and active cell.</summary>
    public interface Application
    {
        Workbooks Workbooks { get; }
        Sheets Sheets { get; }
        Range ActiveCell { get; }
        void Quit();
    }

    /// <summary>The creatable application object.</summary>
    public class ApplicationClass : Application
    {
        readonly Workbooks workbooks;

        public ApplicationClass()
        {
            workbooks = new Workbooks(this);
        }

        public Workbooks Workbooks { get { return workbooks; } }

        /// <summary>The sheets of the active (last added, still open) workbook.</summary>
        public Sheets Sheets
        {
            get
            {
                Workbook active = workbooks.Active;
                return active == null ? null : active.Sheets;
            }
        }

        /// <summary>Cell A1 of the active workbook's first sheet.</summary>
        public Range ActiveCell
        {
            get
            {
                Workbook active = workbooks.Active;
                return active == null ? null : active.First.Cell(1, 1);
            }
        }

        public void Quit()
        {
            workbooks.Close();
        }
    }
}
