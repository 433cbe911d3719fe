// Stands in for Microsoft.Office.Interop.Excel's Worksheet (see Application.cs): cell values, row fonts and merged
// ranges kept in memory; SaveAs writes the sheet to an .xlsx file.
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    public class Worksheet
    {
        internal readonly SortedDictionary<int, SortedDictionary<int, object>> Values = new SortedDictionary<int, SortedDictionary<int, object>>();
        internal readonly Dictionary<int, Font> RowFonts = new Dictionary<int, Font>();
        internal readonly List<string> Merges = new List<string>();
        readonly Range cells;
        readonly RangeIndexer range;

        internal Worksheet(string name)
        {
            Name = name;
            cells = new Range(this, 1, 1, int.MaxValue, int.MaxValue);
            range = new RangeIndexer(this);
        }

        public string Name { get; set; }

        /// <summary>All the sheet's cells: Cells[row, column] is one cell (assigning to it sets its value).</summary>
        public Range Cells { get { return cells; } }

        /// <summary>Range["A1", "N1"]: the cells between two A1-style references.</summary>
        public RangeIndexer Range { get { return range; } }

        internal Range Cell(int row, int column)
        {
            return new Range(this, row, column, row, column);
        }

        internal void SetValue(int row, int column, object value)
        {
            SortedDictionary<int, object> cellsOfRow;
            if (!Values.TryGetValue(row, out cellsOfRow))
                Values[row] = cellsOfRow = new SortedDictionary<int, object>();
            cellsOfRow[column] = value;
        }

        internal object GetValue(int row, int column)
        {
            SortedDictionary<int, object> cellsOfRow;
            object value;
            return Values.TryGetValue(row, out cellsOfRow) && cellsOfRow.TryGetValue(column, out value) ? value : null;
        }

        internal Font FontOfRow(int row)
        {
            Font font;
            if (!RowFonts.TryGetValue(row, out font))
                RowFonts[row] = font = new Font();
            return font;
        }

        /// <summary>Writes the sheet as an .xlsx workbook (the other arguments of Excel's SaveAs are not used).</summary>
        public void SaveAs(string Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended,
            object CreateBackup, object AddToMru, object TextCodepage, object TextVisualLayout, object Local)
        {
            XlsxWriter.Write(this, Filename);
        }
    }

    /// <summary>The indexed Range property of a worksheet.</summary>
    public class RangeIndexer
    {
        readonly Worksheet sheet;

        internal RangeIndexer(Worksheet sheet)
        {
            this.sheet = sheet;
        }

        public Range this[object Cell1, object Cell2]
        {
            get
            {
                int r1, c1, r2, c2;
                XlsxWriter.Parse(System.Convert.ToString(Cell1), out r1, out c1);
                XlsxWriter.Parse(System.Convert.ToString(Cell2 ?? Cell1), out r2, out c2);
                return new Range(sheet, r1, c1, r2, c2);
            }
        }
    }
}
