/*
 * A pooled chunk for SimpleSpawner. NextSpawnPoint is its position moved right by _wight: at x = 3
 * with _wight = 4, the next chunk goes at x = 7.
 */
using UnityEngine;

public class SimpleSpawnObject : MonoBehaviour
{
    private GenericPool<SimpleSpawnObject> myPool;
    /// <summary>
    /// The spawner sets this when it takes the chunk from a pool. Release relies on it to return
    /// the chunk to the pool it came from.
    /// </summary>
    public GenericPool<SimpleSpawnObject> MyPool { set { myPool = value; } }

    private Transform _catchedTransform;

    [SerializeField]
    private float _wight;

    public GameObject CatchedGameObject { get { return gameObject; } }
    public Transform CatchedTransform { get { return _catchedTransform; } }
    public Vector3 NextSpawnPoint { get { return CatchedTransform.position + Vector3.right * _wight; } }

    private void Awake()
    {
        _catchedTransform = transform;
    }
    public void Release()
    {
        myPool.ReleaseObject(this);
    }
}
