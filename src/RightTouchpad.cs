/*
 * Acts as a tap button placed 30 pixels in from the right screen edge. Start picks an Up/Down
 * texture pair from NormalButton and positions the rectangle. Each Update shows Down while a
 * finger on the button is tracked and Up once it is released. tapCount counts presses that come
 * within 0.03 seconds of each other.
 */
using UnityEngine;

[System.Serializable]
public class IconType
{
    public Texture Up;
    public Texture Down;
}

[RequireComponent(typeof(GUITexture))]
public class RightTouchpad : MonoBehaviour {
   
    const float tapTimeDelta = 0.03f;
    [SerializeField]
    public  IconType[] NormalButton;
    Texture Up;
    Texture Down;

    Rect defaultRect;
    GUITexture gui;
    float tapTimeWindow;
    Rect touchZone;

    int m_touchCount;
    int m_i;
    int m_index_t;
    Touch m_touch;
    bool m_flag;
    int lastFingerId = -1;
    public int tapCount
    {
        get;
        private set;
    }

    /// <summary>
    /// Chooses which NormalButton pair Start loads: types 1 to 4 map to indexes 0 to 3, and
    /// anything else maps to 0. Once Start has loaded both textures it returns early, so it only
    /// matters when called before Start.
    /// </summary>
    public void setRoleType(int nType)
    {
        m_index_t = 0;
        if (Up != null && Down != null)
        {
            return;
        }
        if (nType < 1 || nType > 4)
        {
            m_index_t = 0;
        }
        else
        {
            m_index_t = nType - 1;
        }
    }

    public void ResetJoystick()
    {
        lastFingerId = -1;
        gui.texture = Up;
    }

	// Use this for initialization
	public void Start ()
	{
        gui = GetComponent<GUITexture>();
        Up = NormalButton[m_index_t].Up;
        Down = NormalButton[m_index_t].Down;
        gui.texture = Up;
        defaultRect = gui.pixelInset;
        float guiGap = gui.pixelInset.width+30;
        defaultRect.x = Screen.width - guiGap;
        gui.pixelInset = defaultRect;
        // The hit area is captured once here and is not updated afterward.
        touchZone = gui.pixelInset;
	}
	
	// Update is called once per frame
	public void Update ()
    {       
        m_touchCount = Input.touchCount;

		if (tapTimeWindow > 0)
        {
			tapTimeWindow -= Time.deltaTime;
		}
		else
        {
			tapCount = 0; 
		}
		
		if(m_touchCount == 0)
        {
            ResetJoystick();
		}
		else
        {

            for (m_i = 0; m_i < m_touchCount; m_i++)
            {
                m_touch = Input.GetTouch(m_i);
                m_flag = false;
                if (touchZone.Contains(m_touch.position))
                {
                    m_flag = true;
                }
                if (m_flag)
                {
                    // A new finger inside the zone shows Down, and a press during the open window
                    // extends it by another 0.03 seconds.
                    if (lastFingerId == -1 || lastFingerId != m_touch.fingerId)
                    {
                        lastFingerId = m_touch.fingerId;
                        gui.texture = Down;
                        lastFingerId = m_touch.fingerId;
                        if (tapTimeWindow > 0)
                        {
                            tapCount++;
                            tapTimeWindow = tapTimeDelta;
                        }
                        else
                        {
                            tapCount = 1;
                            tapTimeWindow = tapTimeDelta;
                        }
                    }
                    if (lastFingerId == m_touch.fingerId)
                    {

                        // A held touch's own tapCount refills the count after the window clears
                        // it, which keeps Down showing while the finger stays.
                        if (m_touch.tapCount > tapCount)
                        {
                            tapCount = m_touch.tapCount;
                        }

                        if (m_touch.phase == TouchPhase.Ended || m_touch.phase == TouchPhase.Canceled)
                        {
                            ResetJoystick();
                        }
                    }
                }
            }
		}

        // Shows Up whenever no tap is counted this frame, even if other fingers are down.
        if (tapCount == 0)
            ResetJoystick();
	}
}
