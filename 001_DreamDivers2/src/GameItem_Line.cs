/*
 * Turns a row of level-data points into a polyline and indexes it by map sector for spatial
 * lookups. The map is split into 32x32 sectors of 256 pixels each. Each point, and the segment
 * leaving it, goes into the exact lists of its own sector. It also goes into the approx lists of
 * that sector and of up to eight neighbours. A tag of 1 makes the line a closed loop. The item
 * never draws, collides or updates; its point, segment and sector arrays are public for other code
 * to read.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using System.Timers;


public class GameItem_Line : GameItem
{
    /// <summary>
    /// Sector edge length in pixels; 32 sectors per axis cover 8192 pixels.
    /// </summary>
    public const int SEC_SIZE = 256;
    public const int SEC_COUNT_PER_MAP = 32;

    private int m_count;
    public bool isLooping;

    private float m_posOnVector;
    private int m_currentVector;

    private Vector2 m_pos;

    public Vector2[] m_linePoints;

    public Vector2[] m_paths;

    private DBXRow_Line m_row;

    private const float SPEED = 2;

    /// <summary>
    /// Per-sector lists of points and segments. Each Vector2Idx carries the point index it was
    /// built with, so a segment can be matched to its start point.
    /// </summary>
    public List<Vector2Idx>[,] m_secExactLinePoints = new List<Vector2Idx>[SEC_COUNT_PER_MAP, SEC_COUNT_PER_MAP];
    public List<Vector2Idx>[,] m_secExactPaths = new List<Vector2Idx>[SEC_COUNT_PER_MAP, SEC_COUNT_PER_MAP];
    public List<Vector2Idx>[,] m_secApproxLinePoints = new List<Vector2Idx>[SEC_COUNT_PER_MAP, SEC_COUNT_PER_MAP];
    public List<Vector2Idx>[,] m_secApproxPaths = new List<Vector2Idx>[SEC_COUNT_PER_MAP, SEC_COUNT_PER_MAP];

    private GameImage[] giBorders = new GameImage[20];

    private GameItem_Line(DBXRow_Line row)
    {
        m_row = row;

        IsInEverySector = true;
        canDraw1 = false;
        canDraw2 = false;
        canDraw3 = false;
        canDraw4 = false;
        canDraw5 = false;
        canDraw6 = false;
        canDraw7 = false;
        canDraw8 = false;
        canDraw9 = false;
        canDraw10 = false;
        canCollide = false;

        try
        {
            for (int i = 0; i < 20; i++)
            {
                // The first lookup that throws ends the loop through the catch, so the remaining
                // border slots stay null.
                giBorders[i] = XNAGame.Inst.GameData.tilesets["char"]["grassBorder_" + i.ToString()];
            }
        }
        catch { }
        m_posOnVector = 0;
        m_currentVector = 0;
    }

    public override GameItem[] Clone()
    {
        // Cloning rebuilds a new line from the stored row instead of copying the sector lists.
        return Load(m_row);
    }

    public static GameItem_Line[] Load(DBXRow_Line row)
    {


        GameItem_Line l = new GameItem_Line(row);

        l.tag = row.giTag;
        l.isLooping = l.tag == 1;

        // A first or last point above the map top (negative Y) is moved to Y = -500, keeping its
        // X.
        if (row.points[0].point.Y < 0)
            row.points[0].point = new Point(row.points[0].point.X, -500);
        if (row.points[row.points.Length - 1].point.Y < 0)
            row.points[row.points.Length - 1].point = new Point(row.points[row.points.Length - 1].point.X, -500);
        l.points.AddRange(row.points);

        for (int i = 0; i < SEC_COUNT_PER_MAP; i++)
        {
            for (int j = 0; j < SEC_COUNT_PER_MAP; j++)
            {
                l.m_secExactLinePoints[i, j] = new List<Vector2Idx>();
                l.m_secExactPaths[i, j] = new List<Vector2Idx>();
                l.m_secApproxLinePoints[i, j] = new List<Vector2Idx>();
                l.m_secApproxPaths[i, j] = new List<Vector2Idx>();
            }
        }


        // A loop appends its first point again. A 4-point loop therefore has 5 line points and 4
        // segments, while an open 4-point line has 4 points and 3 segments.
        if (l.isLooping)
        {
            l.m_paths = new Vector2[l.points.Count];
            l.m_linePoints = new Vector2[l.points.Count + 1];

            l.points.Add(l.points[0]);
        }
        else
        {
            l.m_paths = new Vector2[l.points.Count - 1];
            l.m_linePoints = new Vector2[l.points.Count];
        }

        for (int i = 0; i < l.m_linePoints.Length; i++)
        {
            Vector2Idx linePoint = new Vector2Idx(l.points[i].point.X,
                                                  l.points[i].point.Y, i);
            l.m_linePoints[i] = linePoint.V;
            // The sector comes from the pixel position, clamped to 0..31. Point (600, 300) falls
            // in sector (2, 1); Y = -500 divides to -1, which is clamped to 0.
            int sec_x = MathH.clamp((int)linePoint.V.X / SEC_SIZE, 0, SEC_COUNT_PER_MAP - 1);
            int sec_y = MathH.clamp((int)linePoint.V.Y / SEC_SIZE, 0, SEC_COUNT_PER_MAP - 1);

            l.m_secExactLinePoints[sec_x, sec_y].Add(linePoint);

            Vector2Idx path = new Vector2Idx();
            bool pathAvalaible = false;
            // The last point starts no segment, so it is indexed without a path. Path i runs from
            // point i to point i+1 and is stored at index i.
            if (i != l.points.Count - 1)
            {
                pathAvalaible = true;
                path = new Vector2Idx(l.points[i + 1].point.X - l.points[i].point.X,
                                          l.points[i + 1].point.Y - l.points[i].point.Y, i);
                l.m_paths[i] = path.V;
                l.m_secExactPaths[sec_x, sec_y].Add(path);
            }

            // The approx lists get the own sector plus its eight neighbours, each bounds-checked,
            // so edge sectors add fewer. Sector (2, 1) fills x 1..3 and y 0..2.
            l.m_secApproxLinePoints[sec_x, sec_y].Add(linePoint);
            if (pathAvalaible)
                l.m_secApproxPaths[sec_x, sec_y].Add(path);

            int sec_x2;
            int sec_y2;


            sec_x2 = sec_x - 1;
            sec_y2 = sec_y - 1;
            if (sec_x2 >= 0 && sec_y2 >= 0 &&
                sec_x2 < SEC_COUNT_PER_MAP && sec_y2 < SEC_COUNT_PER_MAP)
            {
                l.m_secApproxLinePoints[sec_x2, sec_y2].Add(linePoint);
                if (pathAvalaible)
                    l.m_secApproxPaths[sec_x2, sec_y2].Add(path);
            }

            sec_x2 = sec_x;
            sec_y2 = sec_y - 1;
            if (sec_x2 >= 0 && sec_y2 >= 0 &&
                sec_x2 < SEC_COUNT_PER_MAP && sec_y2 < SEC_COUNT_PER_MAP)
            {
                l.m_secApproxLinePoints[sec_x2, sec_y2].Add(linePoint);
                if (pathAvalaible)
                    l.m_secApproxPaths[sec_x2, sec_y2].Add(path);
            }
            sec_x2 = sec_x + 1;
            sec_y2 = sec_y - 1;
            if (sec_x2 >= 0 && sec_y2 >= 0 &&
                sec_x2 < SEC_COUNT_PER_MAP && sec_y2 < SEC_COUNT_PER_MAP)
            {
                l.m_secApproxLinePoints[sec_x2, sec_y2].Add(linePoint);
                if (pathAvalaible)
                    l.m_secApproxPaths[sec_x2, sec_y2].Add(path);
            }

            sec_x2 = sec_x - 1;
            sec_y2 = sec_y;
            if (sec_x2 >= 0 && sec_y2 >= 0 &&
                sec_x2 < SEC_COUNT_PER_MAP && sec_y2 < SEC_COUNT_PER_MAP)
            {
                l.m_secApproxLinePoints[sec_x2, sec_y2].Add(linePoint);
                if (pathAvalaible)
                    l.m_secApproxPaths[sec_x2, sec_y2].Add(path);
            }
            sec_x2 = sec_x + 1;
            sec_y2 = sec_y;
            if (sec_x2 >= 0 && sec_y2 >= 0 &&
                sec_x2 < SEC_COUNT_PER_MAP && sec_y2 < SEC_COUNT_PER_MAP)
            {
                l.m_secApproxLinePoints[sec_x2, sec_y2].Add(linePoint);
                if (pathAvalaible)
                    l.m_secApproxPaths[sec_x2, sec_y2].Add(path); ;
            }

            sec_x2 = sec_x - 1;
            sec_y2 = sec_y + 1;

            if (sec_x2 >= 0 && sec_y2 >= 0 &&
                sec_x2 < SEC_COUNT_PER_MAP && sec_y2 < SEC_COUNT_PER_MAP)
            {
                l.m_secApproxLinePoints[sec_x2, sec_y2].Add(linePoint);
                if (pathAvalaible)
                    l.m_secApproxPaths[sec_x2, sec_y2].Add(path);
            }

            sec_x2 = sec_x;
            sec_y2 = sec_y + 1;

            if (sec_x2 >= 0 && sec_y2 >= 0 &&
                sec_x2 < SEC_COUNT_PER_MAP && sec_y2 < SEC_COUNT_PER_MAP)
            {
                l.m_secApproxLinePoints[sec_x2, sec_y2].Add(linePoint);
                if (pathAvalaible)
                    l.m_secApproxPaths[sec_x2, sec_y2].Add(path);
            }

            sec_x2 = sec_x + 1;
            sec_y2 = sec_y + 1;

            if (sec_x2 >= 0 && sec_y2 >= 0 &&
                sec_x2 < SEC_COUNT_PER_MAP && sec_y2 < SEC_COUNT_PER_MAP)
            {
                l.m_secApproxLinePoints[sec_x2, sec_y2].Add(linePoint);
                if (pathAvalaible)
                    l.m_secApproxPaths[sec_x2, sec_y2].Add(path);
            }
        }

        // Load always returns exactly one line, wrapped in an array.
        return new GameItem_Line[] { l };
    }

    public override GameItemType ItemType()
    {
        return GameItemType.Line;
    }

    public override void registerForCollision(CollisionManager collisionManager)
    {
    }

    public override void HandleNageuseCollision(CollisionManager collisionManager, int tag)
    {

    }

    public override void Update()
    {

    }

    public override void Draw4(CameraInfo cameraInfo)
    {

    }


}
