/*
 * Moves along its up axis by speed each physics step and destroys itself after four seconds.
 */
using UnityEngine;

public class GachaEraserEffect : MonoBehaviour {
    public float speed;

    private float time = 4.0f;

    void FixedUpdate() {
        time -= Time.deltaTime;
        if(time<0.0f) {
            Destroy(this.gameObject);
        }

        transform.position += (transform.up * speed);
    }

}
