using Eldeza.Core.Container;
using Prisarix.Collections.WriteProtected.Constant.List;
using System.Reflection;

namespace Eldeza.Api.Repository;

/// <summary>
/// Провайдер типов, собранный из фиксированного списка сборок.
/// </summary>
internal sealed class RegisteredTypesProvider : EldezaTypesProviderBase
{
    /// <summary>
    /// Создаёт провайдер из сборок, перечисленных в <see cref="CollectAssemblies"/>.
    /// </summary>
    public RegisteredTypesProvider() : base(CollectAssemblies())
    { }

    private static ConstantList<Assembly> CollectAssemblies()
    {
        // The builder starts with room for sixteen entries, which is the number of assemblies
        // added below.
        var assemblies = ConstantList.CreateBuilder<Assembly>(16);
        // Each type only serves as an anchor for its assembly; adding an assembly means adding a
        // type from it here.
        assemblies.Add(typeof(Eldeza.Collaboration.Serialization.OperationSerializers.ClearInstanceValueOperationSerializer).Assembly);
        assemblies.Add(typeof(Eldeza.ExpressionEvaluator.CommonFunctions.AbsFunction).Assembly);     // Eldeza.ExpressionEvaluator.CommonFunctions
        assemblies.Add(typeof(Eldeza.HVAC.ValueObjects.ConnectionPointTag).Assembly);                // Eldeza.HVAC.ValueObjects
        assemblies.Add(typeof(Eldeza.ModelsRepository.BasicData.Documentation.ChangeEntryKind).Assembly); // Eldeza.ModelsRepository.BasicData
        assemblies.Add(typeof(Eldeza.ModelsRepository.DataProvider.AbsenceFamilyLocation).Assembly);             // Eldeza.ModelsRepository.DataProvider
        assemblies.Add(typeof(Eldeza.ModelsRepository.FamilyInitializers.AxisInitializer).Assembly);              // FamilyInitializers
        assemblies.Add(typeof(Eldeza.ModelsRepository.IfcMapping.IIfcMappingClassTranslationRuleFacade).Assembly); // IfcMapping
        assemblies.Add(typeof(Eldeza.ModelsRepository.Implementation.FamilyFacades.SerializedAsDifferentTypePropertyConverters.FamilyIdAsInstanceIdPropertyConverter).Assembly); // Eldeza.ModelsRepository.Implementation
        assemblies.Add(typeof(Eldeza.ModelsRepository.Objects.Implementation.Products.Configuration).Assembly); // Objects.Implementation
        assemblies.Add(typeof(Eldeza.ModelsRepository.PredefinedFamilies.IUserDefinedCustomFamilyFacade).Assembly); // PredefinedFamilies
        assemblies.Add(typeof(Eldeza.ModelsRepository.VentilationData.IAirDistributorEquipment).Assembly); // VentilationData
        assemblies.Add(typeof(Eldeza.ObjectsClassification.Classification).Assembly);                // Eldeza.ObjectsClassification
        assemblies.Add(typeof(Eldeza.ViewDocuments.Implementation.ProductSpaceDwgView).Assembly);   // Eldeza.ViewDocuments.Implementation
        // The list becomes immutable once built, so the provider's set of assemblies cannot change
        // later. Anchors that stand in one assembly (this build joins their folders into one)
        // list it once, so its types are not listed twice.
        return assemblies.MoveToConstant().AsEnumerable().Distinct().ToConstantList();
    }
}
