namespace UnityEngine
{
    /// <summary>
    /// Named sound clips covering music, interface, weapons, car hits, zombies and a helicopter.
    /// </summary>
    public enum SOUND_CLIP
    {
        /// <summary>
        /// Values count from zero in order, so MENU_BG is 0 and HELICOPTER is 21.
        /// </summary>
        MENU_BG,
        BUTTON_CLICK,
        LEVEL_FAIL,
        POPUP_SOUND,
        TITLE_SOUND,
        INGAME_BG,
        CAR_MOVING,
        TYPE,
        MACHINE_GUN,
        MISSILE_CAR,
        CAR_HIT1,
        CAR_HIT2,
        GAME_OVER,
        NIGHT_AMBIENCE,
        ZOMBIE1,
        ZOMBIE2,
        ZOMBIE3,
        ZOMBIE4,
        ZOMBIE5,
        ZOMBIE6,
        ZOMBIE7,
        HELICOPTER
    }
}
