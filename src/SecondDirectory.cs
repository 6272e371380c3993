/*
 * Carries one puzzle row's name, best time and playability. CanPlay is fixed at construction,
 * while Name and Time remain settable.
 */
using UnityEngine;


public class SecondDirectory
{
    public SecondDirectory(string name, int time, bool canPlay)
    {
        Name = name;
        Time = time;
        CanPlay = canPlay;
    }

    public string Name { get; set; }
    public int Time { get; set; }
    public readonly bool CanPlay;
}
