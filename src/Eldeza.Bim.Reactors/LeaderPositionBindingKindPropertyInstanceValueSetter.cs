using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.BasicData.Leaders.Enums;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.LeadersTransformation;
using Eldeza.ModelsRepository.ObjectsProperties;
using Guard;

namespace Eldeza.Bim.Reactors
{
	/// <summary>
	/// Назначитель пользовательского значения привязок линии выноски
	/// </summary>
	internal sealed class LeaderPositionBindingKindPropertyInstanceValueSetter : ICustomPropertyInstanceValueSetter
	{
		private readonly IConcurrentLeaderTransformer _leaderTransformer;
		private readonly FamilyId _leaderId;
		private readonly bool _isReadOnlyForced;

		/// <summary>
		/// Создает экземпляр класса <see cref="LeaderPositionBindingKindPropertyInstanceValueSetter" />
		/// </summary>
		/// <param name="leaderId"> Идентификатор
		/// семейства графического изображения выноски</param>
		/// <param name="isReadOnlyForced">
		/// Форсированный признак запрета изменения значения свойства экземпляра
		/// </param>
		/// <param name="leaderTransformer"> Сервис трансформации выноски</param>
		public LeaderPositionBindingKindPropertyInstanceValueSetter(FamilyId leaderId, bool isReadOnlyForced, IConcurrentLeaderTransformer leaderTransformer)
		{
			Guard.ThrowIf.Argument.IsNull(leaderTransformer, nameof(leaderTransformer));
			_leaderId = leaderId;
			_isReadOnlyForced = isReadOnlyForced;
			_leaderTransformer = leaderTransformer;
		}

		/// <summary>
		/// Форсированный признак запрета изменения значения свойства экземпляра
		/// </summary>
		public bool IsReadOnlyForced()
		{
			// Returns the flag given to the constructor, unchanged, on every call.
			return _isReadOnlyForced;
		}

		/// <summary>
		/// Value must be non-null and castable to LeaderPositionBindingKind; another type throws at
		/// the cast.
		/// </summary>
		public void SetValue(object value, RepositoryWriteAccess writeAccess)
		{
			Guard.ThrowIf.Argument.IsNull(value, nameof(value));
			// A missing leader family ends the call silently, with no error and no change.
			if (!writeAccess.TryGetPredefinedFamily(_leaderId, out var family)) return;
			var leader = family.AsPredefined<ILeaderBase>();
			var leaderPositionBindingKind = (LeaderPositionBindingKind)value;
			// The change of binding kind is left wholly to the transformer, which gets the leader
			// together with read access to the model.
			_leaderTransformer.SetPositionBindingKind(writeAccess.ReadAccess, leader, leaderPositionBindingKind);
		}
	}
}
