/*
 * When the root copy starts, it attaches a non-root copy of itself to each object in its hierarchy
 * that has a Renderer or ParticleSystem. Each copy destroys its renderer's materials in OnDestroy.
 */
using UnityEngine;

public class AutoDestroyMaterials : MonoBehaviour
{
    /// <summary>
    /// NonSerialized keeps the flag out of saved data, so each added copy starts true until the
    /// caller sets it false.
    /// </summary>
    [System.NonSerializedAttribute]
    public bool IsRoot = true;

    void Start()
    {
        if (IsRoot)
        {
            var renderers = GetComponentsInChildren<Renderer>();

            foreach (var renderer in renderers)
            {
                renderer.gameObject.AddComponent<AutoDestroyMaterials>().IsRoot = false;
            }

            var particles = GetComponentsInChildren<ParticleSystem>();

            foreach (var ps in particles)
            {
                ps.gameObject.AddComponent<AutoDestroyMaterials>().IsRoot = false;
            }
        }
    }

    void OnDestroy()
    {
        var renderer = GetComponent<Renderer>();

        if (renderer != null && renderer.materials != null)
        {
            foreach (var mat in renderer.materials)
            {
                DestroyImmediate(mat);
            }
        }
    }
}
