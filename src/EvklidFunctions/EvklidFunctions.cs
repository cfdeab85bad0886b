/*
 * Models plane figures as numbers: points and offsets are the Vector struct, lines are the
 * coefficients of a*x + b*y + c = 0 (Ray and Section add bounds), and Arc adds an angle range to a
 * Circle. Intersector first finds the meets of the unbounded line or circle, then keeps only the
 * points that Container places inside each bounded figure, so every overload comes down to
 * line–line, circle–line or circle–circle. Circle–line and circle–circle both end in one solver
 * that works in coordinates centred on the circle and shifts its results back. Container compares
 * with a fixed 0.0001 tolerance, and the tangent and inversion builders use it to detect a point
 * lying on a circle. Arc angles are read through DrawerEvklid.GetRadian and refreshed before each
 * containment test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace EvklidFunctions
{
    /// <summary>
    /// Arc of the circle around Center, with radius taken from point1 alone, so point2 only sets
    /// the end angle; the arc covers the angles from rad1 up to rad2.
    /// </summary>
    public class Arc : Circle
    {
        /// <summary>
        /// Первая точка дуги.
        /// </summary>
        public Vector point1;
        /// <summary>
        /// Вторая точка дуги.
        /// </summary>
        public Vector point2;
        /// <summary>
        /// Радиан первой точки.
        /// </summary>
        public double rad1;
        /// <summary>
        /// Радиан второй точки.
        /// </summary>
        public double rad2;
        /// <summary>
        /// Конструктор дуги через центр и две точки.
        /// </summary>
        public Arc(Vector center, Vector point1, Vector point2) : base(center, point1)
        {
            this.point1 = point1;
            this.point2 = point2;
            // The angles must be set before any containment test; Container.Contain(Arc) calls
            // this again on every test, so later edits to point1 or point2 are picked up there.
            UpdateRadian();
        }
        /// <summary>
        /// Метод обновления переменных rad1 и rad2.
        /// </summary>
        public void UpdateRadian()
        {
            rad1 = DrawerEvklid.GetRadian(Center, point1);
            rad2 = DrawerEvklid.GetRadian(Center, point2);
            // Keeps rad2 above rad1 so the arc is the plain range [rad1, rad2]; for example rad1 =
            // 5 and rad2 = 1 make rad2 = 1 + 2π ≈ 7.28, and equal angles give a full turn.
            if (rad1 >= rad2)
                rad2 += Math.PI * 2;
        }
        /// <summary>
        /// Переорбразование дуги в строку.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Arc center on {0} with r={1}, points = {2}, {3}", Center, r, point1, point2);
        }
    }
    /// <summary>
    /// Circle stored as centre coordinates x, y and radius r; Center builds a new Vector from x and
    /// y on every read.
    /// </summary>
    public class Circle : EvklidObject
    {
        /// <summary>
        /// x координата центра окружности.
        /// </summary>
        public double x;
        /// <summary>
        /// y координата центра окружности.
        /// </summary>
        public double y;
        /// <summary>
        /// Радиус окружности
        /// </summary>
        public double r;
        /// <summary>
        /// Центр окружности.
        /// </summary>
        public Vector Center { get => new Vector(x, y); }
        /// <summary>
        /// Получить симметричную точку.
        /// </summary>
        /// <param name="point">Исходная точка</param>
        /// <returns>Симметричная точка</returns>
        public Vector Inverse(Vector point)
        {
            // A point on the circle (within Container's tolerance) is its own inverse.
            if(Container.Contain(this, point))
            {
                return point;
            }
            // For an outside point the tangent builder returns sections from each tangency point
            // to the point; for an inside point the Thales circle lies wholly inside this one, so
            // the array is empty.
            Line[] tangentLines = GetTangentLines(point);
            Line mainline = new Line(Center, point);
            // Inside point: the chord perpendicular to the centre line at the point meets the
            // circle at near, and the tangent at near crosses the centre line at the inverse; for
            // centre (0, 0), r = 5 and point (3, 0), near is (3, 4), the tangent is 3x + 4y = 25,
            // and the result is (25/3, 0).
            if (tangentLines.Length == 0)
            {
                Vector near = Intersector.Intersect(mainline.GetPerpendicular(point), this)[0];
                return Intersector.Intersect(mainline, new Line(Center, near).GetPerpendicular(near))[0];
            }
            // Outside point: take the tangency end of the first tangent section, which may be
            // start or finish because Section orders its ends by x and then by y.
            Vector near2 = ((Section)tangentLines[0]).start;
            if (((Section)tangentLines[0]).start == point)
            {
                near2 = ((Section)tangentLines[0]).finish;
            }
            // The foot of the perpendicular from the tangency point to the centre line is the
            // inverse; for r = 5 and the point (25/3, 0) the tangency point is (3, 4) and its foot
            // is (3, 0).
            return Intersector.Intersect(mainline, mainline.GetPerpendicular(near2))[0];
        }
        /// <summary>
        /// Конструктор окружности из центра и радиуса.
        /// </summary>
        /// <param name="center">Центр окружности.</param>
        /// <param name="radius">Радиус окружности.</param>
        public Circle(Vector center, double radius)
        {
            x = center.x;
            y = center.y;
            r = radius;
        }
        /// <summary>
        /// Конструктор окружности из центра и точки на окружности.
        /// </summary>
        /// <param name="center">Центр окружности.</param>
        /// <param name="point">Точка на окружности.</param>
        public Circle(Vector center, Vector point) : this(center, Math.Sqrt(Math.Pow((center - point).x, 2) + Math.Pow((center - point).y, 2))) { }

        /// <summary>
        /// Преобразование окружности в строку.
        /// </summary>
        /// <returns>Окружность в строку.</returns>
        public override string ToString()
        {
            return string.Format("Circle center on {0} with r={1}", Center, r);
        }
        /// <summary>
        /// Получение касательных линий в точке.
        /// </summary>
        /// <param name="point">Точка в которой нужно получить касательные линии.</param>
        /// <returns>Массив касательных линий к этой точки.</returns>
        public Line[] GetTangentLines(Vector point)
        {
            // The midpoint of the point and the centre is the centre of the Thales circle, whose
            // meets with this circle are the tangency points.
            Vector middle = new Section(point, Center).GetMiddle();
            // A point on the circle has a single tangent, perpendicular to the radius at that
            // point.
            if(Container.Contain(this, point))
            {
                return new Line[] { new Line(point, Center).GetPerpendicular(point) };
            }
            // Each meet X of the two circles sees the point and the centre at a right angle, so
            // the line from X to the point touches the circle; the meets arrive higher y first, as
            // the solver returns them.
            Vector[] startFinish = Intersector.Intersect(this, new Circle(middle, Center));
            Line[] result = new Line[startFinish.Length];
            for (int i = 0; i < startFinish.Length; i++)
            {
                // Tangents are returned as sections from the tangency point to the given point, so
                // callers can read the tangency point from start or finish.
                result[i] = new Section(startFinish[i], point);
            }
            return result;
        }
    }
    /// <summary>
    /// Common base type of Circle and Line, with no members of its own.
    /// </summary>
    public class EvklidObject
    {

    }
    /// <summary>
    /// Класс проверки на содержимое.
    /// </summary>
    public static class Container
    {
        /// <summary>
        /// Проверка float на близость к нулю
        /// </summary>
        public static bool IsSmall(float x) { return Math.Abs(x) < 0.0001; }
        /// <summary>
        /// Проверка double на близость к нулю
        /// </summary>
        public static bool IsSmall(double x) { return Math.Abs(x) < 0.0001; }
        /// <summary>
        /// Проверка содержит ли объект а точку b.
        /// </summary>
        public static bool Contain(Line a, Vector b)
        {
            // Puts the point into a*x + b*y + c; the 0.0001 tolerance applies to this raw value,
            // so the band around the line widens or narrows with the size of the coefficients.
            return IsSmall(a.a * b.x + a.b * b.y + a.c);
        }
        /// <summary>
        /// Проверка содержит ли объект a точку b.
        /// </summary>
        public static bool Contain(Section a, Vector b, bool checkLine = true)
        {
            // Passing checkLine = false skips the line test, for callers whose point already comes
            // from a meet with this line.
            if (checkLine && !Contain((Line)a, b))
            {
                return false;
            }
            // Relies on the constructor putting start before finish: a non-vertical section is
            // tested by x range, a vertical one by y range, with both ends counted as inside; for
            // (0, 0)–(2, 2) the point (1, 1) passes since 0 ≤ 1 ≤ 2.
            if (a.start.x != a.finish.x)
                return b.x <= a.finish.x && b.x >= a.start.x;
            else
                return b.y >= a.start.y && b.y <= a.finish.y;
        }
        /// <summary>
        /// Проверка содержит ли объект a точку b.
        /// </summary>
        public static bool Contain(Arc a, Vector b, bool checkCircle = true)
        {
            // Refreshes rad1 and rad2 from the current end points before comparing, so this test
            // writes to the arc.
            a.UpdateRadian();
            // The point's angle comes from the same DrawerEvklid.GetRadian used for the ends, and
            // one below rad1 is taken a turn up, as rad2 is, so all three are on one scale.
            double rad = DrawerEvklid.GetRadian(a.Center, b);
            if (rad < a.rad1)
                rad += Math.PI * 2;
            // checkCircle = false is used by Intersector, whose points already lie on the arc's
            // circle.
            if (checkCircle)
                return Contain((Circle)a, b) && a.rad1 <= rad && rad <= a.rad2;
            else
                return a.rad1 <= rad && rad <= a.rad2;
        }
        /// <summary>
        /// Проверка содержит ли объект c точку point.
        /// </summary>
        public static bool Contain(Circle c, Vector point)
        {
            // Compares the squared distance with r squared; for centre (0, 0), r = 5 and point (3,
            // 4) the value is 9 + 16 − 25 = 0, so the point is on the circle.
            double x = c.x - point.x;
            double y = c.y - point.y;
            return IsSmall(x * x + y * y - c.r * c.r);
        }
        /// <summary>
        /// Проверка содержит ли объект r точку point.
        /// </summary>
        public static bool Contain(Ray r, Vector point, bool checkLine = true)
        {
            // Same line pretest as for sections, skippable when the point is known to lie on the
            // line.
            if (checkLine && !Contain((Line)r, point))
            {
                return false;
            }
            // The sign of direction.x decides which side of start belongs to the ray, and only a
            // vertical ray falls back to y; start (0, 0) with direction (0, −1) accepts (0, −3).
            if (r.direction.x > 0)
                return point.x >= r.start.x;
            if (r.direction.x < 0)
                return point.x <= r.start.x;
            if (r.direction.y > 0)
                return point.y >= r.start.y;
            return point.y <= r.start.y;
        }
    }
    /// <summary>
    /// Класс поиска пересечения фигур.
    /// </summary>
    public static class Intersector
    {
        /// <summary>
        /// Получить пересечение прямых.
        /// </summary>
        /// <returns>Пересечение прямых -- точка или пустое множество (если точки нет)</returns>
        public static Vector[] Intersect(Line a, Line b)
        {
            // Cramer's rule for a1*x + b1*y = −c1 and a2*x + b2*y = −c2: x and y are the
            // numerators, both divided by d; for x − y = 0 and x + y − 2 = 0 this gives 2/2 and
            // 2/2, the point (1, 1).
            double x = a.b * b.c - b.b * a.c;
            double y = a.c * b.a - a.a * b.c;
            double d = a.a * b.b - a.b * b.a;
            // Parallel lines make d zero, so the division gives infinite or NaN coordinates; the
            // point is returned only if DrawerEvklid.IsNormal accepts it, otherwise the array is
            // empty.
            if (DrawerEvklid.IsNormal(new Vector(x / d, y / d), false))
                return new Vector[] { new Vector(x / d, y / d) };
            return new Vector[] { };
        }
        /// <summary>
        /// Получить пересечение окружностей.
        /// </summary>
        /// <returns>Пересечение окружностей -- точки или пустое множество</returns>
        public static Vector[] Intersect(Circle c1, Circle c2)
        {
            // Moves to coordinates with c1's centre at the origin, where (a, b) is the centre of
            // c2.
            double a = c2.x - c1.x;
            double b = c2.y - c1.y;
            // Subtracting the two circle equations leaves the radical line c*X + d*Y + f = 0,
            // whose meets with c1 are the meets of both circles; c1 at (0, 0) and c2 at (6, 0),
            // both with r = 5, give 12X − 36 = 0, so the meets are (3, 4) and (3, −4).
            double c = 2 * a;
            double d = 2 * b;
            double f = c2.r * c2.r - c1.r * c1.r - a * a - b * b;
            return SupportIntersectWithCircleOnZeros(c1, new Line(c, d, f)).ToArray();
        }
        /// <summary>
        /// Получить пересечение Круга и Прямой.
        /// </summary>
        /// <returns>Пересечение между Кругом и Прямой.</returns>
        public static Vector[] Intersect(Circle c, Line l)
        {
            // Rewrites the line for coordinates centred on the circle: substituting x = X + cx and
            // y = Y + cy moves a*cx + b*cy into the constant.
            double c2 = l.c + l.a * c.x + l.b * c.y;
            return SupportIntersectWithCircleOnZeros(c, new Line(l.a, l.b, c2)).ToArray();
        }
        /// <summary>
        /// Получить пересечение Прямой и Круга.
        /// </summary>
        /// <returns>Пересечение между Прямой и Кругом.</returns>
        public static Vector[] Intersect(Line l, Circle c)
        {
            return Intersect(c, l);
        }
        /// <summary>
        /// Получить пересечение Дуги и Круга.
        /// </summary>
        /// <returns>Пересечение между Дуги и Кругом.</returns>
        public static Vector[] Intersect(Circle a, Arc b)
        {
            // Meets of the two full circles, kept only if their angle lies on the arc; false skips
            // the on-circle test that the meets already pass.
            List<Vector> result = new List<Vector>();
            foreach (var point in Intersect(a, (Circle)b))
                if (Container.Contain(b, point, false))
                {
                    result.Add(point);
                }
            return result.ToArray();
        }
        /// <summary>
        /// Получить пересечение Круга и Дуги.
        /// </summary>
        /// <returns>Пересечение между  Кругом и Дугой.</returns>
        public static Vector[] Intersect(Arc a, Circle b)
        {
            return Intersect(b, a);
        }
        /// <summary>
        /// Получить пересечение Дуги и Дуги.
        /// </summary>
        /// <returns>Пересечение между Дуги и Дуги.</returns>
        public static Vector[] Intersect(Arc a, Arc b)
        {
            // Intersect(a, (Circle)b) binds to the Arc–Circle overload, which already keeps only
            // points on arc a; this loop then keeps those that are also on arc b.
            List<Vector> result = new List<Vector>();
            foreach (var point in Intersect(a, (Circle)b))
                if (Container.Contain(b, point, false))
                {
                    result.Add(point);
                }
            return result.ToArray();
        }
        /// <summary>
        /// Получить пересечение Дуги и Прямой.
        /// </summary>
        /// <returns>Пересечение между Дуги и Прямой.</returns>
        public static Vector[] Intersect(Arc a, Line l)
        {
            List<Vector> result = new List<Vector>();
            // Meets of the full circle with the line, kept only within the arc's angle range.
            foreach (var point in Intersect((Circle)a, l))
                if (Container.Contain(a, point, false))
                {
                    result.Add(point);
                }
            return result.ToArray();
        }
        /// <summary>
        /// Получить пересечение Дуги и Прямой.
        /// </summary>
        /// <returns>Пересечение между Дуги и Прямой.</returns>
        public static Vector[] Intersect(Line l, Arc a)
        {
            return Intersect(a, l);
        }
        /// <summary>
        /// Получить пересечение двух отрезков.
        /// </summary>
        /// <returns>Пересечение между двумя отрезками.</returns>
        public static Vector[] Intersect(Section a, Section b)
        {
            List<Vector> result = new List<Vector>();
            // Intersect(a, (Line)b) binds to the Section–Line overload, which filters by section
            // a; this loop then filters by section b.
            foreach (var point in Intersect(a, (Line)b))
                if (Container.Contain(b, point, false))
                {
                    result.Add(point);
                }
            return result.ToArray();
        }
        /// <summary>
        /// Получить пересечение Дуги и Отрезка.
        /// </summary>
        /// <returns>Пересечение между Дуги и Отрезка.</returns>
        public static Vector[] Intersect(Arc a, Section b)
        {
            List<Vector> result = new List<Vector>();
            // Arc–line meets, already limited to the arc, then limited to the section's span.
            foreach (var point in Intersect(a, (Line)b))
                if (Container.Contain(b, point, false))
                {
                    result.Add(point);
                }
            return result.ToArray();
        }
        /// <summary>
        /// Получить пересечение Отрезка и Дуги.
        /// </summary>
        /// <returns>Пересечение между Отрезка и Дуги.</returns>
        public static Vector[] Intersect(Section a, Arc b)
        {
            return Intersect(b, a);
        }
        /// <summary>
        /// Получить пересечение Круга и Отрезка.
        /// </summary>
        /// <returns>Пересечение между Круга и Отрезка.</returns>
        public static Vector[] Intersect(Circle a, Section b)
        {
            List<Vector> result = new List<Vector>();
            // Circle–line meets limited to the section's span; the line test is skipped because
            // the points lie on the line by construction.
            foreach (var point in Intersect(a, (Line)b))
                if (Container.Contain(b, point, false))
                {
                    result.Add(point);
                }
            return result.ToArray();
        }
        /// <summary>
        /// Получить пересечение Отрезка и Круга.
        /// </summary>
        /// <returns>Пересечение между Отрезка и Круга.</returns>
        public static Vector[] Intersect(Section a, Circle b)
        {
            return Intersect(b, a);
        }
        /// <summary>
        /// Получить пересечение Прямой и Отрезка.
        /// </summary>
        /// <returns>Пересечение между Прямой и Отрезка.</returns>
        public static Vector[] Intersect(Line a, Section b)
        {
            List<Vector> result = new List<Vector>();
            // Only b is bounded here: a is treated as a whole line even if a Section is passed,
            // because overloads bind to the static type.
            foreach (var point in Intersect(a, (Line)b))
                if (Container.Contain(b, point, false))
                {
                    result.Add(point);
                }
            return result.ToArray();
        }
        /// <summary>
        /// Получить пересечение Отрезка и Прямой.
        /// </summary>
        /// <returns>Пересечение между Отрезка и Прямой.</returns>
        public static Vector[] Intersect(Section a, Line b)
        {
            return Intersect(b, a);
        }
        /// <summary>
        /// Получить пересечение Луча и Круга.
        /// </summary>
        /// <returns>Пересечение между Луча и Круга.</returns>
        public static Vector[] Intersect(Circle a, Ray b)
        {
            List<Vector> result = new List<Vector>();
            // Circle–line meets kept only on the ray's side of its start.
            foreach (var point in Intersect(a, (Line)b))
                if (Container.Contain(b, point, false))
                {
                    result.Add(point);
                }
            return result.ToArray();
        }
        /// <summary>
        /// Получить пересечение Луча и Круга.
        /// </summary>
        /// <returns>Пересечение между Луча и Круга.</returns>
        public static Vector[] Intersect(Ray a, Circle b)
        {
            return Intersect(b, a);
        }
        /// <summary>
        /// Получить пересечение Луча и Дуги.
        /// </summary>
        /// <returns>Пересечение между Луча и Дуги.</returns>
        public static Vector[] Intersect(Arc a, Ray b)
        {
            List<Vector> result = new List<Vector>();
            // Arc–line meets, already limited to the arc, then kept only on the ray's side of its
            // start.
            foreach (var point in Intersect(a, (Line)b))
                if (Container.Contain(b, point, false))
                {
                    result.Add(point);
                }
            return result.ToArray();
        }
        /// <summary>
        /// Получить пересечение Луча и Дуги.
        /// </summary>
        /// <returns>Пересечение между Луча и Дуги.</returns>
        public static Vector[] Intersect(Ray a, Arc b)
        {
            return Intersect(b, a);
        }
        /// <summary>
        /// Получить пересечение Луча и Прямой.
        /// </summary>
        /// <returns>Пересечение между Луча и Прямой.</returns>
        public static Vector[] Intersect(Line a, Ray b)
        {
            List<Vector> result = new List<Vector>();
            // The single line–line meet, if any, kept only if it lies on the ray.
            foreach (var point in Intersect(a, (Line)b))
                if (Container.Contain(b, point, false))
                {
                    result.Add(point);
                }
            return result.ToArray();
        }
        /// <summary>
        /// Получить пересечение Луча и Прямой.
        /// </summary>
        /// <returns>Пересечение между Луча и Прямой.</returns>
        public static Vector[] Intersect(Ray a, Line b)
        {
            return Intersect(b, a);
        }
        /// <summary>
        /// Получить пересечение Отрезка и Луча.
        /// </summary>
        /// <returns>Пересечение между Отрезка и Луча.</returns>
        public static Vector[] Intersect(Section a, Ray b)
        {
            List<Vector> result = new List<Vector>();
            // Binds to the Section–Line overload, which checks section a; this loop then checks
            // ray b.
            foreach (var point in Intersect(a, (Line)b))
                if (Container.Contain(b, point, false))
                {
                    result.Add(point);
                }
            return result.ToArray();
        }
        /// <summary>
        /// Получить пересечение Луча и Отрезка.
        /// </summary>
        /// <returns>Пересечение между Луча и Отрезка.</returns>
        public static Vector[] Intersect(Ray a, Section b)
        {
            return Intersect(b, a);
        }
        /// <summary>
        /// Получить пересечение Луча и Луча.
        /// </summary>
        /// <returns>Пересечение между Луча и Луча.</returns>
        public static Vector[] Intersect(Ray a, Ray b)
        {
            List<Vector> result = new List<Vector>();
            // Binds to Ray–Line, which swaps to Line–Ray and checks ray a; this loop then checks
            // ray b.
            foreach (var point in Intersect(a, (Line)b))
                if (Container.Contain(b, point, false))
                {
                    result.Add(point);
                }
            return result.ToArray();
        }
        /// <summary>
        /// Получить пересечение Круга и прямой, заданной относительно центра окружности.
        /// </summary>
        /// <returns>Пересечение прямой и окружности в исходных координатах.</returns>
        private static List<Vector> SupportIntersectWithCircleOnZeros(Circle c, Line l)
        {
            // With a = 0 the line is b*Y + c = 0, so the local Y = −c/b and the X values are
            // ±√(r² − Y²); r = 5 and Y = 3 give (−4, 3) and (4, 3) before the shift.
            if(l.a == 0)
            {
                double y = -l.c / l.b;
                double xSquared = c.r * c.r - y * y;
                if(xSquared < 0)
                {
                    return new List<Vector>();
                }
                // An exact zero gives one tangency point; otherwise the smaller X comes first.
                if(xSquared == 0)
                {
                    return new List<Vector> { new Vector(0, y) + c.Center };
                }
                return new List<Vector> { new Vector(-Math.Sqrt(xSquared), y) + c.Center, new Vector(Math.Sqrt(xSquared), y) + c.Center };
            }
            // General case: with D = a² + b², the foot of the perpendicular from the origin is
            // (−a*c, −b*c)/D, and the two meets lie √discriminant/D times (b, −a) on either side
            // of it, where discriminant = D*r² − c².
            double denominator = l.a * l.a + l.b * l.b;
            double discriminant = denominator * c.r * c.r - l.c * l.c;
            // Values within 1E-4 of zero are set to zero, so a nearly tangent line yields one
            // point instead of two close ones or none.
            if (Math.Abs(discriminant) < 1E-4f)
            {
                discriminant = 0;
            }
            // A negative discriminant means the line misses the circle; D = 0 means a and b are
            // both zero, which describes no line.
            if (discriminant < 0 || denominator == 0) { return new List<Vector> { }; }
            List<Vector> points = new List<Vector>();
            double x1 = (-l.a * l.c + l.b * Math.Sqrt(discriminant)) / denominator;
            double y1 = (-l.b * l.c - l.a * Math.Sqrt(discriminant)) / denominator;
            points.Add(new Vector(x1, y1));
            // Single tangency point: shift it back to world coordinates and return it alone.
            if (discriminant == 0) { points[0] += new Vector(c.x, c.y); return points; }
            double x2 = (-l.a * l.c - l.b * Math.Sqrt(discriminant)) / denominator;
            double y2 = (-l.b * l.c + l.a * Math.Sqrt(discriminant)) / denominator;
            points.Add(new Vector(x2, y2));
            // Shift both points back from circle-centred coordinates.
            for(int i = 0; i < points.Count; i++)
            {
                points[i] += new Vector(c.x, c.y);
            }
            // Puts the higher y first, and for equal y the smaller x first; for r = 5 and the line
            // x = 3, D = 1 and discriminant = 16 give (3, −4) and (3, 4), returned as (3, 4) then
            // (3, −4).
            if (points[0].y < points[1].y)
            {
                (points[0], points[1]) = (points[1], points[0]);
            }
            else if (points[0].y == points[1].y && points[0].x > points[1].x)
            {
                (points[0], points[1]) = (points[1], points[0]);
            }
            return points;
        }
    }
    /// <summary>
    /// Line a*x + b*y + c = 0; Ray and Section inherit it and add the bounds that Container tests.
    /// </summary>
    public class Line : EvklidObject
    {
        /// <summary>
        /// Первый коэффицент.
        /// </summary>
        public double a;
        /// <summary>
        /// Второй коэффицент.
        /// </summary>
        public double b;
        /// <summary>
        /// Третий коэффицент.
        /// </summary>
        public double c;
        /// <summary>
        /// Констурктор прямой через три коэффицента.
        /// </summary>
        /// <remarks>
        /// Знаки коэффицентов выбираются так, чтобы первый коэффицент был неотрицательным.
        /// </remarks>
        public Line(double a, double b, double c)
        {
            // Negating all three coefficients describes the same line, so only the representation
            // changes; (−1, 1, 0) becomes (1, −1, 0).
            if(a < 0)
            {
                a *= -1;
                b *= -1;
                c *= -1;
            }
            this.a = a;
            this.b = b;
            this.c = c;
        }
        /// <summary>
        /// Констурктор прямой через точку 'a' и точку 'b'.
        /// </summary>
        public Line(Vector a, Vector b) : this(a.y - b.y, b.x - a.x, a.x * b.y - a.y * b.x) { }
        /// <summary>
        /// Получить перпендикуляр к прямой из точки point.
        /// </summary>
        public Line GetPerpendicular(Vector point)
        {
            // A horizontal line (a = 0) gets the vertical line x = point.x.
            if(a == 0)
            {
                return new Line(1, 0, -point.x);
            }
            // A vertical line (b = 0) gets the horizontal line y = point.y.
            if(b == 0)
            {
                return new Line(0, 1, -point.y);
            }
            // The normal (−b, a) is at right angles to (a, b), and the constant makes the point
            // satisfy the equation: −b*px + a*py + b*px − a*py = 0.
            return new Line(-b, a, b * point.x - a * point.y);
        }
        /// <summary>
        /// Перевод фигуры в строку с её формулой.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Line {0}*x + {1}*y + {2}", a, b, c);
        }
        /// <summary>
        /// Получения базовой oX прямой
        /// </summary>
        public static Line Base
        {
            get
            {
                // 0*x + 1*y + 0 = 0 is the line y = 0.
                return new Line(0, 1, 0);
            }
        }
        /// <summary>
        /// Метод получения паралельной прямой через точку.
        /// </summary>
        /// <param name="point">Точка через которую будет проходить параллельная прямая.</param>
        /// <returns>Параллельная прямая.</returns>
        public Line GetParalelLine(Vector point)
        {
            // Same normal (a, b), with c chosen so the point satisfies the equation; x − y = 0
            // through (0, 2) becomes x − y + 2 = 0.
            return new Line(a, b, - a * point.x - b * point.y);
        }
        /// <summary>
        /// Метод получения симметричной точки относительно этой прямой.
        /// </summary>
        /// <param name="point">Точка отталкивания.</param>
        /// <returns>Симетричная точка точки отталкивания.</returns>
        public Vector Symmetry(Vector point)
        {
            // The foot of the perpendicular is the midpoint of the point and its mirror image, so
            // the mirror is 2*foot − point.
            Vector pointOnLine = Intersector.Intersect(GetPerpendicular(point), this)[0];
            return new Vector(pointOnLine.x * 2 - point.x, pointOnLine.y * 2 - point.y);
        }
        /// <summary>
        /// Метод получения биссекторов между двумя прямыми.
        /// </summary>
        /// <param name="other">Вторая прямая для вычисления биссекторов.</param>
        /// <returns>Массив 2 биссекторов.</returns>
        public Line[] GetBisectors(Line other)
        {
            // Atan2(a, −b) is the angle of each line's direction vector (−b, a).
            double angle1 = Math.Atan2(a, -b);
            double angle2 = Math.Atan2(other.a, -other.b);
            // Averaging the two direction angles gives one bisector and adding π/2 gives the
            // other; both are passed through the lines' meet point.
            double angle = (angle2 + angle1) / 2;
            return new Line[]{
                DrawerEvklid.GetLineWithAngleFromGorizont(angle, Intersector.Intersect(other, this)[0]),
                DrawerEvklid.GetLineWithAngleFromGorizont(angle + Math.PI / 2, Intersector.Intersect(other, this)[0])
        };
        }
        /// <summary>
        /// Метод получения угла прямой между oX
        /// </summary>
        public double GetAngle()
        {
            // The same direction angle as in GetBisectors, with Atan2's negative results moved up
            // by 2π so the result lies in [0, 2π).
            double angle = Math.Atan2(a, -b);
            if (angle < 0)
                return angle + 2 * Math.PI;
            return angle;
        }
    }
    /// <summary>
    /// Ray from start towards the second point; the inherited Line is the whole line through both
    /// points.
    /// </summary>
    public class Ray : Line
    {
        /// <summary>
        /// Начальная точка луча.
        /// </summary>
        public Vector start;
        /// <summary>
        /// Точка направления луча.
        /// </summary>
        public Vector direction;
        /// <summary>
        /// Конструктор луча из начальной точки и точки направления.
        /// </summary>
        public Ray(Vector point1, Vector point2) : base(point1, point2)
        {
            start = point1;
            // Container.Contain(Ray) reads only the signs of direction's components, so its length
            // does not affect containment.
            direction = point2 - point1;
        }
        /// <summary>
        /// Метод перехода луча в строку.
        /// </summary>
        /// <returns>Луч в строку с его формулой.</returns>
        public override string ToString()
        {
            return string.Format("Ray({0}x + {1}y + {2} = 0) with start = {3} direction = {4}", a, b, c, start, direction);
        }
    }
    /// <summary>
    /// Segment between two points; start is always the smaller end by x and then by y, which the
    /// range test in Container.Contain(Section) depends on.
    /// </summary>
    public class Section : Line
    {
        /// <summary>
        /// Начальная точка отрезка.
        /// </summary>
        public Vector start;
        /// <summary>
        /// Конечная точка отрезка.
        /// </summary>
        public Vector finish;
        /// <summary>
        /// Конструктор отрезка через две точки.
        /// </summary>
        public Section(Vector point1, Vector point2) : base(point1, point2)
        {
            // (2, 1) and (0, 5) give start (0, 5) and finish (2, 1); (1, 3) and (1, 0) share x, so
            // start is (1, 0).
            if (point1.x > point2.x)
            {
                start = point2;
                finish = point1;
            }
            else if (point1.x == point2.x)
            {
                if (point1.y > point2.y)
                {
                    start = point2;
                    finish = point1;
                }
                else
                {
                    start = point1;
                    finish = point2;
                }
            }
            else
            {
                start = point1;
                finish = point2;
            }
        }
        /// <summary>
        /// Получить середину отрезка.
        /// </summary>
        /// <returns>Середина отрезка.</returns>
        public Vector GetMiddle()
        {
            return new Vector((start.x + finish.x) / 2, (start.y + finish.y) / 2);
        }
        /// <summary>
        /// Получить серединный перпендикуляр к отрезку.
        /// </summary>
        /// <returns>Серединный перпендикуляр к отрезку.</returns>
        public Line GetMiddlePerpendicular()
        {
            // Perpendicular to the section through its midpoint, the line of points at equal
            // distance from both ends.
            return GetPerpendicular(GetMiddle());
        }
        /// <summary>
        /// Получить длину отрезка.
        /// </summary>
        /// <returns>Длина отрезка или её квадрат.</returns>
        public double Size(bool doSqrt = true)
        {
            // doSqrt = false returns the squared length, 25 instead of 5 for ends (0, 0) and (3,
            // 4).
            Vector direct = finish - start;
            double result = direct.x * direct.x + direct.y * direct.y;
            if(doSqrt)
                return Math.Sqrt(result);
            return result;
        }
    }
    /// <summary>
    /// Value type for both points and offsets in double precision; equality is exact, and tolerance
    /// is left to Container.
    /// </summary>
    public struct Vector
    {
        /// <summary>
        /// X координата вектора или точки.
        /// </summary>
        public double x;
        /// <summary>
        /// Y координата вектора или точки.
        /// </summary>
        public double y;
        /// <summary>
        /// Конструктор вектора из двух float чисел.
        /// </summary>
        public Vector(float x, float y) : this((double)x, (double)y) { }
        /// <summary>
        /// Mixed operators with Unity's Vector3 convert it through the Vector(Vector3) constructor,
        /// which drops z.
        /// </summary>
        public static Vector operator +(Vector a, Vector3 b)
        {
            return a + new Vector(b);
        }
        public static Vector operator -(Vector a, Vector3 b)
        {
            // Negates the Vector3 first, then reuses the Vector + Vector3 operator.
            return a + (-b);
        }
        public static Vector operator -(Vector3 a, Vector b)
        {
            return new Vector(a) - b;
        }

        public static Vector operator +(Vector3 a, Vector b)
        {
            return b + a;
        }
        /// <summary>
        /// Конструктор вектора из Vector3, где z берётся за 0;
        /// </summary>
        public Vector(Vector3 a)
        {
            // z is dropped and the float components widen to double.
            x = a.x;
            y = a.y;
        }
        /// <summary>
        /// Конструктор вектора из двух double чисел.
        /// </summary>
        public Vector(double x, double y)
        {
            this.x = x;
            this.y = y;
        }
        /// <summary>
        /// Сложение двух векторов, операция '+'.
        /// </summary>
        public static Vector operator +(Vector a, Vector other)
        {
            return new Vector(a.x + other.x, a.y + other.y);
        }
        /// <summary>
        /// Разница двух векторов, операция '-'.
        /// </summary>
        public static Vector operator -(Vector a, Vector b)
        {
            return new Vector(a.x - b.x, a.y - b.y);
        }
        /// <summary>
        /// Умножение вектора на скалярное число, операция '*'.
        /// </summary>
        public static Vector operator *(Vector a, double x)
        {
            return new Vector(a.x * x, a.y * x);
        }
        /// <summary>
        /// Умножение вектора на скалярное число, операция '*'.
        /// </summary>
        public static Vector operator *(double x, Vector a)
        {
            return a * x;
        }
        /// <summary>
        /// Деление вектора на скалярное число, операция '/'.
        /// </summary>
        public static Vector operator /(Vector a, double x)
        {
            return a * (1.0 / x);
        }
        /// <summary>
        /// Перевод вектора в Vector3, в котором x - это x, а y - это y, а z = 0.
        /// </summary>
        public readonly Vector3 ToVector3()
        {
            // Narrows to float, so any precision beyond float is lost; z is 0.
            return new Vector3((float)x, (float)y);
        }
        /// <summary>
        /// Переопределение метода на совпадение с другим объектом.
        /// </summary>
        public override readonly bool Equals(object other)
        {
            if (!(other is Vector))
            {
                return false;
            }
            Vector vector = (Vector)other;
            // Exact comparison: coordinates that differ only by rounding count as unequal.
            return x == vector.x && y == vector.y;
        }
        /// <summary>
        /// Переопределение хеш кода.
        /// </summary>
        public override readonly int GetHashCode()
        {
            // Hashes the float Vector3, so exactly equal vectors map to the same floats and the
            // same hash.
            return ToVector3().GetHashCode();
        }
        /// <summary>
        /// Равенство двух векторов, операция '=='.
        /// </summary>
        public static bool operator == (Vector a, Vector b)
        {
            return a.Equals(b);
        }
        /// <summary>
        /// Неравенство двух векторов, операция '!='.
        /// </summary>
        public static bool operator !=(Vector a, Vector b)
        {
            return !(a == b);
        }
        /// <summary>
        /// Сравнение по "x" двух векторов, операция '<'.
        /// </summary>
        public static bool operator <(Vector a, Vector b)
        {
            // Orders by x, and by y when x ties; (1, 9) < (2, 0) and (1, 2) < (1, 3).
            if(a.x != b.x)
            {
                return a.x < b.x;
            }
            return a.y < b.y;
        }
        /// <summary>
        /// Обратное сравнение по "x" двух векторов, операция '>'.
        /// </summary>
        public static bool operator >(Vector a, Vector b)
        {
            return b < a;
        }
        /// <summary>
        /// Нестрогое сравнение "x" двух векторов, операция '<='.
        /// </summary>
        public static bool operator <=(Vector a, Vector b)
        {
            // Uses exact equality together with the x-then-y order.
            return a == b || a < b;
        }
        /// <summary>
        /// Обратный нестрогое сравнение по "x" двух векторов, операция '>='.
        /// </summary>
        public static bool operator >=(Vector a, Vector b)
        {
            return b <= a;
        }
        /// <summary>
        /// Получить вектор в виде формата строки.
        /// </summary>
        public override readonly string ToString()
        {
            return string.Format("{0:0.000000}, {1:0.000000}", x, y);
        }
        /// <summary>
        /// Получить нулевой вектор.
        /// </summary>
        public static Vector Zeros
        {
            get
            {
                return new Vector(0, 0);
            }
        }

    }
}
