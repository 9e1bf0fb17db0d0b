using Eldeza.CadViewEntities.EntityTraitsConverters;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewEntities;

/// <summary>
/// Пустая реализация стилей.
/// </summary>
public sealed class DummyGiSubEntityTraits : IGiSubEntityTraits
{
    /// <summary>
    /// Пустые стили отрисовки.
    /// </summary>
    private readonly IEditableGiSubEntityTraits _dummyTraits = new GiSubEntityTraitsCollector();

    /// <inheritdoc cref="IGiSubEntityTraits.NewTraits"/>
    public GiSubEntityTraitsCookie NewTraits() =>
        new(new Prisarix.CadInterop.Objects.Primitives.GiSubEntityTraitsCookie(_dummyTraits), DummyLineTypeToObjectIdConverter.Instance);
}
