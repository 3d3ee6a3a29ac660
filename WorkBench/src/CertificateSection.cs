/*
 * Builds one titled section of a certificate as HTML lines or as CSV rows from the tables added to
 * it. Callers fill it through AddTable, then call GetHTML or GetCSV. Both outputs walk the tables
 * in the order they were added, and both show a table's own title only when there is more than one
 * table. GetHTML draws its markup from HTMLComponents helpers, while GetCSV emits plain cell
 * arrays and leaves writing and quoting to the caller.
 */
using System.Windows.Forms;
using System.Collections.Generic;

namespace WorkBench
{
    public class CertificateSection
    {
        private string title;
        /// <summary>
        /// Kept in insertion order, which fixes the order of tables in both outputs.
        /// </summary>
        private List<SectionTable> tables = new List<SectionTable>();

        public CertificateSection(string title)
        {
            this.title = title;
        }

        public void AddTable(SectionTable table)
        {
            tables.Add(table);
        }

        /// <summary>
        /// The result nests an outer div holding the section title and one inner div per table,
        /// with pre-table lines, the table rows and post-table lines inside.
        /// </summary>
        public string[] GetHTML()
        {
            List<string> fileContents = new List<string>();

            //open a div for the whole certification
            fileContents.AddRange(HTMLComponents.OpenDiv(true));
            fileContents.AddRange(HTMLComponents.SectionTitle(title));
            for (int tableIndex = 0; tableIndex < tables.Count; tableIndex++)
            {
                SectionTable table = tables[tableIndex];

                //open a div for the table
                fileContents.AddRange(HTMLComponents.OpenDiv(true));
                //add a title for this table if there are multiple tables
                if (tables.Count > 1)
                {
                    // With a single table, the section title alone labels it.
                    fileContents.AddRange(HTMLComponents.TableTitle(table.title));
                }
             
                // Pre-table lines are copied verbatim, ahead of the table markup.
                if (table.additionalHtml_PreTable.Count > 0)
                {
                    fileContents.AddRange(table.additionalHtml_PreTable);                    
                }
                //add tags for the table
                fileContents.AddRange(HTMLComponents.OpenTable(false));
                
                //add rows
                foreach (KeyValue kv in table.keyValuePairs)
                {
                    fileContents.AddRange(HTMLComponents.TableRow(kv.key, kv.value));
                }

                //close the table
                fileContents.AddRange(HTMLComponents.CloseTable());

                if (table.additionalHtml_PostTable.Count > 0)
                {
                    fileContents.AddRange(table.additionalHtml_PostTable); 
                }
                //close the div
                fileContents.AddRange(HTMLComponents.CloseDiv());
            }

            //close the whole thing
            fileContents.AddRange(HTMLComponents.CloseDiv());

            return fileContents.ToArray();

        }

        //returns a list of csv lines
        public List<string[]> GetCSV()
        {
            // Each array is one row whose elements are cells.
            List<string[]> csvLines = new List<string[]>();

            string[] line = { title };
            csvLines.Add(line);

            // A one-cell empty row acts as a blank separator. For two tables of 2 and 1 pairs,
            // this gives 1+1+(1+2+1)+(1+1+1) = 9 rows.
            line = new string[] { "" };
            csvLines.Add(line);

            for (int tableIndex = 0; tableIndex < tables.Count; tableIndex++)
            {
                SectionTable table = tables[tableIndex];

                //add a title for this table if there are multiple tables
                if (tables.Count > 1)
                {
                    line = new string[] { table.title };
                    csvLines.Add(line);
                }

                //add rows
                foreach (KeyValue kv in table.keyValuePairs)
                {
                    line = new string[] { kv.key, kv.value };
                    csvLines.Add(line);
                }

                line = new string[] { "" };
                csvLines.Add(line);
            }

            return csvLines;
            
       

        }
    }
}
