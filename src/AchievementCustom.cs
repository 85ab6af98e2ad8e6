/*
 * Holds inspector-assigned strings and exposes the scene's AchievementCustom through a lazily
 * cached static accessor.
 */
using UnityEngine;

public class AchievementCustom : MonoBehaviour {

    public string _100POINTS;
    public string _200POINTS;
    public string _500POINTS;
    public string _1000POINTS;
    public string _2000POINTS;
    public string _10POINTS_CON;
    public string _SUICIDE;

    private static AchievementCustom _instance;
    public static AchievementCustom instance{
        get{
            // Searches the scene only while the cache is null, so with no AchievementCustom
            // present every read searches again and returns null.
            if(_instance == null)
            {
                _instance = FindObjectOfType(typeof(AchievementCustom)) as AchievementCustom;
            }
            return _instance;
        }
    }

}
