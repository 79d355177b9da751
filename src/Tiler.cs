/*
 * Scrolls a horizontal row of tk2d sprite tiles endlessly. Start copies the layer speeds as
 * speedup targets and clones tiles until the row covers the camera width. It then spaces them,
 * caches their components in Tile structs and stops layer 0. Each Update eases the speeds toward
 * zero or back to the copy when a flag is set. AdjustLayerItemPositions then moves the leading
 * tile, wraps a tile that has left the view to the far end and re-spaces the rest. Start must run
 * first, since Update needs the comparer and tile list it builds.
 */
using System.Collections.Generic;
using UnityEngine;

public class Tiler : MonoBehaviour
{
	public List<UnityEngine.GameObject> m_ObjectToTile;
		
	protected bool						m_BeginSlowdown;
	protected bool						m_BeginSpeedup;
	
	protected TileComparerTwo			m_Comparer;

	protected float						m_SpeedReductionFactor;
	/// <summary>
	/// Per-layer scroll speed; a negative value moves tiles right, since positions subtract it.
	/// </summary>
	public float[]						m_LayerSpeeds = new float[1];
	
    public int							m_TilesInSet = 3;
	public float						m_ReducedSpeed = 1f;

	public struct Tile
	{
		public GameObject		gameObject;
		public Transform		cachedTransform;
		public tk2dSprite		cachedSprite;
	}
	
	protected List<Tile>				m_ObjectToTileTransforms = new List<Tile>();
	
	protected float[]					m_InitialLayerSpeeds = new float[1];
	
	private void Start () 
	{
		// Cloned so zeroing or easing m_LayerSpeeds leaves the targets intact.
		m_InitialLayerSpeeds = (float[])m_LayerSpeeds.Clone();
		
		int neededParts = CalculateNeededParts();
		
		bool changedLayout = false;
		
		while ( m_ObjectToTile.Count < neededParts )
		{
			changedLayout = true;
			
			AddPartToLayer( m_ObjectToTile );
		}
		
		if ( changedLayout )
		{
			FixLayerPositioning();
		}
		
		foreach ( GameObject go in m_ObjectToTile )
		{
			Tile t;
			
			t.gameObject = go;
			t.cachedTransform = go.transform;
			t.cachedSprite = go.GetComponent<tk2dSprite> ();
			
			m_ObjectToTileTransforms.Add ( t );
		}
		
		m_LayerSpeeds[0] = 0.0f;
		
		foreach ( GameObject tile in m_ObjectToTile )
		{
			tile.GetComponent<tk2dSprite>().cachedRenderer.enabled = true;
		}
		
		m_Comparer = new TileComparerTwo ();
	}
	
	protected void AddPartToLayer ( List<GameObject> layer )
	{
		GameObject go = (GameObject)Instantiate ( layer[layer.Count-1] );
		
		// The name is the first tile's name up to its first 'n', plus "nd" and the new count: a
		// fourth tile ends in "nd4".
		go.name = layer[0].name.Split( new char[] { 'n' } )[0] + "nd" + ( layer.Count + 1 );
		
		Transform tf = go.transform;
		tf.parent = layer[0].transform.parent;
		tf.position = tf.position + new Vector3 ( 120, 0, 0 );
		
		go.renderer.sharedMaterial = layer[0].renderer.sharedMaterial;
		
		tk2dSprite partSprite = go.GetComponent<tk2dSprite>();
		tk2dSprite lastPartSprite = layer[layer.Count-1].GetComponent<tk2dSprite>();
		
		partSprite.collection = lastPartSprite.collection;
		
		int start = GetStartIndex( layer );
		
		int spriteIndex = lastPartSprite.spriteId + 1;
		
		if ( spriteIndex == start + m_TilesInSet )
		{
			spriteIndex = start;
		}
		
		string newId = string.Empty;

		int partCurrentNumber = 0;
		
		newId = partSprite.cachedTransform.name.Split ( new char[] { 'n' } )[0] + "nds";
		
		// Takes the text after the first 's' in the last tile's sprite name, adds one and wraps 8
		// to 0, so "Xs7" leads to the clone's prefix plus "nds0"; an unparsable number gives 1.
		string partNumber = lastPartSprite.collection.spriteDefinitions[lastPartSprite.spriteId].name.Split ( new char[] { 's' } )[1];
		int.TryParse ( partNumber, out partCurrentNumber );
		
		partCurrentNumber++;
		if ( partCurrentNumber == 8 ) { partCurrentNumber = 0; }
		
		partSprite.spriteId = partSprite.GetSpriteIdByName( newId + partCurrentNumber );
		
		layer.Add ( go );
	}
	
	protected void FixLayerPositioning()
	{
		int count = m_ObjectToTile.Count;

		int halfCount = Mathf.FloorToInt( count / 2f );
		
		float pixels = 120f;
		
		for ( int i = 0; i < count; ++i )
		{
			// Tiles sit 240 apart around the origin: 4 tiles give halfCount 2 and x = -360, -120,
			// 120, 360.
			float x = ( i - halfCount ) * pixels * 2f + pixels;
			
			Transform tf = m_ObjectToTile[i].transform;
			
			tf.position = new Vector3 ( x, tf.position.y, tf.position.z );
		}
	}
	
    protected int CalculateNeededParts()
    {
        float cameraWidth   = Camera.main.orthographicSize * Camera.main.aspect;
        // Half the visible width over 1024, rounded, plus two spare tiles: size 384 at aspect 1.5
        // gives 576 / 1024 = 0.56, rounded to 1, so 3 parts.
        int   nTilesToFill  = Mathf.RoundToInt( ( cameraWidth / 1024f ) );
        return nTilesToFill + 2;
    }
	
	protected int GetStartIndex ( List<GameObject> layer )
	{
		// An empty list returns int.MaxValue.
		int start = int.MaxValue;
		
		foreach ( GameObject go in layer )
		{
			tk2dSprite s = go.GetComponent<tk2dSprite>();
			
			if ( s.spriteId < start )
			{
				start = s.spriteId;
			}
		}
		
		return start;
	}

	protected int GetTileStartIndex (List<Tile> layer)
	{
		int start = int.MaxValue;
		
		foreach ( Tile t in layer )
		{
			tk2dSprite s = t.cachedSprite;
			
			if ( s.spriteId < start )
			{
				start = s.spriteId;
			}
		}
		
		return start;
	}

	protected void AdjustLayerItemPositions ( List<Tile> layer, int speed, float width )
	{
		// speed is an index into m_LayerSpeeds; an index past the end leaves the layer still.
		if ( speed > m_LayerSpeeds.Length - 1 )
		{
			return;
		}
		
		bool goingRight = m_LayerSpeeds[speed] < 0f;
		
		float layerSpeed = m_LayerSpeeds[speed];
		
		// After sorting, layer[0] is the leftmost tile and the last entry the rightmost.
		layer.Sort( m_Comparer );
		
		if ( goingRight )
		{
			// Only the leading tile moves here; e.g. speed -2, deltaTime 0.02 and m_ReducedSpeed 1
			// add 0.8 to its x. The loop below places the rest.
			layer[layer.Count-1].cachedTransform.localPosition -= new Vector3 ( layerSpeed * 20 * Time.deltaTime * m_ReducedSpeed, 0, 0 );
		}
		else
		{
			layer[0].cachedTransform.localPosition -= new Vector3 ( layerSpeed * 20 * Time.deltaTime * m_ReducedSpeed, 0, 0 );
		}
		
		if ( goingRight )
		{
			// Once the rightmost tile is more than width past the right edge, it jumps left of the
			// leftmost, the list is re-sorted and the new leader takes this frame's step.
			if ( layer[layer.Count-1].cachedTransform.position.x - width > Camera.main.orthographicSize * Camera.main.aspect )
			{
				tk2dSprite followLayerLast = layer[layer.Count-1].cachedSprite;
				Vector3 followLayerLastPosition = layer[0].cachedTransform.position;
				
				layer[layer.Count-1].cachedTransform.position = followLayerLastPosition - new Vector3 ( width / 2, 0, 0 );
				followLayerLast.spriteId = followLayerLast.spriteId;
				
				layer.Sort ( m_Comparer );
				
				layer[layer.Count-1].cachedTransform.localPosition -= new Vector3 ( layerSpeed * 20 * Time.deltaTime * m_ReducedSpeed, 0, 0 ); 
			}
			
			Vector3 layerPositionRight = layer[layer.Count-1].cachedTransform.localPosition;
			
			for ( int i = 1; i < layer.Count; ++i )
			{
				// Each other tile sits 2 * width further left of the leader, 258 units apart at
				// width 129.
				layer[layer.Count - 1 - i].cachedTransform.localPosition = layerPositionRight - new Vector3 ( width * 2 * i, 0, 0 );
			}
		}
		else
		{
			// Mirror case: a tile past the left edge jumps right of the rightmost.
			if ( layer[0].cachedTransform.position.x + width < -( Camera.main.orthographicSize * Camera.main.aspect ) )
			{
				tk2dSprite followLayerFirst = layer[0].cachedSprite;
				Vector3 followLayerFirstPos = layer[layer.Count-1].cachedTransform.position;
				
				layer[0].cachedTransform.position = followLayerFirstPos + new Vector3 ( width / 2, 0, 0 );
				followLayerFirst.spriteId = followLayerFirst.spriteId;
				
				layer.Sort( m_Comparer );
				
				layer[0].cachedTransform.localPosition -= new Vector3 ( layerSpeed * 20 * Time.deltaTime * m_ReducedSpeed, 0, 0 );
			}
			
			Vector3 layerPositionLeft = layer[0].cachedTransform.localPosition;
			
			for ( int i = 1; i < layer.Count; ++i )
			{
				layer[i].cachedTransform.localPosition = layerPositionLeft + new Vector3 ( width * 2 * i, 0, 0 );
			}
		}
	}
	
    private void Update ()
    {	
		// Easing runs while layer 0 is not moving right, or when its initial speed was negative;
		// Start's zeroing makes this true at first.
		if ( m_LayerSpeeds[0] >= 0.0f || m_InitialLayerSpeeds[0] < 0.0f )
		{
			if ( m_BeginSlowdown )
			{	
				for ( int i = 0; i < m_LayerSpeeds.Length; ++i)
				{
					// SmoothStep moves each speed part of the way per frame; with
					// m_SpeedReductionFactor 0 the fraction is 0 and speeds stay put.
					m_LayerSpeeds[i] = Mathf.SmoothStep ( m_LayerSpeeds[i], 0f, Time.deltaTime * m_SpeedReductionFactor );
				}
			}
			else if ( m_BeginSpeedup )
			{
				for ( int i = 0; i < m_LayerSpeeds.Length; ++i )
				{
					m_LayerSpeeds[i] = Mathf.SmoothStep( m_LayerSpeeds[i], m_InitialLayerSpeeds[i], Time.deltaTime * m_SpeedReductionFactor );
				}
			}
		}
		
		AdjustLayerItemPositions ( m_ObjectToTileTransforms, 0, 129 );
    }
}
