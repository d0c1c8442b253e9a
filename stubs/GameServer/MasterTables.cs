// Game-server stand-in: the shipped master CSVs (src/Resources/masterCsv/*.csv), read once at start,
// kept as raw bytes (for the csv bundle) and as parsed rows (for the routes' plain effects).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace GameServer
{
    internal sealed class MasterTables
    {
        private readonly Dictionary<string, CsvTable> tables = new Dictionary<string, CsvTable>();

        /// <summary>Raw file bytes by table name (file name without ".csv"), sorted by name.</summary>
        public SortedDictionary<string, byte[]> Files { get; } = new SortedDictionary<string, byte[]>(StringComparer.Ordinal);

        public static MasterTables Load(string masterCsvDir)
        {
            MasterTables master = new MasterTables();
            if (!Directory.Exists(masterCsvDir))
            {
                return master;
            }
            foreach (string path in Directory.GetFiles(masterCsvDir, "*.csv"))
            {
                string name = Path.GetFileNameWithoutExtension(path);
                byte[] bytes = File.ReadAllBytes(path);
                master.Files[name] = bytes;
                master.tables[name] = CsvTable.Parse(Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'));
            }
            return master;
        }

        /// <summary>The table by name; an empty table when the file is not there.</summary>
        public CsvTable Get(string name)
        {
            CsvTable table;
            return tables.TryGetValue(name, out table) ? table : CsvTable.Empty;
        }

        /// <summary>The value column of the m_parameter row with that code, or null.</summary>
        public string Parameter(string code)
        {
            CsvTable table = Get("m_parameter");
            string[] row = table.FindRow("code", code);
            return row == null ? null : table.Cell(row, "value");
        }

        public int ParameterInt(string code, int fallback)
        {
            int value;
            return int.TryParse(Parameter(code), out value) ? value : fallback;
        }
    }

    internal sealed class CsvTable
    {
        public static readonly CsvTable Empty = new CsvTable(new string[0], new List<string[]>());

        public string[] Header { get; }
        public List<string[]> Rows { get; }

        private CsvTable(string[] header, List<string[]> rows)
        {
            Header = header;
            Rows = rows;
        }

        /// <summary>The cell under that header name, or null when the column or cell is missing.</summary>
        public string Cell(string[] row, string column)
        {
            int index = Array.IndexOf(Header, column);
            return index < 0 || index >= row.Length ? null : row[index];
        }

        public int CellInt(string[] row, string column)
        {
            int value;
            return int.TryParse(Cell(row, column), out value) ? value : 0;
        }

        /// <summary>The first row whose column equals the value, or null.</summary>
        public string[] FindRow(string column, string value)
        {
            foreach (string[] row in Rows)
            {
                if (Cell(row, column) == value)
                {
                    return row;
                }
            }
            return null;
        }

        /// <summary>Comma-separated, double-quoted fields may hold commas, quotes ("") and line breaks.</summary>
        public static CsvTable Parse(string text)
        {
            List<string[]> records = new List<string[]>();
            List<string> fields = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            bool any = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < text.Length && text[i + 1] == '"')
                    {
                        field.Append('"');
                        i++;
                    }
                    else if (c == '"')
                    {
                        quoted = false;
                    }
                    else
                    {
                        field.Append(c);
                    }
                    continue;
                }
                if (c == '"')
                {
                    quoted = true;
                    any = true;
                }
                else if (c == ',')
                {
                    fields.Add(field.ToString());
                    field.Clear();
                    any = true;
                }
                else if (c == '\r' || c == '\n')
                {
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                    {
                        i++;
                    }
                    if (any || field.Length > 0)
                    {
                        fields.Add(field.ToString());
                        records.Add(fields.ToArray());
                    }
                    fields.Clear();
                    field.Clear();
                    any = false;
                }
                else
                {
                    field.Append(c);
                    any = true;
                }
            }
            if (any || field.Length > 0)
            {
                fields.Add(field.ToString());
                records.Add(fields.ToArray());
            }
            if (records.Count == 0)
            {
                return Empty;
            }
            string[] header = records[0];
            for (int i = 0; i < header.Length; i++)
            {
                header[i] = header[i].Trim();
            }
            records.RemoveAt(0);
            return new CsvTable(header, records);
        }
    }
}
