using System;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;

namespace Eldeza.ModelsRepository.BasicData.Leaders
{
    using BasicData.Leaders.Enums;
    using DataProvider;
    using Eldeza.CommonValueObjects;
    using ModelsRepository.PredefinedFamilies;
    using ModelsRepository.PredefinedFamilies.Enums;
    using System.Text.Json.Nodes;
    using Prisarix.Common.InternationalSystemOfUnits;
    using Prisarix.Common.ValueObjects.Common;

    /// <summary>
    /// Семейство, содержащее общую информацию для условных обозначений и надписей
    /// </summary>   
    public interface ILeaderBase 
        : IDrawable, IViewDocumentFamily, IMultipleFamilyFacade
    {
        #region Видимые свойства

        /// <summary>
        /// 2.1 Высота рамки надписи
        /// </summary>
        [FamilyProperty("LeaderTextHeight", "TextHeight", "Leader", PropertyEditMode.EditableAsConstant | PropertyEditMode.ReadOnly, null, LockState.LockDefault)]
        Length TextHeight { get; }

        /// <summary>
        /// 2.2 Отступы вокруг текста
        /// </summary>
        [FamilyProperty("LeaderIndentAroundText", "IndentAroundText", "Leader", PropertyEditMode.EditableAsConstant | PropertyEditMode.ReadOnly, null, LockState.LockDefault)]
        Distance IndentAroundText { get; }

        /// <summary>
        /// 2.3 Имеется рамка
        /// </summary>
        [FamilyProperty("LeaderHasFrame", "HasFrame", "Leader", PropertyEditMode.EditableAsConstant | PropertyEditMode.ReadOnly, null, LockState.LockDefault)]
        Boolean HasFrame { get; }

        /// <summary>
        /// 2.4 Имеется фон
        /// </summary>
        [FamilyProperty(nameof(HideBackground), "HideBackground", "Leader", PropertyEditMode.EditableAsConstant | PropertyEditMode.ReadOnly, null, LockState.LockDefault)]
        Wipeout HideBackground { get; }

        /// <summary>
        /// 2.5 Имеется выносная линия
        /// </summary>
        [FamilyProperty("LeaderHasExtensionLine", "HasExtensionLine", "Leader", PropertyEditMode.EditableAsConstant | PropertyEditMode.ReadOnly, null, LockState.LockDefault)]
        Boolean HasExtensionLine { get; }

        /// <summary>
        /// 2.5 Тип выносной линии
        /// </summary>
        [FamilyProperty("LeaderExtensionLineType", "ExtensionLineType", "Leader", PropertyEditMode.EditableAsConstant | PropertyEditMode.ReadOnly, null, LockState.LockDefault)]
        LeaderExtensionLineType ExtensionLineType { get; }

        /// <summary>
        /// 2.6 Сторона выравнивания выносной линии
        /// </summary>
        [FamilyProperty("LeaderDisplayMode", "DisplayMode", "Leader", PropertyEditMode.EditableAsConstant | PropertyEditMode.ReadOnly, null, LockState.LockDefault)]
        LeaderDisplayMode DisplayMode { get; }

        /// <summary>
        /// 2.7 Тип привязки условного обозначения/надписи к данным проекта
        /// </summary>
        [FamilyProperty(nameof(PositionBindingKind), "LeaderPositionBindingKind", "Leader", PropertyEditMode.ReadOnly | PropertyEditMode.ReadOnly, null, LockState.LockDefault)]
        LeaderPositionBindingKind PositionBindingKind { get; }

        /// <summary>
        /// 2.8 Начало полки условного обозначения
        /// </summary>
        [FamilyProperty("LeaderPosition", "LeaderPosition", "Leader", PropertyEditMode.Hidden, null, LockState.LockDefault)]
        Position2D Position { get; }

        /// <summary>
        /// Has no summary number, unlike its neighbours. It is not editable from the property grid
        /// (edit mode None) and is locked. It is paired with Position as the other anchor of the
        /// extension line.
        /// </summary>
        [FamilyProperty("LeaderExtensionLinePosition", "ExtensionLinePosition", "Leader", PropertyEditMode.Hidden, null, LockState.LockDefault)]
        Position2D ExtensionLinePosition { get; }

        /// <summary>
        /// 2.9 Высота положения условного обозначения или надписи в проекте
        /// </summary>
        [FamilyProperty("LeaderPositionHeight", "LeaderPositionHeight", "Leader", PropertyEditMode.Hidden, null, LockState.LockDefault)]
        Meter PositionHeight { get; }

        #endregion


        #region Свойства только для чтения

        /// <summary>
        /// Идентификатор экземпляра изделия «Подшивка», к которому привязано условное обозначение или надпись,
        /// если таковы условия процесса оформления документации
        /// </summary>
        [PropertySerializedType(typeof(InstanceId))]
        [FamilyProperty(nameof(IdOfBoundProductInstance), nameof(IdOfBoundProductInstance), "Leader", PropertyEditMode.Hidden, null, LockState.LockDefault)]
        ProductInstanceId IdOfBoundProductInstance { get; }

        #endregion
    }
}
