/*
 * Holds one mode's name, unlock value, start speed, fruit limit and score array, set once by the
 * constructor and exposed read-only. The scores array is kept and returned as the same reference,
 * so its elements stay changeable.
 */
using UnityEngine;

public class ModeObject
{
    string s_mode;
    int in_unlock;
    float f_startSpeed;
    int in_maxFruit;

    int[] in_scores;

    public ModeObject(string mode, int unlock, float speed, int maxFruit, int[] scores)
    {
        s_mode = mode;
        in_unlock = unlock;
        f_startSpeed = speed;
        in_maxFruit = maxFruit;
        in_scores = scores;
    }

    public string mode
    {
        get { return s_mode; }
    }

    public int unlock
    {
        get { return in_unlock; }
    }

    public float startSpeed
    {
        get { return f_startSpeed; }
    }

    public int maxFruit
    {
        get { return in_maxFruit; }
    }

    public int[] scores
    {
        get { return in_scores; }
    }
}
