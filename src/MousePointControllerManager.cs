/*
 * Places a marker at a world point and replays its animation, reached through the static instance
 * set in Awake and hidden at Start until first shown.
 */
using UnityEngine;

public class MousePointControllerManager : MonoBehaviour {
    public static MousePointControllerManager Me=null;
    public Animation anis;
    Vector3 mPos;
    void Awake()
    {
        Me = this;
    }
    void Start()
    {
        gameObject.SetActive(false);
    }
    public void ShowPoint(Vector3 pos)
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        gameObject.transform.position = pos;
        // Local z is zeroed after the world position is set, keeping the marker on its parent's
        // plane.
        pos = gameObject.transform.localPosition;
        pos.z = 0;
        gameObject.transform.localPosition = pos;
        anis.Rewind();
        anis.Play();
    }
}
