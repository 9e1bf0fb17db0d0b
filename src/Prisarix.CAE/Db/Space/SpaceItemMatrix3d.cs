using System;
using System.Globalization;
using System.Linq;

namespace Prisarix.CAE.Db.Space
{
    /// <summary>
    /// Матрица трансформации 4×4; новая матрица — единичная. Текстовая форма — 16 чисел через
    /// точку с запятой, по строкам.
    /// </summary>
    public sealed class SpaceItemMatrix3d : ISpaceItemMatrix3d
    {
        /// <summary>
        /// Создаёт единичную матрицу.
        /// </summary>
        public SpaceItemMatrix3d()
        {
            for (int i = 0; i < 4; i++)
            {
                this._values[i * 4 + i] = 1.0;
            }
        }

        /// <inheritdoc />
        public double this[int row, int column] => this._values[row * 4 + column];

        /// <summary>
        /// Читает матрицу из текстовой формы; пустая строка даёт единичную матрицу.
        /// </summary>
        public static SpaceItemMatrix3d Parse(string? text)
        {
            var matrix = new SpaceItemMatrix3d();
            if (string.IsNullOrWhiteSpace(text))
            {
                return matrix;
            }
            string[] parts = text.Split(';', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length != 16)
            {
                throw new FormatException($"Матрица должна содержать 16 чисел, получено {parts.Length}.");
            }
            for (int i = 0; i < 16; i++)
            {
                matrix._values[i] = double.Parse(parts[i], CultureInfo.InvariantCulture);
            }
            return matrix;
        }

        /// <summary>
        /// Текстовая форма матрицы (16 чисел через точку с запятой).
        /// </summary>
        public string ToStringData() => this.ToString();

        /// <summary>
        /// Заменяет элементы матрицы прочитанными из текстовой формы; пустая строка даёт единичную матрицу.
        /// </summary>
        public void SetFromString(string? text)
        {
            SpaceItemMatrix3d parsed = Parse(text);
            Array.Copy(parsed._values, this._values, 16);
        }

        /// <summary>
        /// Произведение матриц <paramref name="a"/>·<paramref name="b"/>.
        /// </summary>
        public static SpaceItemMatrix3d Multiply(ISpaceItemMatrix3d a, ISpaceItemMatrix3d b)
        {
            var result = new SpaceItemMatrix3d();
            for (int row = 0; row < 4; row++)
            {
                for (int column = 0; column < 4; column++)
                {
                    double sum = 0;
                    for (int k = 0; k < 4; k++)
                    {
                        sum += a[row, k] * b[k, column];
                    }
                    result._values[row * 4 + column] = sum;
                }
            }
            return result;
        }

        /// <summary>
        /// Текстовая форма матрицы.
        /// </summary>
        public override string ToString() =>
            string.Join(";", this._values.Select(v => v.ToString("R", CultureInfo.InvariantCulture)));

        /// <summary>
        /// Элементы матрицы по строкам
        /// </summary>
        private readonly double[] _values = new double[16];
    }
}
