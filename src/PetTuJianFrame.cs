/*
 * Switches the pet panel between two tabs, petTuJian and petPiece, and each time it opens it
 * resets to the petTuJian tab with that checkbox on. Clicking the petPiece tab does not switch
 * directly: the click asks PetManager, and the swap happens only when its onOpenPetPieceUI event
 * fires, which Start subscribes to and OnDestroy removes.
 */
using UnityEngine;

public class PetTuJianFrame : IFrame {



	public UIEventListener btn_suipian;
	public UIEventListener btn_TuJian;
	public GameObject petPiece;
	public GameObject petTuJian;
	protected override void OnActive (bool active)
	{
		base.OnActive (active);
		if (active)
		{
			btn_suipian.GetComponent<UICheckbox>().isChecked = false;
			btn_TuJian.GetComponent<UICheckbox>().isChecked = true;

			petTuJian.SetActive(true);
			petPiece.SetActive(false);
		}
	}

	protected override void Start () {
		base.Start ();

		btn_suipian.onClick += new UIEventListener.VoidDelegate(OnClickPieceBtn);
		btn_TuJian.onClick += new UIEventListener.VoidDelegate(OnClickTuJianBtn);

		PetManager.MyPetManager.onOpenPetPieceUI += OpenPetPieceUI;
	}

	void OnDestroy()
	{
		PetManager.MyPetManager.onOpenPetPieceUI -= OpenPetPieceUI;
	}


	void OnClickPieceBtn (GameObject go) {
		PetManager.MyPetManager.ApplyOpenPetPieceUI ();
	}

	void OpenPetPieceUI()
	{
		petTuJian.SetActive(false);
		petPiece.SetActive(true);
	}

	void OnClickTuJianBtn(GameObject go)
	{
		petTuJian.SetActive(true);
		petPiece.SetActive(false);
	}
}
