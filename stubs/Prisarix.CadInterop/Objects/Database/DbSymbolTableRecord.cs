// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a named record of a symbol table.
using System;

namespace Prisarix.CadInterop.Objects.Database
{
    /// <summary>
    /// A record of a symbol table, known by its name.
    /// </summary>
    public class DbSymbolTableRecord : CadDbObject
    {
        public DbSymbolTableRecord(string name)
        {
            Name = name ?? throw new ArgumentNullException(nameof(name));
        }

        public string Name { get; set; }
    }
}
