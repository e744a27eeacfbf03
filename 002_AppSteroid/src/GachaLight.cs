/*
 * Turns on one of four light objects from the device clock's hour, or from debugHour when debugFlg
 * is set, and records which period it chose. The Check methods return these records to other
 * scripts, such as GachaGraffiti's night tint.
 */
using UnityEngine;

public class GachaLight : MonoBehaviour {

    public bool debugFlg;
    public int debugHour;

    public GameObject morningLight;
    public GameObject noonLight;
    public GameObject eveningLight;
    public GameObject nightLight;

    private bool morningFlg;
    private bool noonFlg;
    private bool eveningFlg;
    private bool nightFlg;

    public void SetLight() {
        // Hours run 0 to 23; 5-10 is morning, 11-15 noon, 16-18 evening and all the rest night, so
        // 19 or 3 both light the night object.
        float hour = System.DateTime.Now.Hour;

        if(debugFlg) {
            hour = debugHour;
        }

        if(hour >= 5 && hour < 11) {
            morningLight.SetActive(true);
            noonLight.SetActive(false);
            eveningLight.SetActive(false);
            nightLight.SetActive(false);
            // Each call sets one flag and clears none, so flags set by earlier calls stay true.
            morningFlg = true;
        } else if(hour >= 11 && hour < 16) {
            morningLight.SetActive(false);
            noonLight.SetActive(true);
            eveningLight.SetActive(false);
            noonFlg = true;
            nightLight.SetActive(false);
        } else if(hour >= 16 && hour < 19) {
            morningLight.SetActive(false);
            noonLight.SetActive(false);
            eveningLight.SetActive(true);
            nightLight.SetActive(false);
            eveningFlg = true;
        } else {
            morningLight.SetActive(false);
            noonLight.SetActive(false);
            eveningLight.SetActive(false);
            nightLight.SetActive(true);
            nightFlg = true;
        }

    }

    public bool CheckMorning() {
        return morningFlg;
    }

    public bool CheckNoon() {
        return noonFlg;
    }

    public bool CheckEvening() {
        return eveningFlg;
    }

    public bool CheckNight() {
        return nightFlg;
    }

}
