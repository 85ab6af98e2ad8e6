/*
 * Shared static state: stateMusicBG chooses which music source BandVolume samples, and
 * CheckCurrentScene compares the loaded level's name.
 */
using UnityEngine;
using System.Xml.Serialization;

public class Common
{
    public enum StateMusic
    {
        Menu,
        Game,
        GameNotPrelude,
        Gameover,
        Continue,
        None
    }

    public static StateMusic stateMusicBG;

    //made static methods

    public static bool CheckCurrentScene(string levelName)
    {
        return Application.loadedLevelName.Equals(levelName);
    }
}
