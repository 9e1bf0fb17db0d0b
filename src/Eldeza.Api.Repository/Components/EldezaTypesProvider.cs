/*
 * Loads the types from a fixed set of assemblies, skipping interceptor proxy classes, and creates
 * instances of selected types. The constructor fills Types once, and every query starts from
 * EnumerateTypes over that list, filtering by attribute or by assignable base type. GetInstances
 * passes each selected type to CreateInstance, which calls its first public constructor with each
 * parameter resolved from the application scope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Eldeza.Collaboration.Serialization.OperationSerializers;
using Eldeza.Core.Container;
using Eldeza.ExpressionEvaluator.CommonFunctions;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData.Building;
using Eldeza.ModelsRepository.DataProvider.TypeDefinitions;
using Eldeza.ModelsRepository.FamilyInitializers;
using Eldeza.ModelsRepository.Implementation.FamilyFacades.SerializedAsDifferentTypePropertyConverters;
using Eldeza.ModelsRepository.Objects.Implementation.Families;
using Eldeza.ModelsRepository.VentilationData;
using Eldeza.ObjectsClassification;
using Eldeza.ValueObjectsComparison;
using Eldeza.ViewDocuments.Implementation;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Extensions;


namespace Eldeza.Api.Repository.Components
{
	internal sealed class EldezaTypesProvider : IEldezaTypesProvider
	{
		private readonly ApplicationScope _applicationScope;
		/// <summary>
		/// Each listed type is used only to reach its assembly. Distinct removes repeats when two
		/// of these types share an assembly, so GetTypes scans each assembly once.
		/// </summary>
		public ConstantList<Assembly> Assemblies { get; } = new List<Assembly>
		{
			typeof(CustomFamilyDescription).Assembly,
			typeof(ProductSpaceDwgView).Assembly,
			typeof(IBuilding).Assembly,
			typeof(IAirDistributorEquipment).Assembly,
			typeof(AngleTypeDefinition).Assembly,
			typeof(AbsFunction).Assembly,
			typeof(FamilyIdAsInstanceIdPropertyConverter).Assembly,
			typeof(AxisInitializer).Assembly,
			typeof(ClearInstanceValueOperationSerializer).Assembly,
			typeof(Classification).Assembly,
			typeof(IConcurrentValueObjectsComparatorsProvider).Assembly,
		}.Distinct().ToConstantList();

		public EldezaTypesProvider(ApplicationScope applicationScope)
		{
			Guard.ThrowIf.Argument.IsNull(applicationScope, nameof(applicationScope));
			_applicationScope = applicationScope;

			// Assemblies is a property initializer, so it is already set when this line runs.
			// Types is computed once here and never changes afterwards.
			Types = GetTypes(Assemblies);
		}

		public IEnumerable<T> GetInstances<T, TAttribute>() where T : class where TAttribute : Attribute
		{
			// ToList materializes the matching types before any instance is built. The as cast
			// yields null for a type that is not a T, and WhereNotNull drops it.
			return (from t in TypesWithAttribute<TAttribute>().ToList()
					select CreateInstance<T>(t) as T).WhereNotNull();
		}

		public IEnumerable<T> GetInstances<T>() where T : class
		{
			// Interfaces, abstract types and open generic types are filtered out because Activator
			// cannot construct them.
			return (from t in TypesWithBase<T>().Where(t => t != null && !t.IsInterface && !t.IsAbstract && !t.ContainsGenericParameters)
					select CreateInstance<T>(t) as T).WhereNotNull();
		}

		private object CreateInstance<T>(Type t) where T : class
		{
			// GetConstructors returns only public instance constructors, in no guaranteed order.
			// When a type has several, the one used here is not fixed.
			ConstructorInfo? constructorInfo = t.GetConstructors().FirstOrDefault();
			if (constructorInfo == null) throw new ArgumentException(t.Name + " hasn't constructor");
			var parameters = constructorInfo.GetParameters();
			if (parameters.Length == 0){
				return Activator.CreateInstance(t);
			}

			var arguments = new object[parameters.Length];
			for (int i = 0; i < parameters.Length; i++)
			{
				var parameterType = parameters[i].ParameterType;
				// No parameter falls back to null or a default. Any parameter type the scope
				// cannot resolve aborts creation with an ArgumentException.
				if (_applicationScope.TryResolve(parameterType, out var arg)){
					arguments[i] = arg;
				}else{
					throw new ArgumentException("Can't resolve parameter "+parameterType.Name+ " of constructor for type " + t.Name );
				}
			}

			return Activator.CreateInstance(t, arguments);
		}
		public ConstantList<Type> Types { get; }

		public TypeEnumeration EnumerateTypes()
		{
			return new TypeEnumeration(Types.AsEnumerable());
		}

		public TypeEnumeration TypesWithAttribute<TAttribute>() where TAttribute : Attribute
		{
			return EnumerateTypes().WithAttribute<TAttribute>();
		}

		public TypeEnumeration TypesWithBase<TBase>()
		{
			return EnumerateTypes().WhereAssignableTo<TBase>();
		}

		public TypeEnumeration TypesWithBase(Type baseType)
		{
			Guard.ThrowIf.Argument.IsNull(baseType, nameof(baseType));
			return EnumerateTypes().WhereAssignableTo(baseType);
		}

		private ConstantList<Type> GetTypes(ConstantList<Assembly> assemblies)
		{
			// The assembly count serves only as the starting capacity, and the builder grows as
			// types are added.
			var builder = ConstantList.CreateBuilder<Type>(assemblies.Count);
			foreach (var assembly in assemblies)
				foreach (var type in assembly.GetTypes())
					if (type.GetCustomAttribute<InterceptorProxyClassAttribute>() == null)
						builder.Add(type);
			return builder.MoveToConstant();
		}
	}
}
