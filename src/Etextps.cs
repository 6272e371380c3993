/*
 * Holds a text label and moves its rect to a given anchored position.
 */
using UnityEngine;
using UnityEngine.UI;

public class Etextps : MonoBehaviour {

    public Text text;
    public RectTransform rect;

    public void setposition(Vector2 v)
    {
        rect.anchoredPosition = v;
    }
}
