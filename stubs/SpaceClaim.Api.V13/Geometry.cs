// Stand-in for the CAD host's API: geometry (points, directions, frames, lines, placement matrices).
using System;

namespace SpaceClaim.Api.V13.Geometry
{
    public struct Point
    {
        public double X { get; private set; }
        public double Y { get; private set; }
        public double Z { get; private set; }

        public static Point Create(double x, double y, double z)
        {
            return new Point { X = x, Y = y, Z = z };
        }
    }

    public struct Vector
    {
        public double X { get; private set; }
        public double Y { get; private set; }
        public double Z { get; private set; }

        public static Vector Create(double x, double y, double z)
        {
            return new Vector { X = x, Y = y, Z = z };
        }
    }

    public struct Direction
    {
        public double X { get; private set; }
        public double Y { get; private set; }
        public double Z { get; private set; }

        public static Direction Create(double x, double y, double z)
        {
            double length = Math.Sqrt(x * x + y * y + z * z);
            return new Direction { X = x / length, Y = y / length, Z = z / length };
        }
    }

    public class Frame
    {
        public Point Origin { get; private set; }
        public Direction DirX { get; private set; }
        public Direction DirY { get; private set; }
        public Direction DirZ { get; private set; }

        public static Frame Create(Point origin, Direction dirX, Direction dirY)
        {
            Direction dirZ = Direction.Create(dirX.Y * dirY.Z - dirX.Z * dirY.Y,
                dirX.Z * dirY.X - dirX.X * dirY.Z, dirX.X * dirY.Y - dirX.Y * dirY.X);
            return new Frame { Origin = origin, DirX = dirX, DirY = dirY, DirZ = dirZ };
        }
    }

    public class Line
    {
        public Point Origin { get; private set; }
        public Direction Direction { get; private set; }

        public static Line Create(Point origin, Direction direction)
        {
            return new Line { Origin = origin, Direction = direction };
        }
    }

    public class CurveSegment
    {
        public Point StartPoint { get; private set; }
        public Point EndPoint { get; private set; }

        public static CurveSegment Create(Point startPoint, Point endPoint)
        {
            return new CurveSegment { StartPoint = startPoint, EndPoint = endPoint };
        }
    }

    // Affine placement: rows 0..2 are stored (translation in column 3), row 3 is always 0 0 0 1.
    public struct Matrix
    {
        const double Tolerance = 1e-9;
        double[] a; // 12 values, row by row; null reads as zero; never changed in place, so copies stay apart

        Matrix(double[] values)
        {
            a = values;
        }

        public double this[int row, int column]
        {
            get { return row == 3 ? (column == 3 ? 1 : 0) : a == null ? 0 : a[row * 4 + column]; }
            set
            {
                if (row == 3) return;
                double[] b = a == null ? new double[12] : (double[])a.Clone();
                b[row * 4 + column] = value;
                a = b;
            }
        }

        static Matrix Make(Func<int, int, double> element)
        {
            double[] b = new double[12];
            for (int r = 0; r < 3; r++)
                for (int c = 0; c < 4; c++)
                    b[r * 4 + c] = element(r, c);
            return new Matrix(b);
        }

        public static Matrix Identity
        {
            get { return Make((r, c) => r == c ? 1 : 0); }
        }

        public static Matrix operator *(Matrix x, Matrix y)
        {
            return Make((r, c) => x[r, 0] * y[0, c] + x[r, 1] * y[1, c] + x[r, 2] * y[2, c] + x[r, 3] * y[3, c]);
        }

        public Matrix Inverse
        {
            get
            {
                Matrix m = this;
                Func<int, int, double> cof = (i, j) => m[(i + 1) % 3, (j + 1) % 3] * m[(i + 2) % 3, (j + 2) % 3]
                    - m[(i + 1) % 3, (j + 2) % 3] * m[(i + 2) % 3, (j + 1) % 3];
                double det = m[0, 0] * cof(0, 0) + m[0, 1] * cof(0, 1) + m[0, 2] * cof(0, 2);
                Matrix inv = Make((i, j) => j < 3 ? cof(j, i) / det : 0);
                return Make((i, j) => j < 3 ? inv[i, j] : -(inv[i, 0] * m[0, 3] + inv[i, 1] * m[1, 3] + inv[i, 2] * m[2, 3]));
            }
        }

        public Vector Translation
        {
            get { return Vector.Create(this[0, 3], this[1, 3], this[2, 3]); }
        }

        public bool IsIdentity
        {
            get { return Deviation(4) <= Tolerance; }
        }

        // Largest difference from the identity over rows 0..2 and the given number of columns.
        double Deviation(int columns)
        {
            double d = 0;
            for (int r = 0; r < 3; r++)
                for (int c = 0; c < columns; c++)
                    d = Math.Max(d, Math.Abs(this[r, c] - (r == c ? 1 : 0)));
            return d;
        }

        public static bool operator ==(Matrix x, Matrix y)
        {
            for (int r = 0; r < 3; r++)
                for (int c = 0; c < 4; c++)
                    if (x[r, c] != y[r, c]) return false;
            return true;
        }

        public static bool operator !=(Matrix x, Matrix y)
        {
            return !(x == y);
        }

        public override bool Equals(object obj)
        {
            return obj is Matrix && this == (Matrix)obj;
        }

        public override int GetHashCode()
        {
            return this[0, 3].GetHashCode() ^ this[1, 3].GetHashCode() ^ this[2, 3].GetHashCode();
        }

        public static Matrix CreateTranslation(Vector vector)
        {
            double[] t = { vector.X, vector.Y, vector.Z };
            return Make((r, c) => c == 3 ? t[r] : r == c ? 1 : 0);
        }

        // Rodrigues' formula about the located axis: x -> R (x - p) + p.
        public static Matrix CreateRotation(Line axis, double angle)
        {
            double[] u = { axis.Direction.X, axis.Direction.Y, axis.Direction.Z };
            double[] p = { axis.Origin.X, axis.Origin.Y, axis.Origin.Z };
            double cos = Math.Cos(angle), sin = Math.Sin(angle);
            Func<int, int, double> rot = (i, j) => (i == j ? cos : 0) + (1 - cos) * u[i] * u[j]
                + (i == j ? 0 : sin * ((j - i + 3) % 3 == 1 ? -u[3 - i - j] : u[3 - i - j]));
            return Make((i, j) => j < 3 ? rot(i, j) : p[i] - rot(i, 0) * p[0] - rot(i, 1) * p[1] - rot(i, 2) * p[2]);
        }

        public static Matrix CreateMapping(Frame frame)
        {
            Direction x = frame.DirX, y = frame.DirY, z = frame.DirZ;
            Point o = frame.Origin;
            double[,] columns = { { x.X, x.Y, x.Z }, { y.X, y.Y, y.Z }, { z.X, z.Y, z.Z }, { o.X, o.Y, o.Z } };
            return Make((r, c) => columns[c, r]);
        }

        static double Dot(double[] a, double[] b)
        {
            return a[0] * b[0] + a[1] * b[1] + a[2] * b[2];
        }

        // Axis and angle of the rotation part; the axis line runs through the motion's fixed points
        // (for a screw motion, the points that move only along the axis).
        public bool TryGetRotation(out Line axis, out double angle)
        {
            Matrix m = this;
            axis = null;
            angle = 0;
            if (Deviation(3) <= Tolerance) return false;
            double cos = (m[0, 0] + m[1, 1] + m[2, 2] - 1) / 2;
            double[] w = { m[2, 1] - m[1, 2], m[0, 2] - m[2, 0], m[1, 0] - m[0, 1] }, u = w;
            angle = Math.Atan2(Math.Sqrt(Dot(w, w)) / 2, cos); // acos((trace - 1) / 2), precise near 0 and pi
            if (cos < 0)
            {
                // Near a half turn the skew part vanishes: use (R + R^T) / 2 - cos I = (1 - cos) u u^T.
                int k = m[0, 0] >= m[1, 1] && m[0, 0] >= m[2, 2] ? 0 : m[1, 1] >= m[2, 2] ? 1 : 2;
                double[] v = { (m[0, k] + m[k, 0]) / 2, (m[1, k] + m[k, 1]) / 2, (m[2, k] + m[k, 2]) / 2 };
                v[k] -= cos;
                u = Dot(v, w) < 0 ? new[] { -v[0], -v[1], -v[2] } : v;
            }
            Direction d = Direction.Create(u[0], u[1], u[2]);
            u = new[] { d.X, d.Y, d.Z };
            double[] t = { m[0, 3], m[1, 3], m[2, 3] };
            double along = Dot(t, u), cot = 1 / Math.Tan(angle / 2);
            Func<int, double> tp = i => t[i] - along * u[i];
            Func<int, double> p = i => 0.5 * (tp(i) + cot * (u[(i + 1) % 3] * tp((i + 2) % 3) - u[(i + 2) % 3] * tp((i + 1) % 3)));
            axis = Line.Create(Point.Create(p(0), p(1), p(2)), d);
            return true;
        }
    }
}
