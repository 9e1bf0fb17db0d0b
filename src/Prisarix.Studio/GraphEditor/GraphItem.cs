using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.Studio.GraphEditor
{
    /// <summary>
    /// График функции, заданной точками (дочерние <see cref="GraphPointItem"/>), с оформлением осей.
    /// Линия графика строится по точкам, упорядоченным по X: сплайном (при <see cref="IsInterpolate"/>)
    /// или ломаной.
    /// </summary>
    [ItemSerializable]
    public sealed class GraphItem : ItemComposite
    {
        /// <summary>Подпись оси X</summary>
        [ItemPropertySerializable] public string NameX { get; set; } = string.Empty;

        /// <summary>Подпись оси Y</summary>
        [ItemPropertySerializable] public string NameY { get; set; } = string.Empty;

        /// <summary>Имя графика</summary>
        [ItemPropertySerializable] public override string Name { get => base.Name; set => base.Name = value; }

        /// <summary>Цвет оси X</summary>
        public CwColor ColorX { get; set; }

        /// <summary>Цвет оси Y</summary>
        public CwColor ColorY { get; set; }

        /// <summary>Цвет линии графика</summary>
        public CwColor GraphColor { get; set; }

        /// <summary>Цвет точек</summary>
        public CwColor PointColor { get; set; }

        /// <summary>Цвет сетки</summary>
        public CwColor GridColor { get; set; }

        /// <summary>Размер текста подписей осей</summary>
        [ItemPropertySerializable] public double TextSizeAxis { get; set; }

        /// <summary>Размер текста имени</summary>
        [ItemPropertySerializable] public double TextSizeName { get; set; }

        /// <summary>Шаг сетки по X</summary>
        [ItemPropertySerializable] public double StepX { get; set; }

        /// <summary>Шаг сетки по Y</summary>
        [ItemPropertySerializable] public double StepY { get; set; }

        /// <summary>Толщина линии графика</summary>
        [ItemPropertySerializable] public double GraphLineThickness { get; set; }

        /// <summary>Толщина точек</summary>
        [ItemPropertySerializable] public double PointThickness { get; set; }

        /// <summary>Толщина сетки</summary>
        [ItemPropertySerializable] public double ThicknessGrid { get; set; }

        /// <summary>Толщина оси X</summary>
        [ItemPropertySerializable] public double ThicknessX { get; set; }

        /// <summary>Толщина оси Y</summary>
        [ItemPropertySerializable] public double ThicknessY { get; set; }

        /// <summary>Строить ли линию сплайном (иначе — ломаной)</summary>
        [ItemPropertySerializable] public bool IsInterpolate { get; set; }

        /// <summary>Поле слева от оси Y</summary>
        [ItemPropertySerializable] public double FieldX { get; set; }

        /// <summary>Поле снизу от оси X</summary>
        [ItemPropertySerializable] public double FieldY { get; set; }

        /// <summary>Начинается ли ось X с нуля</summary>
        [ItemPropertySerializable] public bool XInZero { get; set; }

        /// <summary>Начинается ли ось Y с нуля</summary>
        [ItemPropertySerializable] public bool YInZero { get; set; }

        /// <summary>
        /// Строит линию графика по текущим точкам.
        /// </summary>
        public void CreateSplineLine()
        {
            List<GraphPointItem> points = this.GetChildren<GraphPointItem>().OrderBy(p => p.X).ToList();
            this._line = new List<(double X, double Y)>();
            if (points.Count == 0)
            {
                return;
            }
            if (!this.IsInterpolate || points.Count < 3)
            {
                this._line.AddRange(points.Select(p => (p.X, p.Y)));
                return;
            }
            double[] second = NaturalSplineSecondDerivatives(points);
            for (int i = 0; i < points.Count - 1; i++)
            {
                for (int k = 0; k < SamplesPerSegment; k++)
                {
                    double x = points[i].X + (points[i + 1].X - points[i].X) * k / SamplesPerSegment;
                    this._line.Add((x, SplineValue(points, second, i, x)));
                }
            }
            this._line.Add((points[^1].X, points[^1].Y));
        }

        /// <summary>
        /// Значение по линии графика: при <paramref name="byX"/> — Y для заданного X, иначе — X для
        /// заданного Y (первое пересечение слева). Вне графика — значение ближайшего конца линии.
        /// </summary>
        public double GetValueByAnotherValue(bool byX, double value)
        {
            if (this._line is null)
            {
                this.CreateSplineLine();
            }
            List<(double X, double Y)> line = this._line!;
            if (line.Count == 0)
            {
                return 0.0;
            }
            Func<(double X, double Y), double> from = byX ? p => p.X : p => p.Y;
            Func<(double X, double Y), double> to = byX ? p => p.Y : p => p.X;
            for (int i = 0; i < line.Count - 1; i++)
            {
                double a = from(line[i]);
                double b = from(line[i + 1]);
                if ((value - a) * (value - b) <= 0 && Math.Abs(b - a) > double.Epsilon)
                {
                    return to(line[i]) + (to(line[i + 1]) - to(line[i])) * (value - a) / (b - a);
                }
            }
            return Math.Abs(value - from(line[0])) <= Math.Abs(value - from(line[^1])) ? to(line[0]) : to(line[^1]);
        }

        private static double[] NaturalSplineSecondDerivatives(IReadOnlyList<GraphPointItem> p)
        {
            int n = p.Count;
            var m = new double[n];
            var u = new double[n];
            for (int i = 1; i < n - 1; i++)
            {
                double sig = (p[i].X - p[i - 1].X) / (p[i + 1].X - p[i - 1].X);
                double q = sig * m[i - 1] + 2.0;
                m[i] = (sig - 1.0) / q;
                double d = (p[i + 1].Y - p[i].Y) / (p[i + 1].X - p[i].X) - (p[i].Y - p[i - 1].Y) / (p[i].X - p[i - 1].X);
                u[i] = (6.0 * d / (p[i + 1].X - p[i - 1].X) - sig * u[i - 1]) / q;
            }
            m[n - 1] = 0.0;
            for (int k = n - 2; k >= 0; k--)
            {
                m[k] = m[k] * m[k + 1] + u[k];
            }
            return m;
        }

        private static double SplineValue(IReadOnlyList<GraphPointItem> p, double[] m, int i, double x)
        {
            double h = p[i + 1].X - p[i].X;
            double a = (p[i + 1].X - x) / h;
            double b = (x - p[i].X) / h;
            return a * p[i].Y + b * p[i + 1].Y + ((a * a * a - a) * m[i] + (b * b * b - b) * m[i + 1]) * h * h / 6.0;
        }

        private const int SamplesPerSegment = 20;

        /// <summary>
        /// Построенная линия графика
        /// </summary>
        private List<(double X, double Y)>? _line;
    }
}
