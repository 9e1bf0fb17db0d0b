/*
 * Base view model for the insert-construction dialog. At construction it loads every construction
 * product except the host, sorts them by kind then name, and preselects the first. The X, Y and Z
 * coordinates combine into Placement. Each setter raises PropertyChanged, and a selection change
 * also raises CanInsert.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Eldeza.Constructions.ClientLogic;
using Eldeza.ModelsRepository.DataProvider;
using JetBrains.Annotations;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Constructions.ClientCommands.InsertConstruction
{
	internal abstract class ConcurrentInsertConstructionViewModelBase : IConcurrentInsertConstructionViewModel
	{
		/// <summary>
		/// A cached delegate avoids creating a new Comparison from the method group on every sort.
		/// </summary>
		private static readonly Comparison<ConstructionProduct> ByKindThenName = CompareByKindThenName;

		private ConstructionProduct _selectedConstruction;

		private Meter _x = Meter.Zero;
		private Meter _y = Meter.Zero;
		private Meter _z = Meter.Zero;

		protected ConcurrentInsertConstructionViewModelBase(
			IConcurrentConstructionProductsProvider constructionProductsProvider,
			ModelId hostProductId)
		{
			Guard.ThrowIf.Argument.IsNull(constructionProductsProvider, nameof(constructionProductsProvider));

			List<ConstructionProduct> constructions = constructionProductsProvider.GetConstructionProductsExcept(hostProductId);

			constructions.Sort(ByKindThenName);

			Constructions = constructions;
			// An empty list leaves the selection null, which makes CanInsert false.
			_selectedConstruction = constructions.Count == 0 ? null : constructions[0];
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public IReadOnlyList<ConstructionProduct> Constructions { get; }

		public bool HasConstructions => Constructions.Count != 0;

		public ConstructionProduct SelectedConstruction
		{
			get => _selectedConstruction;
			set
			{
				_selectedConstruction = value;
				OnPropertyChanged();
				// CanInsert is derived from the selection, so bindings on it need a notification
				// as well.
				OnPropertyChanged(nameof(CanInsert));
			}
		}

		public Meter X
		{
			get => _x;
			set
			{
				_x = value;
				OnPropertyChanged();
			}
		}

		public Meter Y
		{
			get => _y;
			set
			{
				_y = value;
				OnPropertyChanged();
			}
		}

		public Meter Z
		{
			get => _z;
			set
			{
				_z = value;
				OnPropertyChanged();
			}
		}

		public TransformationMatrix Placement
		{
			get
			{
				// Built fresh on each read from the current coordinates, with axes along the
				// global X, Y and Z, so it only translates.
				var position = new Position3D(_x, _y, _z);

				return new TransformationMatrix(
					position,
					Vector3.XAxis,
					Vector3.YAxis,
					Vector3.ZAxis);
			}
		}

		public bool CanInsert => _selectedConstruction != null;

		[NotifyPropertyChangedInvocator]
		protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
			=> PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

		/// <summary>
		/// Ordering is delegated to ConstructionKindThenNameOrder, which compares kind first and
		/// name second.
		/// </summary>
		private static int CompareByKindThenName(ConstructionProduct left, ConstructionProduct right)
			=> ConstructionKindThenNameOrder.Compare(left.Kind, left.Name, right.Kind, right.Name);
	}
}
