/*
 * Provides static angle, collision, segment-intersection and random helpers. Angles are in radians
 * on screen axes, so y grows downward and π/2 points down. DistanceToRadiant turns a vector into
 * such an angle in [0, 2π), and RandomInt and RandomBool share one lazily created Random.
 */
using Microsoft.Xna.Framework;
using System;

// A compilation of basic math helpers.
public class MathH
{
    public static float PI = 3.1415927f;
    /// <summary>
    /// Scratch vector reused by every DistanceToRadiant call.
    /// </summary>
    private static Vector2 vecTravail = new Vector2(0f, 0f);

    /// <summary>
    /// Maps an angle into [0, 2π): non-negative values take the remainder, and negative ones gain
    /// whole turns. Example: -1 gains one turn, giving about 5.28; exactly -2π gains one turn and
    /// gives 0.
    /// </summary>
    public static float radTo02PIRange(float rad)
    {
        if (rad >= 0)
        {
            return rad % (MathH.PI * 2f);
        }

            
        float gg = (float)(Math.Ceiling(-rad / (MathH.PI * 2)));
        return rad + gg * MathH.PI * 2f;        
    }

    /// <summary>
    /// Returns the difference between 2 radiant angles, always the smallest one. So 0.11rad and 6.28rad are considered to be about 0.11rad apart. 
    /// </summary>
    public static float radDifference(float rad1, float rad2)
    {
        while (rad2 < rad1) rad2 += MathH.PI * 2f;
        while (rad2 > rad1 + MathH.PI * 2f) rad2 -= MathH.PI * 2f;

        // After the loops, rad2 lies in [rad1, rad1 + 2π], so diff is the gap going one way round,
        // folded to the other way when it exceeds π. Example: rad1 5 and rad2 1 become 5 and 7.28,
        // a gap of 2.28.
        float diff = (rad2 - rad1) % (MathH.PI * 2f);
        if (diff > MathH.PI) return MathH.PI * 2f - diff;
        return diff;
    }

    /// <summary>
    /// 0f right
    /// 0.5 pi bottom
    /// pi left
    /// 1.5 pi up
    /// </summary>
    public static Vector2 DirectionVector(float angle)
    {
        return new Vector2((float)Math.Cos(angle), (float)(Math.Sin(angle)));
    }

    /// <summary>
    /// Compares the squared distance with the squared sum of the radii, avoiding a square root;
    /// circles that exactly touch do not count.
    /// </summary>
    public static bool Collides(Cercle c1, Cercle c2)
    {
        float deltaX = c1.pos.X - c2.pos.X;
        float deltaY = c1.pos.Y - c2.pos.Y;

        float maxDist = c1.radius + c2.radius;
        float maxDist2 = maxDist * maxDist;

        return deltaX * deltaX + deltaY * deltaY < maxDist2;
    }

    /// <summary>
    /// Returns the angle of (pDx, pDy) in [0, 2π), or 0 for a zero vector. Each quadrant uses its
    /// own asin or acos of the normalized vector plus a base angle, and the clamps keep rounding
    /// after Normalize inside their domain. Example: (0, 5) takes the first branch and gives π/2,
    /// pointing down.
    /// </summary>
    public static float DistanceToRadiant(float pDx, float pDy)
    {
        vecTravail.X = pDx;
        vecTravail.Y = pDy;
        
        if (vecTravail.Length() <= 0) return 0;

        vecTravail.Normalize();

        float val = 0f;

        if (vecTravail.X > 1) vecTravail.X = 1;
        if (vecTravail.Y > 1) vecTravail.Y = 1;
        if (vecTravail.X < -1) vecTravail.X = -1;
        if (vecTravail.Y < -1) vecTravail.Y = -1;

        if (pDx >= 0 && pDy >= 0)
        {
            val = (float)(Math.Asin((double)(vecTravail.Y)));
        }
        else if (pDy >= 0)
        {
            val = (float)((Math.PI / 2) + (float)Math.Asin((double)(-vecTravail.X)));
        }
        else if (pDx < 0)
        {
            val = (float)((float)Math.PI + (float)Math.Acos((double)(-vecTravail.X)));
        }
        else
        {
            val = (float)((Math.PI * 1.5) + (float)Math.Acos((double)(-vecTravail.Y)));
        }

        return val;
    }

    public static float clamp(float value, float minValue, float maxValue)
    {
        if (value < minValue) return minValue;
        if (value > maxValue) return maxValue;
        return value;
    }

    public static int clamp(int value, int minValue, int maxValue)
    {
        if (value < minValue) return minValue;
        if (value > maxValue) return maxValue;
        return value;
    }

    /// <summary>
    /// Solves for the fractions ua and ub along each segment and returns the point only when both
    /// lie in [0, 1], otherwise (0, 0). Parallel segments divide by zero, giving an infinite or NaN
    /// fraction that fails the test, so they also return (0, 0).
    /// </summary>
    public static Vector2 IntersectionPoint(Vector2 v1Start, Vector2 v1End, Vector2 v2Start, Vector2 v2End)
    {
        double ua = ((v2End.X - v2Start.X) * (v1Start.Y - v2Start.Y) - (v2End.Y - v2Start.Y) * (v1Start.X - v2Start.X)) / ((v2End.Y - v2Start.Y) * (v1End.X - v1Start.X) - (v2End.X - v2Start.X) * (v1End.Y - v1Start.Y));
        double ub = ((v1End.X - v1Start.X) * (v1Start.Y - v2Start.Y) - (v1End.Y - v1Start.Y) * (v1Start.X - v2Start.X)) / ((v2End.Y - v2Start.Y) * (v1End.X - v1Start.X) - (v2End.X - v2Start.X) * (v1End.Y - v1Start.Y));
        if (ua >= 0 && ua <= 1 && ub >= 0 && ub <= 1)
        {
            double col1X = v1Start.X + (ua * (v1End.X - v1Start.X));
            double col1Y = v1Start.Y + (ua * (v1End.Y - v1Start.Y));

            return new Vector2((float)col1X, (float)col1Y);
        }

        return new Vector2();
    }

    /// <summary>
    /// Same segment intersection with an explicit parallel test: mu is the fraction along the first
    /// segment and nu along the second, and misses return Vector2.Zero.
    /// </summary>
    public static Vector2 Intersects(Vector2 v1Start, Vector2 v1End, Vector2 v2Start, Vector2 v2End)
    {
        double Ay = v1Start.Y - v2Start.Y;
        double Dx = v2End.X - v2Start.X;
        double Ax = v1Start.X - v2Start.X;
        double Dy = v2End.Y - v2Start.Y;
        double X21 = v1End.X - v1Start.X;
        double Y21 = v1End.Y - v1Start.Y;

        double Den = X21 * Dy - Y21 * Dx;
        double Num = Ay * Dx - Ax * Dy;

        if (Den == 0.0)
        {
            // For collinear segments, returns the start of whichever segment lies inside the
            // other's X range; this matches only when each start has the smaller X.
            if (Num == 0.0)
            {
                if (v1Start.X >= v2Start.X && v1Start.X <= v2End.X)
                    return v1Start;
                if (v2Start.X >= v1Start.X && v2Start.X <= v1End.X)
                    return v2Start;

                return Vector2.Zero;
            }
            else
                return Vector2.Zero;
        }

        double mu = Num / Den;
        if (mu < 0.0 || mu > 1.0)
            return Vector2.Zero;

        double nu = (Ay * X21 - Ax * Y21) / Den;
        if (nu < 0.0 || nu > 1.0)
            return Vector2.Zero;

        return new Vector2((float)(v1Start.X + mu * X21), (float)(v1Start.Y + mu * Y21));
    }

    private static Random m_random = null;

    /// <summary>
    /// The upper bound is exclusive, as in Random.Next; both random helpers share one lazily
    /// created generator.
    /// </summary>
    public static int RandomInt(int min, int max)
    {
        if (m_random == null)
        {
            m_random = new Random();
        }
        return m_random.Next(min, max);
    }

    public static bool RandomBool(float trueProbability)
    {
        if (m_random == null)
        {
            m_random = new Random();
        }

        // True when a roll from 0 to 9999 is at most p × 10000. Example: 0.4 passes rolls 0 to
        // 4000, and 1 always passes.
        return m_random.Next(0, 10000) <= trueProbability * 10000f;
    }
}
