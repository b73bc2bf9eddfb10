/*
 * Picks random teleport rooms for one copy. TransDoorController sets up only when the current copy
 * ID matches m_CopyID; it then stores each level's door destination and subscribes RandomPos to
 * every door's OnRandomPos. RandomPos hands out up to LimitNum distinct levels, returning the
 * chosen destination and, 0.2 seconds later, preparing that room's exit door according to its
 * type. After the limit it returns LastVector.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

[Serializable]
public class SingleTransLevel
{
    public TransferNpcDoor Doors;

    public TeleportRoom Room;
}


public class TransDoorController : MonoBehaviour
{
    public int m_CopyID = 0;

    public SingleTransLevel[] Levels;

    TeleportRoom _room;

    List<Vector3> _vetors;

    List<int> _randoms;

    private SingleTransLevel _lastTransdoor;

    private int _Num;

    public Vector3 LastVector;

    public int LimitNum;

    private TransferNpcDoor[] NpcDoors;

    void Start()
    {
		if (CopyManager.MyCopyManager.m_nCurrentCopyID != m_CopyID)
		{
			return;
		}

        _vetors = new List<Vector3>();

        _randoms = new List<int>();

        _Num = Levels.Length;

        for (int i = 0; i < _Num; i++)
        {

            _vetors.Add(Levels[i].Doors.m_TransferTo);
            Levels[i].Doors.OnRandomPos += RandomPos;
        }
        RandomHeroPos();
    }

    void RandomHeroPos()
    {
        if (usePhoton.Instance != null)
        {
            usePhoton.Instance.Treasureboxpos = RandomPos();
        }
    }

    /// <summary>
    /// The destination index matches the level index. _room is overwritten on each pick, so the
    /// delayed AdjustRoomTrasferdoor works on whichever room was picked last.
    /// </summary>
    public Vector3 RandomPos()
    {
        int count = _randoms.Count;

        Vector3 _result = Vector3.zero;

        if (count < LimitNum)
        {

            int randomNo = RandomIndex();

            _result = _vetors[randomNo];

            _room = Levels[randomNo].Room;

            // Invoke finds the method by its name string, so the name must match
            // AdjustRoomTrasferdoor exactly.
            this.Invoke("AdjustRoomTrasferdoor", 0.2f);

            return _result;

        }

        _room = null;

        return LastVector;
    }

    public void AdjustRoomTrasferdoor()
    {
        if (_room != null)
            SetRoomType();
    }

    void SetRoomType()
    {
        switch (_room.Type)
        {
            case TransferNPCDoorType.TreasureBox:
                int num = _room.Healths.Length;
                for (int i = 0; i < num; i++)
                {
                    _room.Healths[i].OnDie += OnOpenTreasureBox;
                }
                break;
            case TransferNPCDoorType.Monster:
                // Monster rooms wait for RegionManager to call OnTransferdoor;
                // OnAppearTransferdoor clears the callback after its first use.
                RegionManager.Instance.OnTransferdoor = OnAppearTransferdoor;
                break;
            case TransferNPCDoorType.Npc:
                this.OnAppearTransferdoor();
                break;
            case TransferNPCDoorType.IsTime:
                _room.Transferdoor.gameObject.SetActive(false);
                _room.Transferdoor.Invoke("AppearDelay", _room.Dlayetime);
                break;
            default:
                break;
        }
    }

    private void OnAppearTransferdoor()
    {
        _room.Transferdoor.gameObject.SetActive(true);
        RegionManager.Instance.OnTransferdoor = null;
    }

    /// <summary>
    /// Each opened box is dropped from the room's list, and the door appears once the last box is
    /// gone.
    /// </summary>
    private void OnOpenTreasureBox(Health go)
    {
        List<Health> healths = _room.Healths.ToList();

        healths.Remove(go);

        _room.Healths = healths.ToArray();

        if (_room.Healths.Length == 0)
        OnAppearTransferdoor();
    }

    /// <summary>
    /// Draws again until it finds an index not used yet, which needs an unused index to exist. For
    /// example, with 4 levels where 1 and 3 are taken, it retries until it draws 0 or 2.
    /// </summary>
    int RandomIndex()
    {
        int _random = UnityEngine.Random.Range(0, _Num);

        if (_randoms.Contains(_random))
        {
            return RandomIndex();
        }

        _randoms.Add(_random);
        return _random;
    }
}
[Serializable]
public class TeleportRoom
{
    public Health[] Healths;

    public TransferNpcDoor Transferdoor;

    public TransferNPCDoorType Type;

    public float Dlayetime;
}
