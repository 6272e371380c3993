/*
 * Fills one entry of the level list from its index n and number num. Levels below the saved finish
 * count show as solved, and the level equal to it shows as the current one with a repeating sweep.
 * Only these two get full alpha, input and their key letters laid out from the level's puzzle.
 * Pressing the entry plays a sound, stores the level in ShareClass.guan and loads the game scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using System.Collections;
using DG.Tweening;

public class Guanlevel : MonoBehaviour
{
    public Text levelT;
    public Text levelS;
    public Text yuanG;
    public Transform saog;
    public Image suo;
    public Sprite[] suos;
    public Image kuang;
    public Sprite k;
    private static keyPosition kpos = new keyPosition();
    public Text[] T;
    public Image yuan;
    private int guan;
    public void set(int n, int num)
    {

        // Cycles through ten sprites: num 23 gives 23 % 10 + 1 = 4, so g4.
        yuan.sprite = Resources.Load<Sprite>("new/g" + ((num % 10) + 1).ToString());

        levelT.text ="LEVEL "+ (n + 1).ToString();
        yuanG.text = (num).ToString();
        guan = n;
        bool f = false;
        if (guan < PlayerPrefs.GetInt("space_finishnum"))
        {
            f = true;
            suo.sprite = suos[1];
            levelS.text = "Solved";
        }
        if (guan == PlayerPrefs.GetInt("space_finishnum"))
        {
            f = true;
            suo.sprite = suos[0];
            levelS.text = "Not Solved";
            levelS.color = new Color(0, 212f / 255, 1, 1);
            StartCoroutine(saogtor());
            kuang.sprite = k;
        }

        if (f)
        {
            CanvasGroup gp = transform.GetComponent<CanvasGroup>();
            gp.alpha = 1;
            gp.interactable = true;
            space_ReadPuzzle.readGuan(guan);
            string[] arr = space_ReadPuzzle.puzzleW.Split('-');
            string[] des = arr[1].Split(';');

            // The text before the first '-' is the key. Each character goes into its own Text in
            // T, placed by kpos, so T needs one entry per character.
            char[] key = arr[0].ToCharArray();
            kpos.InitPosition(key.Length, 55);
            for (int i = 0; i < key.Length; i++)
            {
                T[i].gameObject.SetActive(true);
                T[i].GetComponent<RectTransform>().anchoredPosition = kpos.position[i];
                T[i].text = key[i].ToString();
            }

        }
    }
    IEnumerator saogtor()
    {
        saog.gameObject.SetActive(true);
        while (true)
        {
            saog.DOLocalMoveX(-548, 2).From();
            yield return new WaitForSeconds(3);
        }
    }

    public void guanbtn()
    {
        
        PlaySound.Psound.playsound(0);
        ShareClass.guan = guan;
        SceneManager.LoadScene("Space_Game");
    }


}
