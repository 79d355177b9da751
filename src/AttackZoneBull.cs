/*
 * Drives the bull around a rectangular track during the attack zone and scores the round. Each
 * FixedUpdate reads arrow keys, tilt or touch and calls MoveAlongBottom with a direction. The four
 * edge methods call one another at the corners and share the moving* flags to know which edge the
 * bull is on. Hits are counted as weapons touch the trigger, and OnDisable turns the hits and
 * avoided weapons into a score.
 */
using System;
using UnityEngine;

public class AttackZoneBull : MonoBehaviour
{
	public TestBullMover bullMover;

	private Transform m_Transform;

	private Collider m_Collider;

	public bool m_MoveOnX = true;

	public bool m_MoveOnY;

	public bool movingBottom = true;

	public bool movingTop;

	public bool movingRight;

	public bool movingLeft;

	/// <summary>
	/// Half-width of the track in local units; the bull turns onto a side edge at x = ±maxX.
	/// </summary>
	public float maxX = 800f;

	public float TiltSpeed = 5f;

	public float tiltAngle;

	public float speed = 10f;

	public int weaponsAvoided;

	/// <summary>
	/// Shown count only, raised by WeaponMissed; the scored total is collected from the weapons in
	/// OnDisable.
	/// </summary>
	private int weaponsAvoidedText;

	public int weaponsHit;

	private ATWeaponController[] m_ATWeaponController;

	private tk2dGuiElement[] m_AttackZoneCounters;

	public Transform cachedTransform
	{
		get
		{
			if (m_Transform == null)
			{
				m_Transform = transform;
			}
			return m_Transform;
		}
	}

	public Collider cachedCollider
	{
		get
		{
			if (m_Collider == null)
			{
				m_Collider = transform.GetComponent<Collider>();
			}
			return m_Collider;
		}
	}

	/// <summary>
	/// Found by scene path on first use and cached: index 1 is the avoided count text and index 3
	/// the hit count text, updated by WeaponMissed and BullInjured.
	/// </summary>
	public tk2dGuiElement[] cachedAttackZoneCounters
	{
		get
		{
			if (m_AttackZoneCounters == null)
			{
				m_AttackZoneCounters = new tk2dGuiElement[4]
				{
					GameObject.Find("AttackZone/Avoided").GetComponent<tk2dGuiElement>(),
					GameObject.Find("AttackZone/Avoided/Count").GetComponent<tk2dGuiElement>(),
					GameObject.Find("AttackZone/Hit").GetComponent<tk2dGuiElement>(),
					GameObject.Find("AttackZone/Hit/Count").GetComponent<tk2dGuiElement>()
				};
			}
			return m_AttackZoneCounters;
		}
	}

	private void OnEnable()
	{
		// An exact device model of "iPad" narrows the track to 675; every other device gets 800.
		if (SystemInfo.deviceModel == "iPad")
		{
			maxX = 675f;
		}
		else
		{
			maxX = 800f;
		}
		foreach (tk2dGuiElement counter in cachedAttackZoneCounters)
		{
			if (counter.cachedRenderer)
			{
				counter.cachedRenderer.enabled = true;
			}
		}
	}

	/// <summary>
	/// Order matters: the weapon totals are gathered and scored before the counters are zeroed,
	/// otherwise SendDataToMainScore would receive zeros. The bull is put back to rest at y = -490
	/// on the bottom edge with the flags set for bottom travel.
	/// </summary>
	private void OnDisable()
	{
		bullMover.cachedTransform.localEulerAngles = new Vector3(0f, 0f, 0f);
		bullMover.cachedTransform.localPosition = new Vector3(0f, -490f, bullMover.cachedTransform.localPosition.z);
		m_ATWeaponController = (ATWeaponController[])UnityEngine.Object.FindObjectsOfType(typeof(ATWeaponController));
		foreach (ATWeaponController weapon in m_ATWeaponController)
		{
			weaponsAvoided += weapon.weaponsAvoided;
			weapon.weaponsAvoided = 0;
		}
		SendDataToMainScore(weaponsAvoided, weaponsHit);
		weaponsAvoidedText = 0;
		weaponsAvoided = 0;
		weaponsHit = 0;
		m_MoveOnX = movingBottom = true;
		movingLeft = movingRight = movingTop = m_MoveOnY = false;
	}

	public void WeaponMissed()
	{
		weaponsAvoidedText++;
		cachedAttackZoneCounters[1].cachedText.text = weaponsAvoidedText.ToString();
		cachedAttackZoneCounters[1].cachedText.Commit();
	}

	private void SendDataToMainScore(int weaponsAvoid, int weapHit)
	{
		// Each avoided weapon is worth 50 per attack zone and each hit costs 50; for example, 3
		// avoided, attackZones 2 and 1 hit give 3 * 100 - 50 = 250.
		int score = weaponsAvoid * (bullMover.attackZones * 50) - weapHit * 50;
		StartCoroutine(bullMover.coComeBackFromAttackZone(score));
	}

	private void OnTriggerEnter(Collider other)
	{
		BaseEntity entity = other.GetComponent<BaseEntity>();
		// The exact type is compared, so a subclass of ATWeaponController would not count as a
		// hit.
		if (entity && entity.GetType() == typeof(ATWeaponController))
		{
			BullInjured(entity);
		}
	}

	private void BullInjured(BaseEntity entity)
	{
		ATWeaponController weapon = (ATWeaponController)entity;
		weapon.stateMachine.ChangeState(Singleton<ATWeaponIdle>.Instance);
		StartCoroutine(bullMover.coBullHit());
		weaponsHit++;
		cachedAttackZoneCounters[3].cachedText.text = weaponsHit.ToString();
		cachedAttackZoneCounters[3].cachedText.Commit();
		if (SoundManager.Current)
		{
			SoundManager.Current.PlaySound(SoundManager.Current.cachedSoundBox.GetSoundForKey("WeaponHit"));
		}
	}

	/// <summary>
	/// The direction is the input, not a screen axis. With right true the bull runs +x along the
	/// bottom, up the right side, -x along the top and down the left side. With right false it runs
	/// the same loop the other way. The edge it is on is read from the flags, and the matching edge
	/// method is called.
	/// </summary>
	private void MoveAlongBottom(bool right)
	{
		if (right)
		{
			bullMover.cachedTransform.localEulerAngles = new Vector3(0f, 0f, 0f);
			if (movingBottom)
			{
				if (movingRight)
				{
					MoveUpRight(true);
				}
				else if (movingLeft)
				{
					MoveUpLeft(true);
				}
				else
				{
					bullMover.cachedTransform.localPosition += new Vector3(speed, 0f, 0f);
				}
			}
			if (!movingTop)
			{
				// With maxX 800 and speed 10, x = 795 steps to 805, passes 801, is clamped to 800
				// and the climb starts in the same step.
				if (bullMover.cachedTransform.localPosition.x >= maxX + 1f)
				{
					bullMover.cachedTransform.localPosition = new Vector3(maxX, bullMover.cachedTransform.localPosition.y, bullMover.cachedTransform.localPosition.z);
					movingRight = true;
					MoveUpRight(true);
				}
				if (bullMover.cachedTransform.localPosition.x <= -801f)
				{
					bullMover.cachedTransform.localPosition = new Vector3(-maxX, bullMover.cachedTransform.localPosition.y, bullMover.cachedTransform.localPosition.z);
					MoveUpLeft(false);
				}
			}
			else if (movingRight)
			{
				MoveUpRight(true);
			}
			else if (movingLeft)
			{
				MoveUpLeft(true);
			}
			else
			{
				MoveAlongTop(right);
			}
			return;
		}
		bullMover.cachedTransform.localEulerAngles = new Vector3(0f, 0f, 0f);
		if (movingBottom)
		{
			if (movingRight)
			{
				MoveUpRight(false);
			}
			else if (movingLeft)
			{
				MoveUpLeft(false);
			}
			else
			{
				bullMover.cachedTransform.localPosition += new Vector3(-speed, 0f, 0f);
			}
		}
		// On the bottom edge only the far-left corner is checked in this direction; once movingTop
		// is set, control passes to the side or top handlers.
		if (!movingTop)
		{
			if (bullMover.cachedTransform.localPosition.x <= -(maxX + 1f))
			{
				bullMover.cachedTransform.localPosition = new Vector3(-maxX, bullMover.cachedTransform.localPosition.y, bullMover.cachedTransform.localPosition.z);
				movingLeft = true;
				MoveUpLeft(false);
			}
		}
		else if (movingRight)
		{
			MoveUpRight(false);
		}
		else if (movingLeft)
		{
			MoveUpLeft(false);
		}
		else
		{
			MoveAlongTop(right);
		}
	}

	/// <summary>
	/// The bull is drawn at 180 degrees here, so right input moves it toward -x and left input
	/// toward +x. At each end it hands over to the side edge below that end.
	/// </summary>
	private void MoveAlongTop(bool right)
	{
		if (right)
		{
			bullMover.cachedTransform.localEulerAngles = new Vector3(0f, 0f, 180f);
			if (!movingBottom && !movingRight)
			{
				bullMover.cachedTransform.localPosition += new Vector3(-speed, 0f, 0f);
			}
			if (!movingBottom)
			{
				if (bullMover.cachedTransform.localPosition.x <= -(maxX + 1f))
				{
					bullMover.cachedTransform.localPosition = new Vector3(-maxX, bullMover.cachedTransform.localPosition.y, bullMover.cachedTransform.localPosition.z);
					movingLeft = true;
					MoveUpLeft(true);
				}
			}
			else
			{
				MoveAlongBottom(right);
			}
			return;
		}
		bullMover.cachedTransform.localEulerAngles = new Vector3(0f, 0f, 180f);
		if (!movingBottom)
		{
			bullMover.cachedTransform.localPosition += new Vector3(speed, 0f, 0f);
		}
		if (!movingBottom)
		{
			if (bullMover.cachedTransform.localPosition.x >= maxX + 1f)
			{
				bullMover.cachedTransform.localPosition = new Vector3(maxX, bullMover.cachedTransform.localPosition.y, bullMover.cachedTransform.localPosition.z);
				movingRight = true;
				MoveUpRight(false);
			}
		}
		else
		{
			MoveAlongBottom(right);
		}
	}

	/// <summary>
	/// Handles the right side edge at 90 degrees. Right input climbs; passing y = 325 puts the bull
	/// onto the top edge at y = 400 and hands over to MoveAlongTop. Left input descends, and
	/// reaching y = -490 puts it back on the bottom edge.
	/// </summary>
	private void MoveUpRight(bool right)
	{
		if (right)
		{
			bullMover.cachedTransform.localEulerAngles = new Vector3(0f, 0f, 90f);
			bullMover.cachedTransform.localPosition += new Vector3(0f, speed, 0f);
			if (bullMover.cachedTransform.localPosition.y >= 325f)
			{
				bullMover.cachedTransform.localPosition = new Vector3(bullMover.cachedTransform.localPosition.x, 400f, bullMover.cachedTransform.localPosition.z);
				movingBottom = false;
				movingTop = true;
				movingRight = false;
				MoveAlongTop(true);
			}
		}
		else
		{
			bullMover.cachedTransform.localEulerAngles = new Vector3(0f, 0f, 90f);
			bullMover.cachedTransform.localPosition += new Vector3(0f, -speed, 0f);
			if (bullMover.cachedTransform.localPosition.y <= -490f)
			{
				bullMover.cachedTransform.localPosition = new Vector3(bullMover.cachedTransform.localPosition.x, -490f, bullMover.cachedTransform.localPosition.z);
				movingBottom = true;
				movingTop = false;
				movingRight = false;
			}
		}
	}

	/// <summary>
	/// Handles the left side edge at 270 degrees, mirroring MoveUpRight: right input descends to
	/// the bottom at -490. Left input climbs, and passing 325 moves it to the top edge at 400.
	/// </summary>
	private void MoveUpLeft(bool right)
	{
		if (right)
		{
			bullMover.cachedTransform.localEulerAngles = new Vector3(0f, 0f, 270f);
			bullMover.cachedTransform.localPosition += new Vector3(0f, -speed, 0f);
			if (bullMover.cachedTransform.localPosition.y <= -490f)
			{
				bullMover.cachedTransform.localPosition = new Vector3(bullMover.cachedTransform.localPosition.x, -490f, bullMover.cachedTransform.localPosition.z);
				movingBottom = true;
				movingTop = false;
				movingLeft = false;
			}
		}
		else
		{
			bullMover.cachedTransform.localEulerAngles = new Vector3(0f, 0f, 270f);
			bullMover.cachedTransform.localPosition += new Vector3(0f, speed, 0f);
			if (bullMover.cachedTransform.localPosition.y >= 325f)
			{
				bullMover.cachedTransform.localPosition = new Vector3(bullMover.cachedTransform.localPosition.x, 400f, bullMover.cachedTransform.localPosition.z);
				movingBottom = false;
				movingTop = true;
				movingLeft = false;
				MoveAlongTop(false);
			}
		}
	}

	private void FixedUpdate()
	{
		if (Input.GetKey(KeyCode.RightArrow))
		{
			MoveAlongBottom(true);
		}
		if (Input.GetKey(KeyCode.LeftArrow))
		{
			MoveAlongBottom(false);
		}
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			if (GameManager.Current.controlType == ControlsType.Tilt)
			{
				// Tilt is scaled by the step time and TiltSpeed; with a 0.02 step and TiltSpeed 5,
				// the device must tilt past 0.1 on x before the bull moves. A positive x gives
				// right.
				tiltAngle = -Input.acceleration.x;
				tiltAngle *= Time.deltaTime;
				tiltAngle *= TiltSpeed;
				if (tiltAngle < -0.01f)
				{
					MoveAlongBottom(true);
				}
				else if (tiltAngle > 0.01f)
				{
					MoveAlongBottom(false);
				}
			}
			else if (Input.touchCount > 0)
			{
				Touch touch = Input.GetTouch(0);
				Vector3 touchPoint = Camera.main.ScreenToWorldPoint(touch.position);
				// Touches within one world unit of the centre are ignored as a dead zone.
				if (touchPoint.x > 1f)
				{
					MoveAlongBottom(true);
				}
				else if (touchPoint.x < -1f)
				{
					MoveAlongBottom(false);
				}
			}
		}
	}
}
