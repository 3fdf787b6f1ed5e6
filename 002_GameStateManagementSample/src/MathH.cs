/*
 * Static 2D helpers used by the game items: angle wrapping and differences, headings from vectors,
 * circle overlap, segment intersection, clamping, and a lazily created shared Random.
 * DistanceToRadiant works in the static vecTravail, and its angle becomes the rotation the items
 * pass to sprite drawing.
 */
using System;
using Microsoft.Xna.Framework;

public class MathH
{
    static private Vector2 vecTravail = new Vector2(0, 0);

    public static float PI = (float)Math.PI;
    /// <summary>
    /// Maps an angle into [0, 2π); negative angles move up by whole turns, so -π/2 gives ceil(0.25)
    /// = 1 turn and the result 3π/2.
    /// </summary>
    public static float radTo02PIRange(float rad)
    {
        if (rad >= 0)
        {
            return rad % (MathH.PI * 2);
        }
        double temp = Math.Ceiling(-rad / (MathH.PI * 2));
        return rad + (float)temp * MathH.PI * 2;
    }

    /// <summary>
    /// Returns the smaller unsigned gap between two angles, from 0 to π: for 0.1 and 2π - 0.1 the
    /// raw gap 2π - 0.2 exceeds π, so the result is 0.2.
    /// </summary>
    public static float radDifference(float rad1, float rad2)
    {
        while (rad2 < rad1)
        {
            rad2 += MathH.PI * 2;
        }
        while (rad2 > (rad1 + MathH.PI * 2))
        {
            rad2 -= MathH.PI * 2;
        }
        float dif = (rad2 - rad1) % (MathH.PI * 2);
        if (dif > MathH.PI)
        {
            return (MathH.PI * 2) - dif;
        }
        else
        {
            return dif;
        }
    }

    public static Vector2 DirectionVector(float angle)
    {
        return new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));
    }

    public static bool Collides(Cercle c1, Cercle c2)
    {
        float dx = c1.pos.X - c2.pos.X;
        float dy = c1.pos.Y - c2.pos.Y;
        float totR = c1.radius + c2.radius;
        float totR2 = totR * totR;
        // The comparison is strict, so circles that just touch do not collide.
        return (dx * dx + dy * dy) < totR2;
    }

    /// <summary>
    /// Returns the heading of (pDx, pDy) in [0, 2π), growing toward +Y; the zero vector gives 0.
    /// Clamping keeps Asin and Acos inside their domain after normalizing. Example: (-1, -1)
    /// normalizes to about (-0.707, -0.707) and takes the third branch, π + acos(0.707) = 5π/4.
    /// </summary>
    public static float DistanceToRadiant(float pDx, float pDy)
    {
        vecTravail.X = pDx;
        vecTravail.Y = pDy;

        if (vecTravail.Length() <= 0f)
        {
            return 0f;
        }

        vecTravail.Normalize();

        if (vecTravail.X > 1f)
        {
            vecTravail.X = 1f;
        }
        if (vecTravail.Y > 1f)
        {
            vecTravail.Y = 1f;
        }
        if (vecTravail.X < -1f)
        {
            vecTravail.X = -1f;
        }
        if (vecTravail.Y < -1f)
        {
            vecTravail.Y = -1f;
        }

        float result = 0;

        if (pDx >= 0 && pDy >= 0)
        {
            result = (float)Math.Asin(vecTravail.Y);
        }
        else
        {
            if (pDy >= 0)
            {
                result = (float)((Math.PI / 2) + Math.Asin(-vecTravail.X));
            }
            else
            {
                if (pDx < 0)
                {
                    result = (float)(Math.PI + Math.Acos(-vecTravail.X));
                }
                else
                {
                    result = (float)(3 * Math.PI / 2 + Math.Acos(-vecTravail.Y));
                }
            }
        }

        return result;
    }

    static Random m_random = null;

    public static float clamp(float value, float minValue, float maxValue)
    {
        if (value < minValue)
        {
            return minValue;
        }
        if (value > maxValue)
        {
            return maxValue;
        }
        return value;
    }


    /// <summary>
    /// Solves for parameter t along the first segment and u along the second; when both lie in [0,
    /// 1] the segments cross at v1Start + t(v1End - v1Start), otherwise the zero vector comes back.
    /// </summary>
    public static Vector2 IntersectionPoint(Vector2 v1Start, Vector2 v1End, Vector2 v2Start, Vector2 v2End)
    {
        double t = (((v2End.X - v2Start.X) * (v1Start.Y - v2Start.Y)) - ((v2End.Y - v2Start.Y) * (v1Start.X - v2Start.X))) / (((v2End.Y - v2Start.Y) * (v1End.X - v1Start.X)) - ((v2End.X - v2Start.X) * (v1End.Y - v1Start.Y)));
        double u = (((v1End.X - v1Start.X) * (v1Start.Y - v2Start.Y)) - ((v1End.Y - v1Start.Y) * (v1Start.X - v2Start.X))) / (((v2End.Y - v2Start.Y) * (v1End.X - v1Start.X)) - ((v2End.X - v2Start.X) * (v1End.Y - v1Start.Y)));

        if (t >= 0 && t <= 1 && u >= 0 && u <= 1)
        {
            double pointX = v1Start.X + (t * (v1End.X - v1Start.X));
            double pointY = v1Start.Y + (t * (v1End.Y - v1Start.Y));

            return new Vector2((float)pointX, (float)pointY);
        }
        else
        {
            return new Vector2();
        }
    }

    public static Vector2 Intersects(Vector2 v1Start, Vector2 v1End, Vector2 v2Start, Vector2 v2End)
    {
        double startDy = v1Start.Y - v2Start.Y;
        double v2Dx = v2End.X - v2Start.X;
        double startDx = v1Start.X - v2Start.X;
        double v2Dy = v2End.Y - v2Start.Y;
        double v1Dx = v1End.X - v1Start.X;
        double v1Dy = v1End.Y - v1Start.Y;

        // Example: (0,0)-(2,2) against (0,2)-(2,0) gives a denominator of -8 and a numerator of
        // -4, so r = 0.5, s = 0.5 and the point is (1, 1).
        double denominator = (v1Dx * v2Dy) - (v1Dy * v2Dx);
        double numerator = (startDy * v2Dx) - (startDx * v2Dy);

        // Parallel segments: if they are also collinear, the method returns whichever start point
        // lies within the other segment's X range, and otherwise returns zero.
        if (denominator == 0)
        {
            if (numerator == 0)
            {
                if (v1Start.X >= v2Start.X && v1Start.X <= v2End.X)
                    return v1Start;
                if (v2Start.X >= v1Start.X && v2Start.X <= v1End.X)
                    return v2Start;
                return Vector2.Zero;
            }
            return Vector2.Zero;
        }

        double r = numerator / denominator;
        if (r < 0 || r > 1)
            return Vector2.Zero;

        double s = ((startDy * v1Dx) - (startDx * v1Dy)) / denominator;
        if (s < 0 || s > 1)
            return Vector2.Zero;

        return new Vector2((float)(v1Start.X + (r * v1Dx)), (float)(v1Start.Y + (r * v1Dy)));
    }

    public static int RandomInt(int min, int max)
    {
        if (m_random == null)
        {
            m_random = new Random();
        }
        // Random.Next excludes max, so RandomInt(10, 30) yields 10 to 29.
        return m_random.Next(min, max);
    }
}
