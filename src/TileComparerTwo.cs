/*
 * Orders tiles by local x ascending; equal x still returns 1, never 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class TileComparerTwo : IComparer<Tiler.Tile>
{
    public int Compare(Tiler.Tile a, Tiler.Tile b)
    {
        return a.cachedTransform.localPosition.x < b.cachedTransform.localPosition.x ? -1 : 1;
    }
}
