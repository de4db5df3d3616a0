// The host's part of the Unity player: it registers the game's scenes, loads Loading with the lobby's command
// line handed to the platform plug-in, runs frames in real time and reads typed lines:
//   click NAME [N] press and release the named object, or the Nth of that name (its UIEventListener and OnClick scripts)
//   show         print every active object the game made, widget (path, label text, sprite name) and button
//   quit         quit the application
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

public static class PlayerHost
{
    /// <summary>The game's scenes: Loading, then Game with the controllers; the scene table gives the arrays their lengths.</summary>
    public static void RegisterScenes()
    {
        EngineHost.RegisterScene("Loading", typeof(Loading));
        EngineHost.RegisterScene("Game", typeof(LobbyController), typeof(GameController), typeof(SystemController));
        EngineHost.RegisterSceneObject("Game", "Main Camera", typeof(Camera));
        EngineHost.SetArrayLength("BagPanel.props", PropProperty.BAG_SHOW_PROPS.Length);
        EngineHost.SetArrayLength("BagTips.propTips", 2);
        EngineHost.SetArrayLength("SelectChips.buttons", 4);
        EngineHost.SetArrayLength("SelectChips.moneyLabels", 4);
        EngineHost.SetArrayLength("SelectChips.moneyTexture", 4);
        EngineHost.SetArrayLength("SelectChips.texture", 8);
        EngineHost.SetArrayLength("Chip.materials", 5);
        EngineHost.SetArrayLength("Card.skinnedMeshRenderers", 1);
        EngineHost.SetArrayLength("CardType.wenzi", 3);
        EngineHost.SetArrayLength("CardType.texture", 11);
        EngineHost.SetArrayLength("SmallCardType.wenzi", 4);
        EngineHost.SetArrayLength("SmallCardType.effType", 4);
        EngineHost.SetArrayLength("BetChip.objStyles", 2);
        EngineHost.SetArrayLength("BetChip.moneyLabels", 2);
        EngineHost.SetArrayLength("BetChip.tempSprites", 1);
        EngineHost.SetArrayLength("DealerCountdown.go", 6);
        EngineHost.SetArrayLength("DealerCountdown.countdownLabel", 6);
        EngineHost.SetArrayLength("Chat.chatBtns", 8);
        EngineHost.SetFieldPrefab("FunctionPanel.objPrefabCountdown", typeof(Countdown));
        EngineHost.SetFieldPrefab("FunctionPanel.objPrefabBetCountdown", typeof(BetCountdown));
        EngineHost.SetFieldComponents("HurryPanel.objHurry", typeof(Hurry));
        EngineHost.SetFieldComponents("HurryPanel.objChat", typeof(Chat));
    }

    public static void Main(string[] args)
    {
        PlatformAPIWrapper.CommandLine = args.Length > 0 ? string.Join(" ", args) : null;
        RegisterScenes();
        Thread input = new Thread(ReadInput);
        input.IsBackground = true;
        input.Start();
        EngineHost.LoadScene("Loading");
        EngineHost.RunRealtime(30);
        Console.WriteLine("[player] quit");
    }

    static void ReadInput()
    {
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string cmd = line.Trim();
            EngineHost.Post(delegate { Execute(cmd); });
        }
    }

    static void Execute(string cmd)
    {
        if (cmd == "quit")
        {
            Application.Quit();
        }
        else if (cmd == "show")
        {
            Show();
        }
        else if (cmd.StartsWith("click "))
        {
            Click(cmd.Substring(6).Trim());
        }
        else if (cmd.Length > 0)
        {
            Console.WriteLine("[player] commands: click NAME [N] | show | quit");
        }
    }

    static void Click(string name)
    {
        GameObject go = GameObject.Find(name);
        int n;
        string[] parts = name.Split(' ');
        if (parts.Length == 2 && int.TryParse(parts[1], out n))
        {
            // "click NAME N": the Nth active object of that name (the game gives its button clones one name)
            List<GameObject> same = EngineHost.AllObjects().FindAll(delegate(GameObject o) { return o.activeInHierarchy && o.name == parts[0]; });
            go = n < same.Count ? same[n] : null;
        }
        if (go == null)
        {
            Console.WriteLine("[player] no active object named " + name);
            return;
        }
        UIButton button = go.GetComponent<UIButton>();
        if (button != null && !button.isEnabled)
        {
            Console.WriteLine("[player] " + name + " is disabled");
            return;
        }
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
    }

    static void Show()
    {
        Console.WriteLine("[show] scene " + Application.loadedLevelName);
        List<string> lines = new List<string>();
        foreach (GameObject go in EngineHost.AllObjects())
        {
            if (!go.activeInHierarchy) continue;
            if (go.name.EndsWith("(Clone)")) lines.Add(PathOf(go.transform));
            foreach (UIWidget w in go.GetComponents<UIWidget>())
            {
                string text = w is UILabel ? " text=\"" + ((UILabel)w).text + "\"" : "";
                string sprite = w is UISprite ? " sprite=" + ((UISprite)w).spriteName : "";
                lines.Add(PathOf(go.transform) + " " + w.GetType().Name + text + sprite);
            }
            foreach (UIButton b in go.GetComponents<UIButton>())
            {
                lines.Add(PathOf(go.transform) + " UIButton" + (b.isEnabled ? "" : " disabled"));
            }
        }
        // Repeated lines print once, with their count
        for (int i = 0; i < lines.Count; )
        {
            int n = 1;
            while (i + n < lines.Count && lines[i + n] == lines[i]) n++;
            Console.WriteLine("[show] " + lines[i] + (n > 1 ? " x" + n : ""));
            i += n;
        }
        Console.WriteLine("[show] end");
    }

    static string PathOf(Transform t)
    {
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }
}
