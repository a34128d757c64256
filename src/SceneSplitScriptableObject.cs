using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Serializable so Unity stores each entry inside the asset and shows it in the inspector.
/// </summary>
[System.Serializable]
public class SceneAndObjects
{
    /// <summary>
    /// The scene name.
    /// </summary>
    public string sceneName = string.Empty;

    /// <summary>
    /// The object name list.
    /// </summary>
    public List<string> objectNameList = new List<string>();
}

/// <summary>
/// Data asset listing, per scene, the names of the objects split out of it.
/// </summary>
public class SceneSplitScriptableObject : ScriptableObject
{
    /// <summary>
    /// The scene and objects list.
    /// </summary>
    public List<SceneAndObjects> sceneAndObjectsList = new List<SceneAndObjects>();
}
