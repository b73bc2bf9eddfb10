/*
 * Greys out or restores a group of widgets. Disabling records the colour of each label and sprite
 * under the roots, replaces it with a near-invisible white, turns off the buttons' 2D colliders
 * and swaps their localized text key. Enabling writes the recorded colours back and then clears
 * the records. The _bEnable check makes a repeat call with the same state do nothing, which keeps
 * the dictionaries from receiving duplicate keys.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISetWidgetEnableStatusCom : MonoBehaviour {

	public GameObject[] _btns;

	public string _btnEnableStrKey;

	public string _btnDisenableStrKey;

	public GameObject[] _roots;

	Dictionary<UILabel, Color> _dictLabelSrcColor;

	Dictionary<UISprite, Color> _dictSpriteSrcColor;

	bool _bEnable = true;

	/// <summary>
	/// Alpha 0.004 leaves a widget almost fully transparent.
	/// </summary>
	Color _disenableColor = new Color(1,1,1,0.004f);
	
	public bool IsEnable
	{
		get
		{
			return _bEnable;
		}
	}

	public void EnableItem(bool bEnable)
	{
		if(_bEnable == bEnable)
		{
			return;
		}

		for(int i = 0; i < _roots.Length; i++)
		{
			UILabel[] labels = _roots[i].GetComponentsInChildren<UILabel>();
			EnableLabels(labels, bEnable);
			
			UISprite[] sprites = _roots[i].GetComponentsInChildren<UISprite>();
			EnableSprites(sprites, bEnable);
		}
		
		EnableButtons(_btns, bEnable);

		if(bEnable)
		{
			// Clearing after all roots are restored lets the next disable store fresh colors.
			if(_dictSpriteSrcColor != null) _dictSpriteSrcColor.Clear();
			if(_dictLabelSrcColor != null) _dictLabelSrcColor.Clear();
		}

		_bEnable = bEnable;
	}

	void EnableButtons(GameObject[] btns, bool bEnable)
	{
		for(int i = 0; i < btns.Length; i++)
		{
			BoxCollider2D box = btns[i].GetComponent<BoxCollider2D>();
			if(box != null)
			{
				box.enabled = bEnable;
			}

			UILocalize loc = btns[i].GetComponentInChildren<UILocalize>();
			if(loc != null)
			{
				loc.Key = bEnable ? _btnEnableStrKey : _btnDisenableStrKey;
			}

		}
	}

	void EnableSprites(UISprite[] sprites, bool bEnable)
	{
		// Colours are restored only when some were saved. Enabling with an empty dictionary falls
		// into the else branch, which stores the colours and fades them instead.
		if(bEnable && _dictSpriteSrcColor != null && _dictSpriteSrcColor.Count > 0)	// 恢复
		{
			for(int i = 0; i < sprites.Length; i++)
			{
				// The indexer throws for any sprite that was not recorded at disable time, such as
				// a child added under a root since then.
				sprites[i].color = _dictSpriteSrcColor[sprites[i]];
			}
			
		}
		else
		{
			if(_dictSpriteSrcColor == null)
			{
				_dictSpriteSrcColor = new Dictionary<UISprite, Color>();
			}
			
			for(int i = 0; i < sprites.Length; i++)
			{
				_dictSpriteSrcColor.Add(sprites[i], sprites[i].color);

				sprites[i].color = _disenableColor;
			}
		}
	}

	void EnableLabels(UILabel[] labels, bool bEnable)
	{
		if(bEnable && _dictLabelSrcColor != null && _dictLabelSrcColor.Count > 0)	// 恢复
		{
			for(int i = 0; i < labels.Length; i++)
			{
				labels[i].color = _dictLabelSrcColor[labels[i]];
			}
			
		}
		else
		{
			if(_dictLabelSrcColor == null)
			{
				_dictLabelSrcColor = new Dictionary<UILabel, Color>();
			}
			
			for(int i = 0; i < labels.Length; i++)
			{
				_dictLabelSrcColor.Add(labels[i], labels[i].color);

				labels[i].color = _disenableColor;
			}
		}
	}
}
