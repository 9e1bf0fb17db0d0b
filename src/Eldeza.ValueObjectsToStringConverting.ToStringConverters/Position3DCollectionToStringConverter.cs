/*
 * Joins the text of each 3D position with "; " by reusing the single-position converter. An empty
 * list yields an empty string, and the guard rejects a null list.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class Position3DCollectionToStringConverter
    : ToStringConverter<IReadOnlyList<Position3D>>
{
    /// <summary>
    /// This converter is created directly rather than resolved from the container. Each call boxes
    /// the position and passes through the base class cast.
    /// </summary>
    private readonly Position3DToStringConverter _position3DConverter = new Position3DToStringConverter();

    protected override string ConvertInner(IReadOnlyList<Position3D> positionCollection)
    {
        Guard.ThrowIf.Argument.IsNull(positionCollection, nameof(positionCollection));

        return string.Join("; ", positionCollection.Select(p => _position3DConverter.Convert(p)));
    }
}
