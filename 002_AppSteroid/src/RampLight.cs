using UnityEngine;

/// <summary>
/// スポットライトの配置
/// </summary>
public class RampLight : MonoBehaviour
{
    private Light rampLight;

    private float SCALING_SPEED = 2f;
    private float EXPAND_SCALE = 1.2f;

    private float scalingTime;
    private float spotAngleDef;

    // Start is called before the first frame update
    void Start()
    {
        rampLight = GetComponent<Light>();
        spotAngleDef = rampLight.spotAngle;
    }

    // Update is called once per frame
    void Update()
    {
        scalingTime += Time.deltaTime;

        // The angle swings between the default and 1.2 times the default. For example, 30 to 36
        // degrees, one cycle every π seconds at speed 2.
        rampLight.spotAngle = spotAngleDef * (((
            Mathf.Sin(scalingTime * SCALING_SPEED) + 1) * ((EXPAND_SCALE-1) * 0.5f)) + 1);
    }
}
