// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the content of a table entity.
using System.Collections.Generic;

namespace Prisarix.CadInterop.Objects.Primitives.Table
{
    /// <summary>
    /// A table's content: columns, sections, defaults and the text styles its cells name.
    /// </summary>
    public sealed record McTableSnapshot(IReadOnlyList<McTableColumnSnapshot> Columns, IReadOnlyList<McTableSectionSnapshot> Sections, McTableDefaultsSnapshot Defaults, IReadOnlyList<McTableTextStyleSnapshot> TextStyles);
}
