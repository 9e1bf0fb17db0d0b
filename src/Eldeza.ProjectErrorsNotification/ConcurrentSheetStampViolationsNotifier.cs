/*
 * Turns the project's sheet stamp check results into error notifications by giving the
 * incorrect-products notifier base class the violations and their message text.
 * GetIncorrectProducts flattens every check set into one dictionary keyed by sheet and violation
 * kind. GetMessage builds each message from a place phrase, chosen by the documentation subtype,
 * inside a template chosen by the kind.
 */
#nullable enable

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;

namespace Eldeza.ProjectErrorsNotification;

/// <summary>
/// Value equality of the record struct means two violations of the same kind on the same sheet map
/// to one key.
/// </summary>
readonly record struct SheetStampViolationKey(RepositoryObjectId SheetId, SheetStampViolationKind Kind);

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentSheetStampViolationsNotifier
	: ConcurrentIncorrectProductsNotifier<SheetStampViolationKey, SheetStampViolation, ProjectSheetStampChecksData>
{
	public ConcurrentSheetStampViolationsNotifier(IConcurrentClientRepository clientRepository,
		IConcurrentNotificationLog notificationLog)
		: base(clientRepository, notificationLog)
	{
		Guard.ThrowIf.Argument.IsNull(clientRepository, nameof(clientRepository));
		Guard.ThrowIf.Argument.IsNull(notificationLog, nameof(notificationLog));
	}

	protected override IReadOnlyDictionary<SheetStampViolationKey, SheetStampViolation> GetIncorrectProducts(
		IConcurrentClientRepository clientRepository)
	{
		Guard.ThrowIf.Argument.IsNull(clientRepository, nameof(clientRepository));

		var result = new Dictionary<SheetStampViolationKey, SheetStampViolation>();

		var projectSheetStampChecksData = clientRepository.GetProjectSheetStampChecksData();
		foreach (var projectSheetStampChecksDataSet in projectSheetStampChecksData.Sets)
		{
			// Sets for which TryGetData fails add nothing to the result.
			if (projectSheetStampChecksDataSet.TryGetData(out var sheetStampChecksData))
			{
				foreach (var violation in sheetStampChecksData.Violations)
				{
					var key = new SheetStampViolationKey(violation.SheetId.DataObjectId, violation.Kind);
					// Add throws on a repeated key, so each pair of sheet and kind must appear at
					// most once across all sets.
					result.Add(key, violation);
				}
			}
		}

		return result;
	}

	protected override string GetMessage(SheetStampViolation violation)
	{
		Guard.ThrowIf.Argument.IsNull(violation, nameof(violation));

		// The place phrase is built before the kind is checked, so an unknown subtype throws even
		// when the kind is known. Example: SeveralTitles on a MainSetDocument named X gives
		// SeveralTitlesNotAllowed(InMainSetDocument(X)). An unlisted kind throws
		// ArgumentOutOfRangeException.
		var place = GetPlace(violation);
		return violation.Kind switch
		{
			SheetStampViolationKind.SeveralStampsOnSingleStampSheet => Resources.Strings.SeveralStampsNotAllowed(place),
			SheetStampViolationKind.ContinuationOnSingleStampSheet => Resources.Strings.ContinuationStampNotAllowed(place),
			SheetStampViolationKind.TitleOnMainSetSheet => Resources.Strings.TitleNotAllowed(place),
			SheetStampViolationKind.SeveralMainStamps => Resources.Strings.SeveralMainStampsNotAllowed(place),
			SheetStampViolationKind.ContinuationWithoutMainStamp => Resources.Strings.ContinuationStampWithoutMainStampNotAllowed(place),
			SheetStampViolationKind.SeveralTitles => Resources.Strings.SeveralTitlesNotAllowed(place),
			SheetStampViolationKind.SeveralTablesInOneStamp => Resources.Strings.SeveralTablesInOneStampNotAllowed(place),
			SheetStampViolationKind.TitleStampWithTable => Resources.Strings.TableInTitleStampNotAllowed(place),
			SheetStampViolationKind.TableOverflowingStamp => Resources.Strings.TableOverflowsStamp(place),
			_ => throw new ArgumentOutOfRangeException(nameof(violation), violation.Kind, null),
		};
	}

	private static string GetPlace(SheetStampViolation violation)
	{
		// Each subtype wraps the violation name in its own phrase, and an unlisted subtype throws
		// ArgumentOutOfRangeException.
		return violation.Subtype switch
		{
			DocumentationSubtype.Generic => Resources.Strings.OnGenericSheet(violation.Name),
			DocumentationSubtype.MainSetSheet => Resources.Strings.OnMainSetSheet(violation.Name),
			DocumentationSubtype.MainSetDocument => Resources.Strings.InMainSetDocument(violation.Name),
			DocumentationSubtype.AttachedDocument => Resources.Strings.InAttachedDocument(violation.Name),
			_ => throw new ArgumentOutOfRangeException(nameof(violation), violation.Subtype, null),
		};
	}
}
