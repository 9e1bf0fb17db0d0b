/*
 * Narrows table-in-stamp placement to documentation registers. It never reports a source error, so
 * only the base class's stamp checks can reject the command. It records the owning documentation
 * set, found by the base from the sheet's model id, as the table's source.
 */
using Eldeza.Editor.Basic.Events.Documentation;
using Eldeza.Editor.Basic.Reactors.Resources;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.PredefinedFamilies;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Editor.Basic.Reactors.Documentation
{
    internal abstract class ConcurrentPlaceDocumentationRegisterInStampCommandHandlerBase<TRegisterInStamp, TCommand> :
        ConcurrentPlaceTableInStampCommandHandlerBase<TRegisterInStamp, TCommand>
        where TRegisterInStamp : class, IDocumentationRegisterInStamp
        where TCommand : PlaceTableInStampCommand
    {
        protected ConcurrentPlaceDocumentationRegisterInStampCommandHandlerBase(IConcurrentRepository repository) //
            : base(repository)
        {
            Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
        }

        /// <summary>
        /// Always returns false with a null error, so every register placement passes the source
        /// stage of the base's validation.
        /// </summary>
        protected sealed override bool TryGetSourceError(TCommand command, IRepositoryReadAccess readAccess,
            [MaybeNullWhen(false)] out string error)
        {
            error = null;
            return false;
        }

        /// <summary>
        /// Stores the RepositoryObjectId of the product id passed by the base into the new
        /// register's DocumentationSetId property. The command argument is not used here.
        /// </summary>
        protected sealed override void SetSource(IFamilyFacadePropertiesSetter<TRegisterInStamp> table, TCommand command,
            ModelsRepository.DataProvider.ProductId documentationSetId)
        {
            Guard.ThrowIf.Argument.IsNull(table, nameof(table));

            table.SetProperty(f => f.DocumentationSetId, documentationSetId.RepositoryObjectId);
        }
    }
}
