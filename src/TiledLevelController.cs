/*
 * Scrolls six parallax layers of tk2d sprite tiles endlessly along the x axis, each layer at its
 * own speed slot and tile width. Start records the inspector speeds, then grows all layers in
 * lockstep until the background covers the camera and respaces them together. It wraps every layer
 * in Tile records, enables their renderers, and zeroes all speeds, so the scene starts still. Each
 * frame Update eases the speeds toward zero or toward the recorded values, then sorts each layer
 * by x, moves its lead tile and restacks the rest. A tile that leaves the visible half-width is
 * recycled to the far end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Returns -1 when a lies left of b and 1 otherwise, so List.Sort orders a layer from leftmost at
/// index 0 to rightmost at the end.
/// </summary>
public class TileComparer : IComparer<TiledLevelController.Tile>
{
	public int Compare(TiledLevelController.Tile a, TiledLevelController.Tile b){
		if(a.cachedTransform.localPosition.x < b.cachedTransform.localPosition.x)
			return -1;
		else
			return 1;
	}
}

public class TiledLevelController : MonoBehaviour {
	/// <summary>
	/// Caches the GameObject, Transform and tk2dSprite of one tile, so per-frame sorting and moving
	/// avoid GetComponent calls.
	/// </summary>
	public struct Tile {
		public GameObject gameObject;
		public Transform cachedTransform;
		public tk2dSprite cachedSprite;
	}
	public List<GameObject> m_Background;
	public List<GameObject> m_HillThree;
	public List<GameObject> m_HillTwo;
	public List<GameObject> m_HillOne;
	public List<GameObject> m_Foreground;
	public List<GameObject> m_HillFour;
	/// <summary>
	/// Six speed slots. Update maps them to layers as follows: background 0, hill two 1, hill one
	/// 2, foreground 3, hill three 4, hill four 5.
	/// </summary>
	public float[] m_LayerSpeeds = new float[6];
	public float m_TileWidth = 765;
	public float m_CityWidth = 490;
	public float m_HillWidth = 650;
	public int m_TilesInSet = 3;
	public float m_ReducedSpeed = 1;
	protected bool m_BeginSlowdown;
	protected bool m_BeginSpeedup;
	protected TileComparer m_Comparer;
	protected float m_SpeedReductionFactor;
	/// <summary>
	/// Each Transform list mirrors the matching GameObject list in order and is filled once in
	/// Start.
	/// </summary>
	protected List<Tile> m_BackgroundTransforms = new List<Tile>();
	protected List<Tile> m_HillOneTransform = new List<Tile>();
	protected List<Tile> m_ForegroundTransforms = new List<Tile>();
	protected List<Tile> m_HillThreeTransform = new List<Tile>();
	protected List<Tile> m_HillTwoTransform = new List<Tile>();
	protected List<Tile> m_HillFourTransform = new List<Tile>();
	
	/// <summary>
	/// These keep the inspector speeds after Start zeroes m_LayerSpeeds, so the speedup branch has
	/// a target to ease toward.
	/// </summary>
	protected float[] m_InitialLayerSpeeds = new float[6];
	
	// Use this for initialization
	void Start () {
		// Store these so we have the initial values
		m_InitialLayerSpeeds[0] = m_LayerSpeeds[0];
		m_InitialLayerSpeeds[1] = m_LayerSpeeds[1];
		m_InitialLayerSpeeds[2] = m_LayerSpeeds[2];
		m_InitialLayerSpeeds[3] = m_LayerSpeeds[3];
		m_InitialLayerSpeeds[4] = m_LayerSpeeds[4];
		m_InitialLayerSpeeds[5] = m_LayerSpeeds[5];
		// The needed count comes from the camera's half-width, so wider aspect ratios get more
		// tiles per layer.
		int neededParts = CalculateNeededParts();
		
		bool fixedLayerPositioning = false;
		// Only the background count is tested, but every layer gets one clone per pass. This keeps
		// every layer at least as long as the background, which FixLayerPositioning relies on when
		// it indexes all layers by the same i.
		while(m_Background.Count < neededParts){
			fixedLayerPositioning = true;
			AddPartToLayer(m_Background);
			AddPartToLayer(m_HillOne);
			AddPartToLayer(m_HillThree);
			AddPartToLayer(m_HillFour);
			AddPartToLayer(m_Foreground);
			AddPartToLayer(m_HillTwo);
		}
		
		// Clones sit only 120 to the right of their source, so all layers are respaced whenever
		// anything was added.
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
		
		foreach(GameObject item in m_HillThree){
			Tile tileholder;
			tileholder.gameObject = item;
			tileholder.cachedTransform = item.transform;
			tileholder.cachedSprite = item.GetComponent<tk2dSprite>();
			m_HillThreeTransform.Add(tileholder);
		}
		
		foreach(GameObject item in m_HillTwo){
			Tile tileholder;
			tileholder.gameObject = item;
			tileholder.cachedTransform = item.transform;
			tileholder.cachedSprite = item.GetComponent<tk2dSprite>();
			m_HillTwoTransform.Add(tileholder);
		}
		
		foreach(GameObject item in m_HillOne){
			Tile tileholder;
			tileholder.gameObject = item;
			tileholder.cachedTransform = item.transform;
			tileholder.cachedSprite = item.GetComponent<tk2dSprite>();
			m_HillOneTransform.Add(tileholder);
		}
		
		foreach(GameObject item in m_Foreground){
			Tile tileholder;
			tileholder.gameObject = item;
			tileholder.cachedTransform = item.transform;
			tileholder.cachedSprite = item.GetComponent<tk2dSprite>();
			m_ForegroundTransforms.Add(tileholder);
		}
		
		foreach(GameObject item in m_HillFour){
			Tile tileholder;
			tileholder.gameObject = item;
			tileholder.cachedTransform = item.transform;
			tileholder.cachedSprite = item.GetComponent<tk2dSprite>();
			m_HillFourTransform.Add(tileholder);
		}
		
		// All layers start stationary. Motion begins only when the speedup branch of Update eases
		// these slots toward m_InitialLayerSpeeds.
		m_LayerSpeeds[0] = 0.0f;
		m_LayerSpeeds[1] = 0.0f;
		m_LayerSpeeds[2] = 0.0f;
		m_LayerSpeeds[3] = 0.0f;
		m_LayerSpeeds[4] = 0.0f;
		m_LayerSpeeds[5] = 0.0f;
		
		foreach(GameObject item in m_Background){
			item.GetComponent<tk2dSprite>().cachedRenderer.enabled = true;	
		}
		
		foreach(GameObject item in m_HillThree){
			item.GetComponent<tk2dSprite>().cachedRenderer.enabled = true;	
		}
		
		foreach(GameObject item in m_HillTwo){
			item.GetComponent<tk2dSprite>().cachedRenderer.enabled = true;	
		}
		
		foreach(GameObject item in m_HillOne){
			item.GetComponent<tk2dSprite>().cachedRenderer.enabled = true;	
		}
		
		foreach(GameObject item in m_Foreground){
			item.GetComponent<tk2dSprite>().cachedRenderer.enabled = true;	
		}
		
		foreach(GameObject item in m_HillFour){
			item.GetComponent<tk2dSprite>().cachedRenderer.enabled = true;	
		}
		
		// AdjustLayerItemPositions sorts with this comparer every frame, so it must exist before
		// the first Update.
		m_Comparer = new TileComparer();

	}
	
	protected void AddPartToLayer(List<GameObject> layer){
		// Clones the layer's last tile, shifts the clone 120 along x, and parents it with the
		// first tile. The layer must be non-empty, since both ends are read.
		GameObject part = (GameObject)Instantiate(layer[layer.Count - 1]);
		part.name = layer[0].name.Split(new char[]{'n'})[0] + "nd" + (layer.Count + 1);
		Transform partTransform = part.transform;
		partTransform.parent = layer[0].transform.parent;
		partTransform.position += new Vector3(120, 0.0f, 0.0f);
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
		
		// Builds the lookup name from the clone's name up to its first 'n', followed by "nds" and
		// the cycled number.
		partCurrentString = partSprite.cachedTransform.name.Split(new char[]{'n'})[0] + "nds";
		
		// Takes the text after the first 's' in the source sprite definition's name as the current
		// number. A failed parse leaves 0, so the clone becomes number 1.
		string partNumber = lastPartSprite.collection.spriteDefinitions[lastPartSprite.spriteId].name.Split(new char[]{'s'})[1];
		int.TryParse(partNumber, out partCurrentNumber);
		
		partCurrentNumber++;
		// Numbers wrap after 7: a source numbered 7 gives the clone number 0, so each layer cycles
		// through eight sprite names.
		if(partCurrentNumber == 8)
			partCurrentNumber = 0;
		
		// The clone's sprite is chosen by name lookup, so the collection must contain a definition
		// with the built name.
		partSprite.spriteId = partSprite.GetSpriteIdByName(partCurrentString + partCurrentNumber);
		
		layer.Add(part);
	}
	
	/// <summary>
	/// Places tile i of every layer at the same x, keeping each layer's own y and z, so the six
	/// layers line up column by column.
	/// </summary>
	protected void FixLayerPositioning(){
		
		int totalBackgroundParts = m_Background.Count;
		int indexCenter = Mathf.FloorToInt(totalBackgroundParts / 2);
		float backgroundSpriteSize = 120;
		
		for(int i = 0; i < totalBackgroundParts; i++){
			
			// With 3 background tiles the centre index is 1, giving x = -120, 120 and 360, spaced
			// 240 apart.
			float trueLocation = (i - indexCenter) * backgroundSpriteSize * 2 + backgroundSpriteSize;
			
			Transform backgroundTransform = m_Background[i].transform;
			
			backgroundTransform.position = new Vector3(trueLocation, backgroundTransform.position.y, backgroundTransform.position.z);

			Transform hillOneTransforms = m_HillOne[i].transform;
			
			hillOneTransforms.position = new Vector3(trueLocation, hillOneTransforms.position.y, hillOneTransforms.position.z);
			
			Transform hillThreeTransform = m_HillThree[i].transform;
			
			hillThreeTransform.position = new Vector3(trueLocation, hillThreeTransform.position.y, hillThreeTransform.position.z);
			
			Transform hillTwoTransform = m_HillTwo[i].transform;
		
			hillTwoTransform.position = new Vector3(trueLocation, hillTwoTransform.position.y, hillTwoTransform.position.z);
			
			Transform hillFourTransform = m_HillFour[i].transform;
			
			hillFourTransform.position = new Vector3(trueLocation, hillFourTransform.position.y, hillFourTransform.position.z);
			
			Transform foregroundTransform = m_Foreground[i].transform;
			
			foregroundTransform.position = new Vector3(trueLocation, foregroundTransform.position.y, foregroundTransform.position.z);
			
			
		}
	}
	
	protected int CalculateNeededParts(){
		// Orthographic size times aspect is the half-width of the view in world units. For
		// example, 512 × 2 = 1024 rounds to 1 part, plus 2 spare tiles.
		float trueWidth = Camera.main.orthographicSize * Camera.main.aspect;
		
		int totalParts = Mathf.RoundToInt(trueWidth/ 1024.0f);
		
		return totalParts + 2;
	}
	
	/// <summary>
	/// Returns the smallest spriteId among the layer's tiles, or int.MaxValue when the layer is
	/// empty.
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
	/// Moves only the lead tile by speed × 20 × deltaTime × m_ReducedSpeed, then sets every other
	/// tile 2 × width apart from it, so gaps never drift. An index past the last speed slot leaves
	/// the layer unmoved.
	/// </summary>
	protected void AdjustLayerItemPositions(List<Tile> layer, int speed, float width){
		if(speed > m_LayerSpeeds.Length - 1){
			return;	
		}
		bool negative = m_LayerSpeeds[speed] < 0;
		float layerSpeed = m_LayerSpeeds[speed];
		
		// The list is re-sorted each frame because recycling a tile changes which tile is first
		// and which is last.
		layer.Sort(m_Comparer);

		if(negative) {
			// With a negative speed the step is subtracted as a negative, so tiles move right and
			// the rightmost tile leads. A positive speed moves them left, led by index 0.
			layer[layer.Count - 1].cachedTransform.localPosition -= new Vector3(layerSpeed * 20f * Time.deltaTime * m_ReducedSpeed, 0.0f, 0.0f);
		} else {
			layer[0].cachedTransform.localPosition -= new Vector3(layerSpeed * 20f * Time.deltaTime * m_ReducedSpeed, 0.0f, 0.0f);
		}
		// Move so that the last object is at our start
		
		if(negative){
			// After we move, we need to check if we need to move the bottom element to the top (infinite looping)
			if(layer[layer.Count - 1].cachedTransform.position.x - width > Camera.main.orthographicSize * Camera.main.aspect)
			{
				// The wrapped tile is placed half a width left of the current leftmost tile. After
				// sorting it becomes index 0, and the new rightmost tile takes this frame's step.
				tk2dSprite cachedTileSprite = layer[layer.Count - 1].cachedSprite;
				
				Vector3 initialPosition = layer[0].cachedTransform.position;
				
				layer[layer.Count -1].cachedTransform.position = initialPosition - new Vector3(width / 2.0f, 0.0f, 0.0f);
				cachedTileSprite.spriteId = cachedTileSprite.spriteId;
				
				layer.Sort(m_Comparer);
				layer[layer.Count - 1].cachedTransform.localPosition -= new Vector3(layerSpeed * 20f * Time.deltaTime * m_ReducedSpeed, 0.0f, 0.0f);
			}
			
			// Restacks leftward from the rightmost tile. For example, with width 650, neighbours
			// end up 1300 apart in local space.
			Vector3 firstPosition = layer[layer.Count - 1].cachedTransform.localPosition;
			
			for(int i = 1 ; i < layer.Count; i++){
				 layer[layer.Count - 1 - i].cachedTransform.localPosition = firstPosition - new Vector3(width * 2 * i, 0.0f, 0.0f);
			}
		} else {
			// Recycles the leftmost tile once its x plus width falls below the negative half-width
			// of the view, comparing in world space while the spacing below uses local space.
			if(layer[0].cachedTransform.position.x + width < -(Camera.main.orthographicSize * Camera.main.aspect))
			{
				tk2dSprite cachedTileSprite = layer[0].cachedSprite;
				
				Vector3 initialPosition = layer[layer.Count - 1].cachedTransform.position;
				
				layer[0].cachedTransform.position = initialPosition + new Vector3(width / 2.0f, 0.0f, 0.0f);
				cachedTileSprite.spriteId = cachedTileSprite.spriteId;
				
				layer.Sort(m_Comparer);
				// After sorting, index 0 is a tile that has not yet moved this frame, so it
				// receives the step here before the others are restacked from it.
				layer[0].cachedTransform.localPosition -= new Vector3(layerSpeed * 20f * Time.deltaTime * m_ReducedSpeed, 0.0f, 0.0f);
			}
			
			Vector3 firstPosition = layer[0].cachedTransform.localPosition;
			
			for(int i = 1 ; i < layer.Count; i++){
				 // Each tile i sits 2 × width × i to the right of the leftmost tile.
				 layer[i].cachedTransform.localPosition = firstPosition + new Vector3(width * 2* i, 0.0f, 0.0f);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// When speed slot 0 turns negative in a scene whose initial slot 0 speed is not, all
		// easing stops; a scene that starts out moving left eases either way.
		if(m_LayerSpeeds[0] >= 0 || m_InitialLayerSpeeds[0] < 0)
		{
			if(m_BeginSlowdown)
			{
				for(int i = 0; i < m_LayerSpeeds.Length; i++)
				{
					// Mathf.SmoothStep clamps its third argument to 0..1. A reduction factor of 0
					// therefore leaves speeds unchanged, and a factor × deltaTime of 1 or more
					// jumps straight to the target.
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
		
		// Widths are passed as literals here, so the width fields are not read by these calls.
		AdjustLayerItemPositions(m_BackgroundTransforms, 0, 765f);
		
		AdjustLayerItemPositions(m_HillThreeTransform, 4, 650f);
		AdjustLayerItemPositions(m_HillTwoTransform, 1, 650f);
		AdjustLayerItemPositions(m_HillOneTransform, 2, 651f);
		
		// The foreground uses the narrowest spacing: 493 × 2 = 986 between tiles.
		AdjustLayerItemPositions(m_ForegroundTransforms, 3, 493f);
		
		AdjustLayerItemPositions(m_HillFourTransform, 5, 650f);
	}
}
