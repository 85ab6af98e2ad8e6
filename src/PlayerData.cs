/*
 * Static, process-wide player state read and written by GameData; the score and heart fields use
 * obscured types.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class PlayerData
{
    // personal data
    public static ObscuredString name = string.Empty;
    public static ObscuredString id = string.Empty;
    public static Texture2D avatar;

    // internal Game Data
    public static ObscuredInt currentScore = 0;
    public static ObscuredInt highscoreToday = 0;
    public static ObscuredInt highscoreAllTime = 0;
	public static ObscuredInt currentHearts = 1;
}
