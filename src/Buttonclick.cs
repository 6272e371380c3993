/*
 * Shows the pressed image while the mouse is held down. The press is ignored while
 * ShareClass.zhepanl is active and z is set, or while Epanlf is true and e is clear.
 */
using UnityEngine;

public class Buttonclick : MonoBehaviour {

    public GameObject ying;
    public GameObject normal;
    public bool e=false;//为真可直接改变状态
    public bool z = true; //为true的话关卡显示状态不能按 为false关卡显示时也可按
    void OnMouseDown()
    {
        if (ShareClass.zhepanl.activeSelf&&z)
        {
            return;
        }
        if (ShareClass.Epanlf&&!e)
        {
            return;
        }
        ying.SetActive(true);
        normal.SetActive(false);
    }
    void OnMouseUp()
    {
        ying.SetActive(false);
        normal.SetActive(true);
    }
}
