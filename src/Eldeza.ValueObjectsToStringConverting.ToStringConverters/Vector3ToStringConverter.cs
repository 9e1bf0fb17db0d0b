/*
 * Fills a localized vector template with X, Y and Z, each rounded to three decimals using the
 * current culture. No unit is attached, and a component that rounds to zero prints "0".
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ValueObjectsFormat.Resources;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class Vector3ToStringConverter
    : ToStringConverter<Vector3>
{
    protected override string ConvertInner(Vector3 vector3)
        => Strings.Vector3Values(
            string.Format("{0:0.###;-0.###;0}", vector3.X),
            string.Format("{0:0.###;-0.###;0}", vector3.Y),
            string.Format("{0:0.###;-0.###;0}", vector3.Z)
        );
}
