// The vendored CSV library's reader (the rest of src/Csv): a forward-only reader of comma separated
// records over a TextReader, with an optional header row, giving fields by position or by header name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Csv
{
    /// <summary>
    /// Reads one record per ReadNextRecord. Fields may be double-quoted; a quoted field may hold
    /// commas, line breaks and "" for a quote. Lines end with \r\n, \n or \r; empty lines are
    /// skipped. Unquoted values are trimmed of spaces and tabs. A UTF-8 byte order mark at the start
    /// is dropped. A record shorter than the header row gives "" for its missing fields.
    /// </summary>
    public class CachedCsvReader : IDisposable
    {
        private TextReader reader;
        private readonly string[] headers;
        private readonly Dictionary<string, int> headerIndex = new Dictionary<string, int>();
        private List<string> record;

        public CachedCsvReader(TextReader reader, bool hasHeaders)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }
            this.reader = reader;
            if (reader.Peek() == '\uFEFF')
            {
                reader.Read();
            }
            List<string> headerRow = hasHeaders ? ReadRow() : null;
            headers = headerRow == null ? new string[0] : headerRow.ToArray();
            for (int i = 0; i < headers.Length; i++)
            {
                // A repeated header name keeps its first column.
                if (!headerIndex.ContainsKey(headers[i]))
                {
                    headerIndex.Add(headers[i], i);
                }
            }
        }

        /// <summary>
        /// Moves to the next record; false at the end of the text (the current record is then gone).
        /// </summary>
        public bool ReadNextRecord()
        {
            if (reader == null)
            {
                throw new ObjectDisposedException("CachedCsvReader");
            }
            record = ReadRow();
            return record != null;
        }

        public string this[int field]
        {
            get
            {
                List<string> current = CurrentRecord();
                if (field < 0 || field >= Math.Max(current.Count, headers.Length))
                {
                    throw new ArgumentOutOfRangeException("field", field, "no such field in the record");
                }
                return field < current.Count ? current[field] : string.Empty;
            }
        }

        public string this[string header]
        {
            get
            {
                int field;
                if (header == null || !headerIndex.TryGetValue(header, out field))
                {
                    throw new ArgumentException("no CSV column named '" + header + "'", "header");
                }
                return this[field];
            }
        }

        public void Dispose()
        {
            if (reader != null)
            {
                reader.Dispose();
                reader = null;
            }
            record = null;
        }

        private List<string> CurrentRecord()
        {
            if (record == null)
            {
                throw new InvalidOperationException("no current record: call ReadNextRecord first");
            }
            return record;
        }

        /// <summary>
        /// Reads the next non-empty line as a list of fields, or null at the end of the text.
        /// </summary>
        private List<string> ReadRow()
        {
            int c = reader.Peek();
            while (c == '\r' || c == '\n')
            {
                reader.Read();
                c = reader.Peek();
            }
            if (c == -1)
            {
                return null;
            }
            List<string> fields = new List<string>();
            StringBuilder value = new StringBuilder();
            bool atFieldStart = true;
            bool wasQuoted = false;
            while (true)
            {
                c = reader.Read();
                if (c == '"' && atFieldStart)
                {
                    ReadQuoted(value);
                    wasQuoted = true;
                    atFieldStart = false;
                    continue;
                }
                if (c == -1 || c == '\n' || c == '\r' || c == ',')
                {
                    string text = value.ToString();
                    fields.Add(wasQuoted ? text : text.Trim(' ', '\t'));
                    if (c != ',')
                    {
                        if (c == '\r' && reader.Peek() == '\n')
                        {
                            reader.Read();
                        }
                        return fields;
                    }
                    value.Length = 0;
                    atFieldStart = true;
                    wasQuoted = false;
                    continue;
                }
                atFieldStart = false;
                value.Append((char)c);
            }
        }

        /// <summary>
        /// Reads a quoted value up to its closing quote, the opening quote already read.
        /// </summary>
        private void ReadQuoted(StringBuilder value)
        {
            while (true)
            {
                int c = reader.Read();
                if (c == -1)
                {
                    throw new FormatException("CSV quoted field is not closed");
                }
                if (c == '"')
                {
                    if (reader.Peek() != '"')
                    {
                        return;
                    }
                    reader.Read();
                }
                value.Append((char)c);
            }
        }
    }
}
