/*
 * On the first collision, and on the first after each Pop(true), stops the ball and throws it left
 * and upward with a random push; any other collision is ignored.
 */
using UnityEngine;

public class AccessBall : MonoBehaviour
{


    [SerializeField]
    private Rigidbody ball;

    private bool firstFlg = true;

    public void Pop(bool _back)
    {
        firstFlg = _back;
    }


    void OnCollisionEnter(Collision _collision)
    {
        if (firstFlg == false)
        {
            return;
        }

        Debug.Log("地面とぶつかった");
        ball.velocity = Vector3.zero;
        ball.AddForce(new Vector3(UnityEngine.Random.Range(-100, -200), 100, 0), ForceMode.VelocityChange);
        firstFlg = false;
    }

}
