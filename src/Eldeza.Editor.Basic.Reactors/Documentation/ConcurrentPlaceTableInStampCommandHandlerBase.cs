/*
 * Provides the shared flow for adding a table-like family into an existing stamp on a
 * documentation sheet. TryExecute is sealed and fixed in order: fetch the sheet, run the stamp
 * checks, run the subclass's source check, open the sheet's documentation set, add the new family
 * bound to the stamp, and let the subclass write its source. Subclasses only supply
 * TryGetSourceError and SetSource.
 */
using Eldeza.Editor.Basic.Events.Documentation;
using Eldeza.Editor.Basic.Reactors.Resources;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Eldeza.Editor.Basic.Reactors.Documentation
{
    internal abstract class ConcurrentPlaceTableInStampCommandHandlerBase<TTableInStamp, TCommand> :
        ConcurrentRollbackOnFailureCommandHandler<EmptyOutput, TCommand>
        where TTableInStamp : class, ITableInStamp
        where TCommand : PlaceTableInStampCommand
    {
        /// <summary>
        /// Returns true with a message to reject the command. It is only consulted after every
        /// stamp check has passed.
        /// </summary>
        protected abstract bool TryGetSourceError(TCommand command, IRepositoryReadAccess readAccess, [MaybeNullWhen(false)] out string error);

        /// <summary>
        /// Called after the new family exists and its StampId is set. documentationSetId is the id
        /// of the product that owns the sheet.
        /// </summary>
        protected abstract void SetSource(IFamilyFacadePropertiesSetter<TTableInStamp> table, TCommand command, ModelsRepository.DataProvider.ProductId documentationSetId);

        protected ConcurrentPlaceTableInStampCommandHandlerBase(IConcurrentRepository repository)
            : base(repository, TransactionDescription.PlaceTableInStamp)
        {
            Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
        }

        protected sealed override bool TryExecute(TCommand command, RepositoryWriteAccess writeAccess,
            out EmptyOutput output, [MaybeNullWhen(true)] out IReadOnlyList<string> errorMessages)
        {
            Guard.ThrowIf.Argument.IsNull(command, nameof(command));

            output = default;

            if (writeAccess.TryGetProductView(command.SheetId, out IProductView? sheet) == false)
            {
                errorMessages = new[] { Strings.CannotAccessProductView };
                return false;
            }

            // The short-circuiting || runs the source check only when the stamp checks pass. The
            // shared error variable carries whichever message was found first.
            if (TryGetStampError(sheet.AsReadOnly(), command.StampId, out string? error) || //
                TryGetSourceError(command, writeAccess.ReadAccess, out error))
            {
                errorMessages = new[] { error };
                return false;
            }

            // The set is opened with ObjectAccessStrategy.Available only after all validation
            // succeeds, and its id is passed to SetSource.
            if (writeAccess.TryGetProduct(command.SheetId.ModelId, out IProduct? documentationSet, ObjectAccessStrategy.Available) == false)
            {
                errorMessages = new[] { RepositoryCommands.Base.Resources.Strings.CannotAccessProduct };
                return false;
            }

            // StampId is written before SetSource so subclasses receive a facade already tied to
            // the target stamp.
            IFamilyFacadePropertiesSetter<TTableInStamp> table = sheet.AddPredefinedFamily<TTableInStamp>().EditableFacade()
                .SetProperty(facade => facade.StampId, command.StampId);

            SetSource(table, command, documentationSet.Id);

            errorMessages = null;

            return true;
        }

        /// <summary>
        /// Checks run in order, and the first failure supplies the message. The sheet must be a
        /// documentation sheet whose subtype allows several stamps. The stamp id must not be a
        /// table stamp part and must name a stamp on this sheet. That stamp's title block form must
        /// accept a table, and no table may already be placed in it.
        /// </summary>
        private static bool TryGetStampError(IReadOnlyProductView sheet, Eldeza.ModelsRepository.DataProvider.FamilyId stampId, [MaybeNullWhen(false)] out string error)
        {
            if (DocumentationSubtypeReader.TryRead<IDocumentationSheet>(sheet, out DocumentationSubtype sheetSubtype) == false ||
                SheetStampRules.AllowsSeveralStamps(sheetSubtype) == false)
            {
                error = Strings.TableCanBePlacedInStampOnlyOnDocument;
                return true;
            }

            if (FamilyByTemplateIdProvider.IsFamilyByTableStampPart(stampId))
            {
                error = Strings.TableCannotBePlacedInTablePartStamp;
                return true;
            }

            IStamp? stampInSheet = sheet.GetPredefinedFacades<IStamp>().FirstOrDefault(facade => facade.FamilyId == stampId);

            if (stampInSheet == null)
            {
                error = Strings.CannotAccessFamily;
                return true;
            }

            if (SheetStampRules.CanCarryTable(stampInSheet.TitleBlockForm) == false)
            {
                error = Strings.TableCannotBePlacedInTitleStamp;
                return true;
            }

            // The duplicate check scans every ITableInStamp facade on the sheet, whatever its
            // concrete kind. This allows at most one table per stamp across all handlers built on
            // this base.
            if (sheet.GetPredefinedFacades<ITableInStamp>().Any(table => table.StampId == stampId))
            {
                error = Strings.StampAlreadyContainsTable;
                return true;
            }

            error = null;
            return false;
        }
    }
}
