/*
 * Configures the shared generator for declarations marked with
 * ProductInstanceDescriptionAttribute. The emitted classes derive from
 * ProductInstanceDescriptionBase and take a ProductInstanceId as the first constructor argument.
 * They register an InstanceDescriptionInfo in the descriptions map and begin equality with an Id
 * comparison.
 */
namespace Eldeza.ProductDescriptions.Generation
{
    [Microsoft.CodeAnalysis.Generator]
    // ReSharper disable once RedundantNameQualifier
    public sealed class ProductInstanceDescriptionImplementationGenerator : DescriptionImplementationGeneratorBase
    {
        protected override string TargetAttributeName => "ProductInstanceDescriptionAttribute";
        protected override string TargetBaseInterfaceName => "IProductInstanceDescription";
        protected override string ConstructorBaseDeclarations => "ProductInstanceId id";
        protected override string ConstructorBaseParameters => "id";
        protected override string BaseClassName => "ProductInstanceDescriptionBase";
        protected override string DescriptionInfoClassName => "InstanceDescriptionInfo";
        protected override string EqualityCheckingBaseImplementation => "Id.Equals(other.Id)";
    }
}
