/*
 * Fetches room configuration over HTTP and stores it in RoomInfo. PickRoomInfo sets up the
 * encrypted HTTP client with the game id and sends request type 39. LoopLogic pumps that client,
 * and HandleMsg routes replies of type 39 to HandleHttpRoomInfo. The reply holds a result header
 * followed by three count-prefixed lists read in a fixed order: servers, room types, rooms. Each
 * outcome is reported through the abstract CallRoomInfoDone, which subclasses implement.
 */
using System;
using System.Collections.Generic;

using Utilities;
using NetComm;
using NetComm.GameLogic;
using Platform;
namespace NetComm.LobbyLogic
{
    public abstract class LobbyLogicBase : IMsgListener
    {
        /// <summary>
        /// Result codes passed to CallRoomInfoDone; RIEC_RETURN_ERROR comes with the server's error
        /// text.
        /// </summary>
        public enum RoomInfoErrCode
        {
            RIEC_OK = 0,
            RIEC_HTTP_FAILED,
            RIEC_RETURN_ERROR,
            RIEC_EXCEPTION_THROWED,
        };

        public LobbyLogicBase()
        {
            m_sRoomHttp = new CHttpClient();
            m_sRoomHttp.SetListener(this);
        }

        public virtual void Initialise() {}
        public abstract void CallRoomInfoDone(RoomInfoErrCode errCode, string strExtra);

        public void PickRoomInfo()
        {
            // The cast requires the client's cryptor to be a CHttpDefCryptor, or an
            // InvalidCastException is thrown. The game id goes into both the cryptor and the
            // request body.
            CHttpDefCryptor pCryptor = (CHttpDefCryptor)(m_sRoomHttp.GetCryptor());
            pCryptor.EnableCrypt(true);
            pCryptor.SetGameID(AppInfo.GetGameID());

            CHttpBaseMsg.RoomInfoMsgDef pValue = new CHttpBaseMsg.RoomInfoMsgDef();
            pValue.iReqGameID = AppInfo.GetGameID();
            pValue.szOsName = CPlatformAPI.sharedInst().GetOsTypeName();
            m_sRoomHttp.Send(39, pValue);
        }
        
        public virtual bool HandleMsg(int iClientID, int iMsgType, object oMsgContent, int iMsgLen)
        {
            CHttpRequest pRequest = null;
            // Null content leaves pRequest null. HandleHttpRoomInfo then throws on
            // request.GetError() inside its try and reports RIEC_EXCEPTION_THROWED.
            if (oMsgContent!=null)
            { 
                pRequest = (CHttpRequest)oMsgContent;
            }

            switch (iMsgType)
            {
            case 39:
                HandleHttpRoomInfo(pRequest);
                break;

            default:
                return false;
            }

            return true;
        }

        public List<T> ReadList<T>(byte[] pMsg, ref int iOffset)
        {
            List<T> listItems = new List<T>();
            // Returns an empty list, without moving iOffset, unless at least five bytes remain;
            // for example, 20 bytes at offset 15 gives 20 - 15 - 1 = 4 and passes.
            if (pMsg.Length - iOffset - 1 < 4)
            {
                return listItems;
            }
                            
            // The count is read with BitConverter in the machine's byte order. A negative count
            // skips the loop and yields an empty list.
            int iNum = BitConverter.ToInt32(pMsg, iOffset);
            iOffset += 4;
            for (int i = 0; i < iNum; i++)
            {
                T pItem = XConvert.ToObject<T>(pMsg, ref iOffset);
                listItems.Add(pItem);
            }

            return listItems;
        }

        virtual public void LoopLogic()
        {
            // Forwards to PumpMsg of the room HTTP client each time it is called.
            if (m_sRoomHttp != null)
            {
                m_sRoomHttp.PumpMsg();
            }
        }

        virtual public void HandleHttpRoomInfo(CHttpRequest request)
        {
            try
            {
                if (request.GetError() != null)
                {
                    CallRoomInfoDone(RoomInfoErrCode.RIEC_HTTP_FAILED, "");
                    return;
                }

                int iOffset = 0;
                CHttpBaseMsg.RoomInfoResDef pValueRet =
                    XConvert.ToObject<CHttpBaseMsg.RoomInfoResDef>(request.GetResBytes(), ref iOffset);

                // A non-zero result makes the same bytes parse again from offset 0 as an error
                // record, whose text has its trailing zeros removed.
                if (pValueRet.iResult != 0)
                {
                    iOffset = 0;
                    CHttpErrorRes pErrorRes = XConvert.ToObject<CHttpErrorRes>(request.GetResBytes(), ref iOffset);
                    pErrorRes.szMsgText = StringUtils.EraseZeroTail(pErrorRes.szMsgText);
                    CallRoomInfoDone(RoomInfoErrCode.RIEC_RETURN_ERROR, pErrorRes.szMsgText);
                    return;
                }

                // The three lists share iOffset, so they must be read in this order.
                List<CHttpBaseMsg.HttpServerInfoDef> listServers = 
                    ReadList<CHttpBaseMsg.HttpServerInfoDef>(request.GetResBytes(), ref iOffset);
                Logger.Log("ServerInfo: " + listServers.Count);
                RoomInfo.SetServerList(listServers);

                List<CHttpBaseMsg.HttpRoomTypeInfoDef> listRoomTypes =
                    ReadList<CHttpBaseMsg.HttpRoomTypeInfoDef>(request.GetResBytes(), ref iOffset);

                for (int i = 0; i < listRoomTypes.Count; i++)
                {
                    // Room type ids become game-scoped: with game id 12, type 3 becomes 120003.
                    // Rooms get the same offset below so their type ids still match.
                    listRoomTypes[i].iRoomTypeID += AppInfo.GetGameID() * 10000;

                    Logger.Log("RoomTypeId: " + listRoomTypes[i].iRoomTypeID + " " + listRoomTypes[i].iIfFreeRoom);
                }
                Logger.Log("RoomType: " + listRoomTypes.Count);
                RoomInfo.SetRoomTypeList(listRoomTypes);

                List<CHttpBaseMsg.HttpRoomInfoDef> listRoom =
                    ReadList<CHttpBaseMsg.HttpRoomInfoDef>(request.GetResBytes(), ref iOffset);

                for (int i=0; i<listRoom.Count; i++) {
                    // Same offset as the room types, so room and room type ids stay comparable.
                    listRoom[i].iRoomTypeID += AppInfo.GetGameID() * 10000;
                }
                Logger.Log("RoomInfo: " + listRoom.Count);
                RoomInfo.SetRoomList(listRoom);
                CallRoomInfoDone(RoomInfoErrCode.RIEC_OK, "");
            }
            catch (Exception e)
            {
                // Any exception, including a read past the end of the data, is reported as
                // RIEC_EXCEPTION_THROWED. RoomInfo may already hold the lists that were set before
                // the failure.
                Logger.Log("HandleHttpRoomInfo: " + e.Message);
                CallRoomInfoDone(RoomInfoErrCode.RIEC_EXCEPTION_THROWED, "");
            }
        }

        public CHttpClient GetRoomHttp()
        {
            return m_sRoomHttp;
        }

        //房间通讯
        protected CHttpClient m_sRoomHttp;
    }
}
