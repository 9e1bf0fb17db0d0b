/*
 * Handles the command that gives a product an axis family and fills in its trace settings.
 * Non-model products are refused first. A product where the axis family cannot be added is refused
 * with the message that only one axis is allowed. Otherwise the new axis gets the command's
 * interpolation mode and points. The base class receives the repository and a default-mode
 * transaction info and calls TryExecute with the product and write access.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.Editor.Basic.Events.TraceAxis;
using Eldeza.Editor.Basic.Reactors.Product;
using Eldeza.Editor.Basic.Reactors.Resources;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;

namespace Eldeza.Editor.Basic.Reactors.TraceAxis;

#region Command handler

/// <summary>
/// Adds <see cref="IAxis"/> predefined family to the component using <see cref="IConcurrentRepository"/> data provider.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
sealed class ConcurrentAddTraceAxisCommandHandler : ConcurrentRollbackOnFailureProductCommandHandler<EmptyOutput, AddTraceAxisCommand>
{
	#region Constructors

	/// <summary>
	/// Initializes a new instance of the <see cref="ConcurrentAddTraceAxisCommandHandler"/> class.
	/// </summary>
	public ConcurrentAddTraceAxisCommandHandler(IConcurrentRepository concurrentRepository)
		: base(
			concurrentRepository,
			new TransactionInfo(TransactionDescription.PlacingNewTraceAxis, TransactionMode.Default))
	{
		// The base constructor has already received the repository by the time this check runs.
		Guard.ThrowIf.Argument.IsNull(concurrentRepository);
	}

	#endregion

	#region Methods

	/// <summary>
	/// Tries the add trace axis to the component using program command.
	/// </summary>
	protected override bool TryExecute(IProduct product, AddTraceAxisCommand command, RepositoryWriteAccess writeAccess, out EmptyOutput output, [NotNullWhen(false)] out IReadOnlyList<string>? errorMessages)
	{
		Guard.ThrowIf.Argument.IsNull(command);
		Guard.ThrowIf.Argument.IsNull(product);
		output = default;

		// This check comes before the add, so a non-model product never gains an axis family, even
		// a temporary one.
		if (product.ContainsPredefinedFamilies<INonModelProduct>())
		{
			errorMessages = new[] { Strings.NonModelProductsDoNotSupportAddingAxis };

			return false;
		}

		// A refused add is reported as the one-axis limit.
		if (!product.TryAddPredefinedFamily<IAxis>(out var axis))
		{
			errorMessages = new[] { Strings.ComponentCanHaveOnlyOneAxis };

			return false;
		}

		// ToList copies the command's points into a new list, so later changes to the command's
		// sequence do not reach the stored property.
		axis.EditableFacade()
			.SetProperty(a => a.TraceSegmentInterpolation, command.TraceSegmentInterpolation)
			.SetProperty(a => a.InterpolationPoints, command.Points.ToList());

		// NotNullWhen(false) only requires messages on failure, so success leaves them null.
		errorMessages = null;

		return true;
	}

	#endregion
}

#endregion
