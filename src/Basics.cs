using UnityEngine;
using DG.Tweening;

public class Basics : MonoBehaviour
{
    public Transform cubeA, cubeB; // Used for the separate tween examples

    void Start()
    {
        // Initializes DOTween.
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);

        // Move objects
        cubeA.DOMove(new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo); // With type-specific shortcut
        // The same relative yoyo move as cubeA, written with the getter/setter form. A loop count
        // of -1 repeats forever.
        DOTween.To(() => cubeB.position, x => cubeB.position = x, new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo); // with DOTween.To()
    }
}
