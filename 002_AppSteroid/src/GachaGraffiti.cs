/*
 * Lays out up to three graffiti sprites in the gacha scene. SetGrafifiti tints every sprite by
 * GachaLight's night flag, then picks one random SettingTable row. For each of the three slots it
 * either drops the sprite to local y -100 or places, turns and reskins it from that row.
 * GachaLight.SetLight should run first, since CheckNight only reports what SetLight last recorded.
 */
using UnityEngine;

public class GachaGraffiti : MonoBehaviour {
    /// <summary>
    /// Needs at least three sprites, as slots 0 to 2 are indexed directly; any extra entries are
    /// only tinted.
    /// </summary>
    [SerializeField]
    private tk2dSprite[] graffitiList;

    /// <summary>
    /// One layout row: for each of three slots, a sprite number, a local position and a y angle in
    /// degrees; a negative number leaves that slot empty.
    /// </summary>
    public struct SETTING {
        //落書き0
        public int index_0;
        public Vector3 vec_0;
        public float rotate_0;

        //落書き1
        public int index_1;
        public Vector3 vec_1;
        public float rotate_1;

        //落書き2
        public int index_2;
        public Vector3 vec_2;
        public float rotate_2;

        public SETTING(int index_0,Vector3 vec_0,float rotate_0,int index_1,Vector3 vec_1,float rotate_1,int index_2,Vector3 vec_2,float rotate_2) {
            this.index_0 = index_0;
            this.vec_0 = vec_0;
            this.rotate_0 = rotate_0;

            this.index_1 = index_1;
            this.vec_1 = vec_1;
            this.rotate_1 = rotate_1;

            this.index_2 = index_2;
            this.vec_2 = vec_2;
            this.rotate_2 = rotate_2;
        }
    }

    [SerializeField]
    private GachaLight gachaLight;

    /// <summary>
    /// Row 1, for example, fills slots 0 and 1 with graffiti_9 and graffiti_12 and empties slot 2
    /// through its -1.
    /// </summary>
    public static SETTING[] SettingTable = {

        new SETTING(0,new Vector3(-2.2f,0.0f,1.0f),0.0f,11,new Vector3(1.4f,0.0f,0.0f),140.0f,4,new Vector3(-1.3f,0.0f,-1.1f),63.0f),
        new SETTING(9,new Vector3(-1.62f,0.0f,0.0f),-30.0f,12,new Vector3(2.2f,0.0f,1.4f),140.0f,-1,new Vector3(0.0f,0.0f,0.0f),0.0f),
        new SETTING(1,new Vector3(-2.3f,0.0f,1.2f),25.0f,3,new Vector3(-0.2f,0.0f,-1.0f),140.0f,6,new Vector3(2.5f,0.0f,1.12f),60.0f),
        new SETTING(8,new Vector3(2.0f,0.0f,-0.5f),0.0f,13,new Vector3(-1.4f,0.0f,0.8f),0.0f,-1,new Vector3(0.0f,0.0f,0.0f),0.0f),
        new SETTING(10,new Vector3(2.0f,0.0f,-1.2f),-60.0f,7,new Vector3(0.2f,0.0f,0.8f),0.0f,-1,new Vector3(0.0f,0.0f,0.0f),0.0f),
        new SETTING(5,new Vector3(-1.5f,0.0f,-0.6f),55.0f,2,new Vector3(1.9f,0.0f,0.8f),0.0f,-1,new Vector3(0.0f,0.0f,0.0f),0.0f),
        new SETTING(11,new Vector3(-1.5f,0.0f,1.0f),55.0f,6,new Vector3(1.9f,0.0f,1.4f),0.0f,3,new Vector3(-0.8f,0.0f,-1.3f),-25.0f),
    };

    // Use this for initialization
    void Start () {}
	
    public void SetGrafifiti() {
        for(int i = 0;i<graffitiList.Length;i++) {
            // Night gives a 50% grey tint; every other period gives full white.
            if(!gachaLight.CheckNight()) {
                graffitiList[i].color = new Color(1.0f,1.0f,1.0f);
            } else {
                graffitiList[i].color = new Color(0.5f,0.5f,0.5f);
            }
        }

        // The int overload of Random.Range excludes the upper bound, so rand is always a valid row
        // from 0 to Length - 1.
        int rand = Random.Range(0 , SettingTable.Length);

        if(SettingTable[rand].index_0 < 0) {
            // An empty slot is moved down rather than disabled, so it keeps its previous sprite
            // and angle.
            graffitiList[0].transform.localPosition = new Vector3(0.0f,-100.0f,0.0f);
        } else {
            graffitiList[0].transform.localPosition = SettingTable[rand].vec_0;
            // x 90 lays the sprite flat; the table angle turns it about world y.
            graffitiList[0].transform.eulerAngles = new Vector3(90.0f,SettingTable[rand].rotate_0,0.0f);
            // Sprite names are built from the number, e.g. row 0, slot 1 loads graffiti_11.
            graffitiList[0].SetSprite("graffiti_" + SettingTable[rand].index_0);
        }

        if(SettingTable[rand].index_1 < 0) {
            graffitiList[1].transform.localPosition = new Vector3(0.0f,-100.0f,0.0f);
        } else {
            graffitiList[1].transform.localPosition = SettingTable[rand].vec_1;
            graffitiList[1].transform.eulerAngles = new Vector3(90.0f,SettingTable[rand].rotate_1,0.0f);
            graffitiList[1].SetSprite("graffiti_" + SettingTable[rand].index_1);
        }

        if(SettingTable[rand].index_2 < 0) {
            graffitiList[2].transform.localPosition = new Vector3(0.0f,-100.0f,0.0f);
        } else {
            graffitiList[2].transform.localPosition = SettingTable[rand].vec_2;
            graffitiList[2].transform.eulerAngles = new Vector3(90.0f,SettingTable[rand].rotate_2,0.0f);
            graffitiList[2].SetSprite("graffiti_" + SettingTable[rand].index_2);
        }
    }


}
