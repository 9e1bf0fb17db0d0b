using Prisarix.Collections.WriteProtected.Constant.List;
using System.Collections.Generic;

namespace Eldeza.ModelsRepository.DataProvider
{
    /// <summary> Describes a filter name and a set of related families, which have no mutual reachability. </summary>
    public sealed record class FamiliesMismatchInfo(
        string FilterName,
        ConstantList<string> FamilyNames)
    {
        /// <summary>
        /// Computed on each access. Record equality compares FamilyNames itself, not this view.
        /// </summary>
        public IReadOnlyList<string> FamilyNamesAsReadOnly => FamilyNames.AsReadOnly();
    }
}
