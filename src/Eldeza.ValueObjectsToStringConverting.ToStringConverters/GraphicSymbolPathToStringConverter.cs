/*
 * Formats a GraphicSymbolPath as its Filename property.
 */
using Eldeza.CommonValueObjects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class GraphicSymbolPathToStringConverter : ToStringConverter<GraphicSymbolPath>
{
    protected override string ConvertInner(GraphicSymbolPath graphicSymbolPath)
    {
        // The null check comes before Filename is read; no unit or localized label is added.
        Guard.ThrowIf.Argument.IsNull(graphicSymbolPath);
        return graphicSymbolPath.Filename;
    }
}
