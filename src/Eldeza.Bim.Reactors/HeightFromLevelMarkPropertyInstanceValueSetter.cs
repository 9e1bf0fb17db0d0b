/*
 * Sets the height of a space graphic model relative to the product's current level. The user's
 * value, in meters, is added to the Z translation of that level's global transformation and
 * written as the model's new Z, keeping its X, Y and axes. The level is found through a predefined
 * current-level family and resolved to a product instance whose transformation comes from the
 * injected provider.
 */
using System;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.SpaceModel;
using Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Bim.Reactors
{
	/// <summary>
	/// Назначитель пользовательского значения для высоты отметки данного уровня вычисляется через смещение уровня по Z
	/// </summary>
	internal sealed class HeightFromLevelMarkPropertyInstanceValueSetter : ICustomPropertyInstanceValueSetter
	{
		private readonly IConcurrentProductInstanceTransformationProvider _transformationProvider;
		private readonly FamilyId _productCurrentLevelFamilyId;
		private readonly FamilyId _spaceGraphicModelFamilyId;

		/// <summary>
		/// Создает экземпляр класса <see cref="HeightFromLevelMarkPropertyInstanceValueSetter" />
		/// </summary>
		/// <param name="transformationProvider"> Сервис вычисления глобальной трансформации для экземпляров изделий</param>
		/// <param name="productCurrentLevelFamilyId"> Идентификатор семейства текущего уровня изделия</param>
		/// <param name="spaceGraphicModelFamilyId"> Идентификатор семейства графической модели пространственного компонента</param>
		public HeightFromLevelMarkPropertyInstanceValueSetter(IConcurrentProductInstanceTransformationProvider transformationProvider, FamilyId productCurrentLevelFamilyId, FamilyId spaceGraphicModelFamilyId)
		{
			Guard.ThrowIf.Argument.IsNull(transformationProvider, nameof(transformationProvider));
			_transformationProvider = transformationProvider;
			_productCurrentLevelFamilyId = productCurrentLevelFamilyId;
			_spaceGraphicModelFamilyId = spaceGraphicModelFamilyId;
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
			TransformationMatrix levelTransformation = GetLevelTransformation(writeAccess);
			// Example: a level at Z = 3 m and a value of 1.5 m give a new Z of 4.5 m. A value of a
			// type other than Meter fails the cast.
			var newValue = levelTransformation.Translation.Z + (Meter)value;
			// The level transformation is computed first, but if the space model family is absent
			// nothing is written and the call returns silently.
			if (!writeAccess.TryGetPredefinedFamily(_spaceGraphicModelFamilyId, out var spaceModel)) return;
			spaceModel.AsEditable<ISpaceGraphicModel>().SetProperty(s => s.Transformation, matrix =>
			{
				var translation = new Position3D(matrix.Translation.X, matrix.Translation.Y, newValue);
				Vector3 xAxis = matrix.XAxis, yAxis = matrix.YAxis, zAxis = matrix.ZAxis;
				return new TransformationMatrix(ref translation, ref xAxis, ref yAxis, ref zAxis);
			});
		}

		private TransformationMatrix GetLevelTransformation(RepositoryWriteAccess access)
		{
			// A missing current-level family or an empty LevelId falls back to the identity, whose
			// zero translation makes the user's value the absolute Z.
			if (!access.TryGetPredefinedFamily(_productCurrentLevelFamilyId, out var productCurrentLevel)) return TransformationMatrix.Identity;
			var levelId = ((IFamily)productCurrentLevel).As<IProductCurrentLevel>().LevelId;
			if (levelId.Equals(InstanceId.Empty)) return TransformationMatrix.Identity;
			// The level's bottom instance id is wrapped as a product instance id so the provider
			// can compute its global transformation through the read side of the same write
			// access.
			var bottomInstanceId = levelId.GetBottomInstanceId();
			var productInstanceId = new ProductInstanceId(ref bottomInstanceId);
			return _transformationProvider.GetProductInstanceTransformation(access.ReadAccess, productInstanceId);
		}
	}
}
