/*
 * Pairs a CAD sub-entity traits cookie with the line-type converter. As a ref struct it cannot be
 * boxed or stored in a field of a class. A null converter is rejected when it is built.
 */
using Eldeza.CadViewEntities.EntityTraitsConverters;
using Prisarix.CadInterop.Objects.Primitives;
using Color = Prisarix.CadInterop.Objects.Primitives.Color;
using IGiSubEntityTraits = Prisarix.CadInterop.Objects.Primitives.IGiSubEntityTraits;

namespace Eldeza.CadViewEntities;

public ref partial struct GiSubEntityTraitsCookie
{
    private readonly Prisarix.CadInterop.Objects.Primitives.GiSubEntityTraitsCookie _giSubEntityTraitsCookie;
    private readonly ILineTypeToObjectIdConverter _converter;

    internal GiSubEntityTraitsCookie(Prisarix.CadInterop.Objects.Primitives.GiSubEntityTraitsCookie giSubEntityTraitsCookie, ILineTypeToObjectIdConverter converter)
    {
        Guard.ThrowIf.Argument.IsNull(converter);
        _converter = converter;
        _giSubEntityTraitsCookie = giSubEntityTraitsCookie;
    }
}
