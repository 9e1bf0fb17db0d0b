/*
 * Declares a custom family facade for manufacturer data: a code and a manufacturer name, both
 * nullable strings, each identified by its own GUID rather than by a name.
 */
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.BasicData.Specification
{
    [CustomFamilyFacade("4b6e2d63-f271-4c68-b62f-86ad14ac4021")]
    public interface IProductManufacturer : ICustomFamilyFacade
    {
        /// <summary>
        /// Код.
        /// </summary>
        [CustomFamilyProperty("2dad7291-42ac-47f3-8e01-b59472773bcf")]
        string? Code { get; }

        /// <summary>
        /// Производитель.
        /// </summary>
        [CustomFamilyProperty("ba5ef6fe-aedf-42a1-aaf6-fa91cd8719f0")]
        string? Manufacturer { get; }
    }
}
