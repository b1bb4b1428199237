using System.Collections;
using System.Collections.Generic;
using EduUtils.Common;
using UnityEngine;

namespace EduUtils.GameUtil
{
    /// <summary>
    /// A grid read live from the hierarchy: the direct children are the rows, in order, and the
    /// rows' direct children are the cells (their T1).
    /// </summary>
    public class GridRepGenereic<T1, T2> : MonoBehaviour, IEnumerable<T1> where T1 : Component where T2 : MultiDimensionalArray<T1>
    {
        /// <summary>
        /// The cells of a row; a child without a T1 gives null.
        /// </summary>
        public T2 this[int row]
        {
            get
            {
                Transform rowTransform = transform.GetChild(row);
                T2 cells = (T2)System.Activator.CreateInstance(typeof(T2), rowTransform.childCount);
                for (int i = 0; i < rowTransform.childCount; i++)
                {
                    cells[i] = rowTransform.GetChild(i).GetComponent<T1>();
                }
                return cells;
            }
        }

        /// <summary>
        /// Up, down, left, right, then (if asked) the diagonals; only cells holding a T1.
        /// </summary>
        public GridPoint[] getNeighbors(GridPoint p, bool includeDiagonal)
        {
            List<GridPoint> points = new List<GridPoint>();
            addIfCell(points, p.x - 1, p.y);
            addIfCell(points, p.x + 1, p.y);
            addIfCell(points, p.x, p.y - 1);
            addIfCell(points, p.x, p.y + 1);
            if (includeDiagonal)
            {
                addIfCell(points, p.x - 1, p.y - 1);
                addIfCell(points, p.x - 1, p.y + 1);
                addIfCell(points, p.x + 1, p.y - 1);
                addIfCell(points, p.x + 1, p.y + 1);
            }
            return points.ToArray();
        }

        /// <summary>
        /// Row and column of a cell, or (-1, -1) when it is not a cell of this grid.
        /// </summary>
        public GridPoint getPositionOfDirectChild(T1 cell)
        {
            Transform row = cell.transform.parent;
            if (row != null && row.parent == transform)
            {
                return new GridPoint(row.GetSiblingIndex(), cell.transform.GetSiblingIndex());
            }
            return new GridPoint(-1, -1);
        }

        public IEnumerator<T1> GetEnumerator()
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform row = transform.GetChild(i);
                for (int j = 0; j < row.childCount; j++)
                {
                    T1 cell = row.GetChild(j).GetComponent<T1>();
                    if (cell != null)
                    {
                        yield return cell;
                    }
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private void addIfCell(List<GridPoint> points, int x, int y)
        {
            if (x < 0 || y < 0 || x >= transform.childCount)
            {
                return;
            }
            Transform row = transform.GetChild(x);
            if (y < row.childCount && row.GetChild(y).GetComponent<T1>() != null)
            {
                points.Add(new GridPoint(x, y));
            }
        }
    }
}
