using System.Collections.Generic;

namespace CSVHelper
{
    /// <summary>
    /// One line of a CSV table: its cells in column order. A blank line has no cells.
    /// </summary>
    public class CsvRow : List<string>
    {
    }
}
