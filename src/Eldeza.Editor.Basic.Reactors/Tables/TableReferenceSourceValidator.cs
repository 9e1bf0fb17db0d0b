/*
 * Decides whether a view can be the source of a table reference, returning true with a localized
 * message when it cannot. The id must resolve to a read-only table view, a table view profile
 * product must be found for that view, and that profile must have a captured template. The first
 * failing check sets the message.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Editor.Basic.Reactors.Resources;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.ProfileDataBuilding;
using Eldeza.ViewDocuments;

namespace Eldeza.Editor.Basic.Reactors.Tables
{
    internal static class TableReferenceSourceValidator
    {
        public static bool TryGetError(
            IRepositoryReadAccess readAccess,
            ViewId sourceViewId,
            [NotNullWhen(true)] out string? error)
        {
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
            if (!readAccess.TryGetProductView<IReadOnlyTableView>(sourceViewId, out var sourceView))
            {
                error = Strings.CannotAccessSourceView;
                return true;
            }

            if (!readAccess.TryGetTableViewProfileProduct(sourceView, out var profileProduct))
            {
                error = Strings.TableViewProfileNotFound;
                return true;
            }

            if (!profileProduct.HasCapturedTableTemplate())
            {
                error = Strings.TableTemplateNotCapturedInProfile;
                return true;
            }

            // A false result with a null error means all three checks passed.
            error = null;
            return false;
        }
    }
}
