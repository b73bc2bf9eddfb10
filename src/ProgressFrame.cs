/*
 * Plays a one-shot progress animation and then runs a stored callback. SetCall stores the
 * callback, arguments, playback speed and tip key in static fields and shows the frame through the
 * instance that Awake registered. OnActive places and plays the animation. Once it stops,
 * LateUpdate hides the frame, calls the callback and clears the statics.
 */
using UnityEngine;

    public class ProgressFrame : IFrame
    {
        public delegate void CallBack(params object[] args);

        public static Vector3 m_Pos = Vector3.zero;
        public static CallBack m_CallBack;
        public static object[] m_args;
        public Transform m_tr;
        public Animation m_ani;
        public UILocalize loc_Tip;
        static float s_timeScale = 1.0f;
        static string s_key;

        static ProgressFrame instance;
        public static void SetCall(CallBack m_call, float timeScale, string szKey, params object[] args)
        {
            m_CallBack = m_call;
            m_args = args;
            s_timeScale = timeScale;
            s_key = szKey;
            if (null != instance)
                instance.Show();
        }
        void Awake()
        {
            instance = this;

        }
        protected override void OnActive(bool active)
        {
            base.OnActive(active);
            if (active)
            {
                // A non-zero m_Pos is treated as a world position, after which the local z is
                // zeroed; a zero m_Pos centers the frame instead.
                if (m_Pos != Vector3.zero)
                {
                    m_tr.position = m_Pos;
                    Vector3 v = m_tr.localPosition;
                    v.z = 0;
                    m_tr.localPosition = v;
                }
                else
                {
                    m_tr.localPosition = Vector3.zero;
                }
                m_ani[m_ani.clip.name].speed = s_timeScale;
                m_ani.Play();
                loc_Tip.Key = s_key;
            }
        }

        void LateUpdate()
        {
            if (!m_ani.isPlaying)
            {
                this.Hide();
                if (null != m_CallBack)
                    m_CallBack(m_args);
                // Clearing here makes each SetCall fire its callback once and puts m_Pos back to
                // centered for the next use.
                m_CallBack = null;
                m_args = null;
                m_Pos = Vector3.zero;
            }
        }
    }
