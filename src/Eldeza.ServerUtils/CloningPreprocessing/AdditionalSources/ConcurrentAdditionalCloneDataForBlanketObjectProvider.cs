/*
 * Supplies extra clone data for blanket-object families when three checks pass: the hidden
 * object's top product instance exists, the source and target views are the same, and the family's
 * template kind is Concrete. In that case it returns the family itself as a clone source that
 * depends on that instance, plus any instance values created from the template family. Any failed
 * check yields empty data.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.ValueObjects.Common;
using System;
using System.Collections.Generic;

namespace Eldeza.ServerUtils.CloningPreprocessing.AdditionalSources
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentAdditionalCloneDataForBlanketObjectProvider : IConcurrentAdditionalCloneDataForPredefinedFamilyProvider
    {
        public Type FamilyBaseType => typeof(IBlanketObject);

        public AdditionalCloneData Provide(
            IReadOnlyPredefinedFamily family,
            TransformationMatrix transformBy,
            ViewsCloningContext viewsCloningContext,
            IRepositoryReadAccess connection)
        {
            Guard.ThrowIf.Argument.IsNull(viewsCloningContext, nameof(viewsCloningContext));
            Guard.ThrowIf.Argument.IsNull(family, nameof(family));
            Guard.ThrowIf.Argument.IsNull(connection, nameof(connection));

            // The lookup uses the top instance id derived from HiddenObjectId; if no such instance
            // is in the repository, nothing extra is cloned.
            ProductInstanceId hiddenInstanceId = family.As<IBlanketObject>().HiddenObjectId;
            if (!connection.TryGetProductInstance(hiddenInstanceId.GetTopInstanceId(), out var hiddenInstance))
            {
                return AdditionalCloneData.Empty();
            }

            // This check runs after the repository lookup, so the hidden instance is fetched even
            // when the views differ.
            if (!viewsCloningContext.AreViewsSameAndNotNull)
            {
                return AdditionalCloneData.Empty();
            }

            var blanketObjectId = family.Id;

            // Any kind other than Concrete, such as Template or Instance, returns empty data.
            var templateKind = FamilyByTemplateIdProvider.GetTemplateKind(blanketObjectId);
            if (templateKind != FamilyByTemplateKind.Concrete)
            {
                return AdditionalCloneData.Empty();
            }

            var cloneSources = new AdditionalCloneSource(new CloneSourceWithTransformation(family, transformBy), hiddenInstance);
            return new AdditionalCloneData(new[] { cloneSources }, GetAdditionalInstanceValues(viewsCloningContext, hiddenInstance, blanketObjectId));
        }

        /// <summary>
        /// Iterator method: the template-family lookup runs only when the sequence is enumerated,
        /// and again on each enumeration, yielding at most one item paired with the hidden
        /// instance.
        /// </summary>
        private static IEnumerable<AdditionalInstanceValues> GetAdditionalInstanceValues(
            ViewsCloningContext viewsCloningContext,
            IReadOnlyProductInstance hiddenInstance,
            FamilyId blanketObjectId)
        {
            if (InstanceValuesToCloneFromTemplateFamilyCreator.TryCreateInstanceValuesToCloneFromTemplateFamily(
                viewsCloningContext, blanketObjectId, out var instanceValuesToCloneFromTemplateFamily))
            {
                yield return new AdditionalInstanceValues(
                    instanceValuesToCloneFromTemplateFamily, hiddenInstance);
            }
        }
    }
}
