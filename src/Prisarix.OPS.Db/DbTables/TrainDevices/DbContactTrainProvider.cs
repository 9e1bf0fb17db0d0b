using System;
using System.Collections.Generic;
using Prisarix.Data;
using Prisarix.OPS.Db.Interfaces;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;

namespace Prisarix.OPS.Db.DbTables.TrainDevices
{
    /// <summary>
    /// Запись базы об устройстве со шлейфами (линиями связи): шлейфы — элементы комплекта устройства.
    /// Добавляет и нумерует шлейфы через зарегистрированный <see cref="TrainResolver"/>.
    /// </summary>
    public abstract class DbContactTrainProvider : DbKit
    {
        /// <summary>
        /// Компонент, добавляющий и нумерующий шлейфы
        /// </summary>
        public static IOpsTrainKitItemResolver? TrainResolver { get; set; }

        /// <summary>
        /// Добавляет шлейф по записи связи.
        /// </summary>
        public DbKitItem AddTrain(object obj) => Resolver.AddTrain(obj, this);

        /// <summary>
        /// Перенумеровывает шлейфы устройства.
        /// </summary>
        public void RenumberLinks() => Resolver.RenumberLinks(this);

        /// <summary>
        /// Пункты меню: добавление шлейфа (если комплект можно менять), затем пункты элемента.
        /// </summary>
        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            var items = new List<ContextMenuCommandItem>();
            if (!isReadOnly && TrainResolver is not null)
            {
                items.Add(new ContextMenuCommandItem("_addTrain", PlatformLocalizationDictionary.Добавить.GetLocalizedString(), null, null)
                {
                    ClickDelegate = e => Resolver.AddTrainClick(e, this)
                });
            }
            items.AddRange(base.GetMenuItems(isReadOnly));
            return items;
        }

        private static IOpsTrainKitItemResolver Resolver =>
            TrainResolver ?? throw new InvalidOperationException("Компонент шлейфов OPS не зарегистрирован.");
    }
}
