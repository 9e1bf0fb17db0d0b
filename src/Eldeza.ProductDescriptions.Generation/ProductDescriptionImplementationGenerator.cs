/*
 * Configures the shared generator for declarations marked with ProductDescriptionAttribute. The
 * emitted classes derive from ProductDescriptionBase and take a RepositoryObjectId first. They
 * register a ProductDescriptionInfo, and their equality starts by comparing Id.
 */
namespace Eldeza.ProductDescriptions.Generation
{
    [Microsoft.CodeAnalysis.Generator]
    // ReSharper disable once RedundantNameQualifier
    public sealed class ProductDescriptionImplementationGenerator : DescriptionImplementationGeneratorBase
    {
        protected override string TargetAttributeName => "ProductDescriptionAttribute";
        protected override string TargetBaseInterfaceName => "IProductDescription";
        protected override string ConstructorBaseDeclarations => "RepositoryObjectId id";
        protected override string ConstructorBaseParameters => "id";
        protected override string BaseClassName => "ProductDescriptionBase";
        protected override string DescriptionInfoClassName => "ProductDescriptionInfo";
        /// <summary>
        /// Id here is expected to be a member of the generated class or its base, because it is
        /// used in an expression inside the emitted Equals.
        /// </summary>
        protected override string EqualityCheckingBaseImplementation => "Id.Equals(other.Id)";
    }
}
