using Eldeza.DataEnum;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.Localization;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Origin of a custom option; stored numbers must stay fixed for saved data.
/// </summary>
[DataEnum("{44A4077A-770D-4813-BDBF-B747E1BE2BEB}")]
public enum CustomOptionType
{
    /// <summary>
    /// Option from user
    /// </summary>
    [DataEnumConstantName(0)]
    [LocalizeEnumMember("CreatedByUserOptions")]
    FromUser,

    /// <summary>
    /// Option from IFC
    /// </summary>
    [DataEnumConstantName(1)]
    [LocalizeEnumMember("IFCOptions")]
    FromIFC,

    /// <summary>
    /// Option from parametric graphic
    /// </summary>
    [DataEnumConstantName(2)]
    [LocalizeEnumMember("ParametricGraphicOptions")]
    FromParametricGraphic,

    /// <summary>
    /// Options created by publishing an exchange model (Eldeza.Api.CollaborationRepository); they are only imported, not edited by the user.
    /// </summary>
    [DataEnumConstantName(3)]
    [LocalizeEnumMember("ImportOnlyOptions")]
    ImportOnly
}
