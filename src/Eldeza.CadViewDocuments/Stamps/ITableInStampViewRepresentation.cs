using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewDocuments.Stamps;

/// <summary>
/// A representation of a table placed inside a stamp; the stamp finder reads through it which stamp
/// the table stands for.
/// </summary>
internal interface ITableInStampViewRepresentation
{
    /// <summary>
    /// The id of the stamp holding the table; false when the representation has no data yet.
    /// </summary>
    bool TryGetStampId(out FamilyId stampId);
}
