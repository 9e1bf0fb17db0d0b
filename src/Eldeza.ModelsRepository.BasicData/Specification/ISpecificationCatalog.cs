/*
 * Declares a custom family facade that places a product in a specification, with its chapter as a
 * custom enum value and a nullable free-text description, each keyed by a property GUID.
 */
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.BasicData.Specification
{
    [CustomFamilyFacade("3a065325-08ff-4f7c-9c82-cacd8a8530c6")]
    public interface ISpecificationCatalog : ICustomFamilyFacade
    {
        /// <summary>
        /// Раздел спецификации.
        /// </summary>
        [CustomFamilyProperty("098c0302-e396-45d2-85fc-acdaaeaf3d36")]
        CommonValueObjects.CustomEnumValue SpecificationChapter { get; }

        /// <summary>
        /// Описание.
        /// </summary>
        [CustomFamilyProperty("cf179ad8-73b6-4374-aaf8-0fb2ef58428b")]
        string? Description { get; }

    }
}
