/*
 * Declares a disposable merged properties controller. Callers set the selection tuples to
 * calculate and invalidate cached parts by sets of instance, model or instance field ids.
 */
using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage
{
    public interface IConcurrentMergedObjectsPropertiesController
        : IDisposable
    {
        void SetObjectsToCalculate(IReadOnlySet<SelectionSetTuple> tuples);
        void InvalidateFamilyCompositions(IReadOnlySet<InstanceId> instanceIds);
        void InvalidateFamilyDescriptions(IReadOnlySet<ModelId> models);
        void InvalidatePropertyValues(IReadOnlySet<InstanceFieldId> instanceFieldIds);
    }
}
