/*
 * Builds the hit-detection object for a course tile when it wakes, and can swap its shader for
 * night areas. Awake looks up the tk2d sprite's current definition name and asks colliderData for
 * the matching collider prefab. It instantiates that prefab as a child at zero local position and
 * rotation. It then builds it with the sprite's flip state and copies over the tag and name. Start
 * runs after every Awake.
 */
using UnityEngine;

/// <summary>
/// コースエリアの各種設定 アタッチ済み
/// </summary>
public class CoursePlace : MonoBehaviour
{
    //=====================================================
    //プロパティの宣言
    //=====================================================
    [SerializeField]
    [Header("判定用コライダーデータ")]
    private CourseColliderData colliderData;    //スプライト用コライダー

    private tk2dSprite sprite;                  //スプライト
    private CourseCollider collider;            //当たり判定

    [SerializeField]
    [Header("夜のエリア")]
    private bool NIGHT_AREA;

    [Header("夜エリア用シェーダー")]
    [SerializeField]
    private Shader nightAreaShader;


    private void Awake()
    {
        //スプライトを取得
        sprite = GetComponent<tk2dSprite>();

        //使用するコースに応じて、コライダーを取得し、空オブジェクト化する
        collider = Instantiate(
            original: colliderData.GetColliderData(sprite.Collection.inst.spriteDefinitions[sprite.spriteId].name),
            position: transform.position,
            rotation: Quaternion.identity) as CourseCollider;

        //親オブジェクトを設定
        collider.transform.parent = transform;

        //基底オブジェクトの座標
        collider.transform.localPosition = Vector3.zero;

        //基底オブジェクトの角度
        collider.transform.localRotation = Quaternion.Euler(Vector3.zero);

        // A flip counts only when the scale is exactly -1, so a scale of -2 on x is treated as not
        // flipped.
        collider.Create(sprite.scale.x == -1, sprite.scale.y == -1);

        //タグを基底オブジェクトと統一
        collider.tag = gameObject.tag;

        //名前を基底オブジェクトと同じに
        collider.name = collider.name + "(" + name + ")";
    }
    // Start is called before the first frame update
    void Start()
    {
        // Reading .material gives this renderer its own material copy, so the shader swap affects
        // only this tile.
        if (NIGHT_AREA)
            gameObject.GetComponent<MeshRenderer>().material.shader = nightAreaShader;
    }
}
