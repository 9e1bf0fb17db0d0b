/*
 * Writes the user's value, in meters, directly as the Z translation of a space graphic model's
 * transformation, unlike the height setter, which adds the level's Z first.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;
using Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Bim.Reactors
{
	/// <summary>
	/// Назначитель пользовательского значения для отметки низа уровня
	/// </summary>
	internal sealed class LevelElevationMarkPropertyInstanceValueSetter : ICustomPropertyInstanceValueSetter
	{
		private readonly FamilyId _familyId;

		/// <summary>
		/// Создает экземпляр класса <see cref="LevelElevationMarkPropertyInstanceValueSetter" />
		/// </summary>
		public LevelElevationMarkPropertyInstanceValueSetter(FamilyId familyId)
		{
			_familyId = familyId;
		}

		/// <summary>
		/// Форсированный признак запрета изменения значения свойства экземпляра
		/// </summary>
		public bool IsReadOnlyForced()
		{
			return false;
		}

		public void SetValue(object value, RepositoryWriteAccess writeAccess)
		{
			Guard.ThrowIf.Argument.IsNull(value, nameof(value));
			// If the predefined family is absent, the call returns without writing anything.
			if (!writeAccess.TryGetPredefinedFamily(_familyId, out var spaceModel)) return;
			spaceModel.AsEditable<ISpaceGraphicModel>().SetProperty(s => s.Transformation, matrix =>
			{
				// Only Z changes: X, Y and the three axes are copied from the current matrix, so a
				// value of 2 m puts the model at Z = 2 m whatever its level.
				var translation = new Position3D(matrix.Translation.X, matrix.Translation.Y, (Meter)value);
				Vector3 xAxis = matrix.XAxis, yAxis = matrix.YAxis, zAxis = matrix.ZAxis;
				return new TransformationMatrix(ref translation, ref xAxis, ref yAxis, ref zAxis);
			});
		}
	}
}
