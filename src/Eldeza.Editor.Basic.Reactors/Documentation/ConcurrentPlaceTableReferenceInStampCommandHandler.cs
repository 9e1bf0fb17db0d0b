/*
 * Places a reference to another view's table into a stamp. The referenced view, SourceViewId, must
 * pass two validators in turn, and the first error found rejects the command. After the base adds
 * the family, only SourceViewId is written as its source, and the documentation set id supplied by
 * the base is not used.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Documentation;
using Eldeza.Editor.Basic.Reactors.Tables;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.PredefinedFamilies;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Editor.Basic.Reactors.Documentation
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentPlaceTableReferenceInStampCommandHandler : //
        ConcurrentPlaceTableInStampCommandHandlerBase<ITableReferenceInStamp, PlaceTableReferenceInStampCommand>
    {
        public ConcurrentPlaceTableReferenceInStampCommandHandler(IConcurrentRepository repository) //
            : base(repository)
        {
            Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
        }

        /// <summary>
        /// Returns true when the source view cannot be used.
        /// </summary>
        protected override bool TryGetSourceError(PlaceTableReferenceInStampCommand command, IRepositoryReadAccess readAccess,
            [MaybeNullWhen(false)] out string error)
        {
            Guard.ThrowIf.Argument.IsNull(command, nameof(command));
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

            // TableReferenceSourceValidator runs first. PlaceOnSheetValidator is consulted only
            // when it finds no error, so error always holds the first message found.
            return TableReferenceSourceValidator.TryGetError(readAccess, command.SourceViewId, out error) || //
                PlaceOnSheetValidator.TryGetSourceError(readAccess, command.SourceViewId, out error);
        }

        /// <summary>
        /// Copies the command's SourceViewId onto the new table reference facade. The
        /// documentationSetId argument is ignored.
        /// </summary>
        protected override void SetSource(IFamilyFacadePropertiesSetter<ITableReferenceInStamp> table, PlaceTableReferenceInStampCommand command,
            ModelsRepository.DataProvider.ProductId documentationSetId)
        {
            Guard.ThrowIf.Argument.IsNull(table, nameof(table));
            Guard.ThrowIf.Argument.IsNull(command, nameof(command));

            table.SetProperty(facade => facade.SourceViewId, command.SourceViewId);
        }
    }
}
