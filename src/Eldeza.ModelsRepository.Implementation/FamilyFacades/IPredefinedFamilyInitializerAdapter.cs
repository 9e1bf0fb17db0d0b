using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

/// <summary>
/// Runs a predefined family's initializer on a newly created family.
/// </summary>
internal interface IPredefinedFamilyInitializerAdapter
{
    /// <summary>
    /// With <paramref name="fieldsToInitialize"/>, only those fields are initialized.
    /// </summary>
    void Initialize(IPredefinedFamily family, ISet<DataFieldId>? fieldsToInitialize = null);
}
