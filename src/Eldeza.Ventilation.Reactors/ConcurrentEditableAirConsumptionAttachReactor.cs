/*
 * Makes sure an IEditableAirConsumption part is attached to instances of any product that the
 * router reports as having air-distributor equipment, with one reactor per project lifetime scope.
 */
namespace Eldeza.Ventilation.Reactors;

using Bim.Descriptions;
using Core.Container.Attributes;
using Core.Container.LifetimeScopes;
using Descriptions;
using DescriptionRouters;
using DescriptionRouters.DescriptionRouters;
using ModelsRepository.PredefinedFamilies.FamiliesAttaching;
using ModelsRepository.VentilationData;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentEditableAirConsumptionAttachReactor : IConcurrentRepositoryDescriptionRouterSubscriber
{
    public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
    {
        Guard.ThrowIf.Argument.IsNull(router, nameof(router));
        router.ForProducts<IAnyProductDescription>()
            .ForInstances<IInstanceWithAirDistributorEquipment>()
            .Attach<IEditableAirConsumption>((_, attachable) =>
            {
                attachable.EnsureAttached();
            });
    }
}
