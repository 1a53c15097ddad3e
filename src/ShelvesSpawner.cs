/*
 * Chooses which shelf prefab to spawn next and reports shelves scrolling off the left side of the
 * view. The first spawn uses GameSettings.StartShelfCategory; later spawns follow the gameplay
 * controller's shopping list, stepping forward from the last spawned category and skipping bought
 * entries. LateUpdate watches the oldest spawned shelf and sends ShelfLeaveScreen at most once for
 * it; releasing that shelf re-arms the notice for the next one. StopSpawn stores where the cash
 * desk goes, and the controller reads CashDeskSetupPoint only after calling StopSpawn.
 */
using System.Collections.Generic;
using System.Linq;
using Shopping;
using Shopping.Categories;
using UnityEngine;
using Zenject;

public class ShelvesSpawner : SimpleSpawner
{
    [Inject] private ShoppingGameplayController _gameplayController;
    
    /// <summary>
    /// Not set by the first spawn, so the second spawn goes through the None branch of
    /// NewSpawnedCategory and takes the currently Active list entry.
    /// </summary>
    private CategoryIDs _lastSpawnedCategory;
    private bool _firstShelfSpawn = true;
    private bool _firstShelfRelease;
    /// <summary>
    /// Guards the leave-screen notice so each front shelf reports at most once; ReleaseFirstChunk
    /// clears it.
    /// </summary>
    private bool _shelfLeaveScreenInfoSended;

    private Vector3 _cashDeskSetupPoint;
    public Vector3 CashDeskSetupPoint
    {
        get
        {
            return _cashDeskSetupPoint;
        }
    }

    public override void Pregenerate()
    {
        base.Pregenerate();
    }

    protected override SimpleSpawnObject SpawnChunkAt(Vector3 spawnPoint)
    {
        GenericPool<SimpleSpawnObject> spawnObjectsPool = null;

        if (_firstShelfSpawn)
        {
            _firstShelfSpawn = false;
            // The first shelf ignores the shopping list and does not update _lastSpawnedCategory.
            spawnObjectsPool = _spawnObjectsPools.Find(obj => ((Shopping.Shelves.BaseShelf)obj.GetOrigin()).Category == GameSettings.StartShelfCategory);
        }
        else
        {
            // Read once into a local so the Find predicate and the stored last category use the
            // same value.
            var spawnCategory = NewSpawnedCategory;
            spawnObjectsPool = _spawnObjectsPools.Find(obj => ((Shopping.Shelves.BaseShelf)obj.GetOrigin()).Category == spawnCategory);
            _lastSpawnedCategory = spawnCategory;
        }

        var result = spawnObjectsPool.GetObjectFromPool();
        result.MyPool = spawnObjectsPool;
        result.CatchedTransform.SetParent(startChunkGenerationPoint);
        result.CatchedTransform.position = spawnPoint;
        return result;
    }

    protected override void ReleaseFirstChunk()
    {
        var releasedObject = _spawnedObjects.First();
        _spawnedObjects.Remove(releasedObject);
        releasedObject.Release();
        // The next shelf is now first in _spawnedObjects, so clearing the flag lets LateUpdate
        // report it too.
        _shelfLeaveScreenInfoSended = false;
    }

    public CategoryIDs NewSpawnedCategory
    {
        get
        {
            if (_lastSpawnedCategory == CategoryIDs.None)
            {
                return _gameplayController.ShoppingList.First(obj => obj.Status == Shopping.Products.ProductStatus.Active).Category;
            }
            else
            {
                // The list is rotated to start just after the last spawned category and wrap
                // around. Example: categories A,B,C,D with last B (index 1) gives [C,D] + [A,B] =
                // [C,D,A,B]. The first entry that is not Bought is chosen, so B itself can repeat
                // when it is the only unbought one.
                int lastSpawnedCategoryIndex = _gameplayController.ShoppingList.FindIndex(obj => obj.Category == _lastSpawnedCategory);
                var shoppingListPart1 = _gameplayController.ShoppingList.GetRange(lastSpawnedCategoryIndex + 1, _gameplayController.ShoppingList.Count - lastSpawnedCategoryIndex - 1);
                var shoppingListPart2 = _gameplayController.ShoppingList.GetRange(0, lastSpawnedCategoryIndex + 1);
                shoppingListPart1.AddRange(shoppingListPart2);
                return shoppingListPart1.First(obj => obj.Status == Shopping.Products.ProductStatus.Active || obj.Status == Shopping.Products.ProductStatus.Inactive).Category;
            }
        }
    }

    public override void StopSpawn()
    {
        base.StopSpawn();
        
        // Runs after base.StopSpawn, so the last spawned shelf's NextSpawnPoint becomes the spot
        // where the cash desk is placed.
        var lastShelf = _spawnedObjects.Last();
        _cashDeskSetupPoint = lastShelf.NextSpawnPoint;
    }
    
    protected override void LateUpdate()
    {
        Shopping.Shelves.BaseShelf firstShelf = (Shopping.Shelves.BaseShelf)_spawnedObjects.First();
        
        if (!_shelfLeaveScreenInfoSended)
        {
            // Fires once the shelf's ChangeProductPoint has moved left of the camera's left
            // anchor.
            if (firstShelf.ChangeProductPoint.x < _cameraLeftPoint.position.x)
            {
                _gameplayController.ShelfLeaveScreen(firstShelf.Category);
                _shelfLeaveScreenInfoSended = true;
            }
        }
        
        base.LateUpdate();
    }
}
