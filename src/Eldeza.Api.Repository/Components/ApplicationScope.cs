/*
 * Builds the repository API's process-wide root container. It is a singleton scope whose
 * constructor registers one factory lambda per service interface and then seals itself. Callers
 * reach it through ResolverAccess, which wraps the shared Instance. Each factory resolves its own
 * dependencies through Resolve inside its lambda, so the service graph is wired when factories run
 * rather than in registration order. Sets of plug-in objects come from InstanceFactory or
 * TypesProvider, both resting on RegisteredTypes.Provider. GetTypeDefinitions merges generated
 * enum definitions with attributed type definitions to feed the type definition schema.
 */
using System;
using System.Collections.Generic;
using Eldeza.Api.Repository.VCS;
using Eldeza.Collaboration.Serialization;
using Eldeza.Collaboration.Serialization.OperationSerializers;
using Eldeza.Container;
using Eldeza.Core.Container;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Serialization.Implementation;
using Eldeza.ModelsRepository.DataProvider.TypeDefinitions;
using Eldeza.ModelsRepository.DataProvider.TypesConverters.Serialization;
using Eldeza.ModelsRepository.DataProviderAccess;
using Eldeza.ModelsRepository.Implementation;
using Eldeza.ModelsRepository.Implementation.DataSchema;
using Eldeza.ModelsRepository.Implementation.Events;
using Eldeza.ModelsRepository.Implementation.FamilyFacades;
using Eldeza.ModelsRepository.Implementation.ObjectsFactory;
using Eldeza.ModelsRepository.Implementation.ObjectsProperties;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.DataEnum;
using Eldeza.ModelsRepository.Merge;
using Eldeza.ModelsRepository.RepositoryEventPublisher;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Objects.Implementation;
using Eldeza.ModelsRepository.Objects.Implementation.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Services;
using Eldeza.ModelsRepository.Utils;
using Eldeza.Repeater;
using Eldeza.Repeater.GraphicCutting;
using Eldeza.ResourceHelpers;
using Eldeza.ServerUtils.Trace;
using Eldeza.ServerUtils.Cloning;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Eldeza.DataStream;
using Eldeza.DataStream.Implementation;
using Eldeza.ModelsRepository.Objects;
using Eldeza.CollaborationClient;
using Eldeza.CollaborationClient.Implementation;
using Eldeza.ExpressionEvaluator;
using Eldeza.ExpressionEvaluator.Implementation;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ExpressionEvaluator.CommonFunctions;
using Eldeza.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;
using Eldeza.ExpressionEvaluator.CommonFunctions.Generators;

using ContainerDataProvider = Eldeza.Core.Container.ProjectScope.IDataProviderLifetimeTag;

namespace Eldeza.Api.Repository.Components
{
	/// <summary>
	/// The private constructor and the static Instance keep this container single. Register,
	/// RegisterDeferred, Resolve and Seal are called unqualified and are not declared here, so they
	/// come from ComponentsScope.
	/// </summary>
	internal sealed class ApplicationScope : ComponentsScope
	{
		/// <summary>
		/// One shared instance per process, built on first access. Everything that resolves
		/// through ResolverAccess sees this same container.
		/// </summary>
		internal static ApplicationScope Instance { get; } = new();

		/// <summary>
		/// Each read creates a new ComponentResolverAccess, but every one wraps the same Instance,
		/// so all of them resolve from one container.
		/// </summary>
		internal static ComponentResolverAccess ResolverAccess => new(Instance);

		/// <summary>
		/// Source of attribute-marked types. It is shared with InstanceFactory and read directly by
		/// the DataType, family facade and DataEnum lookups.
		/// </summary>
		private IEldezaTypesProvider TypesProvider { get; }

		/// <summary>
		/// Holds this scope and TypesProvider. Its GetInstances&lt;TInterface, TAttribute&gt;
		/// supplies plug-in collections, and Create builds the clone service.
		/// </summary>
		private ScopeInstanceFactory InstanceFactory { get; }

		/// <summary>
		/// Passing null as the parent makes this scope the root. (The data stream factory opens
		/// its files itself, so no stream opener is handed in.)
		/// </summary>
		private ApplicationScope() : base(null)
		{
			// Assigned first because the next line passes it to the ScopeInstanceFactory
			// constructor.
			TypesProvider = RegisteredTypes.Provider;

			// Set before any Register call, so it is already assigned whenever a factory lambda
			// below or GetTypeDefinitions reads it.
			InstanceFactory = new ScopeInstanceFactory(TypesProvider, this);

			// Lifetime and logger are bound to the Empty implementations, so anything resolving
			// them from this root receives those.
			Register<ILifetime>(() => new EmptyLifetime());

			Register<ILogger>(() => new EmptyLogger());

			Register<IFactory<IRepositoryDataProvider, IModelChangesProcessor>>(() => new FactoryModelChangesProcessor());

			Register<IConcurrentPredefinedTransientFamilyIdProvider>(() => new ConcurrentPredefinedTransientFamilyIdProvider());

			Register<IConcurrentResourceManagerProvider>(() => new ConcurrentResourceManagerProvider());

			Register<IConcurrentGuidCreator>(() => new ConcurrentGuidCreator());

			Register<IConcurrentHttpClientProvider>(() => new ConcurrentHttpClientProvider());

			Register<IFamilyHelper>(() => new FamilyHelper());

			Register<IConcurrentModelObjectCreator>(() => new ConcurrentModelObjectCreator());

			Register<IConcurrentDependencyRemover>(() => new ConcurrentDependencyRemover());

			Register<IConcurrentFamilyFacadeFieldIdProvider>(() => new ConcurrentFamilyFacadeFieldIdProvider());

			Register<IConcurrentFormulaValueConverter>(() => new ConcurrentFormulaValueConverter());

			Register<IConcurrentCompiledExpressionsCache>(() => new ConcurrentCompiledExpressionsCache());

			Register<IConcurrentPropertyNameProvider>(() => new ConcurrentPropertyNameProvider());

			// The Resolve calls sit inside the lambda, so they run only when this factory is
			// invoked. That is why it can name IObjectFactory, IPropertyInstanceFactory and other
			// services that are registered further down the constructor.
			Register<IConcurrentConnectionDataAccessProvider>(() => new ConcurrentConnectionDataAccessProvider(Resolve<IObjectFactory>(),
																												Resolve<IPropertyInstanceFactory>(),
																												Resolve<IConcurrentPropertyInstanceValueProvider>(),
																												Resolve<IConcurrentFamilyFacadesCreator>(),
																												Resolve<IConcurrentFamilyFacadeSchema>(),
																												Resolve<IConcurrentPropertyInstanceByAccessorProviderFactory>(),
																												Resolve<IFamilyHelper>()));

			// The isolated lifetime factory resolved here is the FakeIsolatedLifetimeFactory
			// registered below. The schemas, HTTP client provider and GUID creator are the
			// registrations of this same scope.
			Register<IConcurrentRepositoryDataProviderCreator>(() => new ConcurrentRepositoryDataProviderCreator(Resolve<IIsolatedLifetimeFactory<ContainerDataProvider, IRepositoryDataProvider>>(),
																											Resolve<IConcurrentBinaryDataStreamFactory>(),
																											Resolve<IConcurrentRepositoryDataSchema>(),
																											Resolve<IConcurrentTypeDefinitionSchema>(),
																											Resolve<IConcurrentHttpClientProvider>(),
																											Resolve<IConcurrentGuidCreator>()));

			// This is the one service registered through RegisterDeferred instead of Register. Its
			// dependencies include the common-data initializer list registered a few lines below.
			RegisterDeferred<IConcurrentTemporaryRepositoryWithCommonDataProvider>(() => new ConcurrentTemporaryRepositoryWithCommonDataProvider(Resolve<ILifetime>(),
																																				Resolve<IConcurrentRepositoryDataProviderCreator>(),
																																				Resolve<IConcurrentConnectionDataAccessProvider>(),
																																				Resolve<IReadOnlyList<IRepositoryCommonDataInitializer>>()));

			Register<IConcurrentFamilyFacadeSchema>(() => new ConcurrentFamilyFacadeSchema(Resolve<IConcurrentFamilyFacadeDescriptionProvider>(),
																							Resolve<IConcurrentPredefinedTransientFamilyIdProvider>()));

			Register<IConcurrentFamilyFacadeDescriptionProvider>(() => new ConcurrentFamilyFacadeDescriptionProvider(Resolve<IConcurrentFamilyFacadeTypesProvider>(),
																													 Resolve<IConcurrentResourceManagerProvider>(),
																													 Resolve<IConcurrentPredefinedFamilyInitializerAdapterProvider>(),
																													 Resolve<IPredefinedFamilyPropertyDescriptionProvider>()));

			// Each run of this factory builds a new List holding two initializers in fixed order:
			// the template-label initializer first, then the predefined transient families
			// initializer. The second one resolves the same id provider and facade schema
			// interfaces that other services use.
			Register<IReadOnlyList<IRepositoryCommonDataInitializer>>(() =>
																			new List<IRepositoryCommonDataInitializer>
																			{
																				new FamiliesByTemplateLabelObjectsInitializer(),
																				new PredefinedTransientFamiliesRepositoryInitializer(Resolve<IConcurrentPredefinedTransientFamilyIdProvider>(),
																																	Resolve<IConcurrentFamilyFacadeSchema>())
																			});

			Register<IPredefinedFamilyPropertyDescriptionProvider>(() => new PredefinedFamilyPropertyDescriptionProvider(Resolve<IConcurrentTypeDefinitionSchema>(),
																														Resolve<IConcurrentResourceManagerProvider>()));

			// The adapter provider receives the whole collection of IPredefinedFamilyInitializer
			// instances that InstanceFactory returns for PredefinedFamilyInitializerAttribute, not
			// a single resolved service.
			Register<IConcurrentPredefinedFamilyInitializerAdapterProvider>(() => new ConcurrentPredefinedFamilyInitializerAdapterProvider(InstanceFactory.GetInstances<IPredefinedFamilyInitializer, PredefinedFamilyInitializerAttribute>()));

			Register<IConcurrentCustomTypeSerializerFactory>(() => new ConcurrentCustomTypeSerializerFactory());

			// GetTypeDefinitions is called inside the lambda, so it runs when this factory runs,
			// not during the constructor. The generated enum definitions come first in its result,
			// followed by the attributed ones.
			Register<IConcurrentTypeDefinitionSchema>(() => new ConcurrentTypeDefinitionSchema(GetTypeDefinitions(),
																								InstanceFactory.GetInstances<ITypeDefinitionGenerator, TypeDefinitionGeneratorAttribute>(),
																								InstanceFactory.GetInstances<IAggregatingTypeDefinitionGenerator, AggregatingTypeDefinitionGeneratorAttribute>(),
																								Resolve<IConcurrentCustomTypeSerializerFactory>()));

			Register<IConcurrentBinaryDataStreamFactory>(() => new ConcurrentBinaryDataStreamFactory(Resolve<IConcurrentTypeDefinitionSchema>()));

			Register<IConcurrentRepositoryDataSchema>(() => new ConcurrentDataTypeRepositorySchema(Resolve<IConcurrentDataTypeProvider<DataTypeAttribute>>()));

			// The lookup of DataTypeAttribute types happens when this factory runs, and the result
			// is turned into a constant list before reaching the provider.
			Register<IConcurrentDataTypeProvider<DataTypeAttribute>>(() => new ConcurrentDataTypeProvider(TypesProvider.TypesWithAttribute<DataTypeAttribute>().ToConstantList()));

			// Two separate constant lists are passed, in this order: the types marked
			// PredefinedFamilyAttribute, then the types marked CustomFamilyFacadeAttribute.
			Register<IConcurrentFamilyFacadeTypesProvider>(() => new ConcurrentFamilyFacadeTypesProvider(TypesProvider.TypesWithAttribute<PredefinedFamilyAttribute>().ToConstantList(),
																										TypesProvider.TypesWithAttribute<CustomFamilyFacadeAttribute>().ToConstantList()));

			Register<IObjectFactory>(() => new ObjectFactory(Resolve<IConcurrentModelObjectCreator>(),
															Resolve<IConcurrentRepositoryDataSchema>()));

			Register<IPropertyInstanceFactory>(() => new PropertyInstanceFactory(Resolve<IConcurrentPropertyInstanceCreatorsProvider>(),
																				Resolve<IConcurrentPropertyInstanceValueProvider>(),
																				Resolve<IConcurrentDependencyRemover>()));

			Register<IConcurrentFamilyFacadesCreator>(() => new ConcurrentFamilyFacadesCreator(Resolve<IConcurrentFamilyFacadeCreatorsProvider>()));

			Register<IConcurrentPropertyInstanceByAccessorProviderFactory>(() => new ConcurrentPropertyInstanceByAccessorProviderFactory(Resolve<IConcurrentFamilyFacadeFieldIdProvider>(),
																																		Resolve<IConcurrentPropertyInstanceSerializedAsDifferentTypeProvider>()));

			Register<IConcurrentPropertyInstanceCreatorsProvider>(() => new ConcurrentPropertyInstanceCreatorsProvider(Resolve<IConcurrentTypeDefinitionSchema>()));

			Register<IConcurrentPropertyInstanceValueProvider>(() => new ConcurrentPropertyInstanceValueProvider(Resolve<IConcurrentExpressionEvaluator>(),
																												Resolve<IConcurrentTypeDefinitionSchema>(),
																												Resolve<IConcurrentFormulaValueConverter>(),
																												Resolve<IConcurrentPredefinedTransientFamilyIdProvider>()));

			Register<IConcurrentFamilyFacadeCreatorsProvider>(() => new ConcurrentFamilyFacadeCreatorsProvider(Resolve<IConcurrentFamilyFacadeDescriptionProvider>(),
																												Resolve<IConcurrentFamilyFacadeImplementationGenerator>()));

			Register<IConcurrentPropertyInstanceSerializedAsDifferentTypeProvider>(() => new ConcurrentPropertyInstanceSerializedAsDifferentTypeProvider(Resolve<IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema>()));

			// The evaluator pulls in the custom function schema, value type converters, type
			// builder, compiled expression cache and property name provider. The type builder
			// registered below resolves IConcurrentPropertyNameProvider as well.
			Register<IConcurrentExpressionEvaluator>(() => new ConcurrentExpressionEvaluator(Resolve<IConcurrentCustomFunctionsSchema>(),
																							Resolve<IValueTypeConvertersSchema>(),
																							Resolve<IConcurrentTypeBuilder>(),
																							Resolve<IConcurrentCompiledExpressionsCache>(),
																							Resolve<IConcurrentPropertyNameProvider>()));

			Register<IConcurrentFamilyFacadeImplementationGenerator>(() => new ConcurrentFamilyFacadeImplementationGenerator(Resolve<IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema>()));

			Register<IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema>(() => new ConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema(Resolve<IConcurrentFamilyFacadeSchema>(),
																																														Resolve<IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersProvider>()));

			Register<IConcurrentTypeBuilder>(() => new ConcurrentTypeBuilder(Resolve<IConcurrentPropertyNameProvider>()));

			Register<IConcurrentCustomFunctionsSchema>(() => new ConcurrentCustomFunctionsSchema(InstanceFactory.GetInstances<ICustomFunction, CustomFunctionAttribute>(),
																								InstanceFactory.GetInstances<ICustomFunctionGenerator, CustomFunctionGeneratorAttribute>(),
																								Resolve<IConcurrentEditableTypeDefinitionProvider>()));

			Register<IValueTypeConvertersSchema>(() => new ValueTypeConvertersSchema(InstanceFactory.GetInstances<IValueTypeConverter, ValueTypeConverterAttribute>(),
																					InstanceFactory.GetInstances<IValueTypeConverterGenerator, ValueTypeConverterGeneratorAttribute>(),
																					Resolve<IConcurrentEditableTypeDefinitionProvider>()));

			// Both the custom function schema and the value type converter schema resolve this
			// provider. At this root it is bound to EmptyConcurrentEditableTypeDefinitionProvider.
			Register<IConcurrentEditableTypeDefinitionProvider>(() => new EmptyConcurrentEditableTypeDefinitionProvider());

			// The factory receives this scope itself as its only constructor argument.
			// IConcurrentRepositoryDataProviderCreator then resolves it under the
			// ContainerDataProvider alias.
			Register<IIsolatedLifetimeFactory<ContainerDataProvider, IRepositoryDataProvider>>(() => new FakeIsolatedLifetimeFactory(this));

			// The converters provider is filled from InstanceFactory. The converters schema
			// registered above and the facade implementation generator both depend on it through
			// that schema.
			Register<IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersProvider>(() => new ConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersProvider(InstanceFactory.GetInstances<ISerializedAsDifferentTypeFamilyFacadePropertyConverter, SerializedAsDifferentTypeFamilyFacadePropertyConverterAttribute>()));

			// The operations serializer gets every IAtomicOperationSerializer returned for
			// AtomicOperationSerializerAttribute, collected as one set when this factory runs.
			Register<IOperationsSerializer>(() => new OperationsSerializer(InstanceFactory.GetInstances<IAtomicOperationSerializer, AtomicOperationSerializerAttribute>()));

			Register<IProductInstanceComparer>(() => new ProductInstanceComparer(Resolve<IConcurrentFamilyFacadeFieldIdProvider>()));

			Register<IMergeController>(() => new NotImplementedMergeController());

			// The repeater provider and the cutting configurators the publishing of exchange models asks for; the clone
			// service the provider clones repeated instances with is built as the plug-in registers it (ScopeInstanceFactory).
			Register<ISpaceObjectCloneService>(() => InstanceFactory.Create<SpaceObjectCloneService>());

			// Depends on the clone service registered just above and on the product instance
			// comparer, which itself resolves the family facade field id provider.
			Register<IRepeaterProvider>(() => new RepeaterProvider(Resolve<ISpaceObjectCloneService>(),
																	Resolve<IProductInstanceComparer>()));

			// The mesh and parametric graphic cutting configurators take no dependencies and are
			// created directly.
			Register<IConcurrentMeshCuttingConfigurator>(() => new ConcurrentMeshCuttingConfigurator());

			Register<IConcurrentParametricGraphicCuttingConfigurator>(() => new ConcurrentParametricGraphicCuttingConfigurator());

			// Called as the final step, after every Register and RegisterDeferred call in this
			// constructor has been made.
			Seal();
		}


		/// <summary>
		/// Builds the definitions list for the type definition schema. It first adds one generated
		/// EnumTypeDefinition per DataEnum type, then the attributed definitions from
		/// InstanceFactory. With no DataEnum types, the result holds only the attributed
		/// definitions.
		/// </summary>
		private IEnumerable<ITypeDefinition> GetTypeDefinitions()
		{
			var result = new List<ITypeDefinition>();

			foreach (var type in TypesProvider.TypesWithAttribute<DataEnumAttribute>())
			{
				// Closes the open generic over the found type; for example, a type Color yields
				// EnumTypeDefinition<Color>. MakeGenericType throws ArgumentException if the type
				// breaks a constraint on the generic parameter. The as-cast yields null if the
				// created object is not an ITypeDefinition.
				var instance = Activator.CreateInstance(typeof(EnumTypeDefinition<>).MakeGenericType(type)) as ITypeDefinition;

				// Rejects a null cast result before it is added, so this loop never puts a null
				// entry into the list.
				Guard.ThrowIf.Argument.IsNull(instance, nameof(instance));

				result.Add(instance);
			}

			// Appended after the loop, so the generated enum definitions keep the earlier
			// positions in the list.
			result.AddRange(InstanceFactory.GetInstances<ITypeDefinition, TypeDefinitionAttribute>());

			// No de-duplication is done here; every enum-generated and attributed definition is
			// returned as collected.
			return result;
		}
	}
}
