/*
 * Builds the field references that joint element selection uses: the series field of custom
 * product information, and the width and height fields of the predefined space connection point.
 * Each field id is paired with its facade's description id to form a family field id. Those ids
 * are wrapped as a series equality matching signature and as lower and upper bounds for width and
 * height. Everything is computed in the constructor, so the getters only return stored values.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Specification;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Services;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.JointElementsSelectionProfile;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentJointElementsPredefinedPropertiesProvider : IConcurrentJointElementsPredefinedPropertiesProvider
{
    /// <summary>
    /// Series matching compares for equality, and this operator is stored in the matching
    /// signature.
    /// </summary>
    private const ComparisonOperator SeriesMatchingOperator = ComparisonOperator.Equal;

    public ConcurrentJointElementsPredefinedPropertiesProvider(IConcurrentFamilyFacadeSchema facadeSchema,
                                                               IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider)
    {
        Guard.ThrowIf.Argument.IsNull(facadeSchema);
        Guard.ThrowIf.Argument.IsNull(fieldIdProvider);
        
        // Space connection point is a predefined facade, while product information is a custom
        // facade, so the two ids come from different schema lookups.
        var spaceConnectionPointFacadeId = facadeSchema.GetPredefinedFamilyDescriptionId<ISpaceConnectionPoint>();
        var productInformationFacadeId = facadeSchema.GetCustomFamilyDescriptionId<IProductInformation>();
        
        var spaceConnectionWidthId = fieldIdProvider.FromPredefinedFacade<ISpaceConnectionPoint, Length>(point => point.Width);
        var spaceConnectionHeightId = fieldIdProvider.FromPredefinedFacade<ISpaceConnectionPoint, Length>(point => point.Height);
        var seriesFieldId = fieldIdProvider.FromCustomFacade<IProductInformation, string>(info => info.Series);
        
        // A field id alone does not name its facade; pairing it with the facade id gives the
        // family field id that the signatures carry.
        var spaceConnectionWidthFamilyFieldId = ToFamilyFieldId(spaceConnectionPointFacadeId, spaceConnectionWidthId);
        var spaceConnectionHeightFamilyFieldId = ToFamilyFieldId(spaceConnectionPointFacadeId, spaceConnectionHeightId);
        var seriesFamilyFieldId = ToFamilyFieldId(productInformationFacadeId, seriesFieldId);

        SeriesMatchingConditionSignature = new JointElementMasterProductMatchingConditionSignature(seriesFamilyFieldId, SeriesMatchingOperator);
        // Width and height each get a lower and an upper bound over the same family field id.
        MinWidth = JointElementConnectionSizeBound.Lower(spaceConnectionWidthFamilyFieldId);
        MaxWidth = JointElementConnectionSizeBound.Upper(spaceConnectionWidthFamilyFieldId);
        MinHeight = JointElementConnectionSizeBound.Lower(spaceConnectionHeightFamilyFieldId);
        MaxHeight = JointElementConnectionSizeBound.Upper(spaceConnectionHeightFamilyFieldId);
    }

    public JointElementMasterProductMatchingConditionSignature SeriesMatchingConditionSignature { get; }
    public JointElementConnectionSizeBound MinWidth { get; }
    public JointElementConnectionSizeBound MaxWidth { get; }
    public JointElementConnectionSizeBound MinHeight { get; }
    public JointElementConnectionSizeBound MaxHeight { get; }
    
    private static FamilyFieldId ToFamilyFieldId(FamilyFacadeId facadeId, DataValueFieldId fieldId)
    {
        return new FamilyFieldId(facadeId, fieldId);
    }

}
