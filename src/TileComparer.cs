using System.Collections.Generic;

/// <summary>
/// Sorts tiles by local x position, smallest first.
/// </summary>
public class TileComparer : IComparer<TiledLevelController.Tile> {
	public int Compare(TiledLevelController.Tile a, TiledLevelController.Tile b) {
		return a.cachedTransform.localPosition.x < b.cachedTransform.localPosition.x ? -1 : 1;
	}
}
