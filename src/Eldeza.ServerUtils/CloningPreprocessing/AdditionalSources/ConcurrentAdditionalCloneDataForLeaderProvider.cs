/*
 * Supplies extra clone data for leader families when the source and target views are the same and
 * the leader's bound product instance resolves to a top product instance. The template kind of the
 * leader's id picks the result: Concrete and Instance clone the leader itself, Template also
 * clones the matching template leader reference found in the source view, and Unknown gives
 * nothing. Every clone source uses the caller's transformation and has the top bound instance as
 * its dependency. Instance values come lazily from the leader's template family.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.ValueObjects.Common;
using System.Collections.Generic;
using System;

namespace Eldeza.ServerUtils.CloningPreprocessing.AdditionalSources
{
    /// <summary>
    /// Дополнительные данные для копии выноски
    /// </summary>
    /// <remarks>
    /// Копируются в зависимости от кинда выноски: 
    /// <code>
    /// switch (kind)
    /// {
    ///     // Unknown
    ///     case (FamilyByTemplateKind.Unknown): 
    ///         return; 
    /// 
    ///     // Concrete, Instance
    ///     case (FamilyByTemplateKind.Concrete): 
    ///     case (FamilyByTemplateKind.Instance): 
    ///       {
    ///          Копия выноски;
    ///          hiddenInstance;
    ///          
    ///          // Если сборка является информационной моделью:
    ///          InstanceValuesToClone { конкретная выноска, hiddenInstance }
    ///       } 
    ///     break; 
    /// 
    ///     // Template
    ///     case (FamilyByTemplateKind.Template): 
    ///       { 
    ///          Копия выноски;
    ///          Копия ссылки на выноску-шаблон;
    ///          hiddenInstance; 
    ///          
    ///          // Если сборка является информационной моделью
    ///          InstanceValuesToClone { выноска-шаблон, hiddenInstance }
    ///       } 
    ///     break; 
    /// }
    /// </code>
    /// </remarks>
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentAdditionalCloneDataForLeaderProvider : IConcurrentAdditionalCloneDataForPredefinedFamilyProvider
    {
        /// <summary>
        /// The predefined-family aggregator picks this provider when ILeaderBase is assignable from
        /// the family type.
        /// </summary>
        public Type FamilyBaseType => typeof(ILeaderBase);

        public AdditionalCloneData Provide(
            IReadOnlyPredefinedFamily family,
            TransformationMatrix transformBy,
            ViewsCloningContext viewsCloningContext,
            IRepositoryReadAccess connection)
        {
            Guard.ThrowIf.Argument.IsNull(viewsCloningContext, nameof(viewsCloningContext));
            Guard.ThrowIf.Argument.IsNull(family, nameof(family));
            Guard.ThrowIf.Argument.IsNull(connection, nameof(connection));

            // This check runs before the repository lookup, so a mismatched view pair never
            // touches the connection.
            if (!viewsCloningContext.AreViewsSameAndNotNull)
            {
                return AdditionalCloneData.Empty();
            }

            // The raw bound id is kept because the template branch compares it with each
            // reference's ProductInstanceId; only its top instance id is used for the lookup.
            var boundProductInstance = family.As<ILeaderBase>().IdOfBoundProductInstance;

            if (!connection.TryGetProductInstance(
                boundProductInstance.GetTopInstanceId(), out var topBoundProductInstance))
            {
                return AdditionalCloneData.Empty();
            }

            var leaderId = family.Id;

            // Any value outside the four listed kinds throws ArgumentOutOfRangeException rather
            // than returning empty data.
            var leaderKind = FamilyByTemplateIdProvider.GetTemplateKind(leaderId);
            return leaderKind switch
            {
                FamilyByTemplateKind.Unknown => AdditionalCloneData.Empty(),
                FamilyByTemplateKind.Template =>
                    GetAdditionalCloneDataForLeaderTemplate(
                        family,
                        viewsCloningContext,
                        transformBy,
                        boundProductInstance,
                        leaderId,
                        topBoundProductInstance),
                FamilyByTemplateKind.Concrete or FamilyByTemplateKind.Instance => new AdditionalCloneData(
                    new[]
                    {
                        new AdditionalCloneSource(new CloneSourceWithTransformation(family, transformBy), topBoundProductInstance),
                    },
                    GetAdditionalInstanceValues(
                        viewsCloningContext,
                        topBoundProductInstance,
                        leaderId)),
                _ => throw new ArgumentOutOfRangeException(nameof(leaderKind), "Invalid leader kind"),
            };
        }

        /// <summary>
        /// Needs the source view to find the reference; with no source view, or no matching
        /// reference, it returns empty data, so a template leader without its reference is not
        /// cloned at all.
        /// </summary>
        private static AdditionalCloneData GetAdditionalCloneDataForLeaderTemplate(
            IReadOnlyPredefinedFamily family,
            ViewsCloningContext viewsCloningContext,
            TransformationMatrix transformBy,
            ProductInstanceId boundProductInstance,
            FamilyId leaderId,
            IReadOnlyProductInstance topBoundProductInstance)
        {
            IReadOnlyProductView? sourceView = viewsCloningContext.SourceView;
            if (sourceView is null)
            {
                return AdditionalCloneData.Empty();
            }

            // A reference matches when it points to the same bound product instance and its
            // template leader has the same data object id as this leader; the first match wins and
            // later ones are ignored.
            foreach (var templateLeaderReference in sourceView.GetPredefinedFamilies<ITemplateLeaderReference>())
            {
                var facade = templateLeaderReference.Facade();
                if (facade.ProductInstanceId != boundProductInstance)
                {
                    continue;
                }

                // Only the DataObjectId parts are compared, not the full family ids.
                if (facade.TemplateLeaderId.DataObjectId != leaderId.DataObjectId)
                {
                    continue;
                }

                // The leader and the reference, taken as a repository object, get the same
                // transformation and the same dependency; instance values are keyed by the leader
                // id, not by the reference.
                return new AdditionalCloneData(
                    new[]
                    {
                        new AdditionalCloneSource(new CloneSourceWithTransformation(family, transformBy), topBoundProductInstance),
                        new AdditionalCloneSource(new CloneSourceWithTransformation(templateLeaderReference.AsRepositoryObject(), transformBy), topBoundProductInstance),
                    },
                    GetAdditionalInstanceValues(
                        viewsCloningContext,
                        topBoundProductInstance,
                        leaderId));
            }

            return AdditionalCloneData.Empty();
        }

        /// <summary>
        /// Deferred iterator, also used by the template branch: the template-family lookup runs on
        /// enumeration and yields at most one entry, paired with the top bound instance.
        /// </summary>
        private static IEnumerable<AdditionalInstanceValues> GetAdditionalInstanceValues(
            ViewsCloningContext viewsCloningContext,
            IReadOnlyProductInstance topBoundProductInstance,
            FamilyId leaderId)
        {
            if (InstanceValuesToCloneFromTemplateFamilyCreator.TryCreateInstanceValuesToCloneFromTemplateFamily(
                viewsCloningContext, leaderId, out var instanceValuesToCloneFromTemplateFamily))
            {
                yield return new AdditionalInstanceValues(
                    instanceValuesToCloneFromTemplateFamily, topBoundProductInstance);
            }
        }
    }
}
