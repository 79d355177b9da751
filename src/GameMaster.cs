/*
 * Scrolls a backdrop by writing one shared 2D offset into the _QOffset vector of every material in
 * mats. XMovement and YMovement each ease one axis in frame steps, wait ten seconds and restart
 * themselves with a random target, so once Update starts them they keep looping. YMovement also
 * moves the BackgroundAssets transform along with the vertical offset. Both loops stall while
 * customGUI.cachedBull is paused.
 */
using UnityEngine;
using System.Collections;

public class GameMaster : MonoBehaviour
{
	
	
		private Transform m_Transform;
		
		/// <summary>
		/// Looks the transform up once and reuses it on every later read.
		/// </summary>
		public Transform cachedTranform
		{
			get
			{
				if(m_Transform == null)
					m_Transform = transform;
				
				return m_Transform;
			}
		}
	
		private Camera m_OrthoCam;
		
		public Camera cachedOrthoCam
		{
			get
			{
				if(m_OrthoCam == null)
					m_OrthoCam = cachedTranform.FindChild("Cameras/Orthographic").camera;
				
				return m_OrthoCam;
			}
		}
	
		private Camera m_PersCam;
		
		public Camera cachedPersCam
		{
			get
			{
				if(m_PersCam == null)
					m_PersCam = cachedTranform.FindChild("Cameras/Perspective").camera;
				
				return m_PersCam;
			}
		}
	
		private Camera m_UICam;
		
		public Camera cachedUICam
		{
			get
			{
				if(m_UICam == null)
					m_UICam = cachedTranform.FindChild("Cameras/UICamera").camera;
				
				return m_UICam;
			}
		}

	    public CustomGUI customGUI;	
	
	    public Material[] mats;
		
		public Vector2 Offset = Vector2.zero;
		public void AppearAndEnable ()
		{
			customGUI.enabled = true;
			Offset.x = 0;
			Offset.y = 0;
			foreach(Material M in mats)
		    {
				M.SetVector("_QOffset", Offset);
				
			}
			RenderSettings.fog = true;
		}
	
		public IEnumerator DisappearAndDisable ()
		{
			
			Offset.x = 0;
			Offset.y = 0;
			foreach(Material M in mats)
		    {
				M.SetVector("_QOffset", Offset);
				
			}
			RenderSettings.fog = false;
	
			cachedUICam.enabled = cachedOrthoCam.enabled = cachedPersCam.enabled = false;
			yield return 0;
		}
	
		public IEnumerator YMovement (float duration, float endVal)
		{
			float t = 0f;
			
			float backgroundPos = 335;
			
			if(endVal > 0)
			{
				// The background target is the offset scaled by 100, e.g. endVal 0.5 gives local y
				// 50 and endVal -1 gives -100.
				backgroundPos = endVal * 100;
			}
			else
			{
				backgroundPos = endVal * 100;
			}
				
			while (t < duration)
			{
				t += Time.deltaTime;
				// Clamping t makes the final step use a fraction of exactly 1.
				if (t >= duration)
				{
					t = duration;
				}
				
				// Frames spent paused are not added to t, since deltaTime is counted once before
				// this wait.
				while(customGUI.cachedBull.paused)
				{
					yield return 0;
				}
				
				// Each frame eases from the current value rather than the starting one, so the
				// motion compounds toward endVal.
				float val = tk2dEasing.Ease(Offset.y, endVal, t/duration);
				float val2 = tk2dEasing.Ease(cachedTranform.FindChild("2DStuff/Background/BackgroundAssets").localPosition.y, backgroundPos, t/duration);

				Offset.y = val;
				
				cachedTranform.FindChild("2DStuff/Background/BackgroundAssets").localPosition = new Vector3(cachedTranform.FindChild("2DStuff/Background/BackgroundAssets").localPosition.x, val2, cachedTranform.FindChild("2DStuff/Background/BackgroundAssets").localPosition.z);
				foreach(Material M in mats)
			    {
					M.SetVector("_QOffset", Offset);
					
				}
				yield return 0;
			}
			
			yield return new WaitForSeconds(10);
			
			// Restarts with a one-second ease to a random target between -1 and 1.
			StartCoroutine(YMovement(1, Random.Range(-1f, 1f)));
		}
	
		public IEnumerator Down (float duration)
		{
			float t = 0f;
			// Only waits about duration seconds in frame steps and changes no state.
			while (t < duration)
			{
				t += Time.deltaTime;
				if (t >= duration)
				{
					t = duration;
				}
				
				yield return 0;
			}
		}
	
		public IEnumerator XMovement (float duration, float endVal)
		{
			float t = 0f;
			while (t < duration)
			{
				t += Time.deltaTime;
				if (t >= duration)
				{
					t = duration;
				}
				
				while(customGUI.cachedBull.paused)
				{
					yield return 0;
				}
				
				float val = tk2dEasing.Ease(Offset.x, endVal, t/duration);
				Offset.x = val;
				foreach(Material M in mats)
			    {
					M.SetVector("_QOffset", Offset);
					
				}
				yield return 0;
			}
			
			yield return new WaitForSeconds(10);
				
			StartCoroutine(XMovement(1f, Random.Range(-1f, 1f)));
		}

		/// <summary>
		/// Zeroes the offset on the materials so play does not end with them scrolled.
		/// </summary>
		void OnApplicationQuit()
		{
			Offset.x = 0;
			Offset.y = 0;
			foreach(Material M in mats)
		    {
				M.SetVector("_QOffset", Offset);
				
			}
		}
	
		void Update()
		{
			if(Input.GetKeyUp(KeyCode.A))
			{
                // Each release of A starts another pair of self-restarting loops alongside any
                // that are already running.
                StartCoroutine(YMovement(1f, 0f));
                StartCoroutine(XMovement(1f, 0f));	
			}
		}
	
		public IEnumerator Right (float duration)
		{
			float t = 0f;
			while (t < duration)
			{
				t += Time.deltaTime;
				if (t >= duration)
				{
					t = duration;
				}
				
				yield return 0;
			}
		}
}
