/*
 * Spawns fireworks inside the area of a BoxCollider2D until createTime runs out. Every createRate
 * seconds it picks a color within the per-channel ranges and passes it, with a random group index,
 * to FireWorksScaleScript.FireWorksChange. It then instantiates a random FireWorks prefab at a
 * random point, parents it under FireWorksCreate and scales its particle lifetime by a random
 * factor. The color group index and the prefab index come from two separate Random.Range draws.
 */
using UnityEngine;

public class FireWorksPropertyScript : MonoBehaviour {

	// 生成する時間
	[SerializeField,Header("花火の生成する時間")]
	public float createTime = 1.0f;
	// 発生する花火
	[Header("発生する花火の種類")]
	[SerializeField]
	public GameObject[] FireWorks = new GameObject[5];
	[SerializeField,Header("花火の生成頻度")]
	public float createRate = 1.0f;
	// 花火が爆発するまでの時間
	[SerializeField,Header("花火が爆発するまでの時間")]
	public float ExplosionRangeMin = 0.8f;
	public float ExplosionRangeMax = 1.2f;

	// 赤色の色指定
	[Header("赤色の範囲")]
	[Range(0f,1f)]
	[SerializeField]
	public float redColorMin = 0.5f;
	[SerializeField]
	[Range(0f,1f)]
	public float redColorMax = 1.0f;
	// 緑色の色指定
	[Header("緑色の範囲")]
	[Range(0f,1f)]
	[SerializeField]
	public float greenColorMin = 0.5f;
	[SerializeField]
	[Range(0f,1f)]
	public float greenColorMax = 1.0f;
	// 青色の色指定
	[Header("青色の範囲")]
	[Range(0f,1f)]
	[SerializeField]
	public float blueColorMin = 0.5f;
	[SerializeField]
	[Range(0f,1f)]
	public float blueColorMax = 1.0f;

	[Header("BoxColliderで花火の出現範囲を指定できます")]
	[SerializeField]
	public string hint = string.Empty;
	public FireWorksScaleScript FireWorksScaleScript;
	public GameObject FireWorksCreate;
	// 出現範囲
	private float height, width;

	private float nowTime;
	private GameObject createObject;
	private Quaternion rotate ;
	private Vector4 startColor;

	void Start () {
		rotate.eulerAngles = new Vector3(270f,0f,0f);
		// Spawning needs nowTime to exceed createRate, so the first spawn happens on the second
		// Update, after one frame's deltaTime has been added.
		nowTime = createRate;
	}

	void Update () {
		createTime -= Time.deltaTime;
		// Once createTime reaches zero every Update returns here, so spawning stops for good.
		if (createTime <= 0.0f){
        	return;	
       	}
		// Only the box size is used, centred on transform.position. For example, size (4, 2) gives
		// x in [-2, 2] and y in [0, 2] above the object.
		width = GetComponent<BoxCollider2D>().size.x/2f;
		height = GetComponent<BoxCollider2D>().size.y;
		if (nowTime > createRate){
			startColor = new Vector4(Random.Range(redColorMin,redColorMax),Random.Range(greenColorMin,greenColorMax),Random.Range(blueColorMin,blueColorMax),1f);
			FireWorksScaleScript.FireWorksChange(Random.Range(0,FireWorks.Length),startColor);
			createObject = Instantiate(FireWorks[Random.Range(0,FireWorks.Length)],transform.position + new Vector3(Random.Range(-width,width),Random.Range(0f,height),0f),rotate) as GameObject;
			createObject.transform.parent = FireWorksCreate.transform;
			// 爆発時間を設定する（ランダム）
			createObject.GetComponent<ParticleSystem>().startLifetime *= Random.Range(ExplosionRangeMin,ExplosionRangeMax);
			createObject.SetActive(true);
			nowTime = 0f;
		}
		nowTime += Time.deltaTime;
	}
}
