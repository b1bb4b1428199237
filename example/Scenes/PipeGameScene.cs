using EduUtils.Visual;
using UnityEngine;

/// <summary>
/// Scene "cap3game3", the pipe game: two level prefabs of clickable pieces named pRC (row R,
/// column C; cells one unit apart, row 0 on top). Every piece shows a straight (openings left,
/// right) or a corner (openings left, down) at rotation 0. The good station is left of p00.
/// Level 1 (2x2) connects p00 -> p01 -> p11 to the end station right of p11; level 2 (2x3)
/// connects p00 -> p10 -> p11 -> p12 -> p02 to the end station right of p02. Bubu (normal, sad,
/// happy) waits at the good station.
/// </summary>
public static class PipeGameScene
{
    public static void Build()
    {
        PipeGameMain game = Kit.Obj("game").AddComponent<PipeGameMain>();
        game._starsEffect = Kit.Stars();
        game._lifeHud = Kit.Lives();
        game._clickFXClip = Kit.Clip("click");
        game._goodFXClip = Kit.Clip("good");
        game._badFXClip = Kit.Clip("bad");
        game._pipeLevels = new[]
        {
            Level("level1", 1.5f, -1, "SC", "SC"),
            Level("level2", 2.5f, 0, "CSC", "CSC")
        };
        Kit.Close();
    }

    private static PipeLevel Level(string name, float endX, float endY, params string[] rows)
    {
        GameObject level = Kit.Obj(name);
        BoxCollider2D start = Opening("start", level.transform, -0.5f, 0);
        BoxCollider2D end = Opening("end", level.transform, endX, endY);
        PipeElementGrid grid = Kit.Obj("grid", level.transform).AddComponent<PipeElementGrid>();
        for (int r = 0; r < rows.Length; r++)
        {
            Transform row = Kit.Obj("row" + r, grid.transform).transform;
            for (int c = 0; c < rows[r].Length; c++)
            {
                Cell("p" + r + c, row, c, -r, rows[r][c] == 'C' ? PipeElementType.CORNER : PipeElementType.STRAIGHT, end.transform);
            }
        }
        PipeElement first = grid[0][0];
        first._startsFromGoodStation = true;
        // The piece left of the end station is the level's END piece.
        grid[(int)-endY][(int)(endX - 0.5f)]._type = PipeType.END;

        PipeLevel pipeLevel = level.AddComponent<PipeLevel>();
        pipeLevel.bubuMoveSpeed = 2f;
        pipeLevel._atachedGrid = grid;

        // Bubu's ObjectSequence sits on the same object as the PipeGamePoint.
        ObjectSequence bubu = Kit.Sequence("bubu", level.transform, -1, 0, "normal", "sad", "happy");
        PipeGamePoint point = bubu.gameObject.AddComponent<PipeGamePoint>();
        point._pipeLevelManager = pipeLevel;
        point._atachedGrid = grid;
        point.startPoint = start;
        point.endPoint = end;
        point._lineDrawer = Kit.Obj("line", level.transform).AddComponent<LineDrawer>();
        Kit.Set(point, "firstPipe", first);
        pipeLevel._goodTarget = point;
        return Kit.Prefab(pipeLevel);
    }

    /// <summary>
    /// A piece with one child per PipeElementType (straight, corner), showing the given one.
    /// </summary>
    private static void Cell(string name, Transform row, float x, float y, PipeElementType type, Transform end)
    {
        GameObject cell = Kit.Obj(name, row, x, y);
        AddPipe("straight", cell.transform, 0.5f, 0);
        AddPipe("corner", cell.transform, 0, -0.5f);
        PipeElement element = cell.AddComponent<PipeElement>();
        element._elementType = type;
        element._oldElementType = type;
        element._end = end;
        element.setCurrentChildIndex((int)type);
        element.activePipe = element.CurrentChild.GetComponent<Pipe>();
    }

    /// <summary>
    /// A pipe whose openings are the cell's left edge and the edge at (x, y).
    /// </summary>
    private static void AddPipe(string name, Transform cell, float x, float y)
    {
        Pipe pipe = Kit.Sprite(name, cell).gameObject.AddComponent<Pipe>();
        Pipe.ColliderPair pair = new Pipe.ColliderPair();
        pair.col1 = Opening("opening", pipe.transform, -0.5f, 0);
        pair.col2 = Opening("opening", pipe.transform, x, y);
        pipe.colliders = new[] { pair };
    }

    /// <summary>
    /// A small box on a cell edge: only the openings that share that edge touch it.
    /// </summary>
    private static BoxCollider2D Opening(string name, Transform parent, float x, float y)
    {
        BoxCollider2D box = Kit.Obj(name, parent, x, y).AddComponent<BoxCollider2D>();
        box.size = new Vector2(0.2f, 0.2f);
        return box;
    }
}
