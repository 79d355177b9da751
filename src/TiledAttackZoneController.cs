/*
 * Scrolls a vertical strip of tk2d sprite tiles endlessly along the y axis. Start pads the
 * background list with cloned tiles until it covers the camera, respaces the strip if anything was
 * added, and caches each tile's transform and sprite in Tile records. Each frame Update eases the
 * layer speeds toward zero or back toward their starting values. It then sorts the strip by height
 * through the comparer, moves the lead tile, and wraps a tile that passes the ±1700 limit to the
 * opposite end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Returns -1 when a sits lower than b and 1 otherwise, so List.Sort puts the lowest tile at index
/// 0 and the highest at the end.
/// </summary>
public class TileComparerAT : IComparer<TiledAttackZoneController.Tile>
{
	public int Compare(TiledAttackZoneController.Tile a, TiledAttackZoneController.Tile b){
		if(a.cachedTransform.localPosition.y < b.cachedTransform.localPosition.y)
			return -1;
		else
			return 1;
	}
}
public class TiledAttackZoneController : MonoBehaviour
{
	/// <summary>
	/// Bundles a tile's GameObject with its Transform and tk2dSprite, so the per-frame code does
	/// not have to look them up again.
	/// </summary>
	public struct Tile{
		public GameObject gameObject;
		public Transform cachedTransform;
		public tk2dSprite cachedSprite;
	}
	public List<GameObject> m_Background;
	public List<GameObject> m_Middlebackground;
	public List<GameObject> m_Middleground;
	public List<GameObject> m_Foreground;
	public List<GameObject> m_Sky;
	/// <summary>
	/// Per-slot scroll speeds read by index. All slots are eased in Update, but only slot 0 drives
	/// movement in this class.
	/// </summary>
	public float[] m_LayerSpeeds = new float[5];
	public float m_TileWidth = 768;
	public float m_CityWidth = 490;
	public float m_HillWidth = 650;
	public int m_TilesInSet = 3;
	public float m_ReducedSpeed = 1;
	protected bool m_BeginSlowdown;
	protected bool m_BeginSpeedup;
	protected TileComparerAT m_Comparer;
	protected float m_SpeedReductionFactor;
	
	/// <summary>
	/// Tile records for m_Background, filled once in Start and re-sorted by height every frame.
	/// </summary>
	protected List<Tile> m_BackgroundTransforms = new List<Tile>();
	
	/// <summary>
	/// Start copies the speeds into this array, and the speedup branch of Update eases
	/// m_LayerSpeeds back toward these values.
	/// </summary>
	protected float[] m_InitialLayerSpeeds = new float[5];
	
	// Use this for initialization
	void Start () {
		// Store these so we have the initial values
		m_InitialLayerSpeeds = (float[])m_LayerSpeeds.Clone();
		
		int neededParts = CalculateNeededParts();
		
		bool fixedLayerPositioning = false;
		// Each call appends one clone to m_Background, so the loop stops as soon as the count
		// reaches the number derived from the camera width.
		while(m_Background.Count < neededParts){
			fixedLayerPositioning = true;
			AddPartToLayer(m_Background);
		}
		
		// Clones are only offset a fixed 120 from their source, so the strip is respaced whenever
		// tiles were added.
		if(fixedLayerPositioning){
			FixLayerPositioning();
		}
		
		foreach(GameObject item in m_Background){
			Tile tileholder;
			tileholder.gameObject = item;
			tileholder.cachedTransform = item.transform;
			tileholder.cachedSprite = item.GetComponent<tk2dSprite>();
			m_BackgroundTransforms.Add(tileholder);
		}
		
		foreach(GameObject item in m_Background){
			item.GetComponent<tk2dSprite>().cachedRenderer.enabled = true;	
		}
		
		m_Comparer = new TileComparerAT();
	}
	
	protected void AddPartToLayer(List<GameObject> layer){
		// Clones the layer's last tile and parents the clone beside the first tile. It names the
		// clone from the first tile's name up to its first 'n', plus "nd" and the new count. The
		// layer must be non-empty.
		GameObject part = (GameObject)Instantiate(layer[layer.Count - 1]);
		part.name = layer[0].name.Split(new char[]{'n'})[0] + "nd" + (layer.Count + 1);
		Transform partTransform = part.transform;
		partTransform.parent = layer[0].transform.parent;
		partTransform.position += new Vector3(0.0f, 120, 0.0f);
		part.renderer.sharedMaterial = layer[0].renderer.sharedMaterial;
		tk2dSprite partSprite = part.GetComponent<tk2dSprite>();
		tk2dSprite lastPartSprite = layer[layer.Count - 1].GetComponent<tk2dSprite>();
		
		partSprite.collection = lastPartSprite.collection;
		int startIndex = GetStartIndex(layer);
		int spriteIndex = lastPartSprite.spriteId + 1;
		
		if(spriteIndex == (startIndex + m_TilesInSet))
			spriteIndex = startIndex;
		
		string partCurrentString = string.Empty;
		int partCurrentNumber = 0;
		
		partCurrentString = partSprite.cachedTransform.name.Split(new char[]{'n'})[0] + "nds";
		
		// Splits the source tile's sprite definition name on 's' and parses the second piece. If
		// parsing fails, TryParse leaves 0, so the clone gets number 1.
		string partNumber = lastPartSprite.collection.spriteDefinitions[lastPartSprite.spriteId].name.Split(new char[]{'s'})[1];
		int.TryParse(partNumber, out partCurrentNumber);
		
		partCurrentNumber++;
		// Numbers cycle through 0..7, so a source numbered 7 gives the clone number 0.
		if(partCurrentNumber == 8)
			partCurrentNumber = 0;
		
		partSprite.spriteId = partSprite.GetSpriteIdByName(partCurrentString + partCurrentNumber);
		
		layer.Add(part);
	}
	
	protected void FixLayerPositioning(){
		
		int totalBackgroundParts = m_Background.Count;
		// Both operands are ints, so the division already truncates. For example, 5 tiles gives a
		// centre index of 2.
		int indexCenter = Mathf.FloorToInt(totalBackgroundParts / 2);
		float backgroundSpriteSize = 120;
		
		for(int i = 0; i < totalBackgroundParts; i++){
			
			// With 4 tiles the centre index is 2, giving y = -360, -120, 120 and 360: the strip
			// sits around zero with 240 spacing.
			float trueLocation = (i - indexCenter) * backgroundSpriteSize * 2 + backgroundSpriteSize;
			
			Transform backgroundTransform = m_Background[i].transform;
			
			backgroundTransform.position = new Vector3(backgroundTransform.position.x, trueLocation, backgroundTransform.position.z);

		}
	}
	
	protected int CalculateNeededParts(){
		// Gives the half-width of the orthographic view in world units. For example, size 384 at
		// aspect 1.5 gives 576, and 576/1024 rounds to 1, so 3 tiles are needed.
		float trueWidth = Camera.main.orthographicSize * Camera.main.aspect;
		
		int totalParts = Mathf.RoundToInt(trueWidth/ 1024.0f);
		
		return totalParts + 2;
	}
	
	/// <summary>
	/// Returns the lowest spriteId in the layer, or int.MaxValue for an empty list.
	/// </summary>
	protected int GetStartIndex(List<GameObject> layer){
	
		int smallestIndex = int.MaxValue;
		
		foreach(GameObject item in layer){
				tk2dSprite itemSprite = item.GetComponent<tk2dSprite>();
				if(itemSprite.spriteId < smallestIndex){
					smallestIndex = itemSprite.spriteId;
				}
		}
		return smallestIndex;
	}
	
	protected int GetTileStartIndex(List<Tile> layer){
	
		int smallestIndex = int.MaxValue;
		
		foreach(Tile item in layer){
				tk2dSprite itemSprite = item.cachedSprite;
				if(itemSprite.spriteId < smallestIndex){
					smallestIndex = itemSprite.spriteId;
				}
		}
		return smallestIndex;
	}
	
	/// <summary>
	/// Moves only the lead tile by speed × 20 × deltaTime × m_ReducedSpeed, then restacks every
	/// other tile from it at 2 × width spacing. A speed index past the end of m_LayerSpeeds makes
	/// the call return without moving anything.
	/// </summary>
	protected void AdjustLayerItemPositions(List<Tile> layer, int speed, float width){
		if(speed > m_LayerSpeeds.Length - 1){
			return;	
		}
		bool negative = m_LayerSpeeds[speed] < 0;
		float layerSpeed = m_LayerSpeeds[speed];
		
		layer.Sort(m_Comparer);

		if(negative) {
			// Subtracting a negative step moves tiles up, so the topmost tile leads. With a
			// positive speed the bottom tile leads downward.
			layer[layer.Count - 1].cachedTransform.localPosition -= new Vector3(0.0f, layerSpeed * 20f * Time.deltaTime * m_ReducedSpeed, 0.0f);
		} else {
			layer[0].cachedTransform.localPosition -= new Vector3(0.0f, layerSpeed * 20f * Time.deltaTime * m_ReducedSpeed, 0.0f);
		}
		// Move so that the last object is at our start
		
		if(negative){
			// When the top tile passes the limit, it is dropped half a width below the bottom tile
			// and the list is re-sorted. The new top tile then takes this frame's step, since it
			// had not moved yet.
			if(layer[layer.Count - 1].cachedTransform.position.y - width > 1700f)
			{
				tk2dSprite cachedTileSprite = layer[layer.Count - 1].cachedSprite;
				
				Vector3 initialPosition = layer[0].cachedTransform.position;
				
				layer[layer.Count -1].cachedTransform.position = initialPosition - new Vector3(0.0f, width / 2.0f, 0.0f);
				cachedTileSprite.spriteId = cachedTileSprite.spriteId;
				
				layer.Sort(m_Comparer);
				layer[layer.Count - 1].cachedTransform.localPosition -= new Vector3(0.0f, layerSpeed * 20f * Time.deltaTime * m_ReducedSpeed, 0.0f);
			}
			
			Vector3 firstPosition = layer[layer.Count - 1].cachedTransform.localPosition;
			
			// Places each remaining tile 2 × width × i below the lead tile. For example, with
			// width 768 each tile sits 1536 below the previous one in local space.
			for(int i = 1 ; i < layer.Count; i++){
				 layer[layer.Count - 1 - i].cachedTransform.localPosition = firstPosition - new Vector3(0.0f, width * 2 * i, 0.0f);
			}
		} else {
			// Mirrors the upward case: the bottom tile, once it is below -1700 by more than a
			// width, goes half a width above the top tile.
			if(layer[0].cachedTransform.position.y + width < -1700f)
			{
				tk2dSprite cachedTileSprite = layer[0].cachedSprite;
				
				Vector3 initialPosition = layer[layer.Count - 1].cachedTransform.position;
				
				layer[0].cachedTransform.position = initialPosition + new Vector3(0.0f, width / 2.0f, 0.0f);
				cachedTileSprite.spriteId = cachedTileSprite.spriteId;
				
				layer.Sort(m_Comparer);
				layer[0].cachedTransform.localPosition -= new Vector3(0.0f, layerSpeed * 20f * Time.deltaTime * m_ReducedSpeed, 0.0f);
			}
			
			Vector3 firstPosition = layer[0].cachedTransform.localPosition;
			
			for(int i = 1 ; i < layer.Count; i++){
				 layer[i].cachedTransform.localPosition = firstPosition + new Vector3(0.0f, width * 2* i, 0.0f);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// Easing only runs while layer 0 is non-negative, or when it started out negative.
		// Otherwise a negative base speed freezes the current speeds.
		if(m_LayerSpeeds[0] >= 0 || m_InitialLayerSpeeds[0] < 0)
		{
			if(m_BeginSlowdown)
			{
				for(int i = 0; i < m_LayerSpeeds.Length; i++)
				{
					m_LayerSpeeds[i] = Mathf.SmoothStep(m_LayerSpeeds[i], 0, Time.deltaTime * m_SpeedReductionFactor);	
				}
			} else if(m_BeginSpeedup)
			{
				for(int i = 0; i < m_LayerSpeeds.Length; i++)
				{
					m_LayerSpeeds[i] = Mathf.SmoothStep(m_LayerSpeeds[i], m_InitialLayerSpeeds[i], Time.deltaTime * m_SpeedReductionFactor);
				}
			}
		}
		
		// Only the background strip scrolls, using speed slot 0 and m_TileWidth.
		AdjustLayerItemPositions(m_BackgroundTransforms, 0, m_TileWidth);
	}
}
