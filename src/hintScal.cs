/*
 * Scales two particle effects to a given size, relative to 83 and 66 units on x and z, then
 * destroys the object after 0.6 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class hintScal : MonoBehaviour {
    public Transform lizi1;
    public Transform lizi2;
    public float size;

    void Start()
    {
        float scale1 = size / 83.0f;
        float scale2 = size / 66.0f;
        lizi1.localScale = new Vector3(scale1, 1, scale1);
        lizi2.localScale = new Vector3(scale2, 1, scale2);
        Destroy(gameObject, 0.6f);
    }
}
