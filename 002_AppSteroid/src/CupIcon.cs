/*
 * Shows an indicator for the cup when the cup's screen position is off-screen, and hides it
 * otherwise. The indicator aims from the ball, or from the screen centre when the ball is also
 * off-screen, and eases toward a point near the screen edge along that line. UpdataPos and
 * CheckScreenOut share the static CalcManager.mCalcVector3 as scratch space.
 */
using UnityEngine;

public class CupIcon : MonoBehaviour
{
    [SerializeField]
    [Header("カップアイコン")]
    private Transform cupIcon = null;
    [Header("矢印")]
    [SerializeField]
    private Transform arrow = null;

    private Vector3 cupIconPos;
    private Vector3 cupIconDir;
    private float dirOfCup;

    /// <summary>
    /// Fraction of the remaining gap covered per call, so the icon closes 10% of its distance on
    /// each update.
    /// </summary>
    private float COMPLIANCE_SPEED = 0.1f;

    public void UpdataPos(Vector3 _ballScreenPos, Vector3 _cupScreenPos)
    {
        if (this.CheckScreenOut(_cupScreenPos) == true)
        {
            this.cupIcon.gameObject.SetActive(true);

            if (this.CheckScreenOut(_ballScreenPos) == false)
            {
                this.dirOfCup = Mathf.Atan2(_cupScreenPos.y - _ballScreenPos.y, _cupScreenPos.x - _ballScreenPos.x);
            }
            else
            {
                this.dirOfCup = Mathf.Atan2(_cupScreenPos.y - Screen.height * 0.5f, _cupScreenPos.x - Screen.width * 0.5f);
            }

            this.cupIconDir.x = Mathf.Cos(this.dirOfCup);
            this.cupIconDir.y = Mathf.Sin(this.dirOfCup);
            this.cupIconDir.z = 0f;

            if (this.CheckScreenOut(_ballScreenPos) == false)
            {
                this.cupIconPos = Camera.main.ScreenToWorldPoint(_ballScreenPos);
            }
            else
            {
                // The scratch vector is filled only after the CheckScreenOut calls, because each
                // of those calls overwrites it.
                CalcManager.mCalcVector3.x = Screen.width * 0.5f;
                CalcManager.mCalcVector3.y = Screen.height * 0.5f;
                CalcManager.mCalcVector3.z = 0f;

                this.cupIconPos = Camera.main.ScreenToWorldPoint(CalcManager.mCalcVector3);
            }

            // Steps one unit at a time until x reaches 20% or 80% of the native width on the side
            // it is heading, or y passes 0 or 80% of the native height. For example, angle 0 gives
            // direction (1,0), which stops at the first x at or beyond 0.8 of the width. A
            // direction whose x is exactly 0 stops after one step.
            while (true)
            {
                this.cupIconPos += this.cupIconDir;

                if (!(this.cupIconDir.x < 0f && this.cupIconPos.x > SingletonCustom<GlobalCameraManager>.Instance.GetNativeWidth() * 0.2f) &&
                    !(this.cupIconDir.x > 0f && this.cupIconPos.x < SingletonCustom<GlobalCameraManager>.Instance.GetNativeWidth() * 0.8f)) break;

                if (this.cupIconDir.y < 0f)
                {
                    if (this.cupIconPos.y > 0f) continue;
                }
                else if (this.cupIconDir.y > 0f && this.cupIconPos.y < SingletonCustom<GlobalCameraManager>.Instance.GetNativeHeight() * 0.8f) continue;

                break;
            }

            // Keeps the icon's own depth, so only x and y are eased.
            this.cupIconPos.z = this.transform.position.z;
            this.transform.Translate((this.cupIconPos - this.transform.position) * this.COMPLIANCE_SPEED);

            CalcManager.mCalcVector3.x = CalcManager.mCalcVector3.y = 0f;
            // Converts radians to degrees (57.29578 is 180/π) and adds a fixed 270 degree offset.
            CalcManager.mCalcVector3.z = this.dirOfCup * 57.29578f + 270f;
            this.arrow.transform.localRotation = Quaternion.Euler(CalcManager.mCalcVector3);
        }
        else
        {
            this.cupIcon.gameObject.SetActive(false);
        }
    }

    private bool CheckScreenOut(Vector3 _pos)
    {
        CalcManager.mCalcVector3 = Camera.main.ScreenToViewportPoint(_pos);

        // Viewport coordinates run from 0 to 1, so a point exactly on an edge counts as on-screen.
        if (CalcManager.mCalcVector3.x < -0f || CalcManager.mCalcVector3.x > 1f ||
            CalcManager.mCalcVector3.y < -0f || CalcManager.mCalcVector3.y > 1f)
        {
            return true;
        }
        else return false;
    }
}
