/*
 * Checks CachedCsvReader on one text built to hit each quoting case: a leading byte order mark, a
 * quoted comma, doubled quotes with a bare newline inside quotes, empty fields, a short record and
 * a trailing blank line.
 */
using System;
using System.IO;
using Csv;
using Xunit;

namespace Tests
{
    /// <summary>The master data and version list reader: quoting, empty and missing fields.</summary>
    public class CsvReaderTests
    {
        [Fact]
        public void Reads_quoted_and_empty_fields_by_header_and_index()
        {
            string text = "\uFEFFid,name,description\r\n1,\"a, b\",\"say \"\"hi\"\"\nagain\"\r\n2,,\r\n3,short\r\n\r\n";
            using (CachedCsvReader csv = new CachedCsvReader(new StringReader(text), true))
            {
                Assert.True(csv.ReadNextRecord());
                // Reading "id" by name shows the byte order mark is not kept in the first header.
                Assert.Equal("1", csv["id"]);
                Assert.Equal("a, b", csv[1]);
                Assert.Equal("say \"hi\"\nagain", csv["description"]);
                Assert.True(csv.ReadNextRecord());
                Assert.Equal("", csv["name"]);
                Assert.Equal("", csv[2]);
                Assert.True(csv.ReadNextRecord());
                Assert.Equal("short", csv["name"]);
                // The short record's missing field reads as empty. An unknown header throws, and
                // the blank last line gives no record.
                Assert.Equal("", csv["description"]);
                Assert.Throws<ArgumentException>(() => csv["missing"]);
                Assert.False(csv.ReadNextRecord());
            }
        }
    }
}
