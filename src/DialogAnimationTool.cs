using UnityEngine;
using DG.Tweening;

/// <summary>
/// Every Show and Hide toggles the shared zhepanl mask, so zhepanl must be assigned first;
/// UIDirectory.Start does this.
/// </summary>
public class DialogAnimationTool {

    /// <summary>
    /// 遮罩背景相机，不能一起销毁
    /// </summary>
    public static GameObject zhepanl;
    /// <summary>
    /// Show the specified tran.
    /// </summary>
    /// <param name="tran">Tran.</param>
    public static void Show(Transform tran)
    {
        zhepanl.SetActive(true);
        tran.gameObject.SetActive(true);
        // Scales up to full size, so the dialog is expected to start smaller, as it is after Hide.
        tran.DOScale(Vector3.one, 0.3f);
    }
	/// <summary>
	/// 显示之前，要先放大比例
	/// </summary>
	/// <param name="tran">Tran.</param>
	public static void Show(Transform tran,float scal)
	{
		zhepanl.SetActive (true);
		tran.gameObject.SetActive (true);
		tran.DOScale (new Vector3(scal,scal,1), 0.3f);
	}
    /// <summary>
    /// Hide the specified tran.
    /// </summary>
    /// <param name="tran">Tran.</param>
    public static void Hide(Transform tran)
    {
        // The dialog and mask are deactivated only when the 0.3 second shrink has finished.
        tran.DOScale(Vector3.zero,  0.3f).OnComplete(() => 
        {
            tran.gameObject.SetActive(false);
            zhepanl.SetActive(false);
        });
    }
}
