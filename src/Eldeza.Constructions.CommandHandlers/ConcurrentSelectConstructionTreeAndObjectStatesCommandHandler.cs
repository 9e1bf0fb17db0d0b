/*
 * Reads a host product's construction tree as a recursive ConstructionTreeNodeInfo snapshot,
 * together with the construction states of the requested objects. The product is read through
 * ProductsForBindingAndMapping, and its error messages are passed through unchanged on failure. A
 * product without a tree still counts as success and reports why the tree is absent.
 */
namespace Eldeza.Constructions.CommandHandlers
{
	using Eldeza.ModelsRepository.DataProvider;
	using Eldeza.ModelsRepository.Products;
	using Eldeza.Constructions.Commands;
	using Eldeza.Core.Container.Attributes;
	using Eldeza.Core.Container.LifetimeScopes;
	using Eldeza.ModelsRepository;
	using Eldeza.ModelsRepository.Connection;
	using Eldeza.RepositoryCommands.Handlers.Base;
	using Prisarix.Common.Guard;
	using Prisarix.Collections.WriteProtected.Constant.List;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;

	[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
	internal sealed class ConcurrentSelectConstructionTreeAndObjectStatesCommandHandler : ConcurrentFallibleReadCommandHandler<ConstructionTreeAndObjectStates, SelectConstructionTreeAndObjectStatesCommand>
	{
		public ConcurrentSelectConstructionTreeAndObjectStatesCommandHandler(IConcurrentRepository repository)
			: base(repository)
		{
			Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
		}

		protected override bool TryExecute(SelectConstructionTreeAndObjectStatesCommand command, IRepositoryReadAccess readAccess, [MaybeNullWhen(false)] out ConstructionTreeAndObjectStates output, [MaybeNullWhen(true)] out IReadOnlyList<string> errorMessages)
		{
			Guard.ThrowIf.Argument.IsNull(command, nameof(command));
			Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
			// On failure, errorMessages comes straight from TryRead and output stays null, which
			// matches the MaybeNullWhen contracts.
			if(!ProductsForBindingAndMapping.TryRead(readAccess, command.HostProductId, out IReadOnlyProduct? product, out errorMessages))
			{
				output = null;
				return false;
			}
			if(!product.TryGetConstructionTree(out ConstructionTree? tree))
			{
				// A missing tree is not an error here. The result carries the absence reason and
				// returns true, so callers must check for it.
				ConstructionTreeAbsence absence = ConstructionTreeAbsences.DetermineTreeAbsence(product);
				output = ConstructionTreeAndObjectStates.WithoutTree(absence);
				return true;
			}
			// The tree snapshot is built first, and then object states are read through the same
			// readAccess and product.
			ConstructionTreeNodeInfo nodeInfo = CreateNodeInfo(tree.Root);
			ObjectConstructionStateReader stateReader = new ObjectConstructionStateReader(readAccess, product);
			var objectConstructionStates = stateReader.ReadStates(command.ObjectIds);
			output = new ConstructionTreeAndObjectStates(nodeInfo, objectConstructionStates);
			return true;
		}

		/// <summary>
		/// Copies a node and all its descendants recursively, depth-first, keeping child order. For
		/// example, a root with two leaf children gives one info whose list holds two infos with
		/// empty lists.
		/// </summary>
		private static ConstructionTreeNodeInfo CreateNodeInfo(ConstructionTree.Node node)
		{
			IReadOnlyProductInstance construction = node.Construction;
			// The builder starts at capacity 0 and grows as children are added. MoveToConstant
			// then turns it into the constant list stored in the info.
			ConstantList<ConstructionTreeNodeInfo>.Builder children = ConstantList.CreateBuilder<ConstructionTreeNodeInfo>(0);
			foreach(ConstructionTree.Node child in node.Children)
			{
				children.Add(CreateNodeInfo(child));
			}
			return new ConstructionTreeNodeInfo(construction.Id, construction.GetProductInstanceName(), children.MoveToConstant());
		}
	}
}
