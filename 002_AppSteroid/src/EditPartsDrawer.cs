/*
 * Each placeable part in the course editor carries this Unity component. It builds ground check
 * points around the part and casts rays straight down from them to judge whether the part may stay
 * where it is. It tints a shared focus material yellow or red, and it switches colliders,
 * renderers and rigidbodies between the editing setup and the placed setup. Awake must run first,
 * because it creates the check-point list and fetches the focus material. Other parts are found by
 * climbing from a hit collider to the direct child of an object named EditObject. That child's
 * name is parsed as an integer kind, and its own EditPartsDrawer supplies its layer.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// PlaceLayer values are ordered BOTTOM &lt; UNDER &lt; CENTER &lt; TOP, and the TOP rule in
/// IsCheckUnderCol relies on that order through a &gt;= comparison.
/// </summary>
public class EditPartsDrawer : MonoBehaviour 
{
    /// <summary>
    /// 設置可能場所の判別用
    /// </summary>
    public enum PlaceLayer {BOTTOM, UNDER, CENTER, TOP};

    /// <summary>
    /// 状態
    /// </summary>
    public enum State {
        /// <summary>
        /// PLACE_POSSIBLE tints the focus yellow and PLACE_INPOSSIBLE red; Awake starts every part
        /// as PLACE_INPOSSIBLE.
        /// </summary>
        PLACE_POSSIBLE,
        PLACE_INPOSSIBLE,
    };

    /// <summary>
    /// Its integer value indexes CourseEditData.ScalingHeight and is exposed through Kind; the
    /// placement rules below compare kinds parsed from object names, not this field.
    /// </summary>
    [SerializeField]
    private CourseEditData.Kind kind;

    /// <summary>
    /// フォーカスオブジェクト
    /// </summary>
    [SerializeField]
    private GameObject previewFocus;

    /// <summary>
    /// メッシュがtk2であるか
    /// </summary>
    [SerializeField]
    private bool isTk2dMesh;

    /// <summary>
    /// 置ける階層
    /// </summary>
    [SerializeField]
    private PlaceLayer placeLayer;

    /// <summary>
    /// Optional ray origins; when non-empty, their local x and z replace the four box-collider
    /// corners as check points.
    /// </summary>
    [SerializeField]
    [Header("エディット配置用レイ座標")]
    private Transform[] arrayEditRayPoint;

    /// <summary>
    /// Exposed unchanged through ArrayDeskPoint.
    /// </summary>
    [SerializeField]
    [Header("*机用アンカー判定座標")]
    private Transform[] arrayDeskPoint;

    /// <summary>
    /// Switched off while the non-tk2d branch of IsCheckUnderCol casts its rays and switched back
    /// on before that method returns.
    /// </summary>
    [SerializeField]
    [Header("エディット判定時無効メッシュ配列")]
    private MeshCollider[] arrayHideMeshs;

    /// <summary>
    /// Handled the same way as arrayHideMeshs during IsCheckUnderCol.
    /// </summary>
    [SerializeField]
    [Header("エディット判定時無効コライダー配列")]
    private BoxCollider[] arrayHideBoxCol;

    /// <summary>
    /// SetEdit turns these renderers off; nothing in this class turns them back on.
    /// </summary>
    [SerializeField]
    [Header("エディット時描画無効レンダラー")]
    private MeshRenderer[] arrayHideRenderer;

    /// <summary>
    /// Disabled by SetEdit, and disabled again at the end of every SetObjCol call whatever its
    /// argument.
    /// </summary>
    [SerializeField]
    [Header("エディット時無効コライダー")]
    private BoxCollider[] arrayHideCol;

    /// <summary>
    /// SetEditCol toggles it except on BOTTOM parts and RemoveEditSetting destroys it; both accept
    /// it being null.
    /// </summary>
    [SerializeField]
    private BoxCollider boxEditCol;

    /// <summary>
    /// This is the shared material, so the colour SetState gives it shows on every renderer using
    /// that material, not only this part.
    /// </summary>
    private Material matFocus;

    /// <summary>
    /// 状態
    /// </summary>
    private State state;

    /// <summary>
    /// Set from outside while the part overlaps a trigger; while true SetState forces
    /// PLACE_INPOSSIBLE, and SetFocus clears it.
    /// </summary>
    private bool isColTrigger;

    /// <summary>
    /// World-space ray origins rebuilt by CreateCheckPoint and IsCheckUnderCol and drawn by
    /// OnDrawGizmos; created in Awake.
    /// </summary>
    private List<Vector3> listCheckPoint;

    /// <summary>
    /// Injected through the Scene setter; the non-tk2d path of IsCheckUnderCol calls it, so it must
    /// be set before that path runs.
    /// </summary>
    private Scene_EditCourse scene;

    /// <summary>
    /// スケールのインデックス値
    /// </summary>
    private int scaleIdx;

    /// <summary>
    /// 現在の種類のインデックス値
    /// </summary>
    private int currentTypeIdx;

    /// <summary>
    /// tk2dメッシュのオフセット
    /// </summary>
    private readonly Vector3 OFFSET_TK2D_MESH = new Vector3(1.01F, 1.01F, 1.01F);

    /// <summary>
    /// レイの発射する高さ
    /// </summary>
    private readonly float RAY_START_Y = 3.0F;

    /// <summary>
    /// フォーカスがあたっているか
    /// </summary>
    public bool IsFocus
    {
        // SetFocus is what switches this object on and off.
        get{ return previewFocus.activeSelf; }
    }

    /// <summary>
    /// 現在のレイヤータイプ
    /// </summary>
    public PlaceLayer CurrentLayer
    {
        get{ return placeLayer; }
    }

    /// <summary>
    /// 設置してよい状態か
    /// </summary>
    public bool IsPlacePossible
    {
        // Reflects the last SetState call after the trigger override has been applied.
        get { return (state == State.PLACE_POSSIBLE); }
    }

    /// <summary>
    /// シーンクラスのセッター
    /// </summary>
    public Scene_EditCourse Scene
    {
        set { scene = value; }
    }

    /// <summary>
    /// トリガーで重なっているか判定
    /// </summary>
    public bool IsColTrigger
    {
        get{ return isColTrigger; }
        set { isColTrigger = value; }
    }

    /// <summary>
    /// 高さ方向に拡縮が変更できるか判定
    /// </summary>
    public bool IsScalingHeight
    {
        // Looks up CourseEditData.ScalingHeight by the integer value of kind.
        get{ return CourseEditData.ScalingHeight[((int)kind)]; }
    }

    /// <summary>
    /// スケールインデックス
    /// </summary>
    public int ScaleIdx
    {
        get { return scaleIdx; }
        set { scaleIdx = value; }
    }

    public List<Vector3> ListCheckPoint
    {
        get{ return listCheckPoint; }
    }

    public Transform[] ArrayEditRayPoint
    {
        get{ return arrayEditRayPoint; }
    }

    public Transform[] ArrayDeskPoint
    {
        get{ return arrayDeskPoint; }
    }

    public int Kind
    {
        get{ return ((int)kind); }
    }

    public int CurrentTypeIdx
    {
        get{ return currentTypeIdx; }
        set{ currentTypeIdx = value; }
    }

    public bool IsTk2dMesh
    {
        get{ return isTk2dMesh; }
    }

    /// <summary>
    /// Rebuilds listCheckPoint with the same point math as IsCheckUnderCol but casts no ray. tk2d
    /// parts get one point per vertex of the first MeshCollider found on a grandchild; other parts
    /// get the arrayEditRayPoint positions or the four corners of their BoxCollider, raised by
    /// RAY_START_Y. If a tk2d part has no such collider, the previous list is left untouched.
    /// </summary>
    public void CreateCheckPoint()
    {
        // tk2meshだったら
        if (isTk2dMesh)
        {
            MeshCollider col = null;
            // Searches only children of children and stops at the first MeshCollider; the part's
            // own components and deeper descendants are not looked at.
            foreach (Transform anHelf in transform)
            {
                foreach (Transform anChild in anHelf)
                {
                    col = anChild.GetComponent<MeshCollider>();
                    if (col != null)
                    {
                        break;
                    }
                }
                if (col != null)
                {
                    break;
                }
            }
            if (col != null)
            {
                Vector3 offset = OFFSET_TK2D_MESH;
                // Every axis uses localScale.x, so the tk2d footprint scales uniformly: at scale 2
                // each offset component becomes 2.02.
                offset.Scale(new Vector3(transform.localScale.x, transform.localScale.x, transform.localScale.x));
                Vector3[] localvertices = col.sharedMesh.vertices;
                listCheckPoint.Clear();
                // 3次元に直す
                for (int i = 0; i < localvertices.Length; ++i)
                {
                    // The mesh lies in its local XY plane, so vertex y becomes world z and the
                    // height is dropped.
                    Vector3 checkPos = new Vector3(localvertices[i].x, 0.0F, localvertices[i].y);

                    // モデルの一部なので微妙に意図した方向にいかないので調整
                    checkPos = Quaternion.Euler(transform.localEulerAngles) * checkPos;
                    checkPos.Scale(offset);
                    

                    // Points end up 0.49 above the part's origin: 0.5 here minus the 0.01
                    // adjustment below.
                    Vector3 drawPoint = transform.position + new Vector3(checkPos.x, 0.5F, checkPos.z);

                    // メッシュに対して下にあたらないのでオフセット調整
                    drawPoint.y -= 0.01F;

                    listCheckPoint.Add( drawPoint );
                }
            }
        }
        else
        {
            // Non-tk2d parts need a BoxCollider on their own GameObject; its size and center
            // define the default footprint.
            BoxCollider col = GetComponent<BoxCollider>();
            Vector3 eulerAngles = transform.localEulerAngles;
            // Rotating the size and halving its absolute values gives half-extents on the world
            // axes. For size (2,1,4) at y = 90 degrees the rotation yields (4,1,-2), so halfSize
            // is (2,0.5,1); after the 1.01 offset at scale 1 the corners lie 2.02 and 1.01 from
            // the centre in x and z.
            Vector3 halfSize = Quaternion.Euler(eulerAngles.x, transform.localEulerAngles.y, transform.localEulerAngles.z) * col.size;
            halfSize = new Vector3(Mathf.Abs(halfSize.x) / 2.0F, Mathf.Abs(halfSize.y) / 2.0F, Mathf.Abs(halfSize.z) / 2.0F);

            listCheckPoint.Clear();

            Vector3 offset = OFFSET_TK2D_MESH;
            // Unlike the tk2d branch, y uses localScale.y; only the x and z of the result feed the
            // check points.
            offset.Scale(new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.x));

            if (arrayEditRayPoint.Length > 0)
            {
                for (int i = 0; i < arrayEditRayPoint.Length; ++i)
                {

                    // Only local x and z survive into the point; the height always comes from
                    // RAY_START_Y.
                    Vector3 checkPos = new Vector3(arrayEditRayPoint[i].localPosition.x, arrayEditRayPoint[i].localPosition.y, arrayEditRayPoint[i].localPosition.z);

                    // モデルの一部なので微妙に意図した方向にいかないので調整
                    checkPos = Quaternion.Euler(transform.localEulerAngles) * checkPos;
                    checkPos.Scale(offset);

                    listCheckPoint.Add(
                        new Vector3(
                            transform.position.x + checkPos.x,
                            transform.position.y + RAY_START_Y,
                            transform.position.z + checkPos.z
                        )
                    );
                }
            }
            // 座標指定がなかったら通常通り
            else
            {
                // Corners are added in the order (-x,-z), (-x,+z), (+x,-z), (+x,+z) around the
                // collider centre.
                halfSize.Scale(offset);

                listCheckPoint.Add(
                    new Vector3(
                        transform.position.x + col.center.x - halfSize.x,
                        transform.position.y + RAY_START_Y,
                        transform.position.z + col.center.z - halfSize.z
                    )    
                );
                listCheckPoint.Add(
                    new Vector3(
                        transform.position.x + col.center.x - halfSize.x,
                        transform.position.y + RAY_START_Y,
                        transform.position.z + col.center.z + halfSize.z
                    )
                );
                listCheckPoint.Add(
                    new Vector3(
                        transform.position.x + col.center.x + halfSize.x,
                        transform.position.y + RAY_START_Y,
                        transform.position.z + col.center.z - halfSize.z
                    )
                );
                listCheckPoint.Add(
                    new Vector3(
                        transform.position.x + col.center.x + halfSize.x,
                        transform.position.y + RAY_START_Y,
                        transform.position.z + col.center.z + halfSize.z
                    )
                );
            }
        }
    }

    /// <summary>
    /// Recomputes the check points and casts rays down from them, returning true as soon as one
    /// rule accepts a hit and false otherwise. tk2d parts only have rules for the UNDER layer, and
    /// non-tk2d parts only for BOTTOM, CENTER and TOP, so every other combination returns false.
    /// _isOtherCall only matters for a CARPET on the TOP layer, where true blocks acceptance
    /// through the carpet rule.
    /// </summary>
    public bool IsCheckUnderCol(bool _isOtherCall = false)
    {
        // tk2dmeshであれば
        if (isTk2dMesh)
        {
            MeshCollider col = null;
            foreach (Transform anHelf in transform)
            {
                foreach (Transform anChild in anHelf)
                {
                    col = anChild.GetComponent<MeshCollider>();
                    if (col != null)
                    {
                        break;
                    }
                }
                if (col != null)
                {
                    break;
                }
            }
            if (col != null)
            {
                GameObject firstHitObj = null;
                Vector3 offset = OFFSET_TK2D_MESH;
                offset.Scale(new Vector3(transform.localScale.x, transform.localScale.x, transform.localScale.x));
                Transform parent = transform.parent;
                // The part is moved under the object found by name for the duration of the check;
                // if no active object has that name, Find returns null and this line throws. The
                // saved parent is put back before every return.
                transform.parent = GameObject.Find("OperationObject").transform;
                // Disabling the mesh collider keeps the rays from hitting the part itself; every
                // exit of this branch re-enables it.
                col.enabled = false;

                Vector3[] localvertices = col.sharedMesh.vertices;

                listCheckPoint.Clear();
                // 3次元に直す
                for (int i = 0; i < localvertices.Length; ++i)
                {
                    Vector3 checkPos = new Vector3(localvertices[i].x, 0.0F, localvertices[i].y);
                    // モデルの一部なので微妙に意図した方向にいかないので調整
                    checkPos = Quaternion.Euler(transform.localEulerAngles) * checkPos;
                    checkPos.Scale(offset);

                    Vector3 drawPoint = transform.position + new Vector3(checkPos.x, 0.5F, checkPos.z);

                    // メッシュに対して下にあたらないのでオフセット調整
                    drawPoint.y -= 0.01F;

                    listCheckPoint.Add(drawPoint);

                    Ray ray = new Ray(drawPoint, Vector3.down);

                    // もしオブジェがあたったら
                    List<RaycastHit> rayHits = new List<RaycastHit>();
                    // RaycastAll returns hits in no guaranteed order, so they are copied and
                    // sorted nearest first for the walk below.
                    RaycastHit[] hits = Physics.RaycastAll(ray, Mathf.Infinity);
                    foreach(RaycastHit anHit in hits)
                    {
                        rayHits.Add(anHit);
                    }
                    rayHits.Sort(CompareByDistance);

                    if (0 < rayHits.Count)
                    {
                        switch (placeLayer)
                        {
                            case PlaceLayer.BOTTOM:
                                break;

                            // UNDER walks the hits nearest first. Floor or DropCheck, a part on
                            // the same layer, or, while placing a DESK, any non-carpet part
                            // accepts at once; a BLOCK ends the walk for this point.
                            case PlaceLayer.UNDER:
                                // isBlankHit resets for every point while firstHitObj persists
                                // across points, so a block counts only when it is the first block
                                // met overall or that same block again.
                                bool isBlankHit = false;
                                for (int j = 0; j < rayHits.Count; ++j)
                                {
                                    // 自分と判定
                                    if (0 == string.Compare(rayHits[j].transform.name, "DropCheck")
                                        || 0 == string.Compare(rayHits[j].transform.name, "FloorCollider"))
                                    {
                                        transform.parent = parent;
                                        col.enabled = true;
                                        return true;
                                    }

                                    // 例外があったときはブロックの中から判定
                                    Transform objParent = rayHits[j].transform;
                                    // Climbs to the ancestor whose parent is EditObject, the
                                    // placed part owning the hit collider; reaching the root
                                    // instead means the hit is no placed part, and the next hit is
                                    // tried.
                                    while (null != objParent.parent && 0 != string.Compare(objParent.parent.name, "EditObject"))
                                    {
                                        objParent = objParent.parent;
                                    }

                                    if (null == objParent.parent)
                                    {
                                        continue;
                                    }

                                    // Placed parts are named with their integer kind; int.Parse
                                    // throws if the name is not a number.
                                    int hitObjIdx = int.Parse(objParent.name);

                                    // The owning part must carry an EditPartsDrawer, otherwise
                                    // reading its layer throws.
                                    PlaceLayer hitObjLayer = (objParent.transform.GetComponent<EditPartsDrawer>().CurrentLayer);
                                    // 同じレイヤーだった場合
                                    if (hitObjLayer == CurrentLayer)
                                    {
                                        transform.parent = parent;
                                        col.enabled = true;
                                        return true;
                                    }

                                    // ブロックだったら
                                    if (hitObjIdx == (int)CourseEditData.Kind.BLOCK)
                                    {
                                        if (firstHitObj == null)
                                        {
                                            firstHitObj = objParent.gameObject;
                                            isBlankHit = true;
                                        }
                                        else if (firstHitObj.Equals(objParent.gameObject))
                                        {
                                            isBlankHit = true;
                                        }
                                        // Leaving the hit loop here means surfaces below a block
                                        // are never examined for this point.
                                        break;
                                    }

                                    // 机を配置中の場合
                                    if (int.Parse(transform.name) == (int)CourseEditData.Kind.DESK
                                        && hitObjIdx != (int)CourseEditData.Kind.CARPET)
                                    {
                                        transform.parent = parent;
                                        col.enabled = true;
                                        return true;
                                    }
                                }

                                // ブロックが一度もあたっていなければ設置可能
                                if (!isBlankHit)
                                {
                                    // Reached when no hit at this point was a qualifying block.
                                    // Hits that matched no rule, such as a non-block part on
                                    // another layer, also end here, so a single such point
                                    // accepts.
                                    transform.parent = parent;
                                    col.enabled = true;
                                    return true;
                                }
                                break;

                            case PlaceLayer.CENTER:
                                break;

                            case PlaceLayer.TOP:
                                break;

                            default:
                                break;
                        }
                    }
                }
                // No point accepted: restore the parent and collider, then fall through to return
                // false.
                transform.parent = parent;
                col.enabled = true;
            }
        }
        else
        {
            // The points built below match CreateCheckPoint's non-tk2d branch and go into
            // listCheckPoint, which OnDrawGizmos shows.
            BoxCollider col = GetComponent<BoxCollider>();
            Vector3 eulerAngles = transform.localEulerAngles;
            Vector3 halfSize = Quaternion.Euler(eulerAngles.x, transform.localEulerAngles.y, transform.localEulerAngles.z) * col.size;
            halfSize = new Vector3(Mathf.Abs(halfSize.x) / 2.0F, Mathf.Abs(halfSize.y) / 2.0F, Mathf.Abs(halfSize.z) / 2.0F);

            Transform parent = transform.parent;
            transform.parent = GameObject.Find("OperationObject").transform;

            listCheckPoint.Clear();

            Vector3 offset = OFFSET_TK2D_MESH;
            offset.Scale(new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.x));

            // 起動チェックする点を配列から取得
            if (arrayEditRayPoint.Length > 0)
            {
                for (int i = 0; i < arrayEditRayPoint.Length; ++i)
                {

                    Vector3 checkPos = new Vector3(arrayEditRayPoint[i].localPosition.x, arrayEditRayPoint[i].localPosition.y, arrayEditRayPoint[i].localPosition.z);

                    // モデルの一部なので微妙に意図した方向にいかないので調整
                    checkPos = Quaternion.Euler(transform.localEulerAngles) * checkPos;
                    checkPos.Scale(offset);

                    listCheckPoint.Add(
                        new Vector3(
                            transform.position.x + checkPos.x,
                            transform.position.y + RAY_START_Y,
                            transform.position.z + checkPos.z
                        )
                    );
                }
            }
            // 座標指定がなかったら通常通り
            else
            {
                halfSize.Scale(offset);

                listCheckPoint.Add(
                    new Vector3(
                        transform.position.x + col.center.x - halfSize.x,
                        transform.position.y + RAY_START_Y,
                        transform.position.z + col.center.z - halfSize.z
                    )    
                );
                listCheckPoint.Add(
                    new Vector3(
                        transform.position.x + col.center.x - halfSize.x,
                        transform.position.y + RAY_START_Y,
                        transform.position.z + col.center.z + halfSize.z
                    )
                );
                listCheckPoint.Add(
                    new Vector3(
                        transform.position.x + col.center.x + halfSize.x,
                        transform.position.y + RAY_START_Y,
                        transform.position.z + col.center.z - halfSize.z
                    )
                );
                listCheckPoint.Add(
                    new Vector3(
                        transform.position.x + col.center.x + halfSize.x,
                        transform.position.y + RAY_START_Y,
                        transform.position.z + col.center.z + halfSize.z
                    )
                );
            }

            // 描画時に無効にしているメッシュを無効化
            foreach (MeshCollider anCol in arrayHideMeshs)
            {
                anCol.enabled = false;
            }

            // 描画時に無効にしているコライダーを無効化
            foreach (BoxCollider anCol in arrayHideBoxCol)
            {
                anCol.enabled = false;
            }

            // 置けるかの判定
            bool isPlace = false;
            int checkCount = 0;
            // Scene edit colliders stay off during the casts and are switched back on at both
            // exits below.
            scene.SetEditColList(false);
            // The placed part's kind comes from its own name, which must parse as an integer.
            int placeObjIdx = int.Parse(transform.name);
            for (int i = 0; i < listCheckPoint.Count; ++i)
            {
                Ray ray = new Ray(listCheckPoint[i], Vector3.down);
                RaycastHit hitObj;
                // Unlike the tk2d branch, only the nearest hit per point is examined.
                if (Physics.Raycast(ray, out hitObj, Mathf.Infinity))
                {
                    switch (placeLayer)
                    {
                        // ブロックならば無条件にあたらな可のみ
                        case PlaceLayer.BOTTOM:
                            // BOTTOM accepts only when the nearest hit belongs to another placed
                            // part whose layer is also BOTTOM; floor, DropCheck and this part
                            // itself never accept.
                            if (0 != string.Compare(hitObj.transform.name, "DropCheck")
                                && 0 != string.Compare(hitObj.transform.name, "FloorCollider"))
                            {
                                if (gameObject.GetInstanceID() != hitObj.transform.gameObject.GetInstanceID())
                                {
                                    Transform objParent = hitObj.transform;
                                    while (null != objParent.parent && 0 != string.Compare(objParent.parent.name, "EditObject"))
                                    {
                                        objParent = objParent.parent;
                                    }
                                    if (null == objParent.parent)
                                    {
                                        // This continue applies to the outer point loop and skips
                                        // the isPlace test for this point.
                                        continue;
                                    }
                                        
                                    PlaceLayer hitObjLayer = (objParent.transform.GetComponent<EditPartsDrawer>().CurrentLayer);
                                    // ブロックだったらOK
                                    if (hitObjLayer == PlaceLayer.BOTTOM)
                                    {
                                        isPlace = true;
                                    }
                                }
                            }
                            break;

                        case PlaceLayer.CENTER:
                            // CENTER accepts at once on a desk, or on a part of the same layer,
                            // under any point. Otherwise checkCount, shared across points, counts
                            // points landing on DropCheck or on a non-block part, and every point
                            // must be counted; with four points, two DropCheck hits and two
                            // other-layer non-block hits reach 4 on the last point.
                            bool isDropCheckHit = false;
                            if (0 == string.Compare(hitObj.transform.name, "DropCheck"))
                            {
                                isDropCheckHit = true;
                                ++checkCount;
                            }

                            // 重なっているのが机のみだったら
                            if (checkCount >= listCheckPoint.Count)
                            {
                                isPlace = true;
                            }
                            else
                            {
                                Transform objParent = hitObj.transform;
                                while (null != objParent.parent && 0 != string.Compare(objParent.parent.name, "EditObject"))
                                {
                                    objParent = objParent.parent;
                                }
                                if (null == objParent.parent)
                                {
                                    continue;
                                }
                                int hitObjIdx = int.Parse(objParent.name);
                                // 机だったら
                                if (hitObjIdx == (int)CourseEditData.Kind.DESK)
                                {
                                    isPlace = true;
                                }

                                // 同じレイヤーだったら置けるように
                                PlaceLayer hitObjLayer = (objParent.transform.GetComponent<EditPartsDrawer>().CurrentLayer);
                                if (hitObjLayer == CurrentLayer)
                                {
                                    isPlace = true;
                                }

                                // 机の距離判定
                                if (!isDropCheckHit && hitObjIdx != (int)CourseEditData.Kind.BLOCK)
                                {
                                    // DropCheck hits were already counted above, so this skip
                                    // keeps one point from adding two.
                                    ++checkCount;

                                    // 重なっているのが机のみだったら
                                    if (checkCount >= listCheckPoint.Count)
                                    {
                                        isPlace = true;
                                    }
                                }
                            }
                            break;

                        case PlaceLayer.UNDER:
                            break;

                        case PlaceLayer.TOP:
                            
                            // For TOP, placing a BOOK accepts outright when any point lands on
                            // DropCheck, since checkCount jumps to the full count; other kinds
                            // need every point on DropCheck.
                            if (placeObjIdx == (int)CourseEditData.Kind.BOOK)
                            {
                                // トップ以外を配置中ならカウント増やさない
                                if (0 == string.Compare(hitObj.transform.name, "DropCheck"))
                                {
                                    // チェック済み
                                    checkCount = listCheckPoint.Count;
                                }
                            }
                            else
                            {
                                
                                if(0 == string.Compare(hitObj.transform.name, "DropCheck"))
                                {
                                    ++checkCount;
                                }
                            }

                            // トップは机以外にはおけないので机のみにあたったら
                            if (checkCount >= listCheckPoint.Count)
                            {
                                isPlace = true;
                            }
                            else
                            {
                                // Any hit object whose name contains Cup accepts before the owner
                                // lookup.
                                if (hitObj.transform.name.Contains("Cup"))
                                {
                                    isPlace = true;
                                }
                                else
                                {
                                    // ブロックにあたったらおけないように
                                    Transform objParent = hitObj.transform;
                                    while (null != objParent.parent && 0 != string.Compare(objParent.parent.name, "EditObject"))
                                    {
                                        objParent = objParent.parent;
                                    }
                                    if (null == objParent.parent)
                                    {
                                        continue;
                                    }

                                    int hitObjIdx = int.Parse(objParent.name);

                                    // CARPET accepts any non-desk part unless _isOtherCall is set.
                                    // BOOK accepts any non-block part. Other kinds accept a desk
                                    // or a non-block part on a layer at least their own.
                                    if (placeObjIdx == (int)CourseEditData.Kind.CARPET)
                                    {
                                        if (hitObjIdx != (int)CourseEditData.Kind.DESK
                                            && !_isOtherCall)
                                        {
                                            isPlace = true;
                                        }
                                    }
                                    else if (placeObjIdx == (int)CourseEditData.Kind.BOOK)
                                    {
                                        if (hitObjIdx != (int)CourseEditData.Kind.BLOCK)
                                        {
                                            isPlace = true;
                                        }
                                    }
                                    else
                                    {
                                        PlaceLayer hitObjLayer = (objParent.transform.GetComponent<EditPartsDrawer>().CurrentLayer);
                                        
                                        // && binds tighter than ||, so a DESK hit accepts
                                        // regardless of layer; with CurrentLayer TOP here, the
                                        // first operand needs a TOP part that is not a block.
                                        if (hitObjLayer >= CurrentLayer && hitObjIdx != (int)CourseEditData.Kind.BLOCK
                                            || hitObjIdx == (int)CourseEditData.Kind.DESK)
                                        {
                                            isPlace = true;
                                        }
                                    }
                                }
                            }
                            break;
                    }
                    // ブロックか机上にしか配置しないか、上階層でおけないようにするため
                    if (isPlace)
                    {
                        // Accepted: undo the reparenting and collider changes before returning
                        // true.
                        transform.parent = parent;

                        // 描画時に無効にしているコライダーを有効化
                        foreach (MeshCollider anCol in arrayHideMeshs)
                        {
                            anCol.enabled = true;
                        }

                        // 描画時に無効にしているコライダーを有効化
                        foreach (BoxCollider anCol in arrayHideBoxCol)
                        {
                            anCol.enabled = true;
                        }

                        scene.SetEditColList(true);
                        return true;
                    }
                }
            }
            // No point accepted: same restoration as the success path, then false.
            transform.parent = parent;

            // 描画時に無効にしているメッシュを有効化
            foreach (MeshCollider anCol in arrayHideMeshs)
            {
                anCol.enabled = true;
            }

            // 描画時に無効にしているコライダーを有効化
            foreach (BoxCollider anCol in arrayHideBoxCol)
            {
                anCol.enabled = true;
            }

            scene.SetEditColList(true);
        }

        return false;
    }

    /// <summary>
    /// Returns the focus preview's half-extents on world x and z, with y always 0. It bounds the
    /// local positions of the preview's direct children, with the origin always included because
    /// the bounds start at zero. Local y is treated as depth. The part's scale and the combined y
    /// rotation of preview and part are applied, then absolute values are taken.
    /// </summary>
    public Vector3 GetFocusSize()
    {
        float right = 0.0F;
        float left = 0.0F;
        float up = 0.0F;
        float down = 0.0F;

        foreach(Transform anTrans in previewFocus.transform)
        {
            if (right < anTrans.localPosition.x)
            {
                right = anTrans.localPosition.x;
            }
            if (left > anTrans.localPosition.x)
            {
                left = anTrans.localPosition.x;
            }
            if (up < anTrans.localPosition.y)
            {
                up = anTrans.localPosition.y;
            }
            if (down > anTrans.localPosition.y)
            {
                down = anTrans.localPosition.y;
            }
        }
        
        // Example: children at x -1 and 3 and at y -2 and 2 give (2,0,2).
        Vector3 size = new Vector3( (Mathf.Abs(right) + Mathf.Abs(left))/2.0F, 0.0F, (Mathf.Abs(up) + Mathf.Abs(down))/2.0F);
        size.Scale( transform.localScale );

        // With localScale (2,1,1) the size is (4,0,2); a 90 degree turn gives (2,0,-4), and the
        // absolute values below make it (2,0,4), swapping the extents.
        size = Quaternion.Euler(new Vector3( 0.0F, previewFocus.transform.localEulerAngles.y + transform.localEulerAngles.y, 0.0F)) * size;

        size = new Vector3( Mathf.Abs(size.x), Mathf.Abs(size.y), Mathf.Abs(size.z) );

        return size;
    }

    /// <summary>
    /// 状態を設定
    /// </summary>
    /// <param name="_state">State.</param>
    public void SetState(State _state)
    {
        // The trigger overlap overrides the requested state, so an overlapping part shows red
        // whatever the caller asked.
        state = _state;

        if (isColTrigger)
        {
            state = State.PLACE_INPOSSIBLE;
        }
        switch(state)
        {
            case State.PLACE_POSSIBLE:
                matFocus.color = Color.yellow;
                break;
            case State.PLACE_INPOSSIBLE:
                matFocus.color = Color.red;
                break;
        }
    }

    /// <summary>
    /// 編集で使ったデータの消去
    /// </summary>
    public void RemoveEditSetting()
    {
        // Destroy takes effect at the end of the frame, so these components still exist for the
        // rest of the current one.
        if (boxEditCol != null)
        {
            Destroy(boxEditCol);
        }
        Rigidbody rigid = GetComponent<Rigidbody>();
        if (rigid)
        {
            Destroy(rigid);
        }
        BoxCollider col = GetComponent<BoxCollider>();
        if (col)
        {
            col.isTrigger = false;
        }
        SetFocus(false);
    }

    /// <summary>
    /// 描画したオブジェクトの編集用設定
    /// </summary>
    public void SetEdit()
    {
        // 位置の固定化
        Rigidbody rigit = gameObject.GetComponent<Rigidbody>();

        // ブロックのように複数当たっている場合があるので、その場合は子コライダー受け取る
        if (rigit == null)
        {
            // Only the first Rigidbody found is handled; any others in the children remain.
            rigit = gameObject.GetComponentInChildren<Rigidbody>();
        }

        if (rigit != null)
        {
            // Made kinematic so the body stops responding to physics until the deferred Destroy
            // removes it.
            rigit.isKinematic = true;
            Destroy(rigit);
        }

        for (int i = 0; i < arrayHideRenderer.Length; ++i)
        {
            arrayHideRenderer[i].enabled = false;
        }
        for (int i = 0; i < arrayHideCol.Length; ++i)
        {
            arrayHideCol[i].enabled = false;
        }
    }

    /// <summary>
    /// 編集用コライダーの設定
    /// </summary>
    /// <param name="_isEnbale"></param>
    public void SetEditCol(bool _isEnbale)
    {
        // BOTTOM parts keep boxEditCol in whatever state it already has.
        if (boxEditCol != null && placeLayer != PlaceLayer.BOTTOM)
        {
            boxEditCol.enabled = _isEnbale;
        }
    }

    /// <summary>
    /// オブジェクトのコライダー設定
    /// </summary>
    /// <param name="_isEnable"></param>
    public void SetObjCol(bool _isEnable)
    {
        // Colliders on any object with the same name as this part, the part itself included, are
        // skipped.
        BoxCollider[] cols = gameObject.GetComponentsInChildren<BoxCollider>();
        for (int i = 0; i < cols.Length; ++i)
        {
            if (0 == string.Compare(cols[i].name, gameObject.name))
            {
                continue;
            }
            cols[i].enabled = _isEnable;
        }
        // Runs after the loop, so arrayHideCol stays disabled even when _isEnable is true.
        for (int i = 0; i < arrayHideCol.Length; ++i)
        {
            arrayHideCol[i].enabled = false;
        }

    }

    /// <summary>
    /// フォーカス設定
    /// </summary>
    /// <param name="_isEnable">フォーカスをオンにするか</param>
    public void SetFocus(bool _isEnable)
    {
        // Clearing the flag on each call keeps an earlier overlap from forcing the next SetState
        // to red.
        isColTrigger = false;
        previewFocus.SetActive(_isEnable);

        // tk2dだったらポートメッシュの描画順位を調整
        if (isTk2dMesh)
        {
            // Renderers whose name contains Quad keep their render queue.
            MeshRenderer[] meshes = GetComponentsInChildren<MeshRenderer>();
            // portメッシュの名前を調べる
            // シャンデリアはportQuadが多いので例外処置
            foreach(MeshRenderer anMeshRend in meshes)
            {
                if (!anMeshRend.name.Contains("Quad"))
                {
                    // The render queue shifts by one relative to its current value, up on show and
                    // down on hide, so calls must alternate to return to the starting queue.
                    // Reading material gives each renderer its own material instance, leaving
                    // others unaffected.
                    anMeshRend.material.renderQueue += (!_isEnable) ? -1 : 1;
                }
            }
        }
    }

	
	void Awake()
    {
        // Must run before CreateCheckPoint or IsCheckUnderCol, which both use this list.
        listCheckPoint = new List<Vector3>();

        state = State.PLACE_INPOSSIBLE;
        // Takes the first Renderer on the preview object or its children; previewFocus must be
        // assigned and have one.
        matFocus = previewFocus.GetComponentInChildren<Renderer>().sharedMaterial; 
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        // Points draw red, or yellow while isColTrigger is set; the null check covers calls before
        // Awake has created the list.
        if (isColTrigger)
        {
            Gizmos.color = Color.yellow;
        }
        Vector3 size = new Vector3(0.1F, 0.1F, 0.1F);
        if (listCheckPoint != null)
        {
            for (int i = 0; i < listCheckPoint.Count; ++i)
            {
                Gizmos.DrawCube(listCheckPoint[i], size);
            }
        }
    }

    /// <summary>
    /// Orders hits by ascending distance for List.Sort; equal distances compare as 0.
    /// </summary>
    private static int CompareByDistance(RaycastHit _a, RaycastHit _b)
    {
        if (_a.distance > _b.distance)
        {
            return 1;
        }
        else if (_a.distance < _b.distance)
        {
            return -1;
        }
        return 0;
    }


}
