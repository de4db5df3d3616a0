/*
 * A Unity component that queues message box requests and shows them one at a time. Each Show
 * overload fills in defaults (no callbacks, defaultOK false, countdown m_iDefTime) and appends a
 * MsgBoxConfig, which is shown at once if nothing else is visible. Update lowers the current
 * countdown once per real second through Pulse, and presses the default button when it reaches
 * zero. Both button handlers run their callback and then show the next request. Subclasses draw
 * the box, implement UpdateTimer and may override CallVisible.
 */
using System.Collections.Generic;
using UIComm;
using Utilities;

using UnityEngine;

namespace UIComm
{
    /// <summary>
    /// One queued request; time counts down in seconds, and a negative value means no countdown.
    /// </summary>
    public class MsgBoxConfig
    {
        public MsgBoxConfig(string str, MsgBoxLogic.BUTTON_TYPE bt, VoidFunc ok, VoidFunc cancel, bool defaultOK, int t)
        {
            strMsg = str;
            btnType = bt;
            OnOKFunc = ok;
            OnCancelFunc = cancel;
            defaultBtnIsOK = defaultOK;
            time = t;
        }

        public string strMsg;
        public MsgBoxLogic.BUTTON_TYPE btnType;
        public VoidFunc OnOKFunc;
        public VoidFunc OnCancelFunc;
        public int time;
        public bool defaultBtnIsOK;
    }

    public abstract class MsgBoxLogic : MonoBehaviour, IMsgBox
    {
        /// <summary>
        /// Show produces only BTN_OK and BTN_OKCANCEL.
        /// </summary>
        public enum BUTTON_TYPE
        {
            BTN_NULL = 0,
            BTN_OK,
            BTN_OKCANCEL
        }

        void Awake()
        {
            Initialise();
        }

        public virtual void Initialise()
        {
            m_sConfig = null;
            // Show calls with no explicit clock count down 9 seconds unless SetDefTime changes
            // this.
            m_iDefTime = 9;
            m_bIfClock = false;
            m_bShow = false;
        }

        float m_fLastTimeCheck = 0f;
        float m_fPulseLeftTime = 1f;

        // Update is called once per frame
        void Update()
        {
            if (m_sConfig == null) 
            {
                return;
            }

            // Real time is used, so Time.timeScale does not slow the countdown. _fetchNewRequest
            // resets m_fLastTimeCheck, so the first second is counted from when the box appears.
            m_fPulseLeftTime -= Time.realtimeSinceStartup - m_fLastTimeCheck;
            m_fLastTimeCheck = Time.realtimeSinceStartup;
            if (m_fPulseLeftTime <= 0) {
                m_fPulseLeftTime = 1f;
                Pulse();
            }

            if (m_sConfig.btnType == BUTTON_TYPE.BTN_OK)
            {
                // With clock 9, nine pulses take about 9 seconds and then OK fires. A clock of 0
                // fires on the next Update.
                if (m_bIfClock && (m_sConfig.time <= 0)) 
                {
                    CallClickOK();
                }
            }
            else if (m_sConfig.btnType == BUTTON_TYPE.BTN_OKCANCEL)
            {
                // The button pressed on timeout follows defaultBtnIsOK, and the three-argument
                // Show passes false, which selects cancel.
                if (m_bIfClock && (m_sConfig.time <= 0))
                {
                    if (m_sConfig.defaultBtnIsOK)
                    {
                        CallClickOK();
                    }
                    else
                    {
                        CallClickCancel();
                    }
                }
            }
        }

        public void Pulse()
        {
            // Counts down only while a box is visible with a clock, then redraws through
            // UpdateTimer.
            if (m_bShow && m_bIfClock)
            {
                --m_sConfig.time;
                UpdateTimer();
            }
        }

        protected List<MsgBoxConfig> m_listAllRequest = new List<MsgBoxConfig>();

        /// <summary>
        /// Requests are served in the order they were added; an empty queue clears the current
        /// config and hides the box.
        /// </summary>
        private void _fetchNewRequest()
        {
            if (m_listAllRequest.Count == 0) {
                m_sConfig = null;
                CallVisible(false);
                return;
            }

            m_fLastTimeCheck = Time.realtimeSinceStartup;
            m_sConfig = m_listAllRequest[0];
            // The clock runs for any time of zero or more, so a time of 0 closes the box almost at
            // once.
            m_bIfClock = (m_listAllRequest[0].time >= 0);
            m_listAllRequest.RemoveAt(0);
            UpdateTimer();
             
            CallVisible(true);
        }

        protected virtual void CallVisible(bool bVisible)
        {
            m_bShow = bVisible;
        }

        public abstract void UpdateTimer();

        public virtual void CallClickOK()
        {
            // On OK, the request's own callback runs first, then the function set by SetDefFun,
            // and with neither the box hides and the application quits. If a callback calls Show,
            // m_bShow is still true, so the new request is queued and the fetch after the callback
            // picks it up.
            if (m_sConfig != null && m_sConfig.OnOKFunc  != null)
            {
                Debug.Log("MsgBox.CallClickOK clicked.");
                m_sConfig.OnOKFunc();
                _fetchNewRequest();
                return;
            }
            else if (m_sFunDef != null)
            {
                m_sFunDef();
                _fetchNewRequest();
                return;
            }

            CallVisible(false);
            Application.Quit();
        }

        public virtual void CallClickCancel()
        {
            if (m_sConfig != null && m_sConfig.OnCancelFunc  != null)
            {
                m_sConfig.OnCancelFunc();
            }
            // Cancel always moves the queue on, even when there is no cancel callback.
            _fetchNewRequest();
        }

        public void SetDefTime(int iTime)
        {
            // Only later Show calls without an explicit clock use this value.
            m_iDefTime = iTime;
        }

        public bool IsVisible()
        {
            return m_bShow;
        }

        public void SetDefFun(VoidFunc pFun)
        {
            m_sFunDef = pFun;
        }

        public void Show(string msg) 
        {
            Show(msg, null);
        }

        public void Show(string msg, VoidFunc ok) 
        {
            Show(msg, ok, null);
        }

        public void Show(string msg, VoidFunc ok, VoidFunc cancel)
        {
            Show(msg, ok, cancel, false);
        }

        public void Show(string msg, VoidFunc ok, VoidFunc cancel, bool defaultOK)
        {
            Show(msg, ok, cancel, defaultOK, m_iDefTime);
        }

        //只要时间大于零，时间到了点击默认键, 否则将一直显示下去
        public void Show(string msg, VoidFunc ok, VoidFunc cancel, bool defaultOK, int clock)
        {
            Utilities.Logger.Log("ShowMessage: " + msg);
            MsgBoxConfig config = null;

            // A null cancel callback makes an OK-only box; supplying one adds a cancel button.
            if (cancel == null)
            {
                config = new MsgBoxConfig(msg, MsgBoxLogic.BUTTON_TYPE.BTN_OK, ok, cancel, defaultOK, clock);
            }
            else
            {
                config = new MsgBoxConfig(msg, MsgBoxLogic.BUTTON_TYPE.BTN_OKCANCEL, ok, cancel, defaultOK, clock);
            }

            m_listAllRequest.Add(config);
            // A box already showing makes the request wait in the queue until OK or Cancel fetches
            // it.
            if ( !m_bShow)
                _fetchNewRequest();
        }


        protected MsgBoxConfig m_sConfig;
        protected VoidFunc m_sFunDef;
        protected bool m_bShow;
        protected bool m_bIfClock;
        protected int m_iDefTime;
    }


}
