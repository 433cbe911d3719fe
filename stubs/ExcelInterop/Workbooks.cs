// Stands in for Microsoft.Office.Interop.Excel's Workbooks, Workbook and Sheets (see Application.cs).
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>The application's open workbooks.</summary>
    public class Workbooks
    {
        readonly List<Workbook> open = new List<Workbook>();

        internal Workbooks(Application application)
        {
            Application = application;
        }

        public Application Application { get; private set; }

        internal Workbook Active { get { return open.Count == 0 ? null : open[open.Count - 1]; } }

        /// <summary>A new workbook of one empty sheet, "Sheet1" (the template argument is not used).</summary>
        public Workbook Add(object Template)
        {
            Workbook book = new Workbook();
            open.Add(book);
            return book;
        }

        public void Close()
        {
            open.Clear();
        }
    }

    /// <summary>A workbook: its worksheets.</summary>
    public class Workbook
    {
        readonly Sheets sheets = new Sheets();

        internal Workbook()
        {
            sheets.Add(new Worksheet("Sheet1"));
        }

        public Sheets Sheets { get { return sheets; } }

        internal Worksheet First { get { return sheets.All[0]; } }
    }

    /// <summary>A workbook's worksheets, by name or by 1-based position.</summary>
    public class Sheets
    {
        internal readonly List<Worksheet> All = new List<Worksheet>();

        internal void Add(Worksheet sheet)
        {
            All.Add(sheet);
        }

        public object this[object Index]
        {
            get
            {
                if (Index is int)
                    return All[(int)Index - 1];
                return All.Find(s => s.Name == System.Convert.ToString(Index));
            }
        }

        public int Count { get { return All.Count; } }
    }
}
