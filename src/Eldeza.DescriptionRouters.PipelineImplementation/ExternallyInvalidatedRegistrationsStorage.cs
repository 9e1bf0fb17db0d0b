/*
 * Collects the registrations whose notifier reported a predicate change and lets one consumer
 * drain them in batches. Each notifier subscribed through AddRegistration appends its registration
 * under the shared lock and then raises OnRegistrationInvalidated. A listener of that event is
 * expected to call GetAndClearChangedRegistrations, which hands over the accumulated list and
 * starts a new one.
 */
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.Pipeline;
using Eldeza.Pipeline.Building;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;

namespace Eldeza.DescriptionRouters.PipelineImplementation;

internal sealed class ExternallyInvalidatedRegistrationsStorage : IExternallyInvalidatedRegistrationsStorage
{
    private readonly object _syncRoot = new object();
    private List<IRegistration> _lastChangedRegistration = new List<IRegistration>();

    public event EventHandler<EventArgs>? OnRegistrationInvalidated;

    /// <summary>
    /// <inheritdoc cref="IExternallyInvalidatedRegistrationsStorage.GetAndClearChangedRegistrations"/>
    /// </summary>
    public ReadOnlyList<IRegistration> GetAndClearChangedRegistrations()
    {
        lock (_syncRoot)
        {
            // The list is swapped rather than cleared, so the returned instance is never touched
            // by later additions. A registration changed twice before draining appears twice.
            var registrations = _lastChangedRegistration;
            _lastChangedRegistration = new List<IRegistration>();

            return registrations;
        }
    }

    /// <summary>
    /// <inheritdoc cref="IExternallyInvalidatedRegistrationsStorage.AddRegistration{TInput, TOutput}(IRegistration{IConcurrentCalculationBlock{TInput, TOutput}, TInput, TOutput}, IDescriptionNotifier{TInput})"/>
    /// </summary>
    public void AddRegistration<TInput, TOutput>(
        IRegistration<IConcurrentCalculationBlock<TInput, TOutput>, TInput, TOutput> registration,
        IDescriptionNotifier<TInput> notifier)
    {
        ThrowIf.Argument.IsNull(notifier);
        ThrowIf.Argument.IsNull(registration);

        notifier.PredicateChanged += (sender, _) =>
        {
            lock (_syncRoot)
            {
                // сохраняем регистрацию
                _lastChangedRegistration.Add(registration);
            }

            // Raised after the lock is released, so a handler that drains the list already sees
            // this entry.
            OnRegistrationInvalidated?.Invoke(sender, EventArgs.Empty);
        };
    }
}
