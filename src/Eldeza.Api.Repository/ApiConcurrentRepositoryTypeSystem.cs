/*
 * Holds a concurrent type definition schema and a value-object comparator provider together as one
 * immutable pair. The public constructor resolves both from the application-wide scope. It then
 * passes them to the internal constructor, which rejects nulls before storing them.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ValueObjectsComparison;

namespace Eldeza.Api.Repository
{
	public sealed class ApiConcurrentRepositoryTypeSystem
	{
		/// <summary>
		/// Each call resolves both services again from the shared application scope instance.
		/// </summary>
		public ApiConcurrentRepositoryTypeSystem()
			:this(Components.ApplicationScope.Instance.Resolve<IConcurrentTypeDefinitionSchema>(), Components.ApplicationScope.Instance.Resolve<IConcurrentValueObjectsComparatorsProvider>())
		{
		}
		internal ApiConcurrentRepositoryTypeSystem(IConcurrentTypeDefinitionSchema typeDefinitionSchema, IConcurrentValueObjectsComparatorsProvider comparerProvider)
		{
			Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema, nameof(typeDefinitionSchema));
			Guard.ThrowIf.Argument.IsNull(comparerProvider, nameof(comparerProvider));

			TypeDefinitionSchema = typeDefinitionSchema;
			ComparerProvider = comparerProvider;
		}

		public IConcurrentTypeDefinitionSchema TypeDefinitionSchema { get; }
		public IConcurrentValueObjectsComparatorsProvider ComparerProvider { get; }
	}
}
