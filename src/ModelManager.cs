/*
 * Keeps a static reference to the component, set in its constructor, and maps any level number
 * onto a prefab from MList by cycling through the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class ModelManager : MonoBehaviour
{
    public static ModelManager _instance;

    public List<GameObject> MList;

    private ModelManager()
    {
        _instance = this;
    }

    public static ModelManager Instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// Levels wrap by modulo: with 5 prefabs, level 7 returns MList[2].
    /// </summary>
    public GameObject GetShape(int level)
    {
        return MList[level % MList.Count];
    }
}
