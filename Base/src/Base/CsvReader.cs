/*
 * Parses CSV text once, at construction, into rows of trimmed fields, then answers lookups by row
 * and column. Parse is a two-state scanner. Inside quotes, all characters, including commas and
 * line breaks, are field text, and a doubled quote stands for one quote. Outside quotes, commas
 * end fields and CR, LF or CRLF end rows. EndRow drops rows made of a single empty field, so blank
 * lines and a trailing newline add no record.
 */
using System.Collections.Generic;
using System.Text;

namespace Base
{
    /// <summary>
    /// CSV 文本解析（逗号分隔，支持双引号）；空内容得到 0 条记录
    /// </summary>
    public class CsvReader
    {
        readonly List<List<string>> records = new List<List<string>>();

        public int RecordNumber => records.Count;

        public CsvReader(string content, bool hasHeader)
        {
            Parse(content ?? string.Empty);
            // The header is the first non-empty line and is removed after parsing. Rows are then
            // numbered from 0, starting with the first data row.
            if (hasHeader && records.Count > 0)
                records.RemoveAt(0);
        }

        public string GetString(int row, int col)
        {
            // An out-of-range row or column gives an empty string instead of throwing, so short
            // rows read as if they were padded.
            if (row < 0 || row >= records.Count)
                return string.Empty;
            var r = records[row];
            if (col < 0 || col >= r.Count)
                return string.Empty;
            return r[col];
        }

        void Parse(string text)
        {
            var row = new List<string>();
            var field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < text.Length; ++i)
            {
                char c = text[i];
                if (quoted)
                {
                    if (c == '"')
                    {
                        if (i + 1 < text.Length && text[i + 1] == '"')
                        {
                            field.Append('"');
                            ++i;
                        }
                        else
                            quoted = false;
                    }
                    else
                        field.Append(c);
                }
                else if (c == '"')
                    quoted = true;
                else if (c == ',')
                {
                    // Trimming also strips spaces kept inside quotes, so the field " a " is read
                    // as a.
                    row.Add(field.ToString().Trim());
                    field.Clear();
                }
                else if (c == '\r' || c == '\n')
                {
                    // CRLF is consumed as one break so it does not create an empty row.
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                        ++i;
                    EndRow(row, field);
                    row = new List<string>();
                }
                else
                    field.Append(c);
            }
            // Flushes the last row when the text does not end with a line break.
            EndRow(row, field);
        }

        // 空行不计
        void EndRow(List<string> row, StringBuilder field)
        {
            row.Add(field.ToString().Trim());
            field.Clear();
            if (row.Count == 1 && row[0].Length == 0)
                return;
            records.Add(row);
        }
    }
}
