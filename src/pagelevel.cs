/*
 * Sets up one pack tile on the level-selection page from its page index: the name from pagestr, a
 * picture from Resources and the maximum word length. The pack equal to ShareClass.Pack is shown
 * as current, with a progress count and a repeating sweep. Earlier packs get a check mark, and
 * both kinds are made visible and clickable, while later packs keep their prefab look. selectPage
 * stores the index in ShareClass.Pack and loads the level scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class pagelevel : MonoBehaviour
{

    public int page;
    /// <summary>
    /// Fifty names, so page must be between 0 and 49.
    /// </summary>
    public static string[] pagestr = new string[] {"Atom","Cell","Seed","Sprout","Root",
    "Saplings","Leaf","Petal","Bud","Inflorescence","Rose","Tulip","Lily","Sunflower","Daisy",
    "Bush","Poplar","Pine","Willow","Maple","Taxad","Cypress","Bamboo","Oak","CoCo","Grass",
    "Babysbreath","Peony","Cactus","Carnation","Violet","Aloe","Mimosa","Ginkgo",
    "Lotus","Coral","Algae","Kelp","Crops",
    "River","Sea","Desert","Sky","Mountain","Manor","Forest","School","City",
    "Tropic","Country"
    };
    public Text title;
    public Image imtitle;
    public Text guige;
    public Image kuang;
    public Image finishim;
    public Text Tf;
    public Transform saog;
    public Sprite gou;
    public Sprite k;
    void Start()
    {
        title.text = pagestr[page];
        imtitle.sprite = Resources.Load<Sprite>("SPACE/Slect/gqtp" + (page + 1));

        string limit;
        
        // Pages 0–1 allow 3 letters, 2–3 allow 4, 4–11 allow 5, 12–23 allow 6 and all later pages
        // 7.
        if (page < 2)
        {
            limit = "3 Letter Max";
        }
        else if (page < 4)
        {
            limit = "4 Letter Max";
        }
        else if (page < 12)
        {
            limit = "5 Letter Max";
        }
        else if (page < 24)
        {
            limit = "6 Letter Max";
        }
        else
        {
            limit = "7 Letter Max";
        }
        guige.text = limit;        

        bool unlocked = false;
        if (page == ShareClass.Pack)
        {
            kuang.sprite = k;
            guige.color = new Color(0, 0.83137256f, 1,1);
            StartCoroutine(guanAtor());
            finishim.gameObject.SetActive(false);
            Tf.gameObject.SetActive(true);
            int nn = PlayerPrefs.GetInt("space_finishnum");            
            int count, level;
            // count is the number of levels in this pack and level is how many come before it.
            // Packs 0 and 1 have 5 each, pack 2 has 10, pack 3 has 15 and the rest 20. Page 5
            // starts at 35 + 20 = 55, so 60 finished levels shows 5/20.
            if (page < 2)
            {
                count = 5;
                level = page * 5;
            }
            else if (page == 2)
            {
                count = 10;
                level = 10;
            }
            else if (page == 3)
            {
                count = 15;
                level = 20;
            }
            else
            {
                count = 20;
                level = 35 + (page - 4) * 20;
            }
            unlocked = true;
            Tf.text = string.Format("<color=#ffd500>{0}</color>/{1}", nn - level, count);
            transform.GetComponent<CanvasGroup>().alpha = 1;
        }
        if (page<ShareClass.Pack)
        {
            finishim.sprite = gou;
            unlocked = true;
        }
        
        if (unlocked)
        {
            CanvasGroup a = transform.GetComponent<CanvasGroup>();
            a.alpha = 1;
            a.interactable = true;
        }
    }
    IEnumerator guanAtor()
    {
        saog.gameObject.SetActive(true);
        while (true)
        {
            // From() makes the sweep start at x = -513 and slide back to its set position over 2
            // seconds; with the 3-second wait it repeats for as long as the tile stays active.
            saog.DOLocalMoveX(-513, 2).From();
            yield return new WaitForSeconds(3);
        }
    }

    public void selectPage()
    {
        PlaySound.Psound.playsound(0);
        ShareClass.Pack = page;
        SceneManager.LoadScene("Space_Guan");
    }

}
