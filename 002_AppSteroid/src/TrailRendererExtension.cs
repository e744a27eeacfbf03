/*
 * Clears a trail by setting its time to zero for one frame and then restoring it, using a
 * coroutine started on the given MonoBehaviour.
 */
using System.Collections;
using UnityEngine;

public static class TrailRendererExtension
{
    public static void Reset(this TrailRenderer trail, MonoBehaviour instance)
    {
        instance.StartCoroutine(ResetTrail(trail));
    }

    static IEnumerator ResetTrail(TrailRenderer trail)
    {
        var trailTime = trail.time;
        trail.time = 0;
        yield return 0;
        trail.time = trailTime;
    }
}
