/*
 * Flies a UI element from where it starts to end along a curve over about half a second, then
 * destroys it. When isbig is set, it also first tweens its scale toward size divided by its rect
 * height.
 */
using UnityEngine;
using DG.Tweening;

public class ArcMove : MonoBehaviour
{
    public Vector3 start;
    public Vector3 end;
    public float size;
    private float scal;
    public bool isbig;       //开始是否变大

    float time = 0;
    Vector3 p;

    Vector3 pos1;
    Vector3 pos2;
    Vector3 position;

    // Use this for initialization
    void Start()
    {
        float height = GetComponent<RectTransform>().sizeDelta.y;
        start = transform.position;
        scal = size / height;
        p = start;
        p.y = end.y;
        if (isbig)
        {
            transform.DOScale(scal, 0.5f).OnComplete(delegate()
            {
                transform.localScale = Vector2.one;
            });
        }
    }

    void OnDisable()
    {
        Destroy(gameObject);
    }

    void Update()
    {
        time += Time.deltaTime*2;
        if (time>1)
        {
            time = 1;
        }

        pos1 = Vector3.Lerp(start, p, time);
        pos2 = Vector3.Lerp(p, end, time);
        // Lerping between the two lerps traces a quadratic Bézier through p, so the path heads
        // first toward end's height and then bends sideways onto end.
        position = Vector3.Lerp(pos1, pos2, time);

        transform.position = position;
        if (time ==1)
        {
            Destroy(gameObject);
        }
    }
}
