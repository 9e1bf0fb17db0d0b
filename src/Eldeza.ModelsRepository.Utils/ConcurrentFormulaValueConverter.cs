/*
 * Converts formula values between two parameter forms. One form uses direct InstanceFieldIds. The
 * indirect form gives each parameter as an optional product instance root plus a nested family
 * field chain. The forward path resolves each indirect parameter through a connection adapter,
 * either against the current model's product or against the root instance, and gives up on the
 * first parameter it cannot resolve. The reverse paths turn each InstanceFieldId into an indirect
 * one. The formula variant builds a typed IndirectFormulaValue<T> through reflection, caching one
 * closed generic method per value type in a concurrent dictionary kept for the application scope.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.DataProvider.EvaluableFields;
using Eldeza.ModelsRepository.Utils.ObjectWithEveryFamily;
using Prisarix.Common.Guard;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.ModelsRepository.Utils {

	[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
	internal sealed class ConcurrentFormulaValueConverter : IConcurrentFormulaValueConverter {
		/// <summary>
		/// Maps a value type to CreateIndirectFormulaValue&lt;T&gt; closed over that type, so
		/// MakeGenericMethod runs once per type. Under contention GetOrAdd may run the factory more
		/// than once, but only one result is stored.
		/// </summary>
		private readonly ConcurrentDictionary<Type, MethodInfo> _indirectFormulaCreators =
				new ConcurrentDictionary<Type, MethodInfo>();

		/// <summary>
		/// Only the generic overload is static, so BindingFlags.Static keeps the lookup from also
		/// seeing the instance method of the same name. If it is renamed, type initialization
		/// throws.
		/// </summary>
		private static readonly MethodInfo GenericIndirectFormulaCreator =
				typeof(ConcurrentFormulaValueConverter)
						.GetMethod(nameof(CreateIndirectFormulaValue), BindingFlags.Static | BindingFlags.NonPublic)
						?? throw new NullReferenceException(nameof(GenericIndirectFormulaCreator));


		public bool TryConvertToFormulaWithDirectDependencies(IRepositoryConnectionDataAccess dataAccess, ModelId currentModelId,
				IIndirectFormulaValue indirectFormulaValue, [MaybeNullWhen(false)] out IFormulaValue formulaValue) {
			Guard.ThrowIf.Argument.IsNull(dataAccess);
			Guard.ThrowIf.Argument.IsNull(indirectFormulaValue);

			// The capacity equals the parameter count, and parameters are added in their original
			// order, so converted positions match the indirect ones.
			var builder = ConstantList.CreateBuilder<InstanceFieldId>(indirectFormulaValue.Parameters.Count);
			var connectionAdapter = new RepositoryConnectionDataAccessAdapter(dataAccess);
			foreach (var indirectParameter in indirectFormulaValue.Parameters) {
				// The first parameter that cannot be resolved ends the whole conversion with false
				// and a null formulaValue; the partial builder is dropped.
				if (!TryConvertToInstanceFieldId(connectionAdapter, currentModelId, indirectParameter, out var instanceFieldId)) {
					formulaValue = null;
					return false;
				}
				builder.Add(instanceFieldId);
			}

			formulaValue = new FormulaValueConvertedFromIndirect(indirectFormulaValue.ValueType,
					indirectFormulaValue.Expression, builder.MoveToConstant());
			return true;
		}

		private static bool TryConvertToInstanceFieldId(
				IRemoteProductInstanceWithEveryFamilyConnectionAdapter connectionAdapter, ModelId modelId,
				IndirectInstanceFieldId indirectInstanceFieldId, out InstanceFieldId instanceFieldId) {
			// With no root instance, the field chain is resolved on the product whose id is the
			// current model id.
			var rootId = indirectInstanceFieldId.ProductInstanceId;
			if (!rootId.HasValue)
				return TryGetProductFieldId(connectionAdapter, modelId, indirectInstanceFieldId.FamilyFieldIdChain, out instanceFieldId);

			return TryGetProductInstanceFieldId(connectionAdapter, rootId.Value, indirectInstanceFieldId.FamilyFieldIdChain,
					out instanceFieldId);
		}

		private static bool TryGetProductFieldId(
				IRemoteProductInstanceWithEveryFamilyConnectionAdapter connectionAdapter, ModelId productId,
				NestedFamilyFieldIdInHierarchy familyFieldId, out InstanceFieldId instanceFieldId) {
			if (!connectionAdapter.TryGetProduct(productId, out var product)) {
				instanceFieldId = default;
				return false;
			}

			// The product's family composition and the adapter back a
			// RemoteProductWithEveryFamily, which walks the nested field chain.
			var productWithEveryFamily =
					new RemoteProductWithEveryFamily(new RemoteFamilyPropertyInstanceFieldIdProvider(product.AsFamilyComposition(), connectionAdapter));

			// Resolving to a value that is not an InstanceFieldId counts as failure, just like a
			// missing property.
			if (productWithEveryFamily.TryGetPropertyValue(familyFieldId, out var fieldId)
					&& fieldId is InstanceFieldId outInstanceFieldId) {
				instanceFieldId = outInstanceFieldId;
				return true;
			}

			instanceFieldId = default;
			return false;
		}

		private static bool TryGetProductInstanceFieldId(
				IRemoteProductInstanceWithEveryFamilyConnectionAdapter connectionAdapter, ProductInstanceId productInstanceId,
				NestedFamilyFieldIdInHierarchy familyFieldId, out InstanceFieldId instanceFieldId) {
			// The three conditions short-circuit: a failed instance creation skips the lookup, and
			// a failed lookup skips the type test.
			if (RemoteProductInstanceWithEveryFamily.TryCreateWithInstanceFieldIdProvider(connectionAdapter, productInstanceId,
							out var productInstanceWithEveryFamily)
					&& productInstanceWithEveryFamily.TryGetPropertyValue(familyFieldId, out var fieldId)
					&& fieldId is InstanceFieldId outInstanceFieldId) {
				instanceFieldId = outInstanceFieldId;
				return true;
			}

			instanceFieldId = default;
			return false;
		}

		public ConstantList<IndirectInstanceFieldId> ConvertToIndirect(IRepositoryReadAccess readAccess,
				ConstantList<InstanceFieldId> dependencies) {
			// The dependency list is a struct, so a default, uninitialized list is rejected before
			// readAccess is checked.
			Guard.ThrowIf.Argument.IsStructNotInitialized(dependencies.IsValid);
			Guard.ThrowIf.Argument.IsNull(readAccess);

			return ConvertParametersToIndirect(readAccess, dependencies);
		}

		public IIndirectFormulaValue ConvertToIndirect(IRepositoryReadAccess readAccess,
				IEvaluableValueWithExpression evaluableValueWithExpression) {
			Guard.ThrowIf.Argument.IsNull(evaluableValueWithExpression);
			Guard.ThrowIf.Argument.IsNull(readAccess);

			// The cast reads ValueType through IEvaluableValue, and this value type picks the
			// generic argument below.
			return CreateIndirectFormulaValue(
					((IEvaluableValue)evaluableValueWithExpression).ValueType,
					readAccess,
					evaluableValueWithExpression.Expression,
					evaluableValueWithExpression.Dependencies);
		}

		private IIndirectFormulaValue CreateIndirectFormulaValue(Type valueType, IRepositoryReadAccess readAccess, string expression,
				ConstantList<InstanceFieldId> dependencies) {
			// Example: a valueType of double closes the method as
			// CreateIndirectFormulaValue<double> and invokes it with a null target, because it is
			// static. The result is an IndirectFormulaValue<double>.
			var indirectFormula = _indirectFormulaCreators
					.GetOrAdd(valueType, type => GenericIndirectFormulaCreator.MakeGenericMethod(type))
					.Invoke(null, new object[] { readAccess, expression, dependencies }) as IIndirectFormulaValue;
			Guard.ThrowIf.Variable.IsNull(indirectFormula);
			return indirectFormula;
		}

		private static ConstantList<IndirectInstanceFieldId> ConvertParametersToIndirect(IRepositoryReadAccess readAccess,
				ConstantList<InstanceFieldId> dependencies) {
			var builder = ConstantList.CreateBuilder<IndirectInstanceFieldId>(dependencies.Count);
			foreach (var indirectParameter in dependencies) {
				// This is the reverse of TryConvertToInstanceFieldId. An empty family context
				// gives no root, so the field is later resolved against the model's product.
				// Otherwise the bottom instance id becomes the root.
				var rootId = indirectParameter.FamilyId.IsContextEmpty 
						? Optional<ProductInstanceId>.None
						: indirectParameter.FamilyId.GetBottomInstanceId();
				// Each field is recorded at location Self, with its family's facade id taken from
				// readAccess.
				var familyFieldIdInHierarchy = new FamilyFieldIdInHierarchy(
						readAccess.GetFamilyFacadeId(indirectParameter.FamilyId),
						indirectParameter.DataFieldId, FamilyLocationInHierarchy.Self);
				builder.Add(new IndirectInstanceFieldId(rootId, new NestedFamilyFieldIdInHierarchy(familyFieldIdInHierarchy)));
			}

			return builder.MoveToConstant();
		}

		private static IndirectFormulaValue<T> CreateIndirectFormulaValue<T>(IRepositoryReadAccess readAccess, string expression,
				ConstantList<InstanceFieldId> dependencies) =>
				new IndirectFormulaValue<T>(ConvertParametersToIndirect(readAccess, dependencies), expression);
	}

}
