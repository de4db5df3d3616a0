namespace NetComm.GameLogic
{
    /// <summary>
    /// Values 3 to 9 are unused. From 10 up, the comments mark exits that leave the game directly.
    /// </summary>
    public enum EscapeType
    {
        ET_DEFAULT      = 0,    //Default, Used As Default Value
        ET_CHANGE_DESK  = 1,    //Escape For Change Desk, When Game Over
        ET_ALL_MONEY    = 2,    //Escape With All Money, Leave The Table

        ET_CLOSE_CLIENT = 10,   //Escape For App. Shut Down Directly
        ET_RESERVED1    = 11,   //Reserved, If Used, Game will exit directly
        ET_RESERVED2    = 12,   //Reserved, If Used, Game will exit directly
        ET_RESERVED3    = 13,   //Reserved, If Used, Game will exit directly
        ET_RESERVED4    = 14,   //Reserved, If Used, Game will exit directly
        ET_RESERVED5    = 15,   //Reserved, If Used, Game will exit directly
        ET_RESERVED6    = 16,   //Reserved, If Used, Game will exit directly
    }

    /// <summary>
    /// There is no zero member, so default(KickPlayerType) matches no named value.
    /// </summary>
    public enum KickPlayerType
    {
        KPT_LACK_MONEY  = 1,    //Kicked For Lack Of Money
        KPT_NEW_GUEST   = 2,    //Kicked With New Guest Award
    }

    /// <summary>
    /// WAIT_DESK is 0, so it is also the default value of any unset GameStatus.
    /// </summary>
    public enum GameStatus
    {
        WAIT_DESK       = 0,    //App. is in Non-Desk State, Find Desk
        WAIT_AUTO_DESK  = 1,    //App. is in Non-Desk State When Auto Start, Find Desk
        WAIT_START      = 2,    //App. is in Desk State Waiting Game Start
    }
}
