/*
 * Pairs an axial joint element with the id of the product instance created for it. The element
 * must not be null; the id is stored without any check.
 */
using JetBrains.Annotations;
using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Geometry.Axes;

namespace Eldeza.ServerUtils.Trace;

public sealed class InsertedAxialJointElement
{
    public InsertedAxialJointElement(AxialJointElement axialJointElement, ProductInstanceId productInstanceId)
    {
        axialJointElement.ThrowIfNull();

        AxialJointElement = axialJointElement;
        InstanceId = productInstanceId;
    }

    [PublicAPI]
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public AxialJointElement AxialJointElement { get; }

    public ProductInstanceId InstanceId { get; }
}
