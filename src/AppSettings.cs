/*
 * Enums naming scenes and game modes, each with -1 meaning none.
 */
using System.Xml.Serialization;
using UnityEngine;

public enum SceneID
{
    SCENE_NONE = -1,
    SCENE_MENU,
    SCENE_GAME,
};

public enum EGameMode
{
    None = -1,
    Fionna,
    Finn,
};
