// Stands in for Microsoft.Office.Interop.Excel's Range, Font and XlRangeAutoFormat (see Application.cs).
namespace Microsoft.Office.Interop.Excel
{
    public enum XlRangeAutoFormat
    {
        xlRangeAutoFormatNone = -4142,
        xlRangeAutoFormatSimple = -4154,
        xlRangeAutoFormatList1 = 10,
        xlRangeAutoFormatList2 = 11,
        xlRangeAutoFormatList3 = 12
    }

    /// <summary>A block of cells of a worksheet (rows Row..LastRow, columns Column..LastColumn).</summary>
    public class Range
    {
        readonly Worksheet sheet;
        readonly int row, column, lastRow, lastColumn;

        internal Range(Worksheet sheet, int row, int column, int lastRow, int lastColumn)
        {
            this.sheet = sheet;
            this.row = row;
            this.column = column;
            this.lastRow = lastRow;
            this.lastColumn = lastColumn;
        }

        public Worksheet Worksheet { get { return sheet; } }

        public int Row { get { return row; } }

        public int Column { get { return column; } }

        /// <summary>The cell at (RowIndex, ColumnIndex) counted from this range's first cell; assigning sets its value.</summary>
        public object this[object RowIndex, object ColumnIndex]
        {
            get { return sheet.Cell(row + System.Convert.ToInt32(RowIndex) - 1, column + System.Convert.ToInt32(ColumnIndex) - 1); }
            set
            {
                object v = value is Range ? ((Range)value).Value2 : value;
                sheet.SetValue(row + System.Convert.ToInt32(RowIndex) - 1, column + System.Convert.ToInt32(ColumnIndex) - 1, v is System.DBNull ? null : v);
            }
        }

        /// <summary>The first cell's value.</summary>
        public object Value2
        {
            get { return sheet.GetValue(row, column); }
            set { sheet.SetValue(row, column, value); }
        }

        /// <summary>The whole rows of this range.</summary>
        public Range EntireRow { get { return new Range(sheet, row, 1, lastRow, int.MaxValue); } }

        /// <summary>The font of the range's first row (fonts are kept a row at a time).</summary>
        public Font Font { get { return sheet.FontOfRow(row); } }

        public object MergeCells
        {
            get { return sheet.Merges.Contains(Reference); }
            set
            {
                if (System.Convert.ToBoolean(value) && !sheet.Merges.Contains(Reference))
                    sheet.Merges.Add(Reference);
                else if (!System.Convert.ToBoolean(value))
                    sheet.Merges.Remove(Reference);
            }
        }

        internal string Reference
        {
            get { return XlsxWriter.Name(row, column) + ":" + XlsxWriter.Name(lastRow, lastColumn); }
        }

        /// <summary>Formats the list this cell is in as a table: its first row (the headings) in bold.</summary>
        public object AutoFormat(XlRangeAutoFormat Format, object Number, object Font, object Alignment, object Border, object Pattern, object Width)
        {
            // The list is the block of filled rows around this cell; its first row holds the headings.
            int top = row;
            while (top > 1 && sheet.Values.ContainsKey(top - 1))
                top--;
            if (Format != XlRangeAutoFormat.xlRangeAutoFormatNone)
                sheet.FontOfRow(top).Bold = true;
            return null;
        }
    }

    /// <summary>A row's font: name, size and weight.</summary>
    public class Font
    {
        public object Name { get; set; }
        public object Size { get; set; }
        public object Bold { get; set; }
    }
}
