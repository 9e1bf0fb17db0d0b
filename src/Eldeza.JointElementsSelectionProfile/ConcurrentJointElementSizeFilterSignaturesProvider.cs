/*
 * Turns a selection-profile joint element type into the list of size-filter signatures for its
 * connections. The element type's facade id is resolved to a family type, and the connection
 * points provider supplies that type's connection point tags. Only the trunk start and end points
 * produce signatures. Each trunk point gets four signatures, pairing its tag with the field id and
 * operator of the shared lower and upper width and height bounds held by the predefined properties
 * provider.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EquipmentConnectionPoints;
using Eldeza.HVAC.ValueObjects;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common;

namespace Eldeza.JointElementsSelectionProfile;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentJointElementSizeFilterSignaturesProvider : IConcurrentJointElementSizeFilterSignaturesProvider
{
    /// <summary>
    /// Four bounds per trunk point times two trunk point tags gives an expected eight signatures,
    /// which is used only to size the builder.
    /// </summary>
    private const int SizeBoundsCount  = 4;
    private const int TrunkPointsCount = 2;

    private readonly IConcurrentFamilyFacadeSchema _facadeSchema;
    private readonly IConcurrentEquipmentConnectionPointsProvider _connectionPointsProvider;
    private readonly IConcurrentJointElementsPredefinedPropertiesProvider _predefinedProperties;
    
    public ConcurrentJointElementSizeFilterSignaturesProvider(IConcurrentFamilyFacadeSchema facadeSchema, 
                                                              IConcurrentEquipmentConnectionPointsProvider connectionPointsProvider,
                                                              IConcurrentJointElementsPredefinedPropertiesProvider predefinedProperties)
    {
        Guard.ThrowIf.Argument.IsNull(facadeSchema);
        Guard.ThrowIf.Argument.IsNull(connectionPointsProvider);
        Guard.ThrowIf.Argument.IsNull(predefinedProperties);

        _facadeSchema = facadeSchema;
        _connectionPointsProvider = connectionPointsProvider;
        _predefinedProperties = predefinedProperties;
    }

    public ConstantList<JointElementConnectionSizeFilterSignature> GetSizeFilterSignaturesOrThrow(SelectionProfileJointElementType elementType)
    {
        // Rejects a default-constructed element type before its facade id is read.
        Guard.ThrowIf.Argument.IsStructNotInitialized(elementType.IsValid);

        var type = _facadeSchema.GetTypeByFamilyId(elementType.EquipmentFacadeId);
            
        var connectionPoints = _connectionPointsProvider.GetConnectionPointTagsOrThrow(type);
        var counter = ConstantList.CreateBuilder<JointElementConnectionSizeFilterSignature>(SizeBoundsCount * TrunkPointsCount);

        foreach (var connectionPoint in connectionPoints)
        {
            // Non-trunk points add nothing, so a type with no trunk points yields an empty list.
            if (IsTrunkPoint(connectionPoint))
            {
                // Each point's entries are added in a fixed order: min width, max width, min
                // height, max height.
                counter.Add(ToSignature(connectionPoint, _predefinedProperties.MinWidth));
                counter.Add(ToSignature(connectionPoint, _predefinedProperties.MaxWidth));
                counter.Add(ToSignature(connectionPoint, _predefinedProperties.MinHeight));
                counter.Add(ToSignature(connectionPoint, _predefinedProperties.MaxHeight));
            }
        }
        
        return counter.MoveToConstant();
    }
        
    private static bool IsTrunkPoint(ConnectionPointTag connectionPointTag)
    {
        return connectionPointTag == ConnectionPointTag.TrunkStartPoint || connectionPointTag == ConnectionPointTag.TrunkEndPoint;
    }

    /// <summary>
    /// Keeps only the field id and operator of the bound, tagged with the connection point it
    /// applies to.
    /// </summary>
    private static JointElementConnectionSizeFilterSignature ToSignature(ConnectionPointTag connectionPointTag, JointElementConnectionSizeBound bound)
    {
        return new JointElementConnectionSizeFilterSignature(connectionPointTag, bound.FieldId, bound.Operator);
    }

}
