/*
 * Adapts the CAD-side sub-entity traits to this namespace's IGiSubEntityTraits. Each NewTraits
 * call asks the wrapped traits for a new cookie and pairs it with the line-type converter given to
 * the constructor. The constructor rejects a null traits object or converter.
 */
using Eldeza.CadViewEntities.EntityTraitsConverters;
using Prisarix.CadInterop.Objects.Primitives;
using Color = Prisarix.CadInterop.Objects.Primitives.Color;
using IGiSubEntityTraits = Eldeza.CadViewEntities.IGiSubEntityTraits;

namespace Eldeza.CadViewEntities;

public sealed class GiSubEntityTraits : IGiSubEntityTraits
{
    private readonly Prisarix.CadInterop.Objects.Primitives.IGiSubEntityTraits _subEntityTraits;
    private readonly ILineTypeToObjectIdConverter _converter;

    public GiSubEntityTraits(Prisarix.CadInterop.Objects.Primitives.IGiSubEntityTraits subEntityTraits, ILineTypeToObjectIdConverter converter)
    {
        Guard.ThrowIf.Argument.IsNull(converter);
        Guard.ThrowIf.Argument.IsNull(subEntityTraits);
        _subEntityTraits = subEntityTraits;
        _converter = converter;
    }

    public GiSubEntityTraitsCookie NewTraits()
    {
        return new GiSubEntityTraitsCookie(_subEntityTraits.NewTraits(), _converter);
    }
}
