/// <summary>
/// Cloud tiler.
/// Tiles cloud with it each other, apart of the sprites.
/// </summary>
using UnityEngine;
using System;
using System.Collections;

public class CloudTiler : MonoBehaviour
{
	/// <summary>
	/// Cached transform.
	/// </summary>
	private Transform			m_Transform;
	public RepeatAxis			repeatAxis;
	/// <summary>
	/// Distance between a parallax object
	/// </summary>
	public float				distanceBetweenObjects;
	/// <summary>
	/// Move speed of the cloud
	/// </summary>
	public float 				moveSpeed;
	/// <summary>
	/// if it gets the value to the minimum, then we will swap the clouds to another position.
	/// This will repeat throughout the game.
	/// </summary>
	public float				minimumValue;
	/// <summary>
	/// Objects to tile for repeatings
	/// </summary>
	public Transform[]			objectsToTile;
	/// <summary>
	/// Toggles whether global positions are used instead of local ones.
	/// </summary>
	public bool					useGlobalPosition;
		
	public bool randomizeDistance;
	public bool randomizeOrder;
	public float randomizeMinValue;
	private float m_MinDistanceBetweenObjects;
	private bool m_WasRandomized = false;
	
	public float increaseSpeedBy;

	//setting
	private bool				m_IsSetup;
	private Vector3[]			m_StartLocations;
	private Queue				m_ObjectQueue;
	private int					m_NumRepeats;
	
	public int numberOfSingleRepeats = -1;
	
	public Material road1;
	public Material road2;
	public Material road3;
	public Material road4;
	public Material road1b;
	public Material road3b;
	public Material road4b;
	public int roadMat;
	public bool canChange;
	
	public Material geniusBuilding;
	public Material geniusBuilding2;
	
	public Material trees;
	
	public Material metal;
	public Material metal2;
	
	public Material wallsMat;
	/// <summary>
	/// Actions the event for having repeated.
	/// </summary>
	public event ObjectRepeatorDelegate Repeated;
	/// <summary>
	/// The final repeat should be the last repeat of the objects
	/// </summary>
	public event ObjectRepeatorDelegate ReachedFinalRepeat;
	/// <summary>
	/// Occurs after the final repeat is finished.
	/// </summary>
	public event ObjectRepeatorDelegate RepeatorCompleted;
	/// <summary>
	/// Setups the repeater.
	/// </summary>
	private void SetupRepeater()
	{
		//mark as setup
		m_IsSetup = true;
		//make sure we have what we need
		if (cachedStartLocations == null)
		{
			Debug.LogError("Error! No cached start locations, code it broken.");
		}
		
		if (cachedObjectQueue == null)
		{
			Debug.LogError("Error! No cached object queue, code it broken.");
		}
		// The Inspector gap becomes the lower bound for random gaps and is read once, on the first
		// setup.
		if (randomizeDistance)
		{
			m_MinDistanceBetweenObjects = distanceBetweenObjects;
		}
		//get the first object
		IEnumerator queueRunner = cachedObjectQueue.GetEnumerator();
		queueRunner.MoveNext();
		Transform currObject = (Transform) queueRunner.Current;
		
		// The head keeps its place and object k is set k gaps ahead of it, e.g. gap 5 puts them at
		// head+5, head+10.
		int currPositionOffset = 1;
		//loop through the rest of the objects
		while (queueRunner.MoveNext())
		{
			//get the object
			Transform tileObject = (Transform) queueRunner.Current;
			//reposition
			if (repeatAxis == RepeatAxis.X)
			{
				//do the special global position stuff
				if (!useGlobalPosition)
				{
					tileObject.localPosition = new Vector3(currObject.localPosition.x + (distanceBetweenObjects * currPositionOffset), tileObject.localPosition.y, tileObject.localPosition.z);
				}
				else
				{
					tileObject.position = new Vector3(currObject.position.x + (distanceBetweenObjects * currPositionOffset), tileObject.position.y, tileObject.position.z);
				}
			}
			else if (repeatAxis == RepeatAxis.Y)
			{
				//do the special global position stuff
				if (!useGlobalPosition)
				{
					tileObject.localPosition = new Vector3(tileObject.localPosition.x, currObject.localPosition.y + (distanceBetweenObjects * currPositionOffset), tileObject.localPosition.z);
				}
				else
				{
					tileObject.position = new Vector3(tileObject.position.x, currObject.position.y + (distanceBetweenObjects * currPositionOffset), tileObject.position.z);
				}
			}
			else
			{
				//do the special global position stuff
				if (!useGlobalPosition)
				{
					tileObject.localPosition = new Vector3(tileObject.localPosition.x, tileObject.localPosition.y, currObject.localPosition.z + (distanceBetweenObjects * currPositionOffset));
				}
				else
				{
					tileObject.position = new Vector3(tileObject.position.x, tileObject.position.y, currObject.position.z + (distanceBetweenObjects * currPositionOffset));
				}
			}
			
			//incriment position offset
			currPositionOffset++;
		}
		
		//if we have a distance of 0 between objects, something didnt set correctly
		if (enabled)
			enabled = distanceBetweenObjects != 0 ;
	}
	/// <summary>
	/// Rotates throught the objects when tiling
	/// </summary>
	void Update()
	{
		//check to see if it is setup
		if (!m_IsSetup)
			SetupRepeater();
			
		//dynamic speed up
		moveSpeed += increaseSpeedBy / (1 / Time.deltaTime);

		IEnumerator queueRunner = null;
		Transform currObject = null;
		
		// Each pass re-reads the queue head, so after a wrap the new head is tested and moved in
		// the same frame; at most objectsToTile.Length wraps happen per frame.
		for (int i =0; i<objectsToTile.Length; i++)
		{
			queueRunner = cachedObjectQueue.GetEnumerator();
			queueRunner.MoveNext();
			currObject = (Transform) queueRunner.Current;
			
			if (repeatAxis == RepeatAxis.X)
			{
				//move the objects
				if (!useGlobalPosition)
				{
					// moveSpeed / (1 / deltaTime) equals moveSpeed * deltaTime, so speed is in
					// units per second; a zero deltaTime divides by infinity and yields 0.
					currObject.localPosition += new Vector3(moveSpeed / (1 / Time.deltaTime), 0 ,0);
				}
				else
				{
					currObject.position += new Vector3(moveSpeed / (1 / Time.deltaTime), 0 ,0);
				}
				
				//if we are doing -1 repeats then its an endless loop, otherwise continue to repeat until completion => see RepeatorCompleted event.
				if (numberOfSingleRepeats == -1 || m_NumRepeats <= numberOfSingleRepeats)
				{
					//check to see if we are in the repeating zone!
					if (minimumValue - (useGlobalPosition ? currObject.position.x : currObject.localPosition.x) > 0)
					{
						//reset distance
						if (randomizeDistance)
						{
							// A new gap is drawn from [min, 2*min) on every wrap, e.g. min 4 gives
							// 4 to just under 8; it applies to the wrap below and to the respacing
							// at the end of Update.
							this.distanceBetweenObjects = UnityEngine.Random.Range(m_MinDistanceBetweenObjects, m_MinDistanceBetweenObjects*2);
						}
						//reset bool
						if (randomizeOrder)
						{
							// Clearing the flag allows exactly one shuffle per wrap, done once the
							// head has passed randomizeMinValue.
							m_WasRandomized = false;
						}
						
						
						//if we are, cycle this object by moving it ahead n * object length(s)
						Transform moveWithObject = (Transform) cachedObjectQueue.Dequeue();
						if (!useGlobalPosition)
						{
							// Jumping ahead by gap * count keeps spacing when the gap is fixed,
							// e.g. 3 objects 10 apart move the wrapped one 30 forward, behind the
							// last.
							moveWithObject.localPosition += new Vector3((distanceBetweenObjects * objectsToTile.Length), 0 ,0);
						}
						else
						{
							moveWithObject.position += new Vector3((distanceBetweenObjects * objectsToTile.Length), 0 ,0);
						}
						cachedObjectQueue.Enqueue(moveWithObject);
						
						m_NumRepeats++;
						
						//mark as repeated (event)
						if (Repeated != null)
							Repeated(this);
						//and mark when we reach our last repeat (okay)
						if (numberOfSingleRepeats != -1 && m_NumRepeats > numberOfSingleRepeats && ReachedFinalRepeat != null)
							ReachedFinalRepeat(this);
					}
					else
						break;
				}
				else
					break;
			}
			else if (repeatAxis == RepeatAxis.Y)
			{
				//move the objects
				if (!useGlobalPosition)
				{
					currObject.localPosition += new Vector3(0, moveSpeed / (1 / Time.deltaTime), 0);
				}
				else
				{
					currObject.position += new Vector3(0, moveSpeed / (1 / Time.deltaTime), 0);
				}
				
				//if we are doing -1 repeats then its an endless loop, otherwise continue to repeat until completion => see RepeatorCompleted event.
				if (numberOfSingleRepeats == -1 || m_NumRepeats <= numberOfSingleRepeats)
				{
					//check to see if we are in the repeating zone!
					if (minimumValue - (useGlobalPosition ? currObject.position.y : currObject.localPosition.y) > 0)
					{
						if (randomizeDistance)
						{
							this.distanceBetweenObjects = UnityEngine.Random.Range(m_MinDistanceBetweenObjects, m_MinDistanceBetweenObjects*2);
						}
						
						if (randomizeOrder)
						{
							m_WasRandomized = false;
						}
						
						
						//if we are, cycle this object by moving it ahead n * object length(s)
						Transform moveWithObject = (Transform) cachedObjectQueue.Dequeue();
						if (!useGlobalPosition)
						{
							moveWithObject.localPosition += new Vector3(0, (distanceBetweenObjects * objectsToTile.Length), 0);
						}
						else
						{
							moveWithObject.position += new Vector3(0, (distanceBetweenObjects * objectsToTile.Length), 0);
						}
						cachedObjectQueue.Enqueue(moveWithObject);
						
						m_NumRepeats++;
						
						//mark as repeated (event)
						if (Repeated != null)
							Repeated(this);
						//and mark when we reach our last repeat (okay)
						if (numberOfSingleRepeats != -1 && m_NumRepeats > numberOfSingleRepeats && ReachedFinalRepeat != null)
							ReachedFinalRepeat(this);
					}
					else
						break;
				}
				else
					break;
			}
			else
			{
				//move the objects
				if (!useGlobalPosition)
				{
					currObject.localPosition += new Vector3(0, 0, moveSpeed / (1 / Time.deltaTime));
				}
				else
				{
					currObject.position += new Vector3(0, 0, moveSpeed / (1 / Time.deltaTime));
				}
				
				//if we are doing -1 repeats then its an endless loop, otherwise continue to repeat until completion => see RepeatorCompleted event.
				if (numberOfSingleRepeats == -1 || m_NumRepeats <= numberOfSingleRepeats)
				{
					//check to see if we are in the repeating zone!
					if (minimumValue - (useGlobalPosition ? currObject.position.z : currObject.localPosition.z) > 0)
					{
						if (randomizeDistance)
						{
							this.distanceBetweenObjects = UnityEngine.Random.Range(m_MinDistanceBetweenObjects, m_MinDistanceBetweenObjects*2);
						}
						if (randomizeOrder)
						{
							m_WasRandomized = false;
						}
						
						
						//if we are, cycle this object by moving it ahead n * object length(s)
						Transform moveWithObject = (Transform) cachedObjectQueue.Dequeue();
						if (!useGlobalPosition)
						{
							moveWithObject.localPosition += new Vector3(0, 0, (distanceBetweenObjects * objectsToTile.Length));
							// Restyling happens only on the local-position path; the
							// global-position path moves the object but never changes its looks.
							if(canChange)
							{
								// Objects named "Asset9" get a fence look from 1 to 3, because
								// Random.Range with ints excludes its upper bound.
								if(moveWithObject.name == "Asset9")
								{
									ChangeFenceMaterial(UnityEngine.Random.Range(1,4), moveWithObject.GetComponentsInChildren<Cube>(), moveWithObject.FindChild("Floor").transform);
								}
								else
								{
									// Every other object, "Asset10" included, takes the road look
									// currently held in roadMat; each object is expected to have a
									// child named "Floor".
									ChangeRoadMaterial(moveWithObject.FindChild("Floor").transform, roadMat, moveWithObject.GetComponentsInChildren<Cube>());
								}
								if(moveWithObject.name == "Asset10")
								{
									// roadMat is drawn from 1 to 5 only after "Asset10" is
									// restyled, so the objects that wrap next share the new look.
									roadMat = UnityEngine.Random.Range(1,6);
								}
							}
						}
						else
						{
							moveWithObject.position += new Vector3(0, 0, (distanceBetweenObjects * objectsToTile.Length));
						}
						cachedObjectQueue.Enqueue(moveWithObject);
						
						m_NumRepeats++;
						
						//mark as repeated (event)
						if (Repeated != null)
							Repeated(this);
						//and mark when we reach our last repeat (okay)
						if (numberOfSingleRepeats != -1 && m_NumRepeats > numberOfSingleRepeats && ReachedFinalRepeat != null)
							ReachedFinalRepeat(this);
					}
					else
						break;
				}
				else
					break;
			}	
		}
		
		//repeat randomization
		if (randomizeOrder && !m_WasRandomized)
		{
			//X axis
			if (repeatAxis == RepeatAxis.X)
			{
				// currObject is the queue head left by the loop above; that loop runs
				// objectsToTile.Length times, so an empty array leaves it null here.
				float prevRunnerPos = useGlobalPosition ? currObject.position.x : currObject.localPosition.x;
				
				//repeat random
				if (prevRunnerPos < randomizeMinValue)
				{
					m_WasRandomized = true;
					//keep the leading object in front
					Transform leadObject = (Transform) cachedObjectQueue.Dequeue();
					//get an array from the rest of our queue
					Transform[] arr = new Transform[cachedObjectQueue.Count];
					for (int x=0; x<arr.Length; x++)
						arr[x] = (Transform) cachedObjectQueue.Dequeue();
					//shuffle it
					for (int x=arr.Length; x > 1; x--)
					{
						int rndIndex = UnityEngine.Random.Range(0, x);
						Transform value = arr[rndIndex];
						arr[rndIndex] = arr[x-1];
						arr[x-1] = value;
					}
					
					//put them back in the queue
					cachedObjectQueue.Enqueue(leadObject);
					for (int x=0; x<arr.Length; x++)
						cachedObjectQueue.Enqueue(arr[x]);
					
					//reset position
					if (!useGlobalPosition)
					{
						// Only the new second object is placed here; the respacing loop below puts
						// the rest at multiples of the gap after the head.
						arr[0].localPosition = new Vector3(prevRunnerPos + distanceBetweenObjects, arr[0].localPosition.y, arr[0].localPosition.z);
					}
					else
					{
						arr[0].position = new Vector3(prevRunnerPos + distanceBetweenObjects, arr[0].position.y, arr[0].position.z);
					}
					
					//get iterator
					queueRunner = cachedObjectQueue.GetEnumerator();
					queueRunner.MoveNext();
					currObject = (Transform) queueRunner.Current;
				}
			}
			else if (repeatAxis == RepeatAxis.Y)
			{
				float prevRunnerPos = useGlobalPosition ? currObject.position.y : currObject.localPosition.y;
				
				//repeat random
				if (prevRunnerPos < randomizeMinValue)
				{
					m_WasRandomized = true;
					//keep the leading object in front
					Transform leadObject = (Transform) cachedObjectQueue.Dequeue();
					//get an array from the rest of our queue
					Transform[] arr = new Transform[cachedObjectQueue.Count];
					for (int x=0; x<arr.Length; x++)
						arr[x] = (Transform) cachedObjectQueue.Dequeue();
					//shuffle it
					for (int x=arr.Length; x > 1; x--)
					{
						int rndIndex = UnityEngine.Random.Range(0, x);
						Transform value = arr[rndIndex];
						arr[rndIndex] = arr[x-1];
						arr[x-1] = value;
					}
					
					//put them back in the queue
					cachedObjectQueue.Enqueue(leadObject);
					for (int x=0; x<arr.Length; x++)
						cachedObjectQueue.Enqueue(arr[x]);
					
					//reset position
					if (!useGlobalPosition)
					{
						arr[0].localPosition = new Vector3(arr[0].localPosition.x, prevRunnerPos + distanceBetweenObjects, arr[0].localPosition.z);
					}
					else
					{
						arr[0].position = new Vector3(arr[0].position.x, prevRunnerPos + distanceBetweenObjects, arr[0].position.z);
					}
					
					//get iterator
					queueRunner = cachedObjectQueue.GetEnumerator();
					queueRunner.MoveNext();
					currObject = (Transform) queueRunner.Current;
				}				
			}
			else
			{
				float prevRunnerPos = useGlobalPosition ? currObject.position.z : currObject.localPosition.z;
				
				//repeat random
				if (prevRunnerPos < randomizeMinValue)
				{
					m_WasRandomized = true;
					//keep the leading object in front
					Transform leadObject = (Transform) cachedObjectQueue.Dequeue();
					//get an array from the rest of our queue
					Transform[] arr = new Transform[cachedObjectQueue.Count];
					for (int x=0; x<arr.Length; x++)
						arr[x] = (Transform) cachedObjectQueue.Dequeue();
					//shuffle it
					for (int x=arr.Length; x > 1; x--)
					{
						int rndIndex = UnityEngine.Random.Range(0, x);
						Transform value = arr[rndIndex];
						arr[rndIndex] = arr[x-1];
						arr[x-1] = value;
					}
					
					//put them back in the queue
					cachedObjectQueue.Enqueue(leadObject);
					for (int x=0; x<arr.Length; x++)
						cachedObjectQueue.Enqueue(arr[x]);
					
					//reset position
					if (!useGlobalPosition)
					{
						arr[0].localPosition = new Vector3(arr[0].localPosition.x, arr[0].localPosition.y, prevRunnerPos + distanceBetweenObjects);
					}
					else
					{
						arr[0].position = new Vector3(arr[0].position.x, arr[0].position.y, prevRunnerPos + distanceBetweenObjects);
					}
					
					//get iterator
					queueRunner = cachedObjectQueue.GetEnumerator();
					queueRunner.MoveNext();
					currObject = (Transform) queueRunner.Current;
				}
			}
		}
		
		// A wrap in the last pass changed the queue, so the rest are walked from a fresh head.
		queueRunner = cachedObjectQueue.GetEnumerator();
		queueRunner.MoveNext();
		currObject = (Transform) queueRunner.Current;
		
		//rearang all the rest of the objects
		int currPositionOffset = 1;
		// Respacing runs every frame from the head, so a changed or random gap takes effect at
		// once for all objects behind the head.
		while (queueRunner.MoveNext())
		{
			//get the object
			Transform tileObject = (Transform) queueRunner.Current;
			//reposition
			if (repeatAxis == RepeatAxis.X)
			{
				//do the special global position stuff
				if (!useGlobalPosition)
				{
					tileObject.localPosition = new Vector3(currObject.localPosition.x + (distanceBetweenObjects * currPositionOffset), tileObject.localPosition.y, tileObject.localPosition.z);
				}
				else
				{
					tileObject.position = new Vector3(currObject.position.x + (distanceBetweenObjects * currPositionOffset), tileObject.position.y, tileObject.position.z);
				}
			}
			else if (repeatAxis == RepeatAxis.Y)
			{
				//do the special global position stuff
				if (!useGlobalPosition)
				{
					tileObject.localPosition = new Vector3(tileObject.localPosition.x, currObject.localPosition.y + (distanceBetweenObjects * currPositionOffset), tileObject.localPosition.z);
				}
				else
				{
					tileObject.position = new Vector3(tileObject.position.x, currObject.position.y + (distanceBetweenObjects * currPositionOffset), tileObject.position.z);
				}
			}
			else
			{
				//do the special global position stuff
				if (!useGlobalPosition)
				{
					tileObject.localPosition = new Vector3(tileObject.localPosition.x, tileObject.localPosition.y, currObject.localPosition.z + (distanceBetweenObjects * currPositionOffset));
				}
				else
				{
					tileObject.position = new Vector3(tileObject.position.x, tileObject.position.y, currObject.position.z + (distanceBetweenObjects * currPositionOffset));
				}
			}
			
			//incriment position offset
			currPositionOffset++;
			
			//if this is the last repeat we will move onto it, the below check repeat complete for repeat tyler
			if (numberOfSingleRepeats != -1 && currPositionOffset == objectsToTile.Length && m_NumRepeats > numberOfSingleRepeats)
			{
				if (!useGlobalPosition)
				{
					if ((repeatAxis == RepeatAxis.X && minimumValue - tileObject.localPosition.x > 0) || (repeatAxis == RepeatAxis.Y && minimumValue - tileObject.localPosition.y > 0) || (repeatAxis == RepeatAxis.Z && minimumValue - tileObject.localPosition.z > 0))
					{
						//do last check & repeat
						enabled = false;
						if (RepeatorCompleted != null)
							RepeatorCompleted(this);
					}
				}
				else
				{
					if ((repeatAxis == RepeatAxis.X && minimumValue - tileObject.position.x > 0) || (repeatAxis == RepeatAxis.Y && minimumValue - tileObject.position.y > 0) || (repeatAxis == RepeatAxis.Z && minimumValue - tileObject.position.z > 0))
					{
						//do last check & repeat
						enabled = false;
						if (RepeatorCompleted != null)
							RepeatorCompleted(this);
					}
				}
			}
		}
	}
	
	
	/// <summary>
	/// The road look picks building UVs, sizes and floor material; values outside 1 to 5 use the
	/// case 1 look.
	/// </summary>
	private void ChangeRoadMaterial(Transform transform, int i, Cube[] walls)
	{
		switch(i)
		{
			case 1:
			{
				foreach (Cube wall in walls)
				{
					wall.renderer.material = geniusBuilding;
					wall.SetUVsForBuildings();
					wall.SetSize(UnityEngine.Random.Range(1,5));
				}
				transform.renderer.material = road1;
			}
			break;
			case 2:
			{
				foreach (Cube wall in walls)
				{
					wall.renderer.material = geniusBuilding2;
					wall.SetUVsForNewBuildings(0.32f,0.74f,0.2f,0.245f,0.32f,0.32f,0.1f,0.1f);
					wall.SetSize(UnityEngine.Random.Range(1,5));
				}
				transform.renderer.material = road2;
			}
			break;
			case 3:
			{
				foreach (Cube wall in walls)
				{
					// Random.Range(1,10) gives 1 to 9, so "> 5" is true for 4 of 9 values.
					if(UnityEngine.Random.Range(1,10) > 5)
					{
						wall.renderer.material = geniusBuilding2;
						wall.SetUVsForNewBuildings(0f,0.4f,0.4f,0.2475f,0f,0f,0.1f,0.1f);
					}
					else
					{
						wall.renderer.material = geniusBuilding2;
						wall.SetUVsForNewBuildings(0.255f,0.4f,0.4f,0.2475f,0.255f,0.255f,0.1f,0.1f);
					}
					wall.SetSize(1);
				}
				if(UnityEngine.Random.Range(1,10) > 5) 
				{
					transform.renderer.material = road3;
				}
				else
				{
					transform.renderer.material = road3b;
				}
			}
			break;
			case 4:
			{
				foreach (Cube wall in walls)
				{
					wall.renderer.material = geniusBuilding2;
					wall.SetUVsForNewBuildings(0.1f,0.9f,0.46f,0.175f,0.1f,0.1f,0,0);
					wall.SetSize(UnityEngine.Random.Range(1,5));
				}
				if(UnityEngine.Random.Range(1,10) > 5) 
				{
					transform.renderer.material = road4;
				}
				else
				{
					transform.renderer.material = road4b;
				}
			}
			break;
			case 5:
			{
				foreach (Cube wall in walls)
				{
					wall.renderer.material = geniusBuilding2;
					wall.SetUVsForNewBuildings(0.51f,0.5f,0.5f,0.2475f,0.755f,0.51f,0.07f,0.007f);
					wall.SetSize(UnityEngine.Random.Range(1,5));
				}
				transform.renderer.material = road1b;
			}
			break;
			default:
			{
				foreach (Cube wall in walls)
				{
					wall.renderer.material = geniusBuilding;
					wall.SetUVsForBuildings();
					wall.SetSize(UnityEngine.Random.Range(1,5));
				}
				transform.renderer.material = road1;
			}
			break;
		}
		
	}
	

	/// <summary>
	/// Fence looks 1 to 3 come from the caller's draw; other values fall to the default case.
	/// </summary>
	private void ChangeFenceMaterial(int i, Cube[] fences, Transform floor)
	{
		switch(i)
		{
		case 1:
			{
				foreach (Cube fence in fences)
				{
					fence.renderer.material = geniusBuilding;
					fence.SetUVsForNewBuildings(0.586f,1,0.1f,0.4f,0,0f,0f,0f);
				}
				floor.renderer.material = road1;
			}
			break;
		case 2:
			{
				foreach (Cube fence in fences)
				{
					fence.renderer.material = geniusBuilding2;
					fence.SetUVsForNewBuildings(0.675f,0.7f,0.15f,0.225f,0,0f,0f,0f);
				}
				floor.renderer.material = road1b;
			}
			break;
		case 3:
			{
				foreach (Cube fence in fences)
				{
					fence.renderer.material = geniusBuilding2;
					fence.SetUVsForNewBuildings(0.675f,0.878f,0.15f,0.225f,0,0f,0f,0f);
				}
				floor.renderer.material = road2;
			}
			break;
		default:
			{
				foreach (Cube fence in fences)
				{
					fence.renderer.material = geniusBuilding;
					fence.SetUVsForNewBuildings(0.586f,1,0.1f,0.4f,0,0f,0f,0f);
				}
				floor.renderer.material = road4;
			}
			break;
		}
		
	}
	
	/// <summary>
	/// Pause this instance.
	/// </summary>
	public void Pause()
	{
		
	}
	/// <summary>
	/// Resume this instance.
	/// </summary>
	public void Resume()
	{
		
	}
	/// <summary>
	/// repeat the objects axis top
	/// </summary>
	public enum RepeatAxis
	{
		X,
		Y, 
		Z
	}
	/// <summary>
	/// Objects the repeator delegates.
	/// </summary>
	public delegate void ObjectRepeatorDelegate(CloudTiler sender);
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
	/// Get the transform of the first object
	/// </summary>
	public Transform firstTransform
	{
		get
		{
			// Peek throws InvalidOperationException when the queue is empty.
			return (Transform) cachedObjectQueue.Peek();
		}
	}
	/// <summary>
	/// Get the transform of the second object
	/// </summary>
	public Transform secondTransform
	{
		get
		{
			IEnumerator queueRunner = cachedObjectQueue.GetEnumerator();
			queueRunner.MoveNext();
			queueRunner.MoveNext();
			return (Transform) queueRunner.Current;
		}
	}
	/// <summary>
	/// Gets the last tranform in the queue
	/// </summary>
	public Transform lastTransform
	{
		get
		{
			IEnumerator queueRunner = cachedObjectQueue.GetEnumerator();
			Transform last = null;
			
			while (queueRunner.MoveNext())
				last = (Transform) queueRunner.Current;
			
			return last;
		}
	}
	/// <summary>
	/// Gets the cached object queue.
	/// </summary>
	/// <value>
	/// The cached object queue.
	/// </value>
	public Queue cachedObjectQueue
	{
		get
		{
			// The queue is built lazily from objectsToTile in array order and is never rebuilt, so
			// later changes to the array are not reflected.
			if (m_ObjectQueue == null)
			{
				m_ObjectQueue = new Queue();
				for (int i=0; i<objectsToTile.Length; i++)
					m_ObjectQueue.Enqueue(objectsToTile[i]);
			}
			
			return m_ObjectQueue;
		}
	}
	/// <summary>
	/// Gets the cached start locations.
	/// </summary>
	/// <value>
	/// The cached start locations.
	/// </value>
	public Vector3[] cachedStartLocations
	{
		get
		{
			if (m_StartLocations == null)
			{
				m_StartLocations = new Vector3[objectsToTile.Length];
				for (int i=0; i<objectsToTile.Length; i++)
					m_StartLocations[i] = objectsToTile[i].localPosition;
			}
			
			return m_StartLocations;
		}
	}
}
