/*
 * Fades the course flag in or out over ANI_TIME seconds while lifting it up to one unit above its
 * start position as it turns transparent. Play sets the mode and applies the immediate side
 * effect. Fade-in reactivates the object and fade-out disables the collider. Update advances the
 * shared aniTime each frame. At the end, fade-in re-enables the collider and fade-out deactivates
 * the object. Because aniTime is shared, reversing mid-fade continues from the current alpha.
 */
using UnityEngine;

/// <summary>
/// コースのフラグのアニメーション
/// </summary>
public class FlagAnimation : MonoBehaviour
{
    //=====================================================
    //列挙型定義
    //=====================================================
    /// <summary>
    /// アニメーションの種類
    /// </summary>
    public enum ANI_TYPE
    {
        /// <summary>
        /// With NONE, Update leaves alpha and position unchanged.
        /// </summary>
        NONE,
        FADE_IN,
        FADE_OUT
    }

    //=====================================================
    //プロパティの定義
    //=====================================================
    private float ANI_TIME = 0.5f;

    private Renderer flgRenderer;
    private BoxCollider meshCollider;
    private float aniTime;
    private ANI_TYPE aniType;
    private ANI_TYPE aniTypePrev;

    /// <summary>
    /// Only y is used; the lift is 1 × (1 − alpha), so alpha 0.25 puts the flag 0.75 above posDef.
    /// </summary>
    private Vector3 HEIGHT_RISE = new Vector3(0f, 1f, 0f);
    private Color colorTemp;
    /// <summary>
    /// Captured once in Start; every frame's position is computed from it rather than from the
    /// current position.
    /// </summary>
    private Vector3 posDef;

    // Start is called before the first frame update
    void Start()
    {
        flgRenderer = GetComponent<Renderer>();
        meshCollider = GetComponent<BoxCollider>();

        colorTemp = flgRenderer.material.color;

        // Starting at ANI_TIME means a FADE_IN played first snaps to full on the next
        // frame. A FADE_OUT played first starts from alpha 1.
        aniTime = ANI_TIME;
        posDef = transform.position;

        // The search includes this object's own transform, and reassigning its parent to itself
        // changes nothing. Active descendants at any depth become siblings of the flag, so they
        // neither rise with it nor vanish when it is deactivated.
        foreach (Transform _child in GetComponentsInChildren<Transform>())
            _child.parent = transform.parent;
    }

    // Update is called once per frame
    void Update()
    {
        switch(aniType)
        {
            case ANI_TYPE.FADE_IN:
                aniTime += Time.deltaTime; 

                // Clamping makes the final frame draw exactly alpha 1 at posDef before the mode
                // returns to NONE.
                if(aniTime >= ANI_TIME)
                {
                    aniTime = ANI_TIME;
                    aniTypePrev = aniType;
                    meshCollider.enabled = true;
                    aniType = ANI_TYPE.NONE;
                }

                // Example: aniTime 0.25 of 0.5 gives alpha 0.5 and a lift of 0.5.
                colorTemp.a = aniTime / ANI_TIME;

                flgRenderer.material.color = colorTemp;
                transform.SetPosition(
                    posDef.x, posDef.y + (HEIGHT_RISE.y * (1f - colorTemp.a)), posDef.z);
                break;

            case ANI_TYPE.FADE_OUT:
                aniTime -= Time.deltaTime;

                if (aniTime <= 0f)
                {
                    aniTime = 0f;
                    aniTypePrev = aniType;

                    // Deactivating stops Update from running; only Play(FADE_IN) makes the flag
                    // active again.
                    gameObject.SetActive(false);

                    aniType = ANI_TYPE.NONE;
                }

                colorTemp.a = aniTime / ANI_TIME;
                flgRenderer.material.color = colorTemp;

                transform.SetPosition(
                    posDef.x, posDef.y + (HEIGHT_RISE.y * (1f - colorTemp.a)), posDef.z);
                break;
        }
    }
    /// <summary>
    /// 再生
    /// </summary>
    public void Play(ANI_TYPE _aniType)
    {
        // aniTime is not reset, so a new fade starts from the current alpha.
        aniType = _aniType;

        switch(aniType)
        {
            case ANI_TYPE.FADE_IN:
                gameObject.SetActive(true);
                break;
            case ANI_TYPE.FADE_OUT:
                // The collider stays off from the start of a fade-out until a later fade-in
                // completes.
                meshCollider.enabled = false;
                break;
        }
    }
}
