/*
 * Lazily creates one shared LobbyInfo on the first GetInstance call; the instance holds no data.
 */
using UnityEngine;

public class LobbyInfo
{
    private static LobbyInfo lobbyInfo;

    public static LobbyInfo GetInstance()
    {
        if (lobbyInfo == null)
        {
            lobbyInfo = new LobbyInfo();
        }
        return lobbyInfo;
    }
}
