/*
 * GameObject and Transform helpers: a component fetch that tolerates a null object, and removal of
 * all children.
 */
using UnityEngine;

public static class ExtensionMethods
{
    public static T MyGetComponent<T>(this GameObject g) where T : Component
    {
        // Unity's overloaded == also treats a destroyed GameObject as null, so that case returns
        // null here too.
        if (g == null) return null;

        var component = g.GetComponent<T>();
        if (component == null)
        {
            return null;
        }
        return component;
    }

    public static void DestroyChildrens(this Transform t)
    {
        var editorMode = !Application.isPlaying;
        // In play mode, Destroy is deferred, so each child is unparented first; otherwise
        // childCount would not drop and the loop would not end. In the editor, DestroyImmediate
        // removes the child at once.
        while (t.childCount != 0)
        {
            var child = t.GetChild(0);
            if (!editorMode)
            {
                child.SetParent(null);
                Object.Destroy(child.gameObject);
                continue;
            }

            UnityEngine.Object.DestroyImmediate(child.gameObject);
        }
    }
}
