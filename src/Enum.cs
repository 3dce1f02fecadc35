/// <summary>
/// Enums shared across the game: which side acts, which screen is open, a character's action phase,
/// single or battle mode, background loop direction, sound clip keys and overall game state.
/// </summary>
public enum CharacterType {
    PLAYER1,
    PLAYER2,
    ENEMY
}

[System.Serializable]
public enum GameWindow {
    GW_PLAY,
    GW_SELECT_LEVEL,
    GW_MENU
}

public enum CharacterState {
    IDLE,
    PREPARE,
    THROW,
    HIT
}

[System.Serializable]
public enum GameMode {
    SINGLE,
    BATTLE
}

[System.Serializable]
public enum BackgroundLoopType {
    HORIZONTAL,
    VERTICAL
}

[System.Serializable]
public enum AudioClipType {
    AC_MENU_MUSIC,
    AC_GAMEPLAY_MUSIC,
    AC_HURT,
    AC_HORN,
    AC_DAMAGE_1,
    AC_DAMAGE_2,
    AC_CEMPLUNG
}

[System.Serializable]
public enum GameState
{
    LOADING,
    MENU,
    SHOPPING,
    PLAYING,
    RESULT    
}
