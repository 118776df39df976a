/*
 * Provides an endless back-and-forth walk over its Points for movers to follow, and draws the path
 * in the editor.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PathDefinition : MonoBehaviour
{
	public Transform[] Points;

    public IEnumerator<Transform> GetPathEnumerator()
    {
        if (Points == null || Points.Length < 1)
            yield break;

        int direction = 1;
        int index = 0;
        
        while (true)
        {
            yield return Points[index];

            // A single point is yielded forever without moving.
            if (Points.Length == 1)
                continue;
			
            // Direction reverses at either end, so four points yield 0, 1, 2, 3, 2, 1, 0, 1 and so
            // on.
            if (index <= 0)
                direction = 1;
            else if (index >= Points.Length - 1)
                direction = -1;

            index = index + direction;
        }
    }

	public void OnDrawGizmos()
	{
		if (Points == null || Points.Length < 2)
			return;

		// Null entries are dropped before drawing, so a line spans any gap.
		var points =
			Points
				.Where(t => t != null)
				.ToList();

		if (points.Count < 2)
			return;

		for (int i = 1; i < points.Count; i++)
		{
			Gizmos.DrawLine(points[i - 1].position, points[i].position);
		}
	}
}
