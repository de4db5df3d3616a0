/*
 * Scene-level controller that holds the lobby UI panels and exposes itself through a static
 * instance set in Awake. Awake makes the prompt panel serve as the message box and installs the
 * platform API wrapper. Start then reads the launch command line (or a fallback parameter file),
 * parses it into boot info, and creates the GameLogicRunner object that opens the server
 * connection. The remaining methods switch which panel is open, send chip purchases and urge
 * messages to the game logic, and choose the prompt shown when the player cannot continue.
 */
using UnityEngine;
using Game;
using NetComm;
using System;
using UIComm;
using Platform;
using Utilities;

/// <summary>
/// 游戏管理
/// </summary>
public class LobbyController : MonoBehaviour {

    /// <summary>
    /// 喊话操作板面
    /// </summary>
    public HurryPanel HurryPanel;

    /// <summary>
    /// 背包操作面板
    /// </summary>
    public BagPanel BagPanel;

    /// <summary>
    /// 选择筹码面板
    /// </summary>
    public SelectChipPanel SelectChipPanel;

    /// <summary>
    /// 设置面板
    /// </summary>
    public SettingPanel SettingPanel;

    /// <summary>
    /// 提示框面板
    /// </summary>
    public PromptPanel PromptPanel;

    //背景框
    public BackGround backGround;

    private static LobbyController lobbyController;
    public static LobbyController GetInstance() {
        return lobbyController;
    }

    void Awake() {
        lobbyController = this;
        PromptPanel.Initialise();
        CMsgBox.sharedInst().ImpMsgBox(PromptPanel);
        CPlatformAPI.sharedInst().ImpPlatformAPI(new PlatformAPIWrapper());
    }

    void Start() {
        Initialization();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Initialization() {
        string strCmdLine = CPlatformAPI.sharedInst().ReadCmdline();
        // In the Windows editor, a fixed nine-field command line replaces whatever was read.
        if (Application.platform == RuntimePlatform.WindowsEditor) {
            strCmdLine = "1 192.168.1.121 10314 0 0 0 37522268 2222  0";
        }
        // The command line must split into exactly nine non-empty space-separated fields.
        // Otherwise, including when it is null, it is read from LobbyPar.dat one folder above the
        // data path, and that file is passed to LobbyPar.Delect.
        if (strCmdLine == null || strCmdLine.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Length != 9) {
            strCmdLine = LobbyPar.ReadLobbyPar(Application.dataPath + "/../LobbyPar.dat");
            LobbyPar.Delect(Application.dataPath + "/../LobbyPar.dat");
        }
        Utilities.BootInfoUtils.ParseCmdline(strCmdLine);
        // A user ID of 0 after parsing counts as a failed launch: the message box asks the player
        // to enter from the lobby, and no connection is made.
        if (BootInfoUtils.GetPCBootInfo().iUserID == 0) {
            CMsgBox.sharedInst().Show("游戏启动失败,请从大厅进入!");
            return;
        }
        // Notifies the lobby window named in the boot info, passing this window's handle, before
        // the background and logic are set up.
        CPlatformAPI.sharedInst().SendMsg(BootInfoUtils.GetPCBootInfo().iLobbyHWnd, 0x0000046f, CPlatformAPI.sharedInst().GetHWND(), 0, true);
        backGround.Init();

        // The runner is created only when no object named GameLogicRunner exists, so calling
        // Initialization again does not start a second logic and connection.
        GameObject go = GameObject.Find("GameLogicRunner");
        if (go == null) {
            go = new GameObject("GameLogicRunner");
            go.AddComponent<GameLogicRunner>();
        }


    }

    #region 背包

    /// <summary>
    /// 增加道具
    /// </summary>
    public void AddProp() {
        BagPanel.AddProp();
    }

    #endregion

    #region 购买筹码、游操作

    /// <summary>
    /// 使用房间筹码
    /// </summary>
    public void UseRoomMoney() {
        SoundFactory.GetInstance().PlayBackSound(SoundFactory.BACK_MUSIC);
        // Starts the background track and then prompts, with UseRoomChip and SelectChip as the two
        // prompt callbacks.
        PromptPanel.Show(MessageConstant.USE_ROOM_CHIP, UseRoomChip, SelectChip);
    }

    /// <summary>
    /// 无资格继续游戏
    /// </summary>
    public void NoNextGame() {

        // Picks the message from the local player's kick type. For lack of money, the
        // chip-selection callback is offered only while fewer than two bankruptcy prompts have
        // been counted and money is at least the room limit. Each such offer raises the count.
        // Example: with pochanCount 1 and enough money, the callback is shown and the count
        // becomes 2, so the next time only the plain message appears.
        LRPlayerNode playerNode = GameInfo.GetInstance().m_SelfPlayerNode;
        if (playerNode.iKickType == (int)NetComm.GameLogic.KickPlayerType.KPT_LACK_MONEY) {
            if (GameInfo.GetInstance().pochanCount >= 2 || GameInfo.GetInstance().m_SelfPlayerNode.iMoney < GameInfo.GetInstance().m_TableItem.iRoomLimit) {
                PromptPanel.Show(MessageConstant.ROOM_MONEY_INADEQUATE);
                return;
            }
            GameInfo.GetInstance().pochanCount++;
            PromptPanel.Show(MessageConstant.ROOM_MONEY_INADEQUATE, GameController.GetInstance().ReturnSelectChip);
        }
        else if (playerNode.iKickType == (int)NetComm.GameLogic.KickPlayerType.KPT_NEW_GUEST) {
            // For a new-guest kick, a cGetJiShu of 0 picks one message and any other value picks
            // the other; both have the table's iCentNum inserted.
            if (GameInfo.GetInstance().m_TableItem.cGetJiShu == 0) {
                PromptPanel.Show(MessageConstant.Assignment(MessageConstant.ROOM_MONEY_TOOD,
                    GameInfo.GetInstance().m_TableItem.iCentNum));
            }
            else {
                PromptPanel.Show(MessageConstant.Assignment(MessageConstant.XINSHOU_TIPS,
                GameInfo.GetInstance().m_TableItem.iCentNum));
            }

        }
        else {
            PromptPanel.Show(MessageConstant.NO_CONTINUE_GAME);
        }
    }

    /// <summary>
    /// 选择筹码
    /// </summary>
    public void SelectChip() {
        SelectChipPanel.Init();
        SoundFactory.GetInstance().PlayBackSound(SoundFactory.WAITING);
    }

    /// <summary>
    /// 使用房间筹码
    /// </summary>
    void UseRoomChip() {
        // Requests points using the room money stored in UserInfo.
        LRGameLogic.sharedInst().SendGetPointReq(UserInfo.GetInstance().roomMoney);
    }

    /// <summary>
    /// 购买筹码
    /// </summary>
    public void SendGetPointReq(int iMoney) {
        LRGameLogic.sharedInst().SendGetPointReq(iMoney);
    }

    #endregion

    #region 设置状态

    /// <summary>
    /// 基本信息状态
    /// </summary>
    public void Jihe() {
        // This and the following view methods close the panels the view does not use before
        // opening the one it does; Jihe and Help open none.
        BagPanel.Close();
        SettingPanel.Close();
        HurryPanel.Close();
    }

    /// <summary>
    /// 背包界面
    /// </summary>
    public void Bag() {
        SettingPanel.Close();
        HurryPanel.Close();
        BagPanel.Init();
    }

    /// <summary>
    /// 帮助界面
    /// </summary>
    public void Help() {
        SettingPanel.Close();
        HurryPanel.Close();
        BagPanel.Close();
    }

    /// <summary>
    /// 设置界面
    /// </summary>
    public void Setting() {
        BagPanel.Close();
        HurryPanel.Close();
        SettingPanel.Init();
    }

    /// <summary>
    /// 操作界面
    /// </summary>
    public void Hurry() {
        BagPanel.Close();
        SettingPanel.Close();
        // Hurry and Chat both open the same HurryPanel, through different methods.
        HurryPanel.Hurry();
    }

    /// <summary>
    /// 聊天界面
    /// </summary>
    public void Chat() {
        BagPanel.Close();
        SettingPanel.Close();
        HurryPanel.Chat();
    }

    /// <summary>
    /// 发送喊话
    /// </summary>
    public void SendHurryChat(int iWordID) {
        // The chosen word ID is sent to the server through the game logic singleton.
        LRGameLogic.sharedInst().SendUrgeCardReq(iWordID);
    }

    #endregion

    #region 相关方法

    /// <summary>
    /// 消息传播进来，更新背包数据
    /// </summary>
    /// <param name="iPropId"></param>
    /// <param name="iNum"></param>
    public void UpdateBagNum(int iPropId, int iNum) {
        BagPanel.UpdatePropNum(iPropId, iNum);
    }

    #endregion
}
