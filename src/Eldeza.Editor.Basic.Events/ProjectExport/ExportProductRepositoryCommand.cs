/*
 * Fallible request to export one product into the external repository described by an
 * ExternalWriteAccessRepositoryDescriptor. It produces no output.
 */
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Guard;


namespace Eldeza.Editor.Basic.Events.ProjectExport
{
    public sealed class ExportProductRepositoryCommand : IFallibleRepositoryCommand<EmptyOutput>
    {
        public ExportProductRepositoryCommand(
            ExternalWriteAccessRepositoryDescriptor repositoryDescriptor,
            ProductId exportedProductId)
        {
            // The descriptor must be non-null; the exported ProductId is stored without a check.
            Guard.ThrowIf.Argument.IsNull(repositoryDescriptor);

            this.ExportedProductId = exportedProductId;
            this.RepositoryDescriptor = repositoryDescriptor;
        }

        public string Name => Strings.ExportComponentToProjectCommand;
        public ProductId ExportedProductId { get; }
        public ExternalWriteAccessRepositoryDescriptor RepositoryDescriptor { get; }
    }
}
