using System;
using System.Collections.Generic;

namespace Data
{
    /// <summary>
    /// Reads tab-separated text: one row a line, blank lines skipped, the first line dropped when it is a header.
    /// </summary>
    public class TSVFileReader
    {
        private readonly List<string[]> m_rows = new List<string[]>();

        public TSVFileReader(string text, bool hasHeader)
        {
            string[] lines = text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = hasHeader ? 1 : 0; i < lines.Length; i++)
            {
                m_rows.Add(lines[i].Split('\t'));
                NumColumns = Math.Max(NumColumns, m_rows[m_rows.Count - 1].Length);
            }
        }

        public int NumRows
        {
            get { return m_rows.Count; }
        }

        public int NumColumns { get; private set; }

        /// <summary>
        /// A cell that is missing or not a whole number reads as 0.
        /// </summary>
        public int GetInt(int row, int column)
        {
            int value;
            int.TryParse(GetString(row, column), out value);
            return value;
        }

        public string GetString(int row, int column)
        {
            string[] cells = m_rows[row];
            return column < cells.Length ? cells[column].Trim() : string.Empty;
        }
    }
}
