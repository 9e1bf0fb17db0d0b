/*
 * Makes sure every value of the Layer enum exists in a CAD database by asking the shared
 * layer-to-object-id converter to get or create each one in turn. One instance serves a whole
 * project lifetime scope.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using System;

namespace Eldeza.CadViewEntities.Layers
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    [NanoClass(
        Accessibility.Internal,
        StaticModifier.NotStatic,
        SealedModifier.Sealed)]
    internal sealed class ConcurrentEldezaLayersCreator : IConcurrentEldezaLayersCreator
    {
        private readonly IConcurrentLayerToObjectIdConverter _layerToObjectIdConverter;

        public ConcurrentEldezaLayersCreator(IConcurrentLayerToObjectIdConverter layerToObjectIdConverter)
        {
            Guard.ThrowIf.Argument.IsNull(layerToObjectIdConverter);
            _layerToObjectIdConverter = layerToObjectIdConverter;
        }

        public void CreateAllLayers(OpenCadObjectService openCadObjectService, CadDatabaseCookie database, bool is2DDocument)
        {
            Guard.ThrowIf.Argument.IsNull(database);

            // Enum.GetValues walks every declared Layer value, so a new enum member is also
            // created here with no other change, and the is2DDocument flag is passed unchanged to
            // each call.
            foreach (var layer in Enum.GetValues<Layer>())
            {
                _layerToObjectIdConverter.GetOrCreate(openCadObjectService, database, layer, is2DDocument);
            }
        }
    }
}
