/*
 * Loads Scene_Main the moment this object awakes.
 */
using UnityEngine;

public class Scene_Loading : MonoBehaviour {
    private void Awake() {
        Application.LoadLevel ("Scene_Main");
    }
}
