/*
 * Handles ResetPropertiesForFamiliesByTemplateCommand by supplying the three reset hooks that
 * ConcurrentResetFamiliesByTemplateCommandHandler declares, for leaders, graphic symbols and stamp
 * parts. Each hook hands its predefined family to the resetter injected for that model type. A
 * strategy type argument selects which properties are reset. Leaders are handled by template kind,
 * while graphic symbols and stamp parts each use a single full-reset strategy. One instance is
 * shared per matching project lifetime scope.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Families;
using Eldeza.Editor.Basic.Reactors.FamilyPropertiesReset;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.Guard;

namespace Eldeza.Editor.Basic.Reactors.Families
{
	[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
	internal sealed class ConcurrentResetPropertiesForFamiliesByTemplateCommandHandler :
		ConcurrentResetFamiliesByTemplateCommandHandler<ResetPropertiesForFamiliesByTemplateCommand>
	{
		private readonly IConcurrentFamilyPropertiesResetter<ILeaderBase> _leaderPropertiesResetter;

		private readonly IConcurrentFamilyPropertiesResetter<IGraphicSymbol> _graphicSymbolPropertiesResetter;

		private readonly IConcurrentFamilyPropertiesResetter<IStamp> _stampPartPropertiesResetter;

		public ConcurrentResetPropertiesForFamiliesByTemplateCommandHandler(IConcurrentRepository repository,
			IConcurrentFamilyPropertiesResetter<ILeaderBase> leaderPropertiesResetter,
		    IConcurrentFamilyPropertiesResetter<IGraphicSymbol> graphicSymbolPropertiesResetter, IConcurrentFamilyPropertiesResetter<IStamp> stampPartPropertiesResetter) :
			base(repository)
		{
			// base(repository) runs before this body, so the base constructor has already received
			// the repository when this guard checks it for null.
			Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
			Guard.ThrowIf.Argument.IsNull(leaderPropertiesResetter, nameof(leaderPropertiesResetter));
			Guard.ThrowIf.Argument.IsNull(graphicSymbolPropertiesResetter, nameof(graphicSymbolPropertiesResetter));
			Guard.ThrowIf.Argument.IsNull(stampPartPropertiesResetter, nameof(stampPartPropertiesResetter));

			_leaderPropertiesResetter = leaderPropertiesResetter;
			_graphicSymbolPropertiesResetter = graphicSymbolPropertiesResetter;
			_stampPartPropertiesResetter = stampPartPropertiesResetter;
		}

		/// <summary>
		/// The template kind comes from the leader family's Id alone, through
		/// FamilyByTemplateIdProvider; no other field of the family is consulted.
		/// </summary>
		protected override void ResetTemplatedLeader(PredefinedFamily<ILeaderBase> leaderFamily)
		{
			void ResetLeaderBasedOnCustomTemplate()
			{
				_leaderPropertiesResetter
					.ResetProperties<ILeaderFullResetStrategy>(leaderFamily);
			}

			void ResetLeaderBasedOnStandardTemplate()
			{
				_leaderPropertiesResetter
					.ResetProperties<ILeaderFullExceptPositionAndBindingResetStrategy>(leaderFamily);
			}

			var leaderId = leaderFamily.Id;

			// The view-template test runs first, so an id satisfying both tests would get the full
			// reset that includes position and binding.
			if (FamilyByTemplateIdProvider.IsFamilyByViewTemplate(leaderId))
			{
				ResetLeaderBasedOnCustomTemplate();
			}
			else if (FamilyByTemplateIdProvider.IsFamilyByLeaderTemplate(leaderId))
			{
				// Leader-template families use the strategy that leaves position and binding
				// untouched and resets everything else.
				ResetLeaderBasedOnStandardTemplate();
			}
			else
			{
				// For any other kind the leader is not reset; the kind is included in the
				// InvalidOperationException message for diagnosis.
				var unexpectedTemplateKind = FamilyByTemplateIdProvider.GetTemplateKind(leaderId);
				Guard.ThrowHelper.ThrowInvalidOperationException($"Unexpected template kind: {unexpectedTemplateKind}");
			}
		}

		protected override void ResetTemplatedGraphicSymbol(PredefinedFamily<IGraphicSymbol> graphicSymbolFamily)
		{
			// Graphic symbols get no template-kind check; each one passed here is reset with the
			// full strategy.
			_graphicSymbolPropertiesResetter
				.ResetProperties<IGraphicSymbolFullResetStrategy>(graphicSymbolFamily);
		}

		protected override void ResetStampPart(PredefinedFamily<IStamp> stampPartFamily)
		{
			// Stamp parts likewise use one full-reset strategy with no branching on template kind.
			_stampPartPropertiesResetter
				.ResetProperties<IStampPartFullResetStrategy>(stampPartFamily);
		}
	}

}
