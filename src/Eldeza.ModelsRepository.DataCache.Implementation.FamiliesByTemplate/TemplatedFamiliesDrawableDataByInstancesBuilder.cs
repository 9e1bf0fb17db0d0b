/*
 * Collects an immutable list of cache entries for each product instance, then freezes the result
 * into a TemplatedFamiliesDrawableDataByInstances. It starts either empty with a capacity hint or
 * seeded from an earlier result. It then takes appends, replacements and removals, and ends with
 * MoveToConstant.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.Guard;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate;

internal struct TemplatedFamiliesDrawableDataByInstancesBuilder<TData> where TData : class, IDrawableFamilyData
{
	private ConstantDictionary<ProductInstanceId, ImmutableArray<IDataCacheEntry<TData>>>.Builder _builder;

	/// <summary>
	/// The guard rejects an initialData whose IsValid is false before its Data is read to seed the
	/// builder.
	/// </summary>
	public TemplatedFamiliesDrawableDataByInstancesBuilder( TemplatedFamiliesDrawableDataByInstances<TData> initialData )
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized( initialData.IsValid );
		_builder = ConstantDictionary.CreateBuilder<ProductInstanceId, ImmutableArray<IDataCacheEntry<TData>>>( initialData.Data.AsReadOnly() );
	}

	public TemplatedFamiliesDrawableDataByInstancesBuilder( int initialCapacity )
	{
		_builder = ConstantDictionary.CreateBuilder<ProductInstanceId, ImmutableArray<IDataCacheEntry<TData>>>( initialCapacity );
	}

	/// <summary>
	/// Appending builds a new array and stores it back under the key. For an instance holding [a],
	/// adding b stores [a, b]; an unknown instance starts from Empty and gets [b].
	/// </summary>
	public void AddFamilyData( ProductInstanceId productInstanceId, IDataCacheEntry<TData> familyData )
	{
		Guard.ThrowIf.Argument.IsNull( familyData );
		ImmutableArray<IDataCacheEntry<TData>> currentData = GetValueOrEmpty( _builder, productInstanceId );
		_builder[productInstanceId] = currentData.Add( familyData );
	}

	/// <summary>
	/// Stores the given array for the key, replacing any existing one without merging, or adds the
	/// key if it is absent.
	/// </summary>
	public void SetFamiliesData( ProductInstanceId productInstanceId, ImmutableArray<IDataCacheEntry<TData>> newFamiliesData )
	{
		_builder[productInstanceId] = newFamiliesData;
	}

	public void RemoveDataForInstance( ProductInstanceId productInstanceId )
	{
		_builder.Remove( productInstanceId );
	}

	/// <summary>
	/// Returns Empty instead of the default value TryGetValue leaves in list, because Add on a
	/// default ImmutableArray throws.
	/// </summary>
	private static ImmutableArray<IDataCacheEntry<TData>> GetValueOrEmpty( ConstantDictionary<ProductInstanceId, ImmutableArray<IDataCacheEntry<TData>>>.Builder dictionaryBuilder, ProductInstanceId instanceId )
	{
		if ( !dictionaryBuilder.TryGetValue( instanceId, out ImmutableArray<IDataCacheEntry<TData>> list ) )
		{
			return ImmutableArray<IDataCacheEntry<TData>>.Empty;
		}
		return list;
	}

	public TemplatedFamiliesDrawableDataByInstances<TData> MoveToConstant()
	{
		return new TemplatedFamiliesDrawableDataByInstances<TData>( _builder.MoveToConstant() );
	}
}
