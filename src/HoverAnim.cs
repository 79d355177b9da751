using UnityEngine;

/// <summary>
/// makes an object hover from left to right
/// overrides previous localPosition x-component value
/// </summary>
public class HoverAnim : MonoBehaviour {
	
	private tk2dSprite m_Sprite;
	
	//the minimum and maximum hover x-values to use
	public float m_HoverMin;
	public float m_HoverMax;
	
	//speed of hovering
	public float m_HoverSpeed = 0.5f;
	
	//toggles if the object is hovering up or down
	private bool m_HoverUp = true;
	
	//holder for current amount of hovering
	public float m_CurrHover = 0.5f;

	public float speed = 0.01f;
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start ()
	{
		// The sprite is looked up once at Start; Update assumes this object has a tk2dSprite.
		m_Sprite = GetComponent<tk2dSprite>();
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update ()
	{
		//increase/decrease the amount of hovering we're in
		m_CurrHover += m_HoverSpeed * Time.deltaTime * (m_HoverUp ? 1 : -1);
		
		//check to toggle hover directions
		if (m_CurrHover >= 1)
		{
			m_CurrHover = 1;
			m_HoverUp = false;
		}
		else if (m_CurrHover <= 0)
		{
			m_CurrHover = 0;
			m_HoverUp = true;
		}
		
		//apply modified position
		m_Sprite.cachedTransform.localPosition = new Vector3(Mathf.Lerp(m_HoverMin,m_HoverMax,m_CurrHover), m_Sprite.cachedTransform.localPosition.y, m_Sprite.cachedTransform.localPosition.z);
	}
}
