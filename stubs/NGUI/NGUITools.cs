// Stand-in for NGUI's NGUITools: the helpers the scripts call (AddChild, Destroy, PlaySound, SetLayer).
// PlaySound plays nothing; it records each clip in `played` for a test to read.
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
    // A copy of the prefab under the parent, on the parent's layer, keeping the prefab's local values.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        var go = (GameObject)Object.Instantiate(prefab);
        go.name = prefab.name;
        go.transform.SetParent(parent.transform, false);
        go.layer = parent.layer;
        return go;
    }

    public static void Destroy(Object obj)
    {
        var go = obj as GameObject;
        if (go != null)
            go.transform.SetParent(null, false);
        Object.Destroy(obj);
    }

    public static readonly List<AudioClip> played = new List<AudioClip>();

    public static AudioSource PlaySound(AudioClip clip)
    {
        played.Add(clip);
        return null;
    }

    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        foreach (Transform child in go.transform)
            SetLayer(child.gameObject, layer);
    }
}
