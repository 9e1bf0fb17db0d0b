namespace Eldeza.Constructions.ClientCommands.ReplaceRootConstruction
{
	using System.ComponentModel;
	using System.Runtime.CompilerServices;
	using Eldeza.Constructions.Commands;
	using Eldeza.Functional;
	using Eldeza.ModelsRepository.BasicData.Constructions;
	using Prisarix.Common.ValueObjects.Common;

	/// <summary>
	/// Picks the placement the new root construction gets: one derived from a matched
	/// place or freely typed coordinates.
	/// </summary>
	public sealed class RootPositionViewModel : INotifyPropertyChanged
	{
		/// <summary>
		/// A culture-neutral rotation template.
		/// </summary>
		[Localizable(false)]
		private const string DegreesFormat = "{0}°";

		/// <summary>
		/// The old root's name and placement are fixed at construction; only the chosen pair and
		/// typed values change later.
		/// </summary>
		private readonly string _oldRootName;
		private readonly TransformationMatrix _oldRootPlacement;
		private readonly System.Action _onEdited;
		/// <summary>
		/// When set, the placement comes from this pair and the typed coordinates are ignored,
		/// though they are kept for when the pair is cleared.
		/// </summary>
		private NewRootConstructionAnalysis.NewPlace? _rootPair;
		private Prisarix.Common.InternationalSystemOfUnits.Meter _x;
		private Prisarix.Common.InternationalSystemOfUnits.Meter _y;
		private Prisarix.Common.InternationalSystemOfUnits.Meter _z;
		private double _rotation;

		/// <summary>
		/// Creates a view model for the replaced root.
		/// </summary>
		internal RootPositionViewModel(string oldRootName, TransformationMatrix oldRootPlacement, System.Action onEdited)
		{
			Guard.ThrowIf.Argument.IsNull(oldRootName, nameof(oldRootName));
			Guard.ThrowIf.Argument.IsNull(oldRootPlacement, nameof(oldRootPlacement));
			Guard.ThrowIf.Argument.IsNull(onEdited, nameof(onEdited));

			_oldRootName = oldRootName;
			_oldRootPlacement = oldRootPlacement;
			_onEdited = onEdited;

			// The typed fields start equal to the current placement, so with no pair and no edit
			// the "becomes" values match the "was" values.
			ResetToOldRoot();
		}

		/// <summary>
		/// See <see cref="INotifyPropertyChanged.PropertyChanged" />.
		/// </summary>
		public event PropertyChangedEventHandler? PropertyChanged;

		/// <summary>
		/// A sentence naming the place to come to.
		/// </summary>
		public string Subtitle
		{
			get
			{
				if (_rootPair != null)
				{
					return string.Format(Resources.Strings.ReplaceRootPositionByPair, _rootPair.Path.Text, _oldRootName);
				}

				return string.Format(Resources.Strings.ReplaceRootPositionWithoutPair, _oldRootName);
			}
		}

		/// <summary>
		/// <see langword="false" /> for a chosen place, which is shown but not edited.
		/// </summary>
		public bool IsEditable
		{
			get
			{
				// A chosen pair fixes the placement, so the coordinate boxes are read-only while
				// one is set.
				return _rootPair == null;
			}
		}

		/// <summary>
		/// The current X shift.
		/// </summary>
		public string WasX
		{
			get
			{
				return FormatCoordinate(_oldRootPlacement.Translation.X);
			}
		}

		/// <summary>
		/// The current Y shift.
		/// </summary>
		public string WasY
		{
			get
			{
				return FormatCoordinate(_oldRootPlacement.Translation.Y);
			}
		}

		/// <summary>
		/// The current level.
		/// </summary>
		public string WasZ
		{
			get
			{
				return FormatCoordinate(_oldRootPlacement.Translation.Z);
			}
		}

		/// <summary>
		/// The current rotation.
		/// </summary>
		public string WasRotation
		{
			get
			{
				return FormatRotation(_oldRootPlacement);
			}
		}

		/// <summary>
		/// The X shift about to be set.
		/// </summary>
		public string BecomesX
		{
			get
			{
				return FormatCoordinate(NewRootPlacement.Translation.X);
			}
		}

		/// <summary>
		/// The Y shift about to be set.
		/// </summary>
		public string BecomesY
		{
			get
			{
				return FormatCoordinate(NewRootPlacement.Translation.Y);
			}
		}

		/// <summary>
		/// The level about to be set.
		/// </summary>
		public string BecomesZ
		{
			get
			{
				return FormatCoordinate(NewRootPlacement.Translation.Z);
			}
		}

		/// <summary>
		/// The rotation about to be set.
		/// </summary>
		public string BecomesRotation
		{
			get
			{
				return FormatRotation(NewRootPlacement);
			}
		}

		/// <summary>
		/// The X shift entered.
		/// </summary>
		public Prisarix.Common.InternationalSystemOfUnits.Meter X
		{
			get
			{
				return _x;
			}

			// Every setter raises change for all properties and notifies the owner, because the
			// Becomes texts, Sketch and command depend on each value.
			set
			{
				_x = value;
				OnEdited();
			}
		}

		/// <summary>
		/// The Y shift entered.
		/// </summary>
		public Prisarix.Common.InternationalSystemOfUnits.Meter Y
		{
			get
			{
				return _y;
			}

			set
			{
				_y = value;
				OnEdited();
			}
		}

		/// <summary>
		/// The level entered.
		/// </summary>
		public Prisarix.Common.InternationalSystemOfUnits.Meter Z
		{
			get
			{
				return _z;
			}

			set
			{
				_z = value;
				OnEdited();
			}
		}

		/// <summary>
		/// The rotation entered, in degrees.
		/// </summary>
		public double Rotation
		{
			get
			{
				return _rotation;
			}

			set
			{
				_rotation = value;
				OnEdited();
			}
		}

		/// <summary>
		/// A before-after plan sketch.
		/// </summary>
		public PlanSketch Sketch
		{
			get
			{
				return PlanSketch.Create(_oldRootPlacement, NewRootPlacement);
			}
		}

		/// <summary>
		/// The placement the root will have, for the text boxes and the command.
		/// </summary>
		internal TransformationMatrix NewRootPlacement
		{
			get
			{
				if (_rootPair != null)
				{
					// The owner placement is computed so the matched place lands where the old
					// root stood; it does not depend on the typed values.
					return ConstructionPlacements.GetOwnerPlacementPuttingInsertionAt(
						_rootPair.PlacementInNewRoot, _oldRootPlacement);
				}

				return PlanPlacements.Create(_x, _y, _z, _rotation);
			}
		}

		/// <summary>
		/// The placement the command expects, or nothing when it takes the pair.
		/// </summary>
		internal Optional<TransformationMatrix> CommandPlacement
		{
			get
			{
				// With a pair the command derives the placement itself, so None is passed rather
				// than the computed matrix.
				if (_rootPair != null)
				{
					return Optional<TransformationMatrix>.None;
				}

				return new Optional<TransformationMatrix>(NewRootPlacement);
			}
		}

		/// <summary>
		/// Fills the coordinates in with the place the root stands at.
		/// </summary>
		internal void ResetToOldRoot()
		{
			var translation = _oldRootPlacement.Translation;

			_x = translation.X;
			_y = translation.Y;
			_z = translation.Z;
			_rotation = PlanPlacements.GetRotationInDegrees(_oldRootPlacement);

			// Only views are notified here, not the owner, since the constructor calls this before
			// any listener exists.
			OnPropertiesChanged();
		}

		/// <summary>
		/// Chooses a matched place or none of them.
		/// </summary>
		internal void SetRootPair(NewRootConstructionAnalysis.NewPlace? rootPair)
		{
			// Passing null returns to free typing with the last typed values still in place.
			_rootPair = rootPair;
			OnPropertiesChanged();
		}

		/// <summary>
		/// Writes a shift the way the user reads it.
		/// </summary>
		private static string FormatCoordinate(Prisarix.Common.InternationalSystemOfUnits.Meter coordinate)
		{
			// Values are rounded to whole millimetres before formatting, so tiny float differences
			// do not show up as changes.
			return ReplacementShiftTexts.FormatMillimeters(ReplacementShiftTexts.RoundMillimeters(coordinate));
		}

		/// <summary>
		/// Writes a rotation the way the user reads it.
		/// </summary>
		private static string FormatRotation(TransformationMatrix placement)
		{
			double degrees = ReplacementShiftTexts.RoundDegrees(PlanPlacements.GetRotationInDegrees(placement));

			// The degree sign is added with a fixed template, not a resource, so it looks the same
			// in every culture.
			return string.Format(DegreesFormat, ReplacementShiftTexts.FormatDegrees(degrees));
		}

		/// <summary>
		/// Tells the owner that a typed value got in.
		/// </summary>
		private void OnEdited()
		{
			OnPropertiesChanged();
			_onEdited();
		}

		/// <summary>
		/// Tells the view that all properties changed.
		/// </summary>
		private void OnPropertiesChanged()
		{
			// An empty property name tells WPF bindings that every property on the object changed.
			OnPropertyChanged(string.Empty);
		}

		/// <summary>
		/// Raises <see cref="PropertyChanged" />.
		/// </summary>
		private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
