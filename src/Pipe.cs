/*
 * Describes a pipe piece by pairs of 2D box colliders, one at each opening. It answers which
 * opening lies opposite a given one and which opening overlaps a given collider. PipeGamePoint
 * uses both queries to walk a route from pipe to pipe.
 */
using UnityEngine;

public class Pipe : MonoBehaviour
{
    [System.Serializable]
    public struct ColliderPair
    {
        public BoxCollider2D col1;

        public BoxCollider2D col2;
    }

    public ColliderPair[] colliders;

    public PipeElement parentElement
    {
        get
        {
            return transform.parent.GetComponent<PipeElement>();
        }
    }

    /// <summary>
    /// Returns the partner of entrance within its pair; with isEndPipe it returns the first pair's
    /// col1, and it returns null when no pair holds entrance.
    /// </summary>
    public BoxCollider2D getExitCollider(BoxCollider2D entrance, bool isEndPipe = false)
    {
        if (isEndPipe)
        {
            return colliders[0].col1;
        }

        foreach (ColliderPair c in colliders)
        {
            if (c.col1 == entrance)
                return c.col2;
            else if (c.col2 == entrance)
                return c.col1;
        }

        return null;
    }

    /// <summary>
    /// Tests bounds overlap only, checking each pair's col1 before its col2, and returns the first
    /// hit; null entries are skipped.
    /// </summary>
    public PipePathCollision getColision(BoxCollider2D coll)
    {
        foreach (ColliderPair c in colliders)
        {
            if (c.col1 != null)
            {
                if (c.col1.bounds.Intersects(coll.bounds))
                {
                    return new PipePathCollision(c.col1, this);
                }
            }

            if (c.col2 != null)
            {
                if (c.col2.bounds.Intersects(coll.bounds))
                {
                    return new PipePathCollision(c.col2, this);
                }
            }
        }

        return null;

    }

}
