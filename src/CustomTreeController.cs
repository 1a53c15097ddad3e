/*
 * Saves and restores where the toys of one tree sit, as JSON in PlayerPrefs under a key built from
 * the object's name, so each controller keeps its own entry. SaveTree records every toy's local
 * position and whether it hangs on the tree, then turns editing off for each toy; Start reads the
 * list back and hands each place to SetToy. Toys and saved places pair up by index, so the order
 * of _toys must match between saving and loading.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// One tree size with its toys. Save keeps where every toy is; the next visit puts them back.
/// </summary>
public class CustomTreeController : MonoBehaviour
{
    [SerializeField]
    private CustomTreeGettingObject _tree;
    [SerializeField]
    private List<AbstractCustomTreeItem> _toys;

    private string PrefsKey { get { return ("CustomTree." + name).EncryptToBase64(); } }

    private void Start()
    {
        if (!PlayerPrefs.HasKey(PrefsKey))
        {
            return;
        }

        var places = JsonConvert.DeserializeObject<List<ToyPlace>>(PlayerPrefs.GetString(PrefsKey));
        // When the saved list and _toys differ in length, the extra entries on either side are
        // skipped.
        for (var i = 0; i < places.Count && i < _toys.Count; i++)
        {
            var place = places[i];
            // Positions were saved as local coordinates, so the tree or the toy's home parent is
            // passed as the frame to place them in.
            _toys[i].SetToy(place.onTree, new Vector3(place.x, place.y, place.z), place.onTree ? _tree.transform : _toys[i].HomeParent);
        }
    }

    public void SaveTree()
    {
        var places = new List<ToyPlace>();
        _toys.ForEach(toy =>
        {
            if (!toy.onTree)
            {
                // A toy still flying home is saved at home.
                toy.transform.DOKill();
                toy.transform.position = toy.HomePosition;
            }
            var position = toy.transform.localPosition;
            places.Add(new ToyPlace { onTree = toy.onTree, x = position.x, y = position.y, z = position.z });
            toy.DisableEditing();
        });
        PlayerPrefs.SetString(PrefsKey, JsonConvert.SerializeObject(places));
        PlayerPrefs.Save();
    }

    [Serializable]
    private class ToyPlace
    {
        public bool onTree;
        public float x;
        public float y;
        public float z;
    }
}
