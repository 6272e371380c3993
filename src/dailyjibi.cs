/*
 * Makes coin objects hop and spin on their own, and lets a caller make every live coin jump at
 * once. Each coin starts an idle hop loop on Start. dong stops that loop by name and starts two
 * overlapping jump sequences per coin, after which the idle loop is not started again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class dailyjibi : MonoBehaviour {
    /// <summary>
    /// Every coin adds itself here on Start and leaves when it is destroyed, so dong reaches only
    /// live coins.
    /// </summary>
    public static  List<dailyjibi> jinbi=new List<dailyjibi>();
    public static bool flag = true;
	// Use this for initialization
	void Start () {

        jinbi.Add(transform.GetComponent<dailyjibi>());
        StartCoroutine("zidong");
    }

    void OnDestroy () {
        jinbi.Remove(this);
    }

    public static void dong()
    {
        foreach (dailyjibi coin in jinbi)
        {
            coin.td();
            coin.StopCoroutine("zidong");
            coin.td();
        }
    }

    public void td()
    {
        StartCoroutine(tiaodong());
    }

    //自动运动协程
    IEnumerator zidong()
    {

        while (true)
        {
            int n = UnityEngine.Random.Range(150, 180);
            if (n % 2 == 1)
            {
                yield return new WaitForSeconds(0.1f);
                continue;
            }
            // q is n/10 truncated, times 0.02. For n 160 that gives 0.32 s up, 0.32 s down and a
            // spin of -128 degrees over 0.64 s; odd draws just wait 0.1 s.
            float q = (int)(n / 500.0f*50)*0.02f;
            transform.DOBlendableRotateBy(new Vector3(0, 0, -400 * q), 2 * q, RotateMode.FastBeyond360).SetEase(Ease.Linear);
            transform.DOLocalMoveY(n, q).SetEase(Ease.Linear);
            yield return new WaitForSeconds(q);
            transform.DOLocalMoveY(80, q).SetEase(Ease.Linear);
            yield return new WaitForSeconds(q);
            
        }
    }

    //跳动协程
    IEnumerator tiaodong()
    {

        float z = 0;
        float q = 0;
        while (z < 4)
        {
            int n = UnityEngine.Random.Range(150, 230);
            if (n % 2 == 0)
            {
                z += 0.1f;
                yield return new WaitForSeconds(0.1f);

                continue;
            }

            // Same pattern as the idle hop but with half the step: n 171 gives q 0.16, a -320
            // degree spin, and adds 0.32 to z. Even draws add 0.1, and the loop stops once z
            // reaches 4.
            q = (int)(n / 1000.0f * 50) * 0.02f;
            transform.DOBlendableRotateBy(new Vector3(0, 0, -2000 * q), 2 * q, RotateMode.FastBeyond360).SetEase(Ease.Linear);
            transform.DOLocalMoveY(n, q).SetEase(Ease.Linear);
            yield return new WaitForSeconds(q);
            transform.DOLocalMoveY(80, q).SetEase(Ease.Linear);
            yield return new WaitForSeconds(2*q);
            z += 2 * q;
        }

        
        
        
    }
	
}
