// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the line type table of a drawing database.
using System;
using System.IO;
using System.Linq;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Objects.Database
{
    /// <summary>
    /// The line type records of a database.
    /// </summary>
    public sealed class DbLineTypeTable : DbSymbolTable, IDbLineTypeTable
    {
        /// <summary>
        /// Adds the line type defined in the .lin file (a "*NAME,description" line) unless the table
        /// holds it; throws when the file is missing or does not define it.
        /// </summary>
        internal void Load(string lineTypeName, string fileName)
        {
            var defined = File.ReadLines(fileName)
                .Any(line => line.StartsWith("*" + lineTypeName + ",", StringComparison.OrdinalIgnoreCase));
            if (!defined)
            {
                throw new ArgumentException($"'{fileName}' defines no line type '{lineTypeName}'.", nameof(lineTypeName));
            }

            if (!Has(lineTypeName))
            {
                Add(new DbSymbolTableRecord(lineTypeName));
            }
        }
    }
}
