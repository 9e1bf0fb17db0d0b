using System;
using System.Collections.Generic;
using Prisarix.Data;
using Prisarix.Graphic.Interfaces;

namespace Prisarix.CAE.Db.DbDevice
{
    /// <summary>
    /// Запись базы об устройстве, размещаемом на чертеже: габариты, короткое имя и графика.
    /// </summary>
    public abstract class DbAcadDevice : DbObject
    {
        /// <summary>
        /// Ширина, мм
        /// </summary>
        public abstract double Width { get; set; }

        /// <summary>
        /// Высота, мм
        /// </summary>
        public abstract double Height { get; set; }

        /// <summary>
        /// Глубина, мм
        /// </summary>
        public abstract double Depth { get; set; }

        /// <summary>
        /// Короткое имя устройства (обозначение на чертеже)
        /// </summary>
        [DataFieldPrimitive(Name = "ShortName", Text = Platform.Localization.PlatformLocalizationDictionary.Обозначение)]
        public virtual string ShortName { get; set; } = string.Empty;

        /// <summary>
        /// Код устройства (артикул)
        /// </summary>
        [DataFieldPrimitive(Name = "Code", Text = Platform.Localization.PlatformLocalizationDictionary.Код)]
        public string Code { get; set; } = string.Empty;

        /// <summary>
        /// Графика устройства, выбранная в базе
        /// </summary>
        public IDbGraphic? DbGraphicRef
        {
            get => this._dbGraphicRef;
            set
            {
                if (ReferenceEquals(this._dbGraphicRef, value))
                {
                    return;
                }
                this._dbGraphicRef = value;
                this.OnDbGraphicRefChanged();
            }
        }

        /// <summary>
        /// Графика устройства изменилась
        /// </summary>
        public event EventHandler? DbGraphicRefChanged;

        /// <summary>
        /// Трёхмерное представление устройства; по умолчанию — выбранная графика
        /// </summary>
        public virtual IDbGraphic? Db3dView => this.DbGraphicRef;

        /// <summary>
        /// Изображения записи в дереве базы
        /// </summary>
        public virtual IEnumerable<Enum> Images => Array.Empty<Enum>();

        /// <inheritdoc />
        protected override IEnumerable<Enum> GetImages() => this.Images;

        /// <summary>
        /// Вызывается при смене графики устройства.
        /// </summary>
        protected virtual void OnDbGraphicRefChanged()
        {
            this.DbGraphicRefChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Выбранная графика
        /// </summary>
        private IDbGraphic? _dbGraphicRef;
    }
}
