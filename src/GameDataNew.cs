/*
 * Holds two public static score counters and nothing else.
 */
using UnityEngine;

public class GameDataNew : MonoBehaviour
{
    public static int CURRENT_SCORE = 0;
	public static int HIGHSCORE_TODAY = 0;
}
