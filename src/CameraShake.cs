/*
 * Shakes the camera for shakeLastTime seconds by moving it each frame along its own right, up and
 * forward axes. OnShake starts a shake only at normal time scale and only while the
 * CameraController is in follow mode, then switches the controller to its shake mode. Update runs
 * the motion and, when time runs out, restores follow mode, calls ResetPosToFollow and clears
 * offsets. The shake type chooses which axes move.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    private bool shakeing = false;
    public float shakeDepth = 0f;
    public float shakeWidth = 20f;
    public float shakeHeight = 10f;
    public float shakeLastTime = 0.5f;
    public int shakeTime = 1;
    Transform cameTrans;

    private float lastshakeTimes = -1f;    //上次晃动时间

    float speedX = 0f;
    float speedY = 0f;
    float speedZ = 0f;

    float OffsetX = 0f;
    float OffsetY = 0f;
    float OffsetZ = 0f;

    int DirX = 1;
    int DirY = 1;
    int DirZ = 1;

    int shakeType = 1;

    CameraController camera;

    void Start()
    {
        cameTrans = this.transform;
        // OnShake and Update read this controller's mode, so one must be on the same object.
        camera = this.gameObject.GetComponent<CameraController>();
    }

    //shake scraeen
    public void OnShake(int type)
    {
        // Slowed or paused time ignores shakes, and a call during a running shake neither restarts
        // it nor changes its type.
        if (Time.timeScale < 1.0f)
        {
            return;
        }

        if (camera.m_Camera_type != CameraCtrlType.Camera_Follow)
            return;

        if (!shakeing)
        {
            shakeing = true;
            lastshakeTimes = Time.time;
            shakeType = type;

            camera.m_Camera_type = CameraCtrlType.Camera_Shake;
        }
    }

    //stopshake
    public void StopShake(int type)
    {
        // Unlike the timeout path in Update, this does not restore follow mode or reset the
        // position.
        if (shakeing)
        {
            shakeing = false;
            OffsetX = 0f;
            OffsetY = 0f;
            OffsetZ = 0f;
            DirX = DirY = DirZ = 1;
        }
    }

    void Update()
    {
        if (shakeing)
        {
            if (camera.m_Camera_type != CameraCtrlType.Camera_Shake)
                return;

            float nowTime = Time.time;
            if (nowTime < lastshakeTimes + shakeLastTime)
            {
                // Each step is sized for four amplitudes per cycle; e.g. width 20, shakeTime 1,
                // shakeLastTime 0.5 and deltaTime 0.02 give 20*4*1*0.02/0.5 = 3.2 units, capped at
                // shakeWidth.
                speedX = (shakeWidth * 4f * (float)shakeTime * Time.deltaTime) / shakeLastTime;
                if (speedX > shakeWidth) speedX = shakeWidth;
                speedY = (shakeHeight * 4f * (float)shakeTime * Time.deltaTime) / shakeLastTime;
                if (speedY > shakeHeight) speedY = shakeHeight;

                speedZ = (shakeDepth * 4f * (float)shakeTime * Time.deltaTime) / shakeLastTime;
                if (speedZ > shakeDepth) speedZ = shakeDepth;

                // Type 1 moves X and Y, 2 only Y, 3 mirrored X and Y, 4 only X, 5 only depth; any
                // other value leaves all three axes moving.
                switch (shakeType)
                {
                    case 1:
                        {
                            speedZ = 0f;
                        }
                        break;
                    case 2:
                        {
                            speedX = 0f;
                            speedZ = 0f;
                        }
                        break;
                    case 3:
                        {
                            speedX = -1.0f * speedX;
                            speedZ = 0f;
                            break;
                        }
                    case 4:
                        {
                            speedY = 0f;
                            speedZ = 0f;
                            break;
                        }
                    case 5:
                        {
                            speedX = 0f;
                            speedY = 0f;
                            break;
                        }

                }

                if (shakeType == 1 || shakeType == 4)
                {
                    // Direction flips once the offset reaches plus or minus shakeWidth, so the
                    // motion swings back.
                    if (OffsetX >= shakeWidth && DirX > 0 || OffsetX <= -shakeWidth && DirX < 0)
                        DirX = -1 * DirX;
                }
                else if (shakeType == 3)
                {
                    // Type 3 negated speedX, so the offset moves against DirX and the flip tests
                    // the opposite sign.
                    if (OffsetX >= shakeWidth && DirX < 0 || OffsetX <= -shakeWidth && DirX > 0)
                        DirX = -1 * DirX;
                }
                else if (shakeType == 5)
                {
                    // Depth flips once it reaches the positive or the negative limit.
                    if (OffsetZ >= shakeDepth && DirZ > 0 || OffsetZ <= -shakeDepth && DirZ < 0)
                        DirZ = -1 * DirZ;
                }

                if (OffsetY >= shakeHeight && DirY > 0 || OffsetY <= -shakeHeight && DirY < 0)
                    DirY = -1 * DirY;

                // Offsets record total displacement only for the limit tests above.
                OffsetX += speedX * DirX;
                OffsetY += speedY * DirY;
                OffsetZ += speedZ * DirZ;

                // Only this frame's step is added to the position, so the camera oscillates
                // around the start by the offset.
                Vector3 updateNum = transform.up * (speedY * DirY) + transform.right * (speedX * DirX) + transform.forward * (speedZ * DirZ);

                cameTrans.position += updateNum;
                transform.position = cameTrans.position;
            }
            else
            {
                // When time runs out, the controller returns to follow mode and is placed back by
                // ResetPosToFollow.
                if (camera != null)
                {
                    camera.m_Camera_type = CameraCtrlType.Camera_Follow;
                    camera.ResetPosToFollow();

                    shakeing = false;

                    OffsetX = 0f;
                    OffsetY = 0f;
                    OffsetZ = 0f;

                    DirX = DirY = DirZ = 1;
                }
            }
        }
    }
}
