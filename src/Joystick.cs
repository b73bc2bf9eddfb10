/*
 * Turns a touch on an on-screen GUITexture into a stick position, clamped to the unit circle, and
 * counts taps. Start records the texture's rest rectangle. Each Update follows the finger that
 * last touched the texture, maps its offset from the centre into position, and shifts pixelInset
 * so the knob follows. Lifting or cancelling that finger, or having no touches at all, resets
 * position to zero.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class Joystick : MonoBehaviour {
	
	const float tapTimeDelta = 0.3f;
   
    Rect defaultRect;
    GUITexture gui;
    Vector2 guiCenter;
    Vector2 guiTouchOffset;
    [HideInInspector]
    public Vector2 position;
    float tapTimeWindow;
    Rect touchZone;
    int m_touchCount;
    int m_i;
    Touch m_touch;
    bool m_flag;
    float m_magnitude;
    Rect rect_t;
    /// <summary>
    /// -1 means no finger is being followed.
    /// </summary>
    int lastFingerId = -1;
    public int tapCount
    {
        get;
        private set;
    }

    public void ResetJoystick()
    {
        lastFingerId = -1;
        position = Vector2.zero;
    }
	// Use this for initialization
	public void Start ()
	{
        gui = GetComponent<GUITexture>();
        defaultRect = gui.pixelInset;
        // The knob centre and travel are half the texture size. For a 100-pixel texture at x 0,
        // the centre is at 50 and full deflection is 50 pixels.
        guiTouchOffset.x = defaultRect.width * 0.5f;
        guiTouchOffset.y = defaultRect.height * 0.5f;
        guiCenter.x = defaultRect.x + guiTouchOffset.x;
        guiCenter.y = defaultRect.y + guiTouchOffset.y;
	}
	
	// Update is called once per frame
	public void Update () {
        m_touchCount = Input.touchCount;

		// Taps that land while the 0.3-second window from the first tap is open keep adding to
		// tapCount; once the window expires the count drops to zero.
		if (tapTimeWindow > 0)
        {
			tapTimeWindow -= Time.deltaTime;
		}
		else
        {
			tapCount = 0;
		}
		
		if(m_touchCount == 0){
            ResetJoystick();
		}
		else {

            for (m_i = 0; m_i < m_touchCount; m_i++)
            {
                m_touch = Input.GetTouch(m_i);
                m_flag = false;
                if (gui.HitTest(m_touch.position))
                {
                    m_flag = true;
                }
                if (m_flag)
                {
                    // A new or different finger on the texture takes over tracking, so the latest
                    // finger to touch it steers the stick.
                    if (lastFingerId == -1 || lastFingerId != m_touch.fingerId)
                    {
                        lastFingerId = m_touch.fingerId;
                        if (tapTimeWindow > 0)
                        {
                            tapCount++;
                        }
                        else
                        {                       
                            tapCount = 1;
                            tapTimeWindow = tapTimeDelta;
                        }
                    }
                }
                if (lastFingerId == m_touch.fingerId)
                {

                    if (m_touch.tapCount > tapCount)
                    {
                        tapCount = m_touch.tapCount;
                    }

                    // A touch 25 pixels right of the centre of a 100-pixel texture gives x 0.5.
                    // Past the edge, values exceed 1 until the clamp below.
                    position.x = (m_touch.position.x - guiCenter.x) / guiTouchOffset.x;
                    position.y = (m_touch.position.y - guiCenter.y) / guiTouchOffset.y;

                    if (m_touch.phase == TouchPhase.Ended || m_touch.phase == TouchPhase.Canceled)
                    {                    
                        ResetJoystick();
                    }
                }
            }

		}
       
        m_magnitude = position.magnitude;
        if (m_magnitude > 1)
            position = position /m_magnitude;
        rect_t = gui.pixelInset;
        // The result equals the rest x plus position times half the width, so position 1 shifts
        // the knob right by half its width.
        rect_t.x = (position.x - 1) * guiTouchOffset.x + guiCenter.x;
        gui.pixelInset = rect_t;
        rect_t = gui.pixelInset;
        rect_t.y = (position.y - 1) * guiTouchOffset.y + guiCenter.y;
        gui.pixelInset = rect_t;
	}
        
}
