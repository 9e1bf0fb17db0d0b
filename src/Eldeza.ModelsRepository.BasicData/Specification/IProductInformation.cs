/*
 * Declares a custom family facade carrying product data for specifications: series, reference
 * document, unit of measure, product name and weight.
 */
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.BasicData.Specification
{
    /// <summary>
    /// Unlike predefined families, this facade and each of its properties are identified only by a
    /// GUID string, with no name or group; the unit of measure is a CustomEnumValue and the weight
    /// is a Prisarix Weight value object.
    /// </summary>
    [CustomFamilyFacade("e3d134e7-7fbd-4b2f-966c-51369281df9d")]
    public interface IProductInformation : ICustomFamilyFacade
    {
        /// <summary>
        /// Серия.
        /// </summary>
        [CustomFamilyProperty("b2610d92-5b26-4aac-86ae-86d614d053e3")]
        string? Series { get; }

        /// <summary>
        /// Ссылка на документ.
        /// </summary>
        [CustomFamilyProperty("224aceee-27d3-47c8-863a-c1cd28422d90")]
        string? ReferenceDocument { get; }

        /// <summary>
        /// Единица измерения.
        /// </summary>
        [CustomFamilyProperty("1c7c774f-db87-49b9-a74c-255ecb5c5448")]
        CommonValueObjects.CustomEnumValue MeasureUnit { get; }

        /// <summary>
        /// Наименование изделия.
        /// </summary>
        [CustomFamilyProperty("0e3966da-ba7d-485a-ad8c-15bcb4b66d78")]
        string? ProductName { get; }

        /// <summary>
        /// Масса.
        /// </summary>
        [CustomFamilyProperty("513211c8-01ca-474b-a7ae-2539da5f3164")]
        Prisarix.Common.ValueObjects.Common.Weight Weight { get; }
    }
}
