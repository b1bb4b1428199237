/*
 * Animates a polyline as a chain of separate two-point LineRenderer children and raises
 * OnLineDrawComplete with the line's name once every segment has finished. DrawLineAnimated
 * rejects a name already used on this drawer and then starts the DrawLine coroutine. That
 * coroutine creates one child per consecutive pair of points and tweens its far end from the start
 * point over 0.5 seconds before beginning the next pair.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.Events;
using System;
using DG.Tweening;

public class LineDrawer : MonoBehaviour
{
    public int positionCount = 2;
    public float widthMultiplier = 0.5f;
    public Color startColor = Color.green;
    public Color endColor = Color.green;
    public int numCapVertices = 10;
    public Material lineMaterial;
    public string sortingLayerName = "foreground4";

    /// <summary>
    /// Names passed to DrawLineAnimated are never removed from this list, so each name can be drawn
    /// only once per drawer.
    /// </summary>
    private List<string> usedNames = new List<string>();

    public event UnityAction<LineDrawer, string> OnLineDrawComplete;

    public void DrawLineAnimated(Vector3[] points, string name, Material material = null)
    {
        if (usedNames.Contains(name))
        {
            Debug.LogError("Line with name: " + name + " allready exists!");
            return;
        }

        usedNames.Add(name);

        if (material != null)
        {
            // A passed material replaces the field, so it also applies to later calls that pass
            // none.
            lineMaterial = material;
        }

        StartCoroutine(DrawLine(points, name));
    }

    IEnumerator DrawLine(Vector3[] points, string name)
    {
        Debug.Log("Start drawing lines!");

        // Four points give three segments, Line1 to Line3; fewer than two points create none and
        // go straight to the completion event.
        for (int i = 1; i < points.Length; i++)
        {
            GameObject line = new GameObject(string.Format("Line{0}", i));
            line.transform.SetParent(gameObject.transform);

            Vector3[] linePoints = new Vector3[] { points[i - 1], points[i] };

            LineRenderer lr = line.AddComponent<LineRenderer>();
            lr.positionCount = 2;
            lr.widthMultiplier = widthMultiplier;
            lr.startColor = startColor;
            lr.endColor = endColor;
            lr.numCapVertices = numCapVertices;
            lr.material = lineMaterial;
            lr.sortingLayerName = sortingLayerName;
            lr.sortingOrder = 5; //on top of the other sprites?

            lr.SetPosition(0, linePoints[0]);
            // Both ends start at the first point, so the segment begins with zero length and grows
            // toward the second point.
            lr.SetPosition(1, linePoints[0]);

            yield return DOTween.To(() => lr.GetPosition(1), x => lr.SetPosition(1, x), linePoints[1], 0.5f)
                .Play().SetEase(Ease.Linear).WaitForCompletion();

        }
        //IF LINE IS COMPLETE

        if (OnLineDrawComplete != null) {
            OnLineDrawComplete(this,name);
        }


    }
}
