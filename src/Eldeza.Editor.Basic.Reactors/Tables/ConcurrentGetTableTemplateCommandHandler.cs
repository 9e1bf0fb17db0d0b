/*
 * Answers a read-only request for the table template of a table view profile. It looks up the
 * profile product through the read access that the base handler supplies, asks that product for
 * its captured template build input, and passes that input to the injected builder. Each failure
 * returns false with a one-item list of localized messages, so a caller gets either a built
 * template or an error, never a partial template.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Tables;
using Eldeza.Editor.Basic.Reactors.Resources;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.Connection;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.TableView.ProfileDataBuilding;

namespace Eldeza.Editor.Basic.Reactors.Tables
{
    /// <summary>
    /// One instance exists per project lifetime scope, so every read within that project goes
    /// through the same builder reference.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentGetTableTemplateCommandHandler : ConcurrentFallibleReadCommandHandler<TableTemplate, GetTableTemplateCommand>
    {
        private readonly IConcurrentTableTemplateBuilder _templateBuilder;

        public ConcurrentGetTableTemplateCommandHandler(
            IConcurrentRepository repository,
            IConcurrentTableTemplateBuilder templateBuilder)
            : base(repository)
        {
            Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
            Guard.ThrowIf.Argument.IsNull(templateBuilder, nameof(templateBuilder));
            _templateBuilder = templateBuilder;
        }

        /// <inheritdoc />
        protected override bool TryExecute(
            GetTableTemplateCommand command,
            IRepositoryReadAccess readAccess,
            [NotNullWhen(true)] out TableTemplate? output,
            [NotNullWhen(false)] out IReadOnlyList<string>? errorMessages)
        {
            Guard.ThrowIf.Argument.IsNull(command, nameof(command));
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
            // Both outs are reset first because every return path must assign them. On success
            // errorMessages stays null, and on failure output stays null, which matches the
            // NotNullWhen contracts.
            output = null;
            errorMessages = null;
            if (!readAccess.TryGetProduct(command.TableViewProfileId, out var profileProduct))
            {
                errorMessages = new[] { Strings.TableViewProfileNotFound };
                return false;
            }

            // A profile can exist without a captured template. This second check reports that case
            // with its own message, separate from a missing profile.
            if (!profileProduct.TryGetTableTemplateBuildInput(out var inputModel))
            {
                errorMessages = new[] { Strings.TableTemplateNotCapturedInProfile };
                return false;
            }

            output = _templateBuilder.Build(inputModel);
            return true;
        }
    }
}
