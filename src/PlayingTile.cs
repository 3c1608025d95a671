using UnityEngine;

/// <summary>
/// A block on the board and its script. The block is made ready in the pool, inactive.
/// </summary>
public class PlayingTile
{
	public GameObject Tile;
	public block_script blockScript;

	public PlayingTile(GameObject _tile, BLOCK_KIND _kind)
	{
		Tile = _tile;
		blockScript = _tile.GetComponent<block_script>();
		blockScript.Set_TileCreate(_kind);
	}
}
