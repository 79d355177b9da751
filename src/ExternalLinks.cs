using UnityEngine;

public class ExternalLinks : MonoBehaviour
{
	private Transform m_Transform;
	private tk2dButton m_LogoButton;
	private tk2dButton m_FacebookButton;
	private tk2dButton m_TwitterButton;
	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start ()
	{
		// Only the logo gets a handler; the Facebook and Twitter handlers are never attached here.
		cachedLogoButton.ButtonPressedEvent += LogoPressed;
	}
	
	/// <summary>
	/// Logoes the pressed.
	/// </summary>
	/// <param name='sender'>
	/// Sender.
	/// </param>
	void LogoPressed (tk2dButton sender)
	{
		Application.OpenURL("http://www.studio.example");
	}
	
	/// <summary>
	/// Facebooks the pressed.
	/// </summary>
	/// <param name='sender'>
	/// Sender.
	/// </param>
	void FacebookPressed (tk2dButton sender)
	{
		
	}
	
	/// <summary>
	/// Twitters the pressed.
	/// </summary>
	/// <param name='sender'>
	/// Sender.
	/// </param>
	void TwitterPressed (tk2dButton sender)
	{
		
	}
	
	/// <summary>
	/// Gets the cached transform.
	/// </summary>
	/// <value>
	/// The cached transform.
	/// </value>
	public Transform cachedTransform
	{
		get
		{
			if (m_Transform == null)
				m_Transform = transform;
			
			return m_Transform;
		}
	}
	
	/// <summary>
	/// Gets the cached logo button.
	/// </summary>
	/// <value>
	/// The cached logo button.
	/// </value>
	public tk2dButton cachedLogoButton
	{
		get
		{
			if (m_LogoButton == null)
				m_LogoButton = cachedTransform.FindChild("MenuSprites/CornerStuff/LowerRightTrans/Logo").GetComponent<tk2dButton>();
			
			return m_LogoButton;
		}
	}
	
	/// <summary>
	/// Gets the cached facebook button.
	/// </summary>
	/// <value>
	/// The cached facebook button.
	/// </value>
	public tk2dButton cachedFacebookButton
	{
		get
		{
			if (m_FacebookButton == null)
				m_FacebookButton = cachedTransform.FindChild("SocialButtonTrans/FacebookBtn").GetComponent<tk2dButton>();
			
			return m_FacebookButton;
		}
	}
	
	/// <summary>
	/// Gets the cached twitter button.
	/// </summary>
	/// <value>
	/// The cached twitter button.
	/// </value>
	public tk2dButton cachedTwitterButton
	{
		get
		{
			if (m_TwitterButton == null)
				m_TwitterButton = cachedTransform.FindChild("SocialButtonTrans/TwitterBtn").GetComponent<tk2dButton>();
			
			return m_TwitterButton;
		}
	}
}
