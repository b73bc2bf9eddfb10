// Stand-in for the Melee Weapon Trail asset's component: keeps whether the trail is used and emitting; nothing is drawn.
using UnityEngine;

public class MeleeWeaponTrail : MonoBehaviour
{
    public bool Emit;
    public bool Use;
}
