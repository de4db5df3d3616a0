/*
 * Keeps a table's players by client seat, with the local player at client seat 1. FillPlayerNode
 * rebuilds the seat array from a list in server order. It finds the local user's server seat, then
 * moves each player into client order with Server2ClientSeat; Client2ServerSeat does the reverse.
 * SetPlayerNode treats seat 1 specially: passing null there keeps the node and only resets its
 * reserved seat to -1. Clear resets counters and offline flags but leaves seats, while
 * ClearPlayers empties the seats.
 */
namespace NetComm.GameLogic
{
    public class TableItemBase
    {
        // Check the table status
        public int m_iReadyPlayerNum = 0;                                       // Players number
        public int m_iNowPlayerNum = 0;
        public bool[] m_bOffLine = new bool[GameLogicBase.MAX_PLAYERS];         // List that player is offline right now
        public sbyte[] m_cOffLineType = new sbyte[GameLogicBase.MAX_PLAYERS];   // List that player is offline, with OffLineFlagDec's member, more descriptive

        // Player node information
        public PlayerNodeBase[] m_pTablePlayer = new PlayerNodeBase[GameLogicBase.MAX_PLAYERS];

        public void SetPlayerNode(int iIndex, PlayerNodeBase playerNode)
        {
            // Clearing seat 1 keeps the local player's node in place and only marks it unseated,
            // so its data survives a table reset.
            if (1 == iIndex && null != m_pTablePlayer[1] && null == playerNode)
            {
                UnityEngine.Debug.Log("SetPlayerNode: clear self " + m_pTablePlayer[iIndex].cTableNumExtra + " " + m_pTablePlayer[iIndex].iUserID);
                m_pTablePlayer[iIndex].cTableNumExtra = -1;
            }
            else
            {
                m_pTablePlayer[iIndex] = playerNode;
            }
        }

        public PlayerNodeBase GetPlayerNode(int iIndex)
        {
            return m_pTablePlayer[iIndex];
        }
        public int GetIndexByID(int iUserID)
        {
            // Null seats are skipped, and the first match wins.
            for (int i = 0; i < m_pTablePlayer.Length; i++)
            {
                if (null != m_pTablePlayer[i] && m_pTablePlayer[i].iUserID == iUserID)
                {
                    return i;
                }
            }
            // -1 means no seated player has this ID.
            return -1;
        }


        public virtual void Clear()
        {
            // Clear record
            m_iReadyPlayerNum = 0;
            m_iNowPlayerNum = 0;
            ClearPlayerNetStatus();
        }
        public virtual void ClearPlayers()
        {
            for (int i = 0; i < GameLogicBase.MAX_PLAYERS; i++)
            {
                // Seat 1 is not cleared, so the local player's fields are kept; the following
                // SetPlayerNode call then only resets its reserved seat.
                if (i != 1 && GetPlayerNode(i) != null)
                {
                    GetPlayerNode(i).Clear();
                }
                SetPlayerNode(i, null);
            }
        }

        public void ClearPlayerNetStatus()
        {
            for (int i = 0; i < GameLogicBase.MAX_PLAYERS; i++)
            {
                m_bOffLine[i] = false;
                m_cOffLineType[i] = 0;
            }
        }

        public void FillPlayerNode(int iMaxPlayers, PlayerNodeBase[] player)
        {
            for (int i = 0; i < iMaxPlayers; i++)
            {
                // Only the first iMaxPlayers seats are nulled first. This includes seat 1, so the
                // seat-1 rule in SetPlayerNode cannot keep an old node here.
                m_pTablePlayer[i] = null;
            }
            int iSelfServerIndex = -1;
            // Every entry up to iMaxPlayers must be non-null, and iMaxPlayers must not exceed the
            // length of player.
            for (int i = 0; i < iMaxPlayers; i++)
            {
                if (player[i].iUserID == AppInfo.GetUserID())
                {
                    iSelfServerIndex = player[i].cTableNumExtra;
                    break;
                }
            }

            // The local user must appear in the list, because every other seat is placed relative
            // to it.
            if (iSelfServerIndex == -1)
            {
                throw new System.Exception("FillPlayerNode: not find self node(" + AppInfo.GetUserID() + ").");
            }

            for (int i = 0; i < iMaxPlayers; i++)
            {
                // A user ID of 0 marks an empty server seat, which becomes a null client seat.
                if (0 == player[i].iUserID)
                {
                    SetPlayerNode(
                        Server2ClientSeat(iSelfServerIndex, iMaxPlayers, player[i].cTableNumExtra),
                        null);
                }
                else
                {
                    SetPlayerNode(
                        Server2ClientSeat(iSelfServerIndex, iMaxPlayers, player[i].cTableNumExtra),
                        player[i]);
                }
            }
        }

        public static int Server2ClientSeat(int iSelfServerIndex, int iMaxPlayers, int iServerIndex)
        {
            // Adding iMaxPlayers keeps the dividend non-negative before %. For example, with 4
            // players and the local user at server seat 2, server seat 0 gives (0-2+1+4)%4 = 3,
            // and seat 2 itself gives 1.
            return (iServerIndex - iSelfServerIndex + 1 + iMaxPlayers) % iMaxPlayers;
        }

        public static int Client2ServerSeat(int iSelfServerIndex, int iMaxPlayers, int iClientIndex)
        {
            // This is the inverse of Server2ClientSeat: with the same numbers, client seat 3 gives
            // (3-1+2+4)%4 = 0.
            return (iClientIndex - 1 + iSelfServerIndex + iMaxPlayers) % iMaxPlayers;
        }
    };
}
