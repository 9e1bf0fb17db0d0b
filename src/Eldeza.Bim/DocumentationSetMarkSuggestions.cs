using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Bim;

/// <summary>
/// The marks the project's documentation sets use, offered as suggestions for a set's mark (and
/// as the marks a new set may not take).
/// </summary>
public static class DocumentationSetMarkSuggestions
{
    /// <summary>
    /// Each mark once, in ordinal order.
    /// </summary>
    public static ConstantList<string> Create(IReadOnlyCollection<string> marks)
    {
        Guard.ThrowIf.Argument.IsNull(marks);

        return marks.Distinct(StringComparer.Ordinal).OrderBy(mark => mark, StringComparer.Ordinal).ToConstantList();
    }
}
