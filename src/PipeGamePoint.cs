/*
 * Decides whether the pipes on a grid form a route from startPoint to endPoint and reports the
 * result. CheckPath starts at firstPipe and steps from each pipe's exit collider into whichever
 * grid neighbour's active pipe overlaps it. It stops when no neighbour overlaps, or when an END
 * pipe also overlaps endPoint. A finished route from a good station raises OnCheck with its
 * waypoints and draws them with the LineDrawer, whose completion raises OnComplete. A finished
 * route from any other station raises OnCheck(false). Start collects the END pipes and runs the
 * first check.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using EduUtils.GameUtil;

public class PipeGamePoint : MonoBehaviour
{
    public PipeLevel _pipeLevelManager;
    public PipeElementGrid _atachedGrid;

    public BoxCollider2D startPoint;
    public BoxCollider2D endPoint;

    [SerializeField]
    private PipeElement[] endPoints;

    [SerializeField]
    private PipeElement firstPipe;

    [ReadOnly]
    public bool pathIsComplete;

    /// <summary>
    /// Cleared at the start of each CheckPath and set once that check has raised OnCheck(false).
    /// </summary>
    private bool _badIsConnected;

    private List<Vector3> path;

    public LineDrawer _lineDrawer;

    public Material _material;

    /// <summary>
    /// OnCheck carries true with the waypoints of a good route, or false with null.
    /// </summary>
    public event UnityEngine.Events.UnityAction<bool, Vector3[]> OnCheck;
    public event UnityEngine.Events.UnityAction OnComplete;

    void Start()
    {
        endPoints = GetPipes(PipeType.END);
        _lineDrawer.OnLineDrawComplete += LineDrawComplete;
        CheckPath();
    }

    private void LineDrawComplete(LineDrawer line,string name)
    {
        if (OnComplete!=null)
        {
            OnComplete();
        }

    }

    private List<PipeElement> pipeRouteList;

    public void CheckPath()
    {
        // SyncTransforms pushes moved or rotated pipe transforms into 2D physics, so the collider
        // bounds tested below match the current layout.
        Physics2D.SyncTransforms();
        //check first pipe!
        PipePathCollision firstPipeCol = firstPipe.activePipe.getColision(startPoint);

        // If the first pipe's openings do not overlap startPoint, no route exists, and path keeps
        // whatever the previous check left.
        if (firstPipeCol == null)
        {
            //Incorrect first path!
            Debug.Log("Path terminates at first  pipe");
            pathIsComplete = false;
            return;
        }

        pipeRouteList = new List<PipeElement>();

        path = new List<Vector3>();


        pipeRouteList.Add(firstPipe);
        // The first waypoint is the opening opposite the one touching startPoint.
        path.Add(firstPipe.activePipe.getExitCollider(firstPipeCol.collider).transform.position);

        BoxCollider2D lastCollider = null;
        // exit collider of the first pipe!
        BoxCollider2D nextExitCollider;
        // Only pair 0 is consulted here: touching its col1 exits through col2, and anything else
        // exits through col1.
        if (firstPipeCol.collider == firstPipe.activePipe.colliders[0].col1)
        {
            nextExitCollider = firstPipe.activePipe.colliders[0].col2;

        }
        else
        {
            nextExitCollider = firstPipe.activePipe.colliders[0].col1;
        }

        _badIsConnected = false;
        bool isComplete = false;
        while (!isComplete)
        {
            // lastCollider holds the opening through which the route entered the last pipe, and
            // getExitCollider maps it to the opposite opening. On the first pass it is null, which
            // matches no pair when all colliders are set, so nextExitCollider is used.
            int lastPipeIndex = pipeRouteList.Count - 1;
            // if pipe still collides with the previous pipe choose next exit
            lastCollider = (pipeRouteList[lastPipeIndex].activePipe.getExitCollider(lastCollider) == null
                            ? nextExitCollider
                            : pipeRouteList[lastPipeIndex].activePipe.getExitCollider(lastCollider));

            GridPoint[] nearestNeighbors = _atachedGrid.getNeighbors(_atachedGrid.getPositionOfDirectChild(pipeRouteList[lastPipeIndex]),false);

            // Returns the first neighbour opening that overlaps the exit, in the order
            // getNeighbors lists the neighbours.
            PipePathCollision pathCollision = CheckCollisions(lastCollider, nearestNeighbors);

            //if no collision found, something fucked up!
            if (pathCollision == null)
            {
                // No overlapping neighbour ends the walk as an incomplete route.
                isComplete = true;
                Debug.Log("Path terminates wrong:" + pipeRouteList[lastPipeIndex]);
                pathIsComplete = false;
                _badIsConnected = false;
            }
            else
            {
                // The neighbour's touched opening becomes the entrance for the next pass.
                lastCollider = pathCollision.collider;
                pipeRouteList.Add(pathCollision.target.parentElement);
                path.Add(pathCollision.collider.transform.position);
                // IndexOf returns -1 for any pipe that is not of type END.
                int endPointIndex = System.Array.IndexOf(endPoints, pathCollision.target.parentElement);

                if (endPointIndex != -1)
                {

                    // Reaching an END pipe finishes the route only when that pipe also overlaps
                    // endPoint; otherwise the walk goes on through it.
                    if (endPoints[endPointIndex].activePipe.getColision(endPoint) != null)
                    {

                        isComplete = true;
                        pathIsComplete = true;
                        Debug.Log("Path terminates at end station");

                        // The flag is read from firstPipe, so the starting pipe decides whether a
                        // finished route counts as good.
                        if (firstPipe._startsFromGoodStation)
                        {
                            // Example: a route of three pipes gives five positions: startPoint,
                            // the three pipe positions and the last pipe's _end.
                            List<Vector3> positions = new List<Vector3>();
                            //START
                            positions.Add(startPoint.transform.position);

                            for (int i = 0; i < pipeRouteList.Count; i++)
                            {
                                positions.Add(pipeRouteList[i].transform.position);
                            }

                            //END
                            positions.Add(pipeRouteList[pipeRouteList.Count - 1]._end.position);
                            if (OnCheck != null) OnCheck(true, positions.ToArray());

                            // The name "line" is accepted only once per LineDrawer, so only the
                            // first good route is drawn this way.
                            _lineDrawer.DrawLineAnimated(positions.ToArray(), "line");
                        }
                        else
                        {
                            if (!_badIsConnected)
                            {
                                _badIsConnected = true;
                                if (OnCheck != null) OnCheck(false, null);
                            }
                        }
                    }
                    else
                    {
                        _badIsConnected = false;
                    }

                }
            }
        }


    }

    /// <summary>
    /// Draws the last found route twice: once through the LineDrawer, and once as its own Line
    /// children under a new lineHolder object. Each of its own segments is tweened with InOutBack
    /// easing over 0.5 seconds.
    /// </summary>
    public System.Collections.IEnumerator DoFill()
    {
        Debug.Log("Start fill!");
        // path stays null until some CheckPath gets past the first pipe, and this check keeps
        // pipeRouteList from being read while it is still null.
        if (path != null && pipeRouteList.Count > 0)
        {
            List<Vector3> allPositions = new List<Vector3>();
            allPositions.Add(startPoint.transform.position);

            for (int i = 0; i < pipeRouteList.Count; i++)
            {
                allPositions.Add(pipeRouteList[i].transform.position);
            }
            allPositions.Add(pipeRouteList[pipeRouteList.Count - 1]._end.position);

            _lineDrawer.DrawLineAnimated(allPositions.ToArray(), "line");

            GameObject lineParent = new GameObject("lineHolder");
            //make multiple lines
            for (int i = 1; i < allPositions.Count; i++)
            {
                GameObject line = new GameObject(string.Format("Line{0}", i));
                line.transform.SetParent(lineParent.transform);

                Vector3[] linePoints = new Vector3[] { allPositions[i - 1], allPositions[i] };

                LineRenderer lr = line.AddComponent<LineRenderer>();
                lr.positionCount = 2;
                lr.widthMultiplier = 0.5f;
                lr.startColor = Color.green;
                lr.endColor = Color.green;
                lr.numCapVertices = 10;
                lr.material = _material;
                lr.sortingLayerName = "foreground4";

                lr.SetPosition(0, linePoints[0]);
                lr.SetPosition(1, linePoints[0]);

                yield return DOTween.To(() => lr.GetPosition(1), x => lr.SetPosition(1, x), linePoints[1], 0.5f)
                    .Play().SetEase(Ease.InOutBack).WaitForCompletion();

            }


            yield return new WaitForEndOfFrame();

        }

    }


    /// <summary>
    /// Editor gizmo that draws the last route from pipe to pipe in red.
    /// </summary>
    public void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        if (path != null && pipeRouteList.Count > 0)
        {
            for (int i = 0; i < pipeRouteList.Count - 1; i++)
            {
                Gizmos.DrawLine(pipeRouteList[i].transform.position, pipeRouteList[i + 1].transform.position);
            }
        }
    }

    /// <summary>
    /// Falls back to the grid under _pipeLevelManager when none was assigned; Start calls this
    /// before CheckPath, which also relies on _atachedGrid.
    /// </summary>
    PipeElement[] GetPipes(PipeType pipeType)
    {
        List<PipeElement> pipes = new List<PipeElement>();

        if (_atachedGrid == null)
            _atachedGrid = _pipeLevelManager.GetComponentInChildren<PipeElementGrid>();

        // Only the grid elements of the asked type are collected.
        foreach (PipeElement element in _atachedGrid)
        {
            if (element._type == pipeType)
                pipes.Add(element);
        }

        return pipes.ToArray();
    }


    /// <summary>
    /// Indexes the grid by x and then y, and asks each neighbour's active pipe for an overlap with
    /// the exit collider.
    /// </summary>
    PipePathCollision CheckCollisions(BoxCollider2D lastCollider, GridPoint[] neighborPositions)
    {

        foreach (GridPoint position in neighborPositions)
        {
            PipePathCollision coll = _atachedGrid[position.x][position.y].activePipe.getColision(lastCollider);

            if (coll != null)
            {
                return coll;
            }
        }
        return null;
    }

}
