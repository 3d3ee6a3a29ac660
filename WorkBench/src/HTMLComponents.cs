/*
 * Each method returns its HTML as an array of lines, one tag or cell per element, so a caller
 * builds the page by appending arrays in order. Nothing checks the nesting: OpenTable or
 * OpenTableFullWidth must come before the rows and CloseTable after them, and OpenDiv must be
 * paired with CloseDiv.
 */
namespace WorkBench
{
    /// <summary>
    /// The HTML lines of the certificate's parts. Keys and values go in as given: callers pass
    /// entities such as &amp;deg; on purpose. A no-break part is kept on one page.
    /// </summary>
    public static class HTMLComponents
    {
        public static string[] MainTitle(string title) { return new string[] { "<h1>" + title + "</h1>" }; }

        public static string[] SectionTitle(string title) { return new string[] { "<h2>" + title + "</h2>" }; }

        public static string[] TableTitle(string title) { return new string[] { "<h3>" + title + "</h3>" }; }

        public static string[] Note(string text) { return new string[] { "<p class=\"note\">" + text + "</p>" }; }

        public static string[] TableRow(string key, string value)
        {
            // The key cell carries class "key" so it can be styled apart from the value cell.
            return new string[] { "<tr>", "<td class=\"key\">" + key + "</td>", "<td>" + value + "</td>", "</tr>" };
        }

        public static string[] TableRow_2Vals_Header(string value1, string value2)
        {
            // The first header cell is empty so that it sits above the key column of
            // TableRow_2Vals rows.
            return new string[] { "<tr>", "<th></th>", "<th>" + value1 + "</th>", "<th>" + value2 + "</th>", "</tr>" };
        }

        public static string[] TableRow_2Vals(string value1, string value2)
        {
            // An empty key still produces a key cell, so these rows keep three columns and line up
            // under TableRow_2Vals_Header.
            return TableRow_2Vals("", value1, value2);
        }

        public static string[] TableRow_2Vals(string key, string value1, string value2)
        {
            return new string[] { "<tr>", "<td class=\"key\">" + key + "</td>", "<td>" + value1 + "</td>", "<td>" + value2 + "</td>", "</tr>" };
        }

        public static string[] OpenTableFullWidth() { return new string[] { "<table class=\"full-width\">" }; }

        public static string[] OpenTable(bool noBreak) { return new string[] { noBreak ? "<table class=\"nobreak\">" : "<table>" }; }

        public static string[] CloseTable() { return new string[] { "</table>" }; }

        public static string[] OpenDiv(bool noBreak) { return new string[] { noBreak ? "<div class=\"nobreak\">" : "<div>" }; }

        public static string[] CloseDiv() { return new string[] { "</div>" }; }
    }
}
