using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
///   Families of the parts of a table placed in a stamp (<see cref = "Documentation.StampPartId" />): the stamp's
///   family under the table stamp part marker, the table part and the sheet view, as <c>CombineId</c> builds the
///   families by template.
/// </summary>
public static partial class FamilyByTemplateIdProvider
{
    static readonly InstanceContextId ObjectByTableStampPartContextId = CreateMarkerContextId(FamiliesByTemplateIdsProvider.FamilyByTableStampPartId);

    /// <summary>
    ///   Создаёт идентификатор семейства части табличной части штампа.
    /// </summary>
    /// <param name = "stampId">Семейство штампа (пустой контекст).</param>
    /// <param name = "tablePartId">Объект табличной части с номером части.</param>
    /// <param name = "viewId">Вид листа.</param>
    /// <exception cref = "AssertionFailedException">
    ///   Контекст семейства штампа не пуст.
    /// </exception>
    public static FamilyId CreateFamilyIdByTableStampPart(FamilyId stampId, RepositoryObjectId tablePartId, ViewId viewId)
    {
        Guard.ThrowIf.Invariant.Failed(stampId.IsContextEmpty, "Stamp family context must be empty");

        var withMarker = stampId.AppendToTop(ObjectByTableStampPartContextId);
        var withTablePart = withMarker.AppendToTop(CreateMarkerContextId(tablePartId));
        return withTablePart.AppendToTop(viewId.ToContextId());
    }

    /// <returns>
    ///   true, если семейство является частью табличной части штампа, иначе false.
    /// </returns>
    public static Boolean IsFamilyByTableStampPart(FamilyId familyId)
    {
        var context = familyId.ContextId;
        if (context.IsEmpty()) return false;

        return context.GetTailContextId() == FamiliesByTemplateIdsProvider.FamilyByTableStampPartId;
    }

    static InstanceContextId CreateMarkerContextId(RepositoryObjectId id)
    {
        var path = new ContextPath(new[] { id });
        return InstanceContextId.FromPath(ref path);
    }
}
