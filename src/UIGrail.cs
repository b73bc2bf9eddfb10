/*
 * On Speak, when the network is up, requests top list 13 and invokes onShaLou(true).
 */
using UnityEngine;
/// <summary>
/// 圣杯
/// </summary>
public class UIGrail : AnimateMsgAccepter {
	public override void Speak () {
        if (Game.Instance.NetWorkOk()) {
            NetLogic.Instance.GetTopList(13, 0, 0);
            if (GlobalTools.Instance.onShaLou != null) {
                GlobalTools.Instance.onShaLou(true);
            }
        }
	}
}
