/*
 * Keeps process-wide static lists of servers, rooms and room types and answers lookups that join
 * them. A free-room category selects room types, room types select rooms, and rooms select servers
 * by server id. The setters replace a list wholesale by storing the caller's list itself, so later
 * changes to that list show up here. Every query scans the current lists linearly; multi-result
 * queries build new lists, and the others return null or 0 when nothing matches. A separate static
 * integer holds a category chosen before login.
 */
using System;
using System.Collections.Generic;
using NetComm.CHttpBaseMsg;

namespace NetComm.LobbyLogic
{
    // 房间信息

    public class RoomInfo
    {
        //房间类型枚举
        public enum IfFreeRoomType
        {
            IFRT_FREE_ROOM = 1,	// 免费体验房间
            IFRT_PROMTION_ROOM = 2,	// 推广玩法房
            IFRT_EXPERIENCE_ROOM = 3,  // 免费体验房
            IFRT_NEW_PLAYER_ROOM = 4,  // 新手玩家房
            IFRT_JUNIOR_ROOM = 5,	// 初级房间
            IFRT_MIDDLE_ROOM = 6,	// 中级房间
            IFRT_SENNIOR_ROOM = 7,	// 高级房间
            IFRT_VIP_ROOM = 8,	// VIP房间
            IFRT_BETA_ROOM = 9,	// 体验新玩法房间
            /// <summary>
            /// Values 10 and 11 are not defined.
            /// </summary>
            IFRT_ALPHA_ROOM = 12, // 新手田房间
        };


        protected static List<HttpServerInfoDef> m_listServerInfo = new List<HttpServerInfoDef>();     //服务器列表
        protected static List<HttpRoomInfoDef> m_listRoomInfo = new List<HttpRoomInfoDef>();            //房间列表
        protected static List<HttpRoomTypeInfoDef> m_listRoomTypeInfo = new List<HttpRoomTypeInfoDef>();    //房间类型列表
        /// <summary>
        /// Starts at -1 and changes only through SetIfFreeRoom.
        /// </summary>
        protected static int m_iIfFreeRoom = -1;                                                            //用来保存登录前默认的房间类型（免费体验 or 推广体验）


        public static List<HttpRoomInfoDef> GetRoomList()
        {
            return m_listRoomInfo;
        }

        public static void SetRoomList(List<HttpRoomInfoDef> lList)
        {
            m_listRoomInfo = lList;
        }

        public static List<HttpRoomTypeInfoDef> GetRoomTypeList()
        {
            return m_listRoomTypeInfo;
        }

        public static void SetRoomTypeList(List<HttpRoomTypeInfoDef> lList)
        {
            m_listRoomTypeInfo = lList;
        }

        public static List<HttpServerInfoDef> GetServerList()
        {
            return m_listServerInfo;
        }

        public static void SetServerList(List<HttpServerInfoDef> lList)
        {
            m_listServerInfo = lList;
            for (int i = 0; i < m_listServerInfo.Count; i++)
            {
            }
        }
        //////////////////////////////////////////////////////////////////////////
        public static List<HttpServerInfoDef> GetServerInfoByRoomType(int iIfFreeRoom)
        {
            // Output follows room order, so a server hosting two matching rooms appears twice and
            // is twice as likely in GetRandServerByRoomType; servers with no matching room are
            // left out.
            List<HttpRoomInfoDef> lRoomList = GetRoomInfoByRoomType(iIfFreeRoom);
            List<HttpServerInfoDef> lServerList = new List<HttpServerInfoDef>();
            for (int i = 0; i < lRoomList.Count; i++)
            {
                for (int j = 0; j < m_listServerInfo.Count; j++)
                {
                    if (m_listServerInfo[j].iGameServerID == lRoomList[i].iServerID)
                    {
                        lServerList.Add(m_listServerInfo[j]);
                    }
                }
            }
            return lServerList;
        }
        //////////////////////////////////////////////////////////////////////////
        public static List<HttpRoomInfoDef> GetRoomInfoByRoomType(int iIfFreeRoom)
        {
            // Collects the type ids in the requested category first, then gathers rooms for each
            // id in that order, so rooms come grouped by type: with types [5, 6] and rooms typed
            // 6, 5, 6, the result is the type 5 room followed by both type 6 rooms.
            List<int> lTypeList = new List<int>();
            int i;
            for (i = 0; i < m_listRoomTypeInfo.Count; i++)
            {
                if (m_listRoomTypeInfo[i].iIfFreeRoom == iIfFreeRoom)
                {
                    lTypeList.Add(m_listRoomTypeInfo[i].iRoomTypeID);
                }
            }
            List<HttpRoomInfoDef> lRoomList = new List<HttpRoomInfoDef>();
            for (int j = 0; j < lTypeList.Count; j++)
            {
                for (i = 0; i < m_listRoomInfo.Count; i++)
                {
                    if (m_listRoomInfo[i].iRoomTypeID == lTypeList[j])
                    {
                        lRoomList.Add(m_listRoomInfo[i]);
                    }
                }
            }
            return lRoomList;
        }
        //////////////////////////////////////////////////////////////////////////
        public static List<HttpRoomTypeInfoDef> GetRoomTypeByIfFreeRoom(int iIfFreeRoom)
        {
            // Keeps list order; an empty result means no type has that category.
            List<HttpRoomTypeInfoDef> lTypeList = new List<HttpRoomTypeInfoDef>();
            int i;
            for (i = 0; i < m_listRoomTypeInfo.Count; i++)
            {
                if (m_listRoomTypeInfo[i].iIfFreeRoom == iIfFreeRoom)
                {
                    lTypeList.Add(m_listRoomTypeInfo[i]);
                }
            }
            return lTypeList;
        }
        //////////////////////////////////////////////////////////////////////////
        public static int GetIfFreeRoomByServerId(int iServerId)
        {
            // -1 means no room was found; the scan does not stop at a match, so when several rooms
            // share the server, the last one's type is used.
            int iRoomTypeId = -1;
            for (int i = 0; i < m_listRoomInfo.Count; i++)
            {
                if (m_listRoomInfo[i].iServerID == iServerId)
                {
                    iRoomTypeId = m_listRoomInfo[i].iRoomTypeID;
                }
            }
            // Returns the category of the first type with that id; 0 comes back both when no room
            // and when no type matches.
            if (iRoomTypeId >= 0)
            {
                for (int i = 0; i < m_listRoomTypeInfo.Count; i++)
                {
                    if (m_listRoomTypeInfo[i].iRoomTypeID == iRoomTypeId)
                    {
                        return m_listRoomTypeInfo[i].iIfFreeRoom;
                    }
                }
            }
            return 0;
        }
        //////////////////////////////////////////////////////////////////////////
        public static HttpServerInfoDef GetRandServerByRoomType(int iIfFreeRoom)
        {
            List<HttpServerInfoDef> lList = GetServerInfoByRoomType(iIfFreeRoom);
            if (lList.Count > 0)
            {
                // The integer Random.Range excludes its upper bound, so the index stays within 0
                // to Count-1.
                return lList[UnityEngine.Random.Range(0, lList.Count)];
            }
            // Null when the category has no servers.
            return null;
        }
        //////////////////////////////////////////////////////////////////////////
        public static HttpServerInfoDef GetServerInfoByID(int iServerID)
        {
            for (int i = 0; i < m_listServerInfo.Count; i++)
            {
                // First server in list order with this game server id.
                if (m_listServerInfo[i].iGameServerID == iServerID)
                {
                    return m_listServerInfo[i];
                }
            }
            return null;
        }
        //////////////////////////////////////////////////////////////////////////
        public static HttpRoomInfoDef GetRoomInfoByID(int iRoomTypeID)
        {
            for (int i = 0; i < m_listRoomInfo.Count; i++)
            {
                // Matches on the room's type id and returns the first room of that type in list
                // order.
                if (m_listRoomInfo[i].iRoomTypeID == iRoomTypeID)
                {
                    return m_listRoomInfo[i];
                }
            }
            return null;
        }
        //////////////////////////////////////////////////////////////////////////
        public static HttpRoomTypeInfoDef GetRoomTypeByID(int iRoomTypeID)
        {
            for (int i = 0; i < m_listRoomTypeInfo.Count; i++)
            {
                // First type in list order with this id.
                if (m_listRoomTypeInfo[i].iRoomTypeID == iRoomTypeID)
                {
                    return m_listRoomTypeInfo[i];
                }
            }
            return null;
        }

        public static int GetIfFreeRoom()
        {
            return m_iIfFreeRoom;
        }

        public static void SetIfFreeRoom(int iIfFreeRoom)
        {
            m_iIfFreeRoom = iIfFreeRoom;
        }
    }
}
