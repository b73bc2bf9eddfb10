/*
 * Keeps an on-screen arrow pointing from the local hero toward a followed world transform, clamped
 * to the screen edge when that point is off screen. FixedUpdate recomputes when the target has
 * moved since the last pass or when a flag is set. Assigning m_Follow sets that flag, and so do
 * hero motion events, which are subscribed in Start and removed in OnDestroy.
 */
using UnityEngine;

/// <summary>
/// 跟随边框指示器
/// </summary>
public class UITransformFollow : MonoBehaviour {

    private Transform m_fTr;

    private Camera uiCamera;
    private Transform m_tr;
    private Camera mainCamera;
    private Transform m_heroTransform;
    private bool mUpdatePos =false;
    private Vector3 mLastPos;

    public Transform m_Follow {
        get { return m_fTr; }
		set { m_fTr = value; mUpdatePos = true; }
    }

    /// <summary>
    /// 添加事件侦听
    /// </summary>
    private void Start() {
        //注册事件
        Hero.onOpStateChanged += OnHeroMove;
    }

    /// <summary>
    /// 移除事件侦听
    /// </summary>
    private void OnDestroy() { Hero.onOpStateChanged -= OnHeroMove; }

    private void OnHeroMove(Hero.OPERATER_STATES op)
    {
        if (op == Hero.OPERATER_STATES.OP_MOTION) mUpdatePos = true;
    }

    /// <summary>
    /// 初始化自身属性
    /// </summary>
    private void Init() {
        if (null == m_tr) m_tr = this.transform;
        // The game camera may not exist yet, so this runs on each update attempt and fills the
        // cache once the camera appears.
        if (null == mainCamera && null != CameraController.m_Can) mainCamera = CameraController.m_Can;
    }

    /// <summary>
    /// 更新自身位置
    /// </summary>
    private void UpdatePos() {
        this.Init();
        if (null == m_tr) return; 
        if (null == mainCamera) return ;
        if (null == m_Follow) return;

        // The flag clears only after the early checks pass, so a missing camera or target leaves
        // the update pending for later steps.
        mUpdatePos = false;
        mLastPos = m_Follow.position;
        if (m_heroTransform == null)
        {
            m_heroTransform = Hero.MyHero.heroObj.transform;
        }
        if (null == m_heroTransform) return;
        Vector3 playerToPos = m_Follow.position - m_heroTransform.position;
        playerToPos.Normalize();
        // The arrow's screen direction comes from projecting the hero and a point 15 world units
        // from it toward the target, not the target itself.
        Vector3 worldPos = m_heroTransform.position + playerToPos * 15f;
        Vector3 heroScreenPos = mainCamera.WorldToScreenPoint(m_heroTransform.position);
        Vector3 newPosScreen = mainCamera.WorldToScreenPoint(worldPos);
        Vector3 t = newPosScreen - heroScreenPos;
        t.Normalize();
        // The local right axis is turned onto that direction; a target straight up on screen gives
        // t = (0,1,0), which is a 90 degree turn.
        m_tr.localRotation = Quaternion.FromToRotation(Vector3.right, t);

        Vector3 pianyi = Vector3.zero;
        //算出是否超范围
        if (newPosScreen.x < 0) {
            newPosScreen.x = 0;
            pianyi.x = 10;
        }
        if (newPosScreen.y < 0) {
            newPosScreen.y = 0;
            pianyi.y = 10;
        }
        if (newPosScreen.x > Screen.width) {
            newPosScreen.x = Screen.width;
            pianyi.x = -10;
        }
        if (newPosScreen.y > Screen.height) {
			newPosScreen.y = Screen.height;
			pianyi.y = -10;
        }
        #region 位置换算
        if (null == uiCamera) {
            uiCamera = UICamera.FindCameraForLayer(10).camera;
        }

        if (null != uiCamera) {
            Vector3 nguiPos = uiCamera.ScreenToWorldPoint(newPosScreen);
            m_tr.position = nguiPos;
            Vector3 localPos = m_tr.localPosition;
            localPos += pianyi;
            localPos.z = 0;

            Vector3 vector = m_tr.rotation.eulerAngles;
            vector.y = 0;
            m_tr.rotation = Quaternion.Euler(vector);

            m_tr.localPosition = localPos;
        }
        #endregion


    }

    private void FixedUpdate() {
		if ((null != m_Follow && mLastPos != m_Follow.position) || mUpdatePos) {
			UpdatePos();
		}
    }
}
