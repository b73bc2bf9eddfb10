/*
 * When a Player-tagged collider enters the trigger, moves the CameraController's m_transChange
 * transform toward cmTrans, taking about m_FrameX, m_FrameY and m_FrameZ frames per axis. The move
 * stops on arrival or when the player leaves.
 */
using UnityEngine;

public class EnterField : MonoBehaviour
{


    public Transform cmTrans;
    public float m_FrameX;
    public float m_FrameY;
    public float m_FrameZ;

    private bool m_bChangeCamera;
    private Transform cmTransOld;
    /// <summary>
    /// Static, so every instance moves the same shared transform.
    /// </summary>
    private static Transform cmTransNow;
    private bool m_bFirstSet;
    private float m_SpeedX;
    private float m_SpeedY;
    private float m_SpeedZ;

    void Start()
    {
        m_bChangeCamera = false;
        m_bFirstSet = false;
    }

    void Update()
    {
        if (m_bChangeCamera)
        {
            CameraController cmCon = Camera.main.gameObject.GetComponent<CameraController>();
            if (m_bFirstSet)
            {
                // Old and now are the same object, so the controller's own transform is moved, not
                // a copy.
                cmTransOld = cmCon.m_transChange;
                cmTransNow = cmCon.m_transChange;
                m_bFirstSet = false;
                // Each axis distance is divided by its frame count; e.g. 10 units over 20 frames
                // moves 0.5 per frame.
                m_SpeedX = ((cmTrans.position.x - cmTransOld.position.x) / m_FrameX);
                m_SpeedY = ((cmTrans.position.y - cmTransOld.position.y) / m_FrameY);
                m_SpeedZ = ((cmTrans.position.z - cmTransOld.position.z) / m_FrameZ);
            }

            Vector3 num = Vector3.zero;
            num.x = m_SpeedX;
            num.y = m_SpeedY;
            num.z = m_SpeedZ;

            Vector3 pos = cmTransNow.position;
            pos.x = Mathf.MoveTowards(pos.x, cmTrans.position.x, Mathf.Abs(num.x));
            pos.y = Mathf.MoveTowards(pos.y, cmTrans.position.y, Mathf.Abs(num.y));
            pos.z = Mathf.MoveTowards(pos.z, cmTrans.position.z, Mathf.Abs(num.z));
            cmTransNow.position = pos;

            // Within 0.5 units the position snaps to the target, so the exact comparison below can
            // end the move.
            if (Vector3.Distance(cmTransNow.position, cmTrans.position) <= 0.5)
                cmTransNow.position = cmTrans.position;

            if (cmTransNow.position == cmTrans.position)
            {
                m_bChangeCamera = false;
                m_SpeedX = 0;
                m_SpeedY = 0;
                m_SpeedZ = 0;
            }

            cmCon.m_transChange = cmTransNow;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Re-entering recomputes the speeds from the current position.
            m_bChangeCamera = true;
            m_bFirstSet = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            m_bChangeCamera = false;
        }
    }
}
