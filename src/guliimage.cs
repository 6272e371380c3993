/*
 * Holds a badge image and plays its two particle systems together on play.
 */
using UnityEngine;
using UnityEngine.UI;

public class guliimage : MonoBehaviour {

    public Image im;
    public Image self;
    public ParticleSystem p;
    public ParticleSystem p1;
    public void play()
    {
        p.Play();
        p1.Play();
    }

}
