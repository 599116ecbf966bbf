/*
 * Turns off or on the Renderers that GetComponentsInChildren finds under a root, the root
 * included, so it hides or shows without disabling the object's other components.
 */
using UnityEngine;

public static class MeshHelper
{
    public static void HideMesh(Transform root)
    {
        foreach (Renderer renderer in root.GetComponentsInChildren<Renderer>())
            renderer.enabled = false;
    }

    public static void ShowMesh(Transform root)
    {
        foreach (Renderer renderer in root.GetComponentsInChildren<Renderer>())
            renderer.enabled = true;
    }

    public static void HideMesh(GameObject[] roots)
    {
        foreach (GameObject go in roots)
            HideMesh(go.transform);
    }
}
