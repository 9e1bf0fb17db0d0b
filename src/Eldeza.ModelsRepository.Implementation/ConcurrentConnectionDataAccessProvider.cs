/*
 * Builds per-connection data access objects. The constructor receives and null-checks seven shared
 * collaborators once. NewConnectionQueries then combines them with a given connection, the data
 * provider's type-definition and data schemas, and a cache flag into a new
 * RepositoryConnectionDataAccess. Every returned object shares the same collaborator instances;
 * only the connection, the schemas and the flag differ between calls.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProviderAccess;
using Eldeza.ModelsRepository.Implementation.Connection;
using Eldeza.ModelsRepository.Implementation.FamilyFacades;
using Eldeza.ModelsRepository.Implementation.ObjectsProperties;
using Eldeza.ModelsRepository.Implementation.ObjectsFactory;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.Implementation
{
	[InstancePerRequest(typeof(IApplicationLifetimeTag))]
	sealed class ConcurrentConnectionDataAccessProvider : IConcurrentConnectionDataAccessProvider
	{
		public ConcurrentConnectionDataAccessProvider(IObjectFactory objectFactory,
			IPropertyInstanceFactory propertyInstanceFactory,
			IConcurrentPropertyInstanceValueProvider propertyInstanceValueProvider,
			IConcurrentFamilyFacadesCreator familyFacadesCreator,
			IConcurrentFamilyFacadeSchema familyFacadeSchema,
			IConcurrentPropertyInstanceByAccessorProviderFactory propertyInstanceByAccessorProviderFactory,
			IFamilyHelper familyHelper)
		{
			// All seven dependencies are checked before any field is assigned, so a null argument
			// fails construction instead of surfacing later inside a
			// RepositoryConnectionDataAccess.
			Guard.ThrowIf.Argument.IsNull(propertyInstanceValueProvider);
			Guard.ThrowIf.Argument.IsNull(familyHelper);
			Guard.ThrowIf.Argument.IsNull(objectFactory);
			Guard.ThrowIf.Argument.IsNull(propertyInstanceFactory);
			Guard.ThrowIf.Argument.IsNull(propertyInstanceByAccessorProviderFactory);
			Guard.ThrowIf.Argument.IsNull(familyFacadesCreator);
			Guard.ThrowIf.Argument.IsNull(familyFacadeSchema);

			_objectFactory = objectFactory;
			_propertyInstanceFactory = propertyInstanceFactory;
			_propertyInstanceValueProvider = propertyInstanceValueProvider;
			_familyFacadesCreator = familyFacadesCreator;
			_familyFacadeSchema = familyFacadeSchema;
			_propertyInstanceByAccessorProviderFactory = propertyInstanceByAccessorProviderFactory;
			_familyHelper = familyHelper;
		}

		/// <summary>
		/// A new object is built on each call and nothing is kept here; cacheEnabled is passed
		/// through unchanged.
		/// </summary>
		public IRepositoryConnectionDataAccess NewConnectionQueries(IRepositoryConnection connection,
			IRepositoryDataProvider dataProvider, bool cacheEnabled)
		{
			// Both arguments are checked before dataProvider.TypeDefinitionSchema and DataSchema
			// are read, so a null provider raises the guard's argument error rather than a null
			// dereference.
			Guard.ThrowIf.Argument.IsNull(dataProvider);
			Guard.ThrowIf.Argument.IsNull(connection);

			return new RepositoryConnectionDataAccess(connection, dataProvider.TypeDefinitionSchema,
				dataProvider.DataSchema, _familyFacadeSchema, _objectFactory, _propertyInstanceFactory,
				_propertyInstanceValueProvider, _propertyInstanceByAccessorProviderFactory, _familyFacadesCreator,
				_familyHelper, cacheEnabled);
		}

		/// <summary>
		/// Set once in the constructor and handed to every RepositoryConnectionDataAccess created
		/// by NewConnectionQueries.
		/// </summary>
		private readonly IObjectFactory _objectFactory;
		private readonly IPropertyInstanceFactory _propertyInstanceFactory;
		private readonly IConcurrentPropertyInstanceValueProvider _propertyInstanceValueProvider;
		private readonly IConcurrentFamilyFacadesCreator _familyFacadesCreator;
		private readonly IConcurrentFamilyFacadeSchema _familyFacadeSchema;
		private readonly IConcurrentPropertyInstanceByAccessorProviderFactory _propertyInstanceByAccessorProviderFactory;
		private readonly IFamilyHelper _familyHelper;
	}
}
