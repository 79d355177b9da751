/*
 * Scrolls each wall along -z by speed every frame and sends any wall at or past -1000 back to
 * 2000, so the walls cycle endlessly.
 */
using UnityEngine;

public class Mover : MonoBehaviour {
	
		public Transform[] m_Walls;
	
		public float speed;
	
		void Update()
		{
			foreach(Transform t in m_Walls)
			{	
				if(t.localPosition.z <= -1000)
				{
					t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, 2000);	
				}
				
				t.localPosition -= new Vector3(0, 0, speed);
				
			}
		}
}
