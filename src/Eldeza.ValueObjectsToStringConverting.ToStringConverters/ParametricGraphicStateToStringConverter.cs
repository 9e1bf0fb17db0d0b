/*
 * Renders any parametric graphic state as the same localized label from the resource strings. The
 * state's contents are never read, so all states display identically.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.Resources;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ParametricGraphicStateToStringConverter
    : ToStringConverter<ParametricGraphicState>
{
    protected override string ConvertInner(ParametricGraphicState state)
        => Strings.ParametricGraphicState;
}
