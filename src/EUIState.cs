/*
 * UI screen states from Idle (0) to GameOver (9), so Count is 10.
 */
using UnityEngine;
using System.Xml.Serialization;

#region EUIState.
public enum EUIState
{
    None = -1,

    Idle,
    MainMenu,
    DetailedMenu,
    Instructions,
    Settings,
    Credits,
    Story,
    Shop,
    Hud,
	GameOver,

    Count
};
#endregion 
