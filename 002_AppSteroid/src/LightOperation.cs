using UnityEngine;

public class LightOperation : MonoBehaviour
{
    //=====================================================
    //プロパティの宣言
    //=====================================================
    public Light light; //アタッチされているライト

    // Start is called before the first frame update
    void Start()
    {
        // The light is dimmed only when a theme course is being played in the GHOST area.
        // Otherwise its intensity is left as set.
        if (GameSaveData.CheckPlayCourseKind(GameSaveData.CourseKind.Theme) &&
            GameSaveData.CheckSelectAreaNo(GameDataParams.AreaTheme.GHOST))
        {
            light.intensity = 0.2f;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
