/*
 * Holds a static table of 50 names shared across the game; Start and Update are empty, so the
 * component serves only as the holder of that array.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelPage : MonoBehaviour
{
    /// <summary>
    /// Static, so it is read as LevelPage.pagestr without an instance; valid indexes run from 0 to
    /// 49.
    /// </summary>
    public static string[] pagestr = new string[]{"Atom","Cell","Seed","Sprout","Root","Saplings",
        "Leaf","Petal","Bud","Inflorescence","Rose","Tulip","Lily",
        "Sunflower","Daisy","Bush","Poplar","Pine","Willow",
        "Maple","Taxad","Cypress","Bamboo", "Oak", 
        "CoCo","Grass","Babysbreath","Peony", "Cactus","Carnation",
        "Violet","Aloe","Mimosa","Ginkgo", 
        "Lotus","Coral","Algae","Kelp",
        "Crops","River","Sea","Desert","Sky","Mountain","Manor",
        "Forest","School","City","Tropic","Country"
        };

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

}
