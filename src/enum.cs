/// <summary>
/// Declares three enums: weapons and ammo, menu screens and settings entries, and interface
/// languages.
/// </summary>
[System.Serializable]
public enum WeaponList
{
    crowbar,
    AK47,
    cz75Ammo,
    shotgunAmmo,
}

/// <summary>
/// Each value's integer is its declaration position, so mainMenu is zero.
/// </summary>
[System.Serializable]
public enum guiMenu
{
    mainMenu,
    newGame,
    continueButton,
    loadGame,
    Options,
    Credits,
    playScreen,
    modalNewGame,
    modalQuitGame,
    loadLevels,
    Language,
    Audio,
    Video,
    Controls,
    difficultyEnum,
    ShadowsQ,
    LightingQ,
    EffectsQ,
    TexturesQ,
    AAQ
}

[System.Serializable]
public enum languages
{
    czech,
    english,
    chinese
}
