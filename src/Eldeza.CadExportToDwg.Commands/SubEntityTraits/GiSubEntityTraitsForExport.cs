/*
 * Collects the display traits of an exported element. A collector is the single store: it sits
 * beneath two wrapper layers, and NewTraits is served through those layers. The Color,
 * Transparency, LayerId, LineTypeId and LineWeight properties read the collector directly, so they
 * return whatever the wrappers stored in it.
 */
using IGiWorldDraw = Eldeza.CadViewEntities.IGiWorldDraw;
using IGiWorldGeometry = Eldeza.CadViewEntities.IGiWorldGeometry;
using IGiGeometry = Eldeza.CadViewEntities.IGiGeometry;
using IGiSubEntityTraits = Eldeza.CadViewEntities.IGiSubEntityTraits;
using GiSubEntityTraitsCookie = Eldeza.CadViewEntities.GiSubEntityTraitsCookie;
using MTextData = Eldeza.CadViewEntities.MTextData;
using GraphicController = Eldeza.CadViewEntities.GraphicController;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.EntityTraitsConverters;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadExportToDwg.Commands.SubEntityTraits;

/// <summary>
///     Коллектор свойств экспортируемого элемента.
/// </summary>
sealed class GiSubEntityTraitsForExport : IGiSubEntityTraitsForExport
{
    /// <summary>
    /// Shared store of trait values, kept as a field so that the getters can read it without going
    /// through the wrapper chain.
    /// </summary>
    readonly IEditableGiSubEntityTraits _editableGiSubEntityTraits;
    readonly Eldeza.CadViewEntities.IGiSubEntityTraits _subEntityTraits;

    /// <summary>
    ///     Конструктор.
    /// </summary>
    /// <param name="converter">Конвертирует тип линии для идентификатора вхождения линии в файле вида AutoCad.</param>
    public GiSubEntityTraitsForExport(ILineTypeToObjectIdConverter converter)
    {
        Guard.ThrowIf.Argument.IsNull(converter, nameof(converter));

        _editableGiSubEntityTraits = new GiSubEntityTraitsCollector();

        // Wraps the collector twice: first in the interop traits type, then in the view-entities
        // type together with the converter, which the constructor documentation says turns line
        // types into object ids.
        _subEntityTraits = new Eldeza.CadViewEntities.GiSubEntityTraits(
            new Prisarix.CadInterop.Objects.Primitives.GiSubEntityTraits(_editableGiSubEntityTraits),
            converter);
    }

    /// <see cref="Eldeza.CadViewEntities.IGiSubEntityTraits.NewTraits" />
    public GiSubEntityTraitsCookie NewTraits() => _subEntityTraits.NewTraits();

    /// <inheritdoc />
    public Color Color => _editableGiSubEntityTraits.Color;

    /// <inheritdoc />
    public Transparency Transparency => _editableGiSubEntityTraits.Transparency;

    /// <inheritdoc />
    public ObjectId LayerId => _editableGiSubEntityTraits.LayerId;

    /// <inheritdoc />
    public ObjectId LineTypeId => _editableGiSubEntityTraits.LineTypeId;

    /// <inheritdoc />
    public LineWeight LineWeight => _editableGiSubEntityTraits.LineWeight;
}
