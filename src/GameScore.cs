/*
 * Loads four star sprites once and turns a puzzle's best time into three star images, with fewer
 * full stars as the time grows.
 */
using UnityEngine;

public class GameScore {

    private Sprite[] stars;
    public GameScore()
    {
        // getScoreStars uses stars[3] for the best times and stars[0] for empty slots.
        stars = new Sprite[4];
        for (int i = 0; i < 4; i++)
        {
            stars[i] = Resources.Load<Sprite>(string.Format("Sprites/star_{0}",i));
        }
    }
    /// <summary>
    /// 获取单次游戏最大星星个数
    /// </summary>
    /// <returns>The score stars.</returns>
    /// <param name="time">Time.</param>
    public Sprite[] getScoreStars(int time)
    {
        Sprite[] target = new Sprite[]
        {
            stars[0], stars[0], stars[0]
        };

        if (time <= 0)
        {
            return target;
        }

		// Example: time 60 is under 100, so the first two slots get stars[3], and the third gets
		// stars[1] because 60 is under 75. Time 130 gives stars[3], stars[1], stars[0]. A time of
		// 225 or more, or 0 or less, leaves all three at stars[0].
		if(time<100)
		{
			target[0] = stars[3];
			target[1] = stars[3];
			if(time<25)
			{
				target[2] = stars[3];
			}
			else if (time<50)
			{
				target[2] = stars[2];
			}
			else if (time<75)
			{
				target[2] = stars[1];
			}
			else if (time<100)
			{
				target[2] = stars[0];
			}
		}
		else if(time<125)
		{
			target[0] = stars[3];
			target[1] = stars[2];
		}
		else if(time<150)
		{
			target[0] = stars[3];
			target[1] = stars[1];
		}
		else if(time<175)
		{
			target[0] = stars[3];
		}
		else if(time<200)
		{
			target[0] = stars[2];
		}
		else if(time<225)
		{
			target[0] = stars[1];
		}

        return target;
    }

    public static void GetTime(int time)
    {
    }
}
