using System.Collections.Generic;

namespace WorkBench
{
    /// <summary>
    /// One table of a certificate section: its title, its key/value rows and any HTML to place
    /// before or after the table (wiring diagrams).
    /// </summary>
    public class SectionTable
    {
        public string title = "";
        public List<KeyValue> keyValuePairs = new List<KeyValue>();
        public List<string> additionalHtml_PreTable = new List<string>();
        public List<string> additionalHtml_PostTable = new List<string>();

        public SectionTable()
        {
        }

        public SectionTable(string title)
        {
            this.title = title;
        }

        public void AddRow(string key, string value)
        {
            keyValuePairs.Add(new KeyValue(key, value));
        }

        public void AddAdditionalHtml(string[] lines, bool preTable)
        {
            if (preTable)
                additionalHtml_PreTable.AddRange(lines);
            else
                additionalHtml_PostTable.AddRange(lines);
        }
    }
}
