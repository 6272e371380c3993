/*
 * Chooses the first scene at launch: a saved "isspace" value of 1 loads Space_Start, and any other
 * value loads SlectGame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class App : MonoBehaviour
{
    void Start()
    {
        // PlayerPrefs.GetInt returns 0 for a key that was never saved, so a first launch goes to
        // SlectGame.
        if (PlayerPrefs.GetInt("isspace") == 1 )
        {
            SceneManager.LoadScene("Space_Start");
        }
        else
        {
            SceneManager.LoadScene("SlectGame");
        }
    }
}
