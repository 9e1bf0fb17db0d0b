/*
 * Replaces the table template stored on a product, as a write command run under a transaction
 * labelled for setting a table template. The product must exist and must carry either a table view
 * profile family or a documentation register template family. Otherwise the handler returns a
 * localized error without touching the product. When both checks pass, it calls
 * TableTemplateFamilies.Remove and then Write, using the template from the command.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Tables;
using Eldeza.Editor.Basic.Reactors.Resources;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;

namespace Eldeza.Editor.Basic.Reactors.Tables
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentSetTableTemplateCommandHandler :
        ConcurrentRollbackOnFailureCommandHandler<EmptyOutput, SetTableTemplateCommand>
    {
        public ConcurrentSetTableTemplateCommandHandler(IConcurrentRepository repository)
            : base(repository, new TransactionInfo(TransactionDescription.SettingTableTemplate, TransactionMode.Default))
        {
            Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
        }

        /// <inheritdoc />
        protected override bool TryExecute(
            SetTableTemplateCommand command,
            RepositoryWriteAccess writeAccess,
            out EmptyOutput output,
            [NotNullWhen(false)] out IReadOnlyList<string>? errorMessages)
        {
            Guard.ThrowIf.Argument.IsNull(command, nameof(command));
            output = default;
            errorMessages = null;
            // The missing-product message comes from the shared RepositoryCommands resources
            // rather than from this project's Strings.
            if (!writeAccess.TryGetProduct(command.TableViewProfileId, out var profileProduct))
            {
                errorMessages = new[] { RepositoryCommands.Base.Resources.Strings.CannotAccessProduct };
                return false;
            }

            // Either family kind is enough. A product that holds only a documentation register
            // template passes just as a table view profile does, and one with neither is rejected.
            if (!profileProduct.ContainsPredefinedFamilies<ITableViewProfile>()
                && !profileProduct.ContainsPredefinedFamilies<IDocumentationRegisterTemplate>())
            {
                errorMessages = new[] { Strings.ProductCannotHoldTableTemplate };
                return false;
            }

            // Remove is called before Write, so the product is stripped by Remove first and the
            // command's template is written afterwards, all inside the same transaction.
            TableTemplateFamilies.Remove(profileProduct);
            TableTemplateFamilies.Write(profileProduct, command.Template);

            return true;
        }
    }
}
