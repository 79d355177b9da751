using UnityEngine;
using System.Collections;

/// <summary>
/// Scrollable view.
/// </summary>
[ExecuteInEditMode]
public class tk2dScrollView : tk2dGuiElement {

	/// <summary>
	/// Scroll view auto fire event delegate.
	/// </summary>
	public delegate void ScrollViewHandlerDelegate(tk2dScrollView sender);
	
	/// <summary>
	/// Occurs when scroll view automatic fire event.
	/// </summary>
	public event ScrollViewHandlerDelegate ScrollViewAutoFireEvent;
	
	/// <summary>
	/// Occurs when scroll view touched event.
	/// </summary>
	public event ScrollViewHandlerDelegate ScrollViewTouchedEvent;
	
	/// <summary>
	/// Occurs when scroll view released event.
	/// </summary>
	public event ScrollViewHandlerDelegate ScrollViewReleasedEvent;
	
	/// <summary>
	/// Occurs when scroll view start event.
	/// </summary>
	public event ScrollViewHandlerDelegate ScrollViewStartEvent;
	
	/// <summary>
	/// Occurs when scroll view scrolling complete event.
	/// </summary>
	public event ScrollViewHandlerDelegate ScrollViewScrollingCompleteEvent;
	
	/// <summary>
	/// Local reference to cached collider.
	/// </summary>
	private BoxCollider m_Collider;

	/// <summary>
	/// Gets cached collider.
	/// </summary>
	/// <value>
	/// The cached collider.
	/// </value>
	public BoxCollider cachedCollider
	{
		get
		{
			if (!m_Collider)
			{
				m_Collider = GetComponent<BoxCollider>();
				// The z of -1001 places the collider in front of the content, so it is hit ahead
				// of it. Without a collider yet, Awake adds one.
				if (m_Collider)
					m_Collider.center = new Vector3(0,0,-1001);
			}
			return m_Collider;
		}
	}
	
	/// <summary>
	/// Initial position of collider.
	/// </summary>
	private Vector3 m_ColliderInitialPos = Vector3.zero;
	
	/// <summary>
	/// Determines whether this <see cref="tk2dScrollView"/> provides scrolling on the horizontal plane.
	/// </summary>
	public bool horizontalScroll;
	
	/// <summary>
	/// Determines whether this <see cref="tk2dScrollView"/> provides scrolling on the vertical plane.
	/// </summary>
	public bool verticalScroll;
	
	/// <summary>
	/// Determines whether dont scroll transform.
	/// </summary>
	public bool dontScrollTransform;
	
	/// <summary>
	/// Determines whether ignore scroll bounds.
	/// </summary>
	public bool ignoreScrollBounds;
	
	/// <summary>
	/// Determines whether to provide inverted scrolling on the horizontal plane.
	/// </summary>
	public bool invertX;
	
	/// <summary>
	/// Determines whether to provide inverted scrolling on the vertical plane.
	/// </summary>
	public bool invertY;
	
	/// <summary>
	/// Attached Tiler.
	/// </summary>
	public Tiler tiler;
	
	/// <summary>
	/// Fixes issue where buttons inside the scrollview might trigger when used.
	/// </summary>
	public bool buttonBug;
	
	/// <summary>
	/// The last direction.
	/// </summary>
	[HideInInspector]
	public Direction lastDirection;
	
	/// <summary>
	/// Determines whether this instance is scrolling.
	/// </summary>
	[HideInInspector]
	public bool isScrolling;
	
	/// <summary>
	/// Determines whether this <see cref="tk2dScrollView"/> is scrolling.
	/// </summary>
	public bool scrolling;
	
	/// <summary>
	/// Determines whether this <see cref="tk2dScrollView"/> provides snap scrolling.
	/// </summary>
	public bool snap;
	
	/// <summary>
	/// Position of the ScrollView.
	/// </summary>
	public Vector2 position = Vector2.zero;
	
	/// <summary>
	/// Old position of the ScrollView.
	/// </summary>
	private Vector2 oldPosition = Vector2.zero;
	
	/// <summary>
	/// Size of the ScrollView.
	/// </summary>
	public Vector2 size = Vector2.zero;
	
	/// <summary>
	/// Old size of the ScrollView.
	/// </summary>
	private Vector2 oldSize = Vector2.zero;
	
	/// <summary>
	/// Accumulated scrolled amount if ScrollView doesnt scroll transform.
	/// </summary>
	[HideInInspector]
	public Vector3 scrolledAmount = Vector3.zero;
	
	/// <summary>
	/// The minimum scroll values of the ScrollView.
	/// </summary>
	public Vector2 minScrollVals = Vector2.zero;
	
	/// <summary>
	/// The maximum scroll vals of the ScrollView.
	/// </summary>
	public Vector2 maxScrollVals = Vector2.zero;
	
	/// <summary>
	/// The paging values for the ScrollView.
	/// </summary>
	public Vector2 pagingVals = Vector2.zero;
	
	/// <summary>
	/// Distance to scroll before scroll event is incremented.
	/// </summary>
	public Vector2 triggerScrollDistance = Vector2.zero;
	
	/// <summary>
	/// Last trigger position.
	/// </summary>
	private Vector2 lastTriggerPos = Vector2.zero;
	
	/// <summary>
	/// The deceleration of scroll.
	/// </summary>
	private float m_Deceleration = 4000;
	
	/// <summary>
	/// Sets up the collider.
	/// </summary>
	void Awake()
	{
		if (!cachedCollider)
		{
			gameObject.AddComponent<BoxCollider>();
			cachedCollider.center = new Vector3(0,0,-1001);
		}
			
		cachedCollider.center = new Vector3(0,0,-1001);
		cachedCollider.isTrigger = true;
		// This stays off until OnEnable turns it on for views that do not snap.
		cachedCollider.enabled = false;
		// m_Collider was filled by the cachedCollider getter above.
		m_ColliderInitialPos = m_Collider.center;
	}
	
	/// <summary>
	/// Raises the enable event.
	/// </summary>
	void OnEnable()
	{
		// Snapping views leave the collider as Awake set it.
		if (!snap)
		{
			cachedCollider.center = new Vector3(0,0,-1001);
			cachedCollider.enabled = true;
		}
		
		// Enable Tiler if applicable
		if (tiler)
			tiler.enabled=true;
	}
	
	/// <summary>
	/// Raises the disable event.
	/// </summary>
	void OnDisable()
	{
		if (!snap)
		{
			cachedCollider.enabled = false;
		}
		
		// Disable Tiler if applicable
		if (tiler)
			tiler.enabled=false;
		
		// Disable buttons if applicable
		ToggleButtons(false);
		
		// A scroll cut off here starts afresh once enabled again.
		isScrolling = false;
	}
	
	/// <summary>
	/// Sets the position.
	/// </summary>
	/// <param name="newPosition">
	/// A <see cref="Vector3"/>
	/// </param>
	public void SetPosition(Vector3 newPosition)
	{
		if (!dontScrollTransform)
		{
			cachedTransform.position = newPosition;
			// The collider is offset opposite to the content, so its world placement stays fixed
			// while the content moves.
			m_Collider.center = new Vector3(m_ColliderInitialPos.x + (horizontalScroll ? -newPosition.x : 0), 
			                                m_ColliderInitialPos.y + (verticalScroll ? -newPosition.y : 0), 
			                                m_Collider.center.z);
		}
		else
		{
			scrolledAmount = newPosition;
		}
	}
	
	/// <summary>
	/// Toggles the buttons.
	/// </summary>
	/// <param name="par1">
	/// A <see cref="System.Boolean"/>
	/// </param>
	private void ToggleButtons(bool par1)
	{
		if (buttonBug)
		{
			tk2dButton[] temp = cachedTransform.GetComponentsInChildren<tk2dButton>();
			
			if (temp != null)
			{
				foreach (tk2dButton button in temp)
				{
					button.enabled = par1;
				}
			}
		}
	}
	
	/// <summary>
	/// Handle Mouse Scroll
	/// </summary>
	/// <returns>
	/// IEnumerator
	/// </returns>
	private IEnumerator coHandleScroll()
	{
		isScrolling = true;
		float velocityX = 0f;
		float velocityY = 0f;
		
		while (isScrolling)
		{
			// Lets the touched event fire once per press rather than every frame the button is
			// held.
			bool reset = true;
			Vector2 lastInput = Input.mousePosition;
			
			while (Input.GetMouseButton(0))
			{
				if (reset)
				{
					reset = false;
					if (ScrollViewTouchedEvent != null)
					{
						ScrollViewTouchedEvent(this);
					}
				}
				
				float displacementX = Input.mousePosition.x - lastInput.x;
				float displacementY = Input.mousePosition.y - lastInput.y;
				
				// Velocity is in screen pixels per second and is multiplied back by deltaTime
				// below. Each frame therefore moves by the raw pointer displacement since
				// lastInput, negated when the axis is inverted.
				velocityX = displacementX / Time.deltaTime * (invertX ? -1 : 1);
				velocityY = displacementY / Time.deltaTime * (invertY ? -1 : 1);
				
				if (ignoreScrollBounds)
				{
					if (!dontScrollTransform)
					{
						cachedTransform.position += new Vector3((horizontalScroll ? velocityX * Time.deltaTime: 0),
					                                        	(verticalScroll ? velocityY * Time.deltaTime : 0),
					                                        	0);
						// This is the collider counter-move, which keeps the hit area still under
						// the moving content.
						m_Collider.center -= new Vector3((horizontalScroll ? velocityX * Time.deltaTime : 0),
					                                        (verticalScroll ? velocityY * Time.deltaTime : 0),
					                                        0);
					}
					else
					{
						scrolledAmount += new Vector3((horizontalScroll ? velocityX * Time.deltaTime : 0),
					                                  (verticalScroll ? velocityY * Time.deltaTime : 0),
					                                  0);
					}
					
					if (triggerScrollDistance != Vector2.zero)
					{
						UpdateScrollEvent();
					}
					else
					{
						if (ScrollViewAutoFireEvent != null)
						{
							ScrollViewAutoFireEvent(this);
						}
					}
				}
				else
				{
					// Boundary check
					if (horizontalScroll)
					{
						if (!dontScrollTransform)
						{
							// This tests the position the step would produce. When it would reach
							// a bound, the view is pinned there and velocity is zeroed, so the
							// shared move below adds nothing on this axis.
							if ((cachedTransform.localPosition.x + velocityX * Time.deltaTime) >= maxScrollVals.x)
							{
								velocityX = 0;
								cachedTransform.localPosition = new Vector3(maxScrollVals.x, cachedTransform.localPosition.y, cachedTransform.localPosition.z);
								m_Collider.center = new Vector3(m_ColliderInitialPos.x - maxScrollVals.x, 
					                                        	m_Collider.center.y, 
					                                        	m_Collider.center.z);
							}
							else if ((cachedTransform.localPosition.x + velocityX * Time.deltaTime) <= minScrollVals.x)
							{
								velocityX = 0;
								cachedTransform.localPosition = new Vector3(minScrollVals.x, cachedTransform.localPosition.y, cachedTransform.localPosition.z);
								m_Collider.center = new Vector3(m_ColliderInitialPos.x - minScrollVals.x, 
					                                        	m_Collider.center.y, 
					                                        	m_Collider.center.z);
							}
						}
						else
						{
							if ((scrolledAmount.x + velocityX * Time.deltaTime) >= maxScrollVals.x)
							{
								velocityX = 0;
								scrolledAmount = new Vector3(maxScrollVals.x, scrolledAmount.y, scrolledAmount.z);
							}
							else if ((scrolledAmount.x + velocityX * Time.deltaTime) <= minScrollVals.x)
							{
								velocityX = 0;
								scrolledAmount = new Vector3(minScrollVals.x, scrolledAmount.y, scrolledAmount.z);
							}
						}
						
						// Handle tiling, if applicable
						if (tiler)
						{
							// Background layer speed follows one fifth of the scrolled amount plus
							// this frame's step.
							tiler.m_LayerSpeeds[0] = (scrolledAmount.x + velocityX * Time.deltaTime) / 5;
						}
					}
					
					if (verticalScroll)
					{
						if (!dontScrollTransform)
						{
							if ((cachedTransform.localPosition.y + velocityY * Time.deltaTime) >= maxScrollVals.y)
							{
								velocityY = 0;
								cachedTransform.localPosition = new Vector3(cachedTransform.localPosition.x,
								                                            maxScrollVals.y, cachedTransform.localPosition.z);
								m_Collider.center = new Vector3(m_Collider.center.x, 
					                                        	m_ColliderInitialPos.y - maxScrollVals.y, 
					                                        	m_Collider.center.z);
							}
							else if ((cachedTransform.localPosition.y + velocityY * Time.deltaTime) <= minScrollVals.y)
							{
								velocityY = 0;
								cachedTransform.localPosition = new Vector3(cachedTransform.localPosition.x,
								                                            minScrollVals.y, cachedTransform.localPosition.z);
								m_Collider.center = new Vector3(m_Collider.center.x, 
					                                        	m_ColliderInitialPos.y - minScrollVals.y, 
					                                        	m_Collider.center.z);
							}
						}
						else
						{
							if ((scrolledAmount.y + velocityY * Time.deltaTime) >= maxScrollVals.y)
							{
								velocityY = 0;
								scrolledAmount = new Vector3(scrolledAmount.x, maxScrollVals.y, scrolledAmount.z);
							}
							else if ((scrolledAmount.y + velocityY * Time.deltaTime) <= minScrollVals.y)
							{
								velocityY = 0;
								scrolledAmount = new Vector3(scrolledAmount.x, minScrollVals.y, scrolledAmount.z);
							}
						}
					}
					
					if (!dontScrollTransform)
					{
						cachedTransform.localPosition += new Vector3((horizontalScroll ? velocityX * Time.deltaTime: 0),
					                                        	(verticalScroll ? velocityY * Time.deltaTime : 0),
					                                        	0);
						m_Collider.center -= new Vector3((horizontalScroll ? velocityX * Time.deltaTime : 0),
					                                        (verticalScroll ? velocityY * Time.deltaTime : 0),
					                                        0);
					}
					else
					{
						scrolledAmount += new Vector3((horizontalScroll ? velocityX * Time.deltaTime : 0),
					                                  (verticalScroll ? velocityY * Time.deltaTime : 0),
					                                  0);
					}
					
					if (triggerScrollDistance != Vector2.zero)
					{
						UpdateScrollEvent();
					}
					else
					{
						if (ScrollViewAutoFireEvent != null)
						{
							ScrollViewAutoFireEvent(this);
						}
					}
				}
				
				// lastInput only advances when the pointer moved. The start event and button
				// disabling repeat on every frame with movement, not just the first.
				if (lastInput != new Vector2(Input.mousePosition.x, Input.mousePosition.y))
				{
					lastInput = Input.mousePosition;
					if (ScrollViewStartEvent != null) ScrollViewStartEvent(this);
					ToggleButtons(false);
				}
				
				yield return 0;
			}
			
			if (ScrollViewReleasedEvent != null) ScrollViewReleasedEvent(this);
			
			bool scrollingRight = velocityX > 0;
			bool scrollingUp = velocityY > 0;
			
			// The same per-frame value is passed as deceleration and cancels out inside
			// CalculateFinalPositionFromVelocity, apart from needing to be nonzero.
			float change = m_Deceleration * Time.deltaTime;
			
			float timeTotal = 0;
			float t = 0;
			
			// The glide starts from whichever value is being scrolled: scrolledAmount, or the
			// transform's local position.
			Vector2 start = dontScrollTransform ? new Vector2(scrolledAmount.x, scrolledAmount.y) : new Vector2(cachedTransform.localPosition.x, cachedTransform.localPosition.y);
			Vector2 end = CalculateFinalPositionFromVelocity(new Vector2(horizontalScroll ? velocityX : 0, verticalScroll ? velocityY : 0), 
			                                                 change, 
			                                                 new Vector2(dontScrollTransform ? scrolledAmount.x : cachedTransform.localPosition.x, dontScrollTransform ? scrolledAmount.y : cachedTransform.localPosition.y), 
			                                                 out timeTotal);
			
			Vector2 lastPos = start;
			
			// Zero release velocity on both axes gives zero time. A fixed 0.2 s ease still runs so
			// the view settles on the rounded or page-snapped point.
			if (timeTotal == 0)
			{
				timeTotal = 0.2f;
				while (t < timeTotal)
				{
					// Catch user input
					if (Input.GetMouseButton(0))
						break;
					
					t += Time.deltaTime; if (t > timeTotal) t = timeTotal;
					Vector2 newPos = new Vector2(tk2dEasing.Ease(EasingDirection.Out, EasingType.Quadratic, start.x, end.x, t / timeTotal), 
					                             tk2dEasing.Ease(EasingDirection.Out, EasingType.Quadratic, start.y, end.y, t / timeTotal));
					
					if (!dontScrollTransform)
					{
						cachedTransform.localPosition = new Vector3(newPos.x, newPos.y, cachedTransform.localPosition.z);
						m_Collider.center = new Vector3(m_ColliderInitialPos.x + (horizontalScroll ? -newPos.x : 0), 
					                                m_ColliderInitialPos.y + (verticalScroll ? -newPos.y : 0), 
					                                m_Collider.center.z);
					}
					else
					{
						scrolledAmount = new Vector3(newPos.x, 
					                                 newPos.y, 
					                                 scrolledAmount.z);
					}
					
					yield return 0;
				}
			}
			else
			{
				while (t < timeTotal)
				{
					// Catch user input
					if (Input.GetMouseButton(0))
						break;
					
					t += Time.deltaTime; if (t > timeTotal) t = timeTotal;
					Vector2 newPos = new Vector2(tk2dEasing.Ease(EasingDirection.Out, EasingType.Quadratic, start.x, end.x, t / timeTotal), 
					                             tk2dEasing.Ease(EasingDirection.Out, EasingType.Quadratic, start.y, end.y, t / timeTotal));
						
					// With paging, the position moves by the step since the last frame instead of
					// being set outright. Any drift already applied to the transform is kept
					// rather than overwritten.
					if (pagingVals == Vector2.zero)
					{
						if (!dontScrollTransform)
						{
							cachedTransform.localPosition = new Vector3(newPos.x, newPos.y, cachedTransform.localPosition.z);
							m_Collider.center = new Vector3(m_ColliderInitialPos.x + (horizontalScroll ? -newPos.x : 0), 
					                                m_ColliderInitialPos.y + (verticalScroll ? -newPos.y : 0), 
					                                m_Collider.center.z);
						}
						else
						{
							scrolledAmount = new Vector3(newPos.x, 
					                                 newPos.y, 
					                                 scrolledAmount.z);
						}
					}
					else
					{
						if (!dontScrollTransform)
						{
							cachedTransform.localPosition += new Vector3(newPos.x - lastPos.x, 
					                                     newPos.y - lastPos.y, 
					                                     0);
							m_Collider.center -= new Vector3(horizontalScroll ? newPos.x - lastPos.x : 0, 
					                             verticalScroll ? newPos.y - lastPos.y : 0, 
					                             0);
						}
						else
						{
							scrolledAmount += new Vector3(newPos.x - lastPos.x, 
					                              newPos.y - lastPos.y, 
					                              0);
						}
						
						lastPos = newPos;
					}
					
					if (triggerScrollDistance != Vector2.zero)
					{
						UpdateScrollEvent();
					}
					else
					{
						if (ScrollViewAutoFireEvent != null)
						{
							ScrollViewAutoFireEvent(this);
						}
					}
					
					yield return 0;
				}
			}
			
			// This runs only when the glide reached its end. A new press breaks out early with t
			// below timeTotal, so buttons stay disabled and the outer loop resumes dragging.
			if(t >= timeTotal)
			{
				isScrolling = false;
				ToggleButtons(true);
				if (triggerScrollDistance != Vector2.zero)
				{
					UpdateScrollEvent();
				}
				else
				{
					if (ScrollViewAutoFireEvent != null)
					{
						ScrollViewAutoFireEvent(this);
					}
				}
				
				if (!dontScrollTransform)
				{
					// Recomputes the collider from the final local position, so any accumulated
					// per-frame offsets are replaced by one consistent value.
					m_Collider.center = new Vector3(m_ColliderInitialPos.x + (horizontalScroll ? -cachedTransform.localPosition.x : 0), 
					                                m_ColliderInitialPos.y + (verticalScroll ? -cachedTransform.localPosition.y : 0), 
					                                m_Collider.center.z);
				}
			}
				
			if (!Input.GetMouseButton(0))
			{
				// Velocities are not changed after release. This test therefore ends scrolling
				// whenever either axis velocity is zero or negative. Otherwise the outer loop runs
				// again.
				if ((scrollingRight && velocityX <= 0) || (!scrollingRight && velocityX >= 0) || (scrollingUp && velocityY <= 0) || (!scrollingUp && velocityY >= 0))
				{
					isScrolling = false;
				}
				
				// Handle tiling, if applicable
				if (tiler)
				{
					tiler.m_LayerSpeeds[0] = 0;
				}
			}
		}
		
		// This is raised once, after the outer loop exits, not after each glide.
		if (ScrollViewScrollingCompleteEvent != null) ScrollViewScrollingCompleteEvent(this);
	}
	
	/// <summary>
	/// Update the scroll distance event.
	/// </summary>
	void UpdateScrollEvent()
	{
		if (!dontScrollTransform)
		{
			// Absolute coordinates are compared, so a threshold axis of 0 always passes. With a
			// trigger of 100 and lastTriggerPos.x = 50, a position of 160 fires.
			if (Mathf.Abs(Mathf.Abs(lastTriggerPos.x) - Mathf.Abs(cachedTransform.position.x)) >= Mathf.Abs(triggerScrollDistance.x) || 
				Mathf.Abs(Mathf.Abs(lastTriggerPos.y) - Mathf.Abs(cachedTransform.position.y)) >= Mathf.Abs(triggerScrollDistance.y))
			{
				// When neither axis changed, the previous direction is kept.
				lastDirection = (lastTriggerPos.x < cachedTransform.position.x && lastTriggerPos.y == cachedTransform.position.y ? Direction.Right : 
	                        (lastTriggerPos.x > cachedTransform.position.x && lastTriggerPos.y == cachedTransform.position.y ? Direction.Left : 
	                        (lastTriggerPos.x == cachedTransform.position.x && lastTriggerPos.y < cachedTransform.position.y ? Direction.Up : 
	                        (lastTriggerPos.x == cachedTransform.position.x && lastTriggerPos.y > cachedTransform.position.y ? Direction.Down : 
	                        (lastTriggerPos.x < cachedTransform.position.x && lastTriggerPos.y < cachedTransform.position.y ? Direction.UpRight : 
	                        (lastTriggerPos.x > cachedTransform.position.x && lastTriggerPos.y < cachedTransform.position.y ? Direction.UpLeft : 
	                        (lastTriggerPos.x < cachedTransform.position.x && lastTriggerPos.y > cachedTransform.position.y ? Direction.DownRight : 
	                        (lastTriggerPos.x > cachedTransform.position.x && lastTriggerPos.y > cachedTransform.position.y ? Direction.DownLeft : lastDirection))))))));
				
				if (ScrollViewAutoFireEvent != null)
				{
					ScrollViewAutoFireEvent(this);
				}
				// Resetting here makes the next trigger measure from this point rather than from
				// the press.
				lastTriggerPos = new Vector2(cachedTransform.position.x, cachedTransform.position.y);
			}
		}
		else
		{
			if (Mathf.Abs(Mathf.Abs(lastTriggerPos.x) - Mathf.Abs(scrolledAmount.x)) >= Mathf.Abs(triggerScrollDistance.x) || 
				Mathf.Abs(Mathf.Abs(lastTriggerPos.y) - Mathf.Abs(scrolledAmount.y)) >= Mathf.Abs(triggerScrollDistance.y))
			{
				lastDirection = (lastTriggerPos.x < scrolledAmount.x && lastTriggerPos.y == scrolledAmount.y ? Direction.Right : 
	                        (lastTriggerPos.x > scrolledAmount.x && lastTriggerPos.y == scrolledAmount.y ? Direction.Left : 
	                        (lastTriggerPos.x == scrolledAmount.x && lastTriggerPos.y < scrolledAmount.y ? Direction.Up : 
	                        (lastTriggerPos.x == scrolledAmount.x && lastTriggerPos.y > scrolledAmount.y ? Direction.Down : 
	                        (lastTriggerPos.x < scrolledAmount.x && lastTriggerPos.y < scrolledAmount.y ? Direction.UpRight : 
	                        (lastTriggerPos.x > scrolledAmount.x && lastTriggerPos.y < scrolledAmount.y ? Direction.UpLeft : 
	                        (lastTriggerPos.x < scrolledAmount.x && lastTriggerPos.y > scrolledAmount.y ? Direction.DownRight : 
	                        (lastTriggerPos.x > scrolledAmount.x && lastTriggerPos.y > scrolledAmount.y ? Direction.DownLeft : lastDirection))))))));
				
				if (ScrollViewAutoFireEvent != null)
				{
					ScrollViewAutoFireEvent(this);
				}
				lastTriggerPos = new Vector2(scrolledAmount.x, scrolledAmount.y);
			}
		}
	}
	
	/// <summary>
	/// Calculates the final position from velocity.
	/// </summary>
	/// <param name="currentVelocity">
	/// Current velocity.
	/// </param>
	/// <param name="deceleration">
	/// Deceleration.
	/// </param>
	/// <param name="initialPos">
	/// Initial position.
	/// </param>
	/// <param name="timeSeconds">
	/// Time to reach final position.
	/// </param>
	/// <returns>
	/// Final position.
	/// </returns>
	Vector2 CalculateFinalPositionFromVelocity(Vector2 currentVelocity, float deceleration, Vector2 initialPos, out float timeSeconds) 
	{
		// Dividing deceleration by (deceleration / m_Deceleration) gives back m_Deceleration
		// whenever change is nonzero, so the glide time is |velocity| / 4000. For example, a
		// release velocity of 2000 gives t_x = 0.5 s.
		float t_x = Mathf.Abs(currentVelocity.x) / (deceleration / (deceleration / m_Deceleration));
		float t_y = Mathf.Abs(currentVelocity.y) / (deceleration / (deceleration / m_Deceleration));
		
		// Use whichever time is longer. This is the length of time that should be tweened
		timeSeconds = Mathf.Max(t_x, t_y);
		
		// This is the distance covered under constant deceleration, v*t - a*t*t/2, with a against
		// the direction of v. With v = 2000 and t = 0.5, x = 1000 - 0.5 * 4000 * 0.25 = 500.
		float x = currentVelocity.x * t_x - 0.5f * Mathf.Sign(currentVelocity.x) * (deceleration / (deceleration / m_Deceleration)) * (t_x * t_x);
		float adjustedInitialPosX = 0;
		if (pagingVals.x == 0)
		{
			// Without paging, the landing point is still rounded to a whole unit.
			adjustedInitialPosX = Mathf.RoundToInt(initialPos.x + x);
		}
		else
		{
			// This snaps the landing point to the nearest whole page. With pagingVals.x = 300 and
			// a landing point of 470, 470 / 300 rounds to 2, so the view ends at 600.
			adjustedInitialPosX = Mathf.RoundToInt((initialPos.x + x) / pagingVals.x) * pagingVals.x;
		}
		
		float y = currentVelocity.y * t_y - 0.5f * Mathf.Sign(currentVelocity.y) * (deceleration / (deceleration / m_Deceleration)) * (t_y * t_y);
		float adjustedInitialPosY = 0;
		if (pagingVals.y == 0)
		{
			adjustedInitialPosY = Mathf.RoundToInt(initialPos.y + y);
		}
		else
		{
			adjustedInitialPosY = Mathf.RoundToInt((initialPos.y + y) / pagingVals.y) * pagingVals.y;
		}
		
		// The result is clamped into [minScrollVals, maxScrollVals] on each axis unless
		// ignoreScrollBounds is set.
		return new Vector2(ignoreScrollBounds ? adjustedInitialPosX : (adjustedInitialPosX < minScrollVals.x ? minScrollVals.x : (adjustedInitialPosX > maxScrollVals.x ? maxScrollVals.x : adjustedInitialPosX)),
		                   ignoreScrollBounds ? adjustedInitialPosY : (adjustedInitialPosY < minScrollVals.y ? minScrollVals.y : (adjustedInitialPosY > maxScrollVals.y ? maxScrollVals.y : adjustedInitialPosY)));
	}
	
	/// <summary>
	/// Check for mouse button held down
	/// </summary>
	void Update()
	{
		if(!isScrolling)
		{
			if(Input.GetMouseButton(0))
			{
				Vector3 mousePos = cachedCamera.ScreenToWorldPoint(Input.mousePosition);
				
				// The trigger distance is measured from where the press began.
				lastTriggerPos = cachedTransform.position;
				
				// When the transform scrolls, the collider centre is relative to it and must be
				// shifted by its position. Otherwise the centre is used as given.
				if ((!dontScrollTransform && 
					new Bounds(new Vector3(cachedTransform.position.x + m_Collider.center.x, cachedTransform.position.y + m_Collider.center.y, m_Collider.center.z), m_Collider.size).Contains(mousePos)) || 
					(dontScrollTransform && new Bounds(m_Collider.center, m_Collider.size).Contains(mousePos)))
				{	
					// Only one scroll coroutine starts, because isScrolling is set at its first
					// step before the next Update.
					StartCoroutine(coHandleScroll());
				}
			}
		}
	}
	
	/// <summary>
	/// Determines whether this element uses the given sprite collection.
	/// </summary>
	/// <returns>
	/// A <see cref="System.Boolean"/>
	/// </returns>
	/// <param name='spriteCollection'>
	/// Sprite collection.
	/// </param>
	public override bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection)
	{
		return false;
	}
	
	/// <summary>
	/// Forces the build.
	/// </summary>
	public override void ForceBuild()
	{
	}
}
