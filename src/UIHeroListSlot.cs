/*
 * Holds only an array of labels, one per column of a row.
 */
using UnityEngine;
public class UIHeroListSlot : MonoBehaviour {
	
	public UILabel[] lb_cols;
}
