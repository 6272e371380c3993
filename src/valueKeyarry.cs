/*
 * Keeps two object pools: value buttons under valuePanl and key buttons under keyPanl. The Get
 * methods take the oldest pooled item or instantiate a new copy of the prefab. The clear methods
 * hide and reset an item and put it back.
 */
using System.Collections.Generic;
using UnityEngine;

public class valueKeyarry : MonoBehaviour {

    public Transform valuePanl;

    public Transform keyPanl;

    public Transform Keybtn;
    public Transform Valuebtn;

    List<keyBtn> keylist = new List<keyBtn>();
    List<Valuebtn> Valuelist = new List<Valuebtn>();

    public Valuebtn Getvbtn()
    {
        Valuebtn vb;

        if (Valuelist.Count == 0)
        {
            Transform obj = Instantiate(Valuebtn);


            obj.SetParent(valuePanl);
            obj.localScale = Vector2.one;
            vb = obj.GetComponent<Valuebtn>();
        }
        else
        {
            vb = Valuelist[0];
            vb.gameObject.SetActive(true);
            Valuelist.RemoveAt(0);
        }
        return vb;
    }

    public keyBtn Getkbtn()
    {
        keyBtn kb;

        if (keylist.Count == 0)
        {
           
            Transform obj = Instantiate(Keybtn);
            obj.SetParent(keyPanl);
            obj.localScale = Vector2.one;
            kb = obj.GetComponent<keyBtn>();
        }
        else
        {
            // Unlike Getvbtn, a pooled key is returned still inactive, as clearK left it.
            kb = keylist[0];
            
            keylist.RemoveAt(0);
        }
        return kb;
    }

    public void clearK(keyBtn k)
    {
        k.hasvalue = false;
        k.gameObject.SetActive(false);

        keylist.Add(k);
    }

    public void clearV(Valuebtn v)
    {
        v.gameObject.SetActive(false);
        // The value is reset to empty and 0, so a reused button starts blank.
        v.setValue(string.Empty, 0);

        Valuelist.Add(v);
    }
}
