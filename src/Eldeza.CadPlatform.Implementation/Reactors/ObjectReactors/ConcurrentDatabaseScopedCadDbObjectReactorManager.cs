/*
 * Specialises the object reactor manager for database-scoped reactors. It narrows the accepted
 * reactor list type and passes everything else to the base class unchanged.
 */
using System.Collections.Generic;
using Eldeza.CadPlatform.Reactors.ObjectReactors;

using Prisarix.CadInterop.Objects;

namespace Eldeza.CadPlatform.Implementation.Reactors.ObjectReactors;

internal sealed class ConcurrentDatabaseScopedCadDbObjectReactorManager<TObservedObject, TObservableObjectsProvider> :
	ConcurrentCadDbObjectReactorManager<TObservedObject, TObservableObjectsProvider>,
	IConcurrentDatabaseScopedDbObjectReactorManager
	where TObservedObject : class, ICadDbObjectReadOnly
	where TObservableObjectsProvider : IDbObjectReactorObservableObjectsProvider<TObservedObject>
{
	/// <summary>
	/// The typed list is passed to the base as
	/// IReadOnlyList&lt;IDbObjectReactor&lt;TObservedObject&gt;&gt;, which relies on IReadOnlyList
	/// being covariant.
	/// </summary>
	public ConcurrentDatabaseScopedCadDbObjectReactorManager(
		IConcurrentCadEnvironmentFactory                                                           cadEnvironmentFactory,
		IReadOnlyList<IRegisterableDatabaseScopedDbObjectReactor<TObservedObject, TObservableObjectsProvider>> objectReactors,
		TObservableObjectsProvider                                                                 observableObjectsProvider)
		: base(cadEnvironmentFactory, objectReactors, observableObjectsProvider)
	{
		// The base constructor runs before this body and has already checked these same three
		// arguments.
		Guard.ThrowIf.Argument.IsNull(cadEnvironmentFactory, nameof(cadEnvironmentFactory));
		Guard.ThrowIf.Argument.IsNull(objectReactors, nameof(objectReactors));
		Guard.ThrowIf.Argument.IsNull(observableObjectsProvider, nameof(observableObjectsProvider));
	}
}
