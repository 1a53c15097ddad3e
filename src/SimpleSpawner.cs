/*
 * Maintains an endless horizontal row of pooled chunks. Init creates one pool per prefab.
 * Pregenerate fills from the start point until the row reaches past the camera's right edge. Each
 * LateUpdate can then drop one chunk behind the left edge and append one near the right edge.
 * Chunks are kept in the list in left-to-right order, which the first and last lookups depend on.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;

public class SimpleSpawner : MonoBehaviour
{
    [InjectOptional]
    protected readonly DiContainer _diContainer;
    [Inject(Id = "MiddleRight")]
    protected Transform _cameraRightPoint;
    [Inject(Id = "MiddleLeft")]
    protected Transform _cameraLeftPoint;

    [SerializeField]
    protected Transform startChunkGenerationPoint;
    [SerializeField]
    private List<SimpleSpawnObject> _spawnObjects;


    protected List<SimpleSpawnObject> _spawnedObjects = new List<SimpleSpawnObject>();
    protected List<GenericPool<SimpleSpawnObject>> _spawnObjectsPools = new List<GenericPool<SimpleSpawnObject>>();

    private bool _spawnStopped;

    private bool _initialized = false;

    /// <summary>
    /// The _initialized guard lets InitWithObjects call Start again safely. A spawner that began
    /// with an empty list starts once objects are supplied, and one already running is not rebuilt.
    /// </summary>
    private void Start()
    {
        if(!_spawnObjects.IsNullOrEmpty() && !_initialized)
        {
            Init();
            Pregenerate();
            _initialized = true; 
        }
    }

    public void Init()
    {
        _spawnObjects.ForEach(chunk => {
            // Each pool gets the prefab's GameObject, an initial count of 1 and this transform as
            // arguments.
            _spawnObjectsPools.Add(_diContainer.Instantiate<GenericPool<SimpleSpawnObject>>(new object[] { chunk.CatchedGameObject, 1, transform }));
        });
    }

    public virtual void StopSpawn()
    {
        _spawnStopped = true;
    }

    public void InitWithObjects(List<SimpleSpawnObject> spawnObjects)
    {
        _spawnObjects = spawnObjects;
        Start();
    }

    /// <summary>
    /// Because this is a do-while loop, at least one chunk is always placed. With the right point
    /// at x = 10, start at 0 and width 4, chunks land at 0, 4 and 8. The loop stops when the last
    /// one ends at 12, since 12 - 10 is not below 1.
    /// </summary>
    public virtual void Pregenerate()
    {
        Vector3 spawnPoint = startChunkGenerationPoint.position;
        do
        {
            var newChunk = SpawnChunkAt(spawnPoint);
            _spawnedObjects.Add(newChunk);
            spawnPoint = newChunk.NextSpawnPoint;
        }
        while (_spawnedObjects.Last().NextSpawnPoint.x - _cameraRightPoint.position.x < 1f);
    }

    private void SpawnNextChunk()
    {
        _spawnedObjects.Add(SpawnChunkAt(_spawnedObjects.Last().NextSpawnPoint));
    }
    protected virtual SimpleSpawnObject SpawnChunkAt(Vector3 spawnPoint)
    {
        // Prefabs are chosen uniformly at random, one pool per entry in _spawnObjects.
        var randomPool = _spawnObjectsPools.GetRandomItem();
        var newChunk = randomPool.GetObjectFromPool();
        newChunk.MyPool = randomPool;
        // The chunk is parented before the world position is set, so the position applies in world
        // space under the new parent.
        newChunk.CatchedTransform.SetParent(startChunkGenerationPoint);
        newChunk.CatchedTransform.position = spawnPoint;
        return newChunk;
    }
    protected virtual void ReleaseFirstChunk()
    {
        var firstChunk = _spawnedObjects.First();
        // The chunk is removed from the list before it is released, so the list never holds a
        // chunk already back in its pool.
        _spawnedObjects.Remove(firstChunk);
        firstChunk.Release();
    }

    /// <summary>
    /// At most one chunk is released and one appended per frame. A chunk is released once its right
    /// end, NextSpawnPoint, passes the left point. After StopSpawn, chunks keep being released but
    /// no new ones are added.
    /// </summary>
    protected virtual void LateUpdate()
    {
        if (_spawnedObjects.Count > 0)
        {
            SimpleSpawnObject firstChunk = _spawnedObjects.First();
            SimpleSpawnObject lastChunk = _spawnedObjects.Last();

            if (firstChunk.NextSpawnPoint.x < _cameraLeftPoint.position.x)
            {
                ReleaseFirstChunk();
            }

            if (!_spawnStopped)
            {
                if (lastChunk.NextSpawnPoint.x - _cameraRightPoint.position.x < 1f)
                {
                    SpawnNextChunk();
                }
            }
        }
    }
}
