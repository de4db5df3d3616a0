/*
 * A single shared facade that forwards each message box call to an IMsgBox implementation supplied
 * through ImpMsgBox, constructed lazily the same way as CPlatformAPI. Until an implementation is
 * supplied, every Show throws NullReferenceException. ServerConnector reports its network errors
 * through sharedInst().Show.
 */
using System;

namespace UIComm
{
    public class CMsgBox : IMsgBox  
    {
        public void Show(string msg)
        {
            m_sMsgBoxImp.Show(msg);
        }

        public void Show(string msg, VoidFunc ok)
        {
            m_sMsgBoxImp.Show(msg, ok);
        }

        public void Show(string msg, VoidFunc ok, VoidFunc cancel)
        {
            m_sMsgBoxImp.Show(msg, ok, cancel);
        }
        
        public void Show(string msg, VoidFunc ok, VoidFunc cancel, bool defaultOK)
        {
            m_sMsgBoxImp.Show(msg, ok, cancel, defaultOK);
        }

        public void Show(string msg, VoidFunc ok, VoidFunc cancel, bool defaultOK, int clock)
        {
            m_sMsgBoxImp.Show(msg, ok, cancel, defaultOK, clock);
        }

        public void SetDefFun(VoidFunc pFun)
        {
            m_sMsgBoxImp.SetDefFun(pFun);
        }

        public void SetDefTime(int iTime)
        {
            m_sMsgBoxImp.SetDefTime(iTime);
        }

        public bool IsVisible()
        {
            return m_sMsgBoxImp.IsVisible();
        }

        //注意：再导入新的msgbox的时候，原来的对话框没有关闭之前
        //是不应该被导入的。否则对话框将变成野对话框，无法被代码管理到
        public void ImpMsgBox(IMsgBox msgBox)
        {
            m_sMsgBoxImp = msgBox;
        }

        public static CMsgBox sharedInst()
        {
            if (g_sMsgBox == null)
            { 
                // The constructor stores the instance in g_sMsgBox, so this result is not needed.
                new CMsgBox();
            }
            return g_sMsgBox;
        }

        protected CMsgBox()
        {
            m_sMsgBoxImp = null;

            if (g_sMsgBox == null)
            {
                g_sMsgBox = this;
            }
            else
            {
                throw new Exception("CMsgBox is singleton");
            }
        }

        /// <summary>
        /// Does nothing. Passed as a non-null ok callback to MsgBoxLogic, it makes CallClickOK take
        /// its first branch, skipping both the default function and Application.Quit.
        /// </summary>
        public static void NULL_CALLBACK() 
        {
            
        }
               
        protected static CMsgBox g_sMsgBox = null;

        protected IMsgBox m_sMsgBoxImp;
    }
}
