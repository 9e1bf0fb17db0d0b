/*
 * Maps each Layer enum value to the single layer settings object whose type matches the settings
 * type declared by that value's LayerAttribute. The map is built once at construction and kept,
 * together with the object id provider, for the class's other members.
 */
using System;
using System.Collections.Generic;
using Eldeza.CadPlatform;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.LayersSettings.DataModel.LayerSettings;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.CadViewEntities.Layers;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed partial class ConcurrentLayerToObjectIdConverter : IConcurrentLayerToObjectIdConverter, IConcurrentLayerNameProvider
{
    private readonly ConstantDictionary<Layer, IConcurrentLayerSettings> _layerMap;
    private readonly ILayerObjectIdProvider _layerObjectIdProvider;

    public ConcurrentLayerToObjectIdConverter(IReadOnlyList<IConcurrentLayerSettings> layersSettings, ILayerObjectIdProvider layerObjectIdProvider)
    {
        Guard.ThrowIf.Argument.IsNull(layersSettings);
        Guard.ThrowIf.Argument.IsNull(layerObjectIdProvider);

        _layerMap = BuildLayerMap(layersSettings.ToReadOnly());
        _layerObjectIdProvider = layerObjectIdProvider;
    }

    private static ConstantDictionary<Layer, IConcurrentLayerSettings> BuildLayerMap(ReadOnlyList<IConcurrentLayerSettings> layersSettings)
    {
        // Starts with capacity 0; the builder grows as each layer is added.
        ConstantDictionary<Layer, IConcurrentLayerSettings>.Builder builder = ConstantDictionary.CreateBuilder<Layer, IConcurrentLayerSettings>(0);
        foreach ((Layer layer, LayerAttribute attribute) in EnumUtils.GetValuesWithAttributeOrThrow<Layer, LayerAttribute>())
        {
            Type layerSettingsType = attribute.LayerSettingsType;
            // Single throws when no settings object, or more than one, is an instance of the
            // declared type, so construction fails unless each layer matches exactly one settings
            // object. IsInstanceOfType also matches subclasses of that type.
            IConcurrentLayerSettings layerSettings = layersSettings.Single(settings => layerSettingsType.IsInstanceOfType(settings));
            builder.Add(layer, layerSettings);
        }

        // Freezes the collected pairs into the constant dictionary stored in _layerMap.
        return builder.MoveToConstant();
    }
}
