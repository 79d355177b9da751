/*
 * Time-driven spawning over a pool of reusable objects. RegisterObject adds one SpawnEntry per
 * prefab. Update, called by the owner each frame, checks each entry's timer and calls SpawnObject.
 * SpawnObject reuses a free pooled entity of the same type and prefab, or instantiates a new one
 * under the parent world. Placement calls TrySpawn up to the entry's retryCount times, until the
 * spawn bounds clear every other non-overlapping pooled entity. The timer restarts only when an
 * object was placed, so a failed entry tries again on the next frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnEntryComparer : IComparer<ObjectSpawner.SpawnEntry>
{
    public int Compare(ObjectSpawner.SpawnEntry a, ObjectSpawner.SpawnEntry b)
    {
        // Sorts entries with fewer retries first, so Update visits them first each frame.
        return a.retryCount < b.retryCount ? -1 : 1;
    }
}

public class ObjectSpawner
{
    #region Types
    /// <summary>
    /// SpawnEntry is a struct, so it is copied out of the list and must be written back after any
    /// change.
    /// </summary>
    public struct SpawnEntry
    {
        public Object resource;
        public float frequencyMin;
        public float frequencyMax;
        public float lastObjectSpawnTime;
        public float nextSpawnTime;
        public int retryCount;
        public System.Type type;
    }
    #endregion    
    
    #region Private Variables
    List<GameObject> m_ObjectPool = new List<GameObject>();
    List<BaseEntity> m_EntitiesPool = new List<BaseEntity>();
    List<SpawnEntry> m_SpawnEntries = new List<SpawnEntry>();
    bool m_Disabled = false;
    GameObject m_ParentWorld = null;
    SpawnEntryComparer m_Comparer = new SpawnEntryComparer();

    [HideInInspector]
    public float spawnScaleFactor = 1.0f;

    public float spawnScale = 1.0f;
    #endregion
    
    #region Mono
    public ObjectSpawner(GameObject parentWorld)
    {
        m_ParentWorld = parentWorld;
    }

    public void FadeAllOut(float duration)
    {
        foreach (BaseEntity entry in m_EntitiesPool)
        {
            entry.FadeOutOver(duration);
        }
    }

    public void Update()
    {
        // While disabled, timers do not run ahead. Their elapsed time keeps growing, though, so
        // entries may fire as soon as spawning is enabled again.
        if (m_Disabled)
        {
            return;
        }

        for (int i = 0; i < m_SpawnEntries.Count; ++i)
        {
            SpawnEntry entry = m_SpawnEntries[i];

            if (Time.time - entry.lastObjectSpawnTime >= entry.nextSpawnTime)
            {
                if (SpawnObject(entry))
                {
                    SpawnEntry newEntry = entry;
                    newEntry.lastObjectSpawnTime = UnityEngine.Time.time;
                    // The next wait is picked from [min*factor, max*factor + 1]. For example, min
                    // 2, max 4 and factor 1 give a wait of 2 to 5 seconds.
                    newEntry.nextSpawnTime = UnityEngine.Random.Range(entry.frequencyMin * spawnScaleFactor, entry.frequencyMax * spawnScaleFactor + 1.0f);

                    // Writing the copy back is what restarts this entry's timer. Changing entry
                    // alone would be lost.
                    m_SpawnEntries[i] = newEntry;
                }
            }
        }
    }
    #endregion

    #region Common Methods
    public void RegisterObject(Object resource, float frequencyMin, float frequencyMax, int retryCount, System.Type type)
    {
        SpawnEntry entry;

        entry.resource = resource;
        entry.frequencyMin = frequencyMin;
        entry.frequencyMax = frequencyMax;
        entry.lastObjectSpawnTime = Time.time;
        // The first wait is drawn without the extra second that Update adds to later waits.
        entry.nextSpawnTime = Random.Range(frequencyMin * spawnScaleFactor, frequencyMax * spawnScaleFactor);
        entry.retryCount = retryCount;
        entry.type = type;

        m_SpawnEntries.Add(entry);
        // Re-sorting after each add keeps the list ordered by retryCount.
        m_SpawnEntries.Sort(m_Comparer);
    }

    bool ValidateSpawnBounds(BaseEntity entity)
    {
        bool valid = true;

        // Every pooled entity is checked, including idle ones parked off-screen. An empty pool
        // passes.
        foreach (BaseEntity entry in m_EntitiesPool)
        {
            if (entity != entry && entry.ShouldOverlap() == false)
            {
                if (entity.GetSpawnBounds().Intersects(entry.GetBounds()) == true)
                {
                    valid = false;
                    break;
                }
            }
        }

        return valid;
    }

    bool SpawnObject(SpawnEntry entry)
    {
        GameObject newGo = null;
        // Reported back, so the spawn timer only restarts once something was placed.
        bool spawned = false;
        
        foreach (BaseEntity entity in m_EntitiesPool)
        {
            // A match must have the entry's type, come from the same prefab (Unity names instances
            // "<prefab name>(Clone)"), and be free.
            if (entity.ObjectType() == entry.type && entity.name == string.Format("{0}(Clone)", (entry.resource).name) && entity.Available())
            {
                newGo = entity.gameObject;
                
                if (!entity.ShouldOverlap())
                {
                    // With a retryCount of 0 or less, no attempt is made and the result is false.
                    for (int i = 0; i < entry.retryCount; ++i)
                    {
                        entity.TrySpawn();
                        
                        if (ValidateSpawnBounds(entity))
                        { 
                            entity.Reset();
                            entity.transform.localScale = new Vector3(spawnScale, spawnScale, spawnScale);
                            spawned = true;
                            break;
                        }
                    }
                }
                else
                {
                    entity.TrySpawn();
                    entity.Reset();
                    entity.transform.localScale = new Vector3(spawnScale, spawnScale, spawnScale);
                    spawned = true;
                }

                // Only the first match is tried. Because newGo is now set, no new instance is
                // created in this call, even if placement failed.
                break;
            }
        }

        if (!newGo)
        {
            // The resource must be a GameObject prefab that carries a BaseEntity component.
            newGo = (GameObject)Object.Instantiate(entry.resource);
            newGo.transform.parent = m_ParentWorld.transform;
            // Here the scale is applied before placement, while the reuse path scales only after
            // it succeeds.
            newGo.transform.localScale = new Vector3(spawnScale, spawnScale, spawnScale);

            var entity = newGo.GetComponent<BaseEntity>();
            

            if (!entity.ShouldOverlap())
            {
                for (int i = 0; i < entry.retryCount; ++i)
                {
                    entity.TrySpawn();
                    
                    if (ValidateSpawnBounds(entity))
                    {
                        entity.Reset();
                        spawned = true;
                        break;
                    }
                }
            }
            else
            {
                entity.TrySpawn();
                entity.Reset();
                spawned = true;
            }

            if (spawned == false)
            {
                // An instance that could not be placed is parked off-screen but still pooled, so a
                // later call can reuse it.
                entity.SetIdle();
            }
            
            // The two lists are appended together, so index i refers to the same object in both.
            m_ObjectPool.Add(newGo);
            m_EntitiesPool.Add(entity);
        }
        return spawned;
    }
    #endregion

    #region Accessors
    /// <summary>
    /// Counts pooled entities that are in use, meaning Available() returns false.
    /// </summary>
    public int activeEntities { get { int activeCount = 0;
            
            foreach (BaseEntity entity in m_EntitiesPool)
            {
                if (entity.Available() == false)
                {
                    activeCount++;
                }
            } return activeCount;} }

    public bool spawningDisabled { get { return m_Disabled;} set { m_Disabled = value;} }
    #endregion
}
