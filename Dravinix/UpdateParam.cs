/*
 * Keeps a set of flight-control tuning values (curves, floats and vectors) in one persistent
 * component and pushes them onto the scene's PlayerControl5 and its helpers. Values are turned
 * into one JSON dictionary by CollectParamToJson, and ParseParamFromJson writes them from that
 * JSON into the live objects, so applying locally and applying on a remote machine share the same
 * parsing path. On the macOS editor the component acts as a network client that connects to
 * serverIp and sends the JSON in five string pieces over an RPC. On every other platform it offers
 * to start a one-player server, which joins the pieces, applies them and replies "ok". ReadFromTxt
 * can refill the component's own fields from a JSON config file.
 */
using UnityEngine;
using MiniJSON;
using System.Collections.Generic;
using CYBEVIO;

public class UpdateParam : MonoBehaviour
{

    /// <summary>
    /// Set by the on-screen toggle in OnGUI; while false no networking buttons are drawn.
    /// </summary>
    private bool showCommunicate = false;
    [Header("主体绕 y 轴转速曲线")]
    public AnimationCurve animationClip;

    [HideInInspector]
    public AnimationCurve YD;
    [HideInInspector]
    public AnimationCurve YDReverse;
    [HideInInspector]
    public AnimationCurve BD;
    [HideInInspector]
    public AnimationCurve BDReverse;
    [Header("CameraSX 相机上下旋转")]
    public AnimationCurve BDSX;
    [Header("模型上下旋转")]
    public AnimationCurve SX;

    public AnimationCurve zoomCamerCure;

    public AnimationCurve modelRotateValueCurveZ;
    public AnimationCurve modelRotateSpeedCurveZ;
    public AnimationCurve BDValueCurve;
    [HideInInspector]
    public AnimationCurve BDSpeedCurve;

    /// <summary>
    /// Receiver of parsed values; if left empty it is looked up once with FindObjectOfType the
    /// first time parameters are applied.
    /// </summary>
    public PlayerControl5 playcontrol;

    /// <summary>
    /// Address the client connects to on port 25000, the same port StartServer listens on.
    /// </summary>
    public string serverIp = "192.168.0.11";
    /// <summary>
    /// Chooses the client or the server debug UI; Awake overwrites the initializer, so only the
    /// macOS editor ends up as client.
    /// </summary>
    private bool isClient = true;

    [HideInInspector]
    public float YDAngle = 20;
    // 灵敏度
    public float sensitivityX = 1f;
    public float sensitivityY = 1f;
    [Header("由公式控制")]
    // Camera 上下最大旋转值
    public float maxAngleX = 14f;
    [Header("由公式控制")]
    public float maxAddAngleX = 20;
    //ModelMaster 左右最大旋转值
    [Header("由公式控制")]
    public float maxAngleZ = 160;

    //时间段,分别控制 ga 加速上升所需时间, gr 回到 0 度所需时间 
    [Header("只有 x 有效,控制模型绕 x 轴旋转速度")]
    public Vector3 accelerationNeedTime = new Vector3(0.8f, 0.002f, 1f);

    //z 调整左右视角不同角度的距离, z 由公式控制, y 上下位移, x 左右位移
    [Header("只有 x,y 有效")]
    public Vector3 zoomCameraTime = new Vector3(0, 0.2f, 0);
    [Header("只有 x,y 有效, y 由公式控制")]
    public Vector3 offsetPara = new Vector3(0, 4, 0);
    public float fieldOfView = 43;
    public Vector3 defaultLocalPosition = new Vector3(0, 3, -19);
    public Vector3 modelRotation = new Vector3(-0.7f, 0, 0);

    public Vector3 accelerationthreod = new Vector3(0, 0, 0);

    public float modelRotateSpeedZ = 100;
    public float modelAngleDeltaThresholdZ = 60;
    public float modelRotateZDelay = 0.5f;
    public float modelMaxRotateY = 3;
    [HideInInspector]
    public float BDDeltaThreshold = 1;
    [HideInInspector]
    public float BDSpeed = 9;
    public int inputSmoothCacheCnt = 6;


    void Awake()
    {
        isClient = Application.platform == RuntimePlatform.OSXEditor;

        // The component survives scene loads, so its tuned values and network state persist;
        // OnDestroy then disconnects only when this object itself goes away.
        DontDestroyOnLoad(gameObject);

    }

    /// <summary>
    /// 【服务端】监听客户端的连接情况
    /// </summary>

    void OnServerInitialized()
    {
        Debug.Log("Server initialized and ready");
    }

    /// <summary>
    /// 【客户端】监听服务端的连接情况
    /// </summary>
    void OnConnectedToServer()
    {
        UnityEngine.Debug.Log("Connected to server");
    }
    /// <summary>
    /// 【服务端】监听有连接上的客户端，
    /// </summary>
    /// <param name="player"></param>
    void OnPlayerConnected(NetworkPlayer player)
    {
        UnityEngine.Debug.Log("Player connected from " + player.ipAddress + ":" + player.port);
    }
    /// <summary>
    /// 【服务端】监听客户端断开连接
    /// </summary>
    /// <param name="player"></param>
    void OnPlayerDisconnected(NetworkPlayer player)
    {
        UnityEngine.Debug.Log("Clean up after player " + player);
        // Cached RPCs are cleared before the player's objects are destroyed, so late joiners are
        // not sent calls for objects that no longer exist.
        Network.RemoveRPCs(player); //为所有与该网络玩家相关的 GameObject 清除历史 RPC 缓冲
        Network.DestroyPlayerObjects(player); //为所有属于该网络玩家的视图删除网络实例化的GameObject
    }

    void OnDestroy()
    {
        // 当断开了游戏场景
        Network.Disconnect();
    }

    void OnGUI()
    {
        GUI.color = Color.red;
        // The toggle sits 50 pixels above the bottom edge, so it stays in the lower-left corner at
        // any resolution.
        showCommunicate = GUI.Toggle(new Rect(20, Screen.height - 50, 100, 30), showCommunicate, "飞控调试");
        if (showCommunicate)
        {
            if (isClient)
            {
                GUIOnClient();
            }
            else
            {
                GUIOnServer();
            }
        }

    }

    private void GUIOnServer()
    {
        // The server UI shows either a running state with this machine's IP and a disconnect
        // button, or a single start button.
        if (Network.isServer)
        {
            GUI.Label(new Rect(100, 100, 100, 50), "已启动...");
            GUI.Label(new Rect(100, 150, 100, 50), "ip:" + Network.player.ipAddress);
            if (GUI.Button(new Rect(100, 200, 100, 50), "断开连接"))
            {
                Network.Disconnect();
            }
        }
        else
        {
            if (GUI.Button(new Rect(100, 100, 100, 50), "启动"))
            {
                StartServer();
            }
        }
    }

    private void GUIOnClient()
    {
        // 如果是客户端，显示这些按钮 
        if (Network.isClient)
        {
            GUI.Label(new Rect(100, 100, 100, 50), "已连上...");
            if (GUI.Button(new Rect(100, 200, 100, 50), "发送参数"))
            {
                // Sends the component's current values; ChangeParams also applies them locally
                // first.
                ChangeParams();
            }
            if (GUI.Button(new Rect(100, 300, 100, 50), "断开连接"))
            {
                Network.Disconnect();
            }
        }
        else
        {
            if (GUI.Button(new Rect(100, 100, 100, 50), "连接"))
            {
                // Connects on port 25000, which must match the port passed to
                // Network.InitializeServer in StartServer.
                Network.Connect(serverIp, 25000);
            }
        }
    }

    /// <summary>
    /// 服务端启动
    /// </summary>
    private void StartServer()
    {
        // NAT punch-through is requested only when the machine has no public address.
        bool isUseNat = !Network.HavePublicAddress();
        // Only one connection is allowed, so a second client is refused while one is connected.
        Network.InitializeServer(1, 25000, isUseNat);   //参数3，是否使用nat穿透,如果是局域网可以设置不使用
    }
    // 读取文件
    [ContextMenu("读取配置文件参数")]
    void ReadFromTxt()
    {

        // Only this component's fields are updated here; the player is unaffected until SendParam
        // or the GUI button applies them.
        string content = ConfigDataHelper.ReadFileContent("flycontrolparam");
        Debug.Log(content);
        Dictionary<string, object> allClips = Json.Deserialize(content) as Dictionary<string, object>;
        FlyControllerParam.UpdateCurveFromDic(allClips, "animationClip", ref this.animationClip);
        FlyControllerParam.UpdateCurveFromDic(allClips, "YD", ref this.YD);
        FlyControllerParam.UpdateCurveFromDic(allClips, "YDReverse", ref this.YDReverse);
        FlyControllerParam.UpdateCurveFromDic(allClips, "BD", ref this.BD);
        FlyControllerParam.UpdateCurveFromDic(allClips, "BDReverse", ref this.BDReverse);
        FlyControllerParam.UpdateCurveFromDic(allClips, "SX", ref this.SX);
        // The JSON key "CameraSX" is stored in the BDSX field, matching the name
        // CollectParamToJson writes it under.
        FlyControllerParam.UpdateCurveFromDic(allClips, "CameraSX", ref this.BDSX);

        FlyControllerParam.UpdateCurveFromDic(allClips, "zoomCamerCure", ref zoomCamerCure);
        FlyControllerParam.UpdateCurveFromDic(allClips, "modelRotateSpeedCurveZ", ref modelRotateSpeedCurveZ);
        FlyControllerParam.UpdateCurveFromDic(allClips, "modelRotateValueCurveZ", ref modelRotateValueCurveZ);
        FlyControllerParam.UpdateCurveFromDic(allClips, "BDValueCurve", ref BDValueCurve);
        FlyControllerParam.UpdateCurveFromDic(allClips, "BDSpeedCurve", ref BDSpeedCurve);
        FlyControllerParam.UpdateIntFromDic(allClips, "inputSmoothCacheCnt", ref inputSmoothCacheCnt);

        FlyControllerParam.UpdateFloatFromDic(allClips, "sensitivityX", ref sensitivityX);
        FlyControllerParam.UpdateFloatFromDic(allClips, "sensitivityY", ref sensitivityY);
        FlyControllerParam.UpdateFloatFromDic(allClips, "maxAngleX", ref maxAngleX);
        FlyControllerParam.UpdateFloatFromDic(allClips, "YDAngle", ref YDAngle);
        FlyControllerParam.UpdateFloatFromDic(allClips, "maxAddAngleX", ref maxAddAngleX);
        FlyControllerParam.UpdateFloatFromDic(allClips, "fieldOfView", ref fieldOfView);
        FlyControllerParam.UpdateFloatFromDic(allClips, "modelRotateSpeedZ", ref modelRotateSpeedZ);
        FlyControllerParam.UpdateFloatFromDic(allClips, "modelAngleDeltaThresholdZ", ref modelAngleDeltaThresholdZ);
        FlyControllerParam.UpdateFloatFromDic(allClips, "modelRotateZDelay", ref modelRotateZDelay);
        FlyControllerParam.UpdateFloatFromDic(allClips, "modelMaxRotateY", ref modelMaxRotateY);


        FlyControllerParam.UpdateFloatFromDic(allClips, "BDDeltaThreshold", ref BDDeltaThreshold);
        FlyControllerParam.UpdateFloatFromDic(allClips, "BDSpeed", ref BDSpeed);

        FlyControllerParam.UpdateVector3FromDic(allClips, "accelerationNeedTime", ref accelerationNeedTime);
        FlyControllerParam.UpdateVector3FromDic(allClips, "offsetPara", ref offsetPara);
        FlyControllerParam.UpdateVector3FromDic(allClips, "zoomCameraTime", ref zoomCameraTime);
        FlyControllerParam.UpdateVector3FromDic(allClips, "defaultLocalPosition", ref defaultLocalPosition);
        FlyControllerParam.UpdateVector3FromDic(allClips, "modelRotation", ref modelRotation);
        FlyControllerParam.UpdateVector3FromDic(allClips, "accelerationthreod", ref accelerationthreod);
    }

    // 改变参数
    [ContextMenu("SendParam")]
    void ChangeParams()
    {
        // The local copy is applied before sending, so the editor's own player changes even when
        // no server is connected; SendParamToServer does nothing unless Network.isClient is true.
        ApplyParamToLocal();
        SendParamToServer();
    }

    private void ApplyParamToLocal()
    {
        // Values go through a JSON round trip instead of being copied directly, so the local
        // result matches what the server parses from the same text.
        string json = CollectParamToJson();
        ParseParamFromJson(json);

    }

    private void SendParamToServer()
    {
        string json = CollectParamToJson();
        // The string is split into five pieces to fit the five string arguments of the
        // UpdateParams RPC; the server rebuilds it by joining them in the same order.
        string[] list = Utils.SplitLongParams(json, 5);
        if (Network.isClient)
        {
            // Indexes 0 to 4 are passed directly, so SplitLongParams must return at least five
            // entries.
            networkView.RPC("UpdateParams", RPCMode.Server, list[0], list[1], list[2], list[3], list[4]);
        }
    }


    private void ParseParamFromJson(string json)
    {
        // The player is looked up lazily; if none exists in the scene, the whole parse is skipped
        // without an error.
        if (playcontrol == null)
        {
            playcontrol = FindObjectOfType(typeof(PlayerControl5)) as PlayerControl5;
        }
        if (playcontrol)
        {
            Debug.Log(json);
            Dictionary<string, object> allClips = Json.Deserialize(json) as Dictionary<string, object>;
            FlyControllerParam.UpdateCurveFromDic(allClips, "animationClip", ref playcontrol.animationClip);
            FlyControllerParam.UpdateCurveFromDic(allClips, "YD", ref playcontrol.YD);
            FlyControllerParam.UpdateCurveFromDic(allClips, "YDReverse", ref playcontrol.YDReverse);
            FlyControllerParam.UpdateCurveFromDic(allClips, "BD", ref playcontrol.BD);
            FlyControllerParam.UpdateCurveFromDic(allClips, "BDReverse", ref playcontrol.BDReverse);
            FlyControllerParam.UpdateCurveFromDic(allClips, "SX", ref playcontrol.SX);
            FlyControllerParam.UpdateCurveFromDic(allClips, "CameraSX", ref playcontrol.CameraSX);
            FlyControllerParam.UpdateCurveFromDic(allClips, "modelRotateSpeedCurveZ", ref playcontrol.modelRotateSpeedCurveZ);
            FlyControllerParam.UpdateCurveFromDic(allClips, "modelRotateValueCurveZ", ref playcontrol.modelRotateValueCurveZ);
            FlyControllerParam.UpdateCurveFromDic(allClips, "BDValueCurve", ref playcontrol.BDValueCurve);
            FlyControllerParam.UpdateCurveFromDic(allClips, "BDSpeedCurve", ref playcontrol.BDSpeedCurve);




            FlyControllerParam.UpdateFloatFromDic(allClips, "sensitivityX", ref playcontrol.sensitivityX);
            FlyControllerParam.UpdateFloatFromDic(allClips, "sensitivityY", ref playcontrol.sensitivityY);
            FlyControllerParam.UpdateFloatFromDic(allClips, "modelRotateSpeedZ", ref playcontrol.modelRotateSpeedZ);
            FlyControllerParam.UpdateFloatFromDic(allClips, "modelAngleDeltaThresholdZ", ref playcontrol.modelAngleDeltaThresholdZ);
            FlyControllerParam.UpdateFloatFromDic(allClips, "modelRotateZDelay", ref playcontrol.modelRotateZDelay);
            FlyControllerParam.UpdateFloatFromDic(allClips, "modelMaxRotateY", ref playcontrol.modelMaxRotateY);

            FlyControllerParam.UpdateFloatFromDic(allClips, "BDDeltaThreshold", ref playcontrol.BDDeltaThreshold);
            FlyControllerParam.UpdateFloatFromDic(allClips, "BDSpeed", ref playcontrol.BDSpeed);

            // The smoothing count is written to a static field on FlyControl, so it affects every
            // FlyControl, not only this player's.
            FlyControllerParam.UpdateIntFromDic(allClips, "inputSmoothCacheCnt", ref FlyControl.inputSmoothCacheCnt);

            FlyControllerParam.UpdateFloatFromDic(allClips, "maxAngleX", ref playcontrol.flyControl.maxAngleX);
            FlyControllerParam.UpdateFloatFromDic(allClips, "maxAddAngleX", ref playcontrol.flyControl.maxAddAngleX);
            FlyControllerParam.UpdateFloatFromDic(allClips, "YDAngle", ref playcontrol.flyControl.YDAngle);
            // The key "maxAngleZ" is written to the player's maxFighterAngle field.
            FlyControllerParam.UpdateFloatFromDic(allClips, "maxAngleZ", ref playcontrol.maxFighterAngle);
            // fieldOfView goes to the static CameraManager.normalFieldView rather than to any
            // single camera.
            FlyControllerParam.UpdateFloatFromDic(allClips, "fieldOfView", ref CameraManager.normalFieldView);

            FlyControllerParam.UpdateVector3FromDic(allClips, "accelerationNeedTime", ref playcontrol.flyControl.accelerationNeedTime);
            FlyControllerParam.UpdateVector3FromDic(allClips, "offsetPara", ref playcontrol.flyControl.offsetPara);
            FlyControllerParam.UpdateVector3FromDic(allClips, "zoomCameraTime", ref playcontrol.flyControl.zoomCameraTime);

            FlyControllerParam.UpdateVector3FromDic(allClips, "accelerationthreod", ref playcontrol.flyControl.accelerationthreod);
            // This replaces the base position that ZoomCameraCombine adds its zoom offsets to each
            // LateUpdate.
            FlyControllerParam.UpdateVector3FromDic(allClips, "defaultLocalPosition", ref playcontrol.executeOrder.zoomCameraCombine.defaultLocalPosition);
            // The rotation is read into a local first and then assigned as Euler angles, because
            // localEulerAngles is a property and cannot be passed by ref.
            Vector3 modelRotation = Vector3.zero;
            FlyControllerParam.UpdateVector3FromDic(allClips, "modelRotation", ref modelRotation);

            playcontrol.executeOrder.ModelMaster.localEulerAngles = modelRotation;
        }

    }

    [RPC]
    void UpdateParams(string param0, string param1, string param2, string param3, string param4)
    {
        // The RPC body runs only on the server, so an RPC that reaches a client changes nothing.
        if (Network.isServer)
        {
            // Joining the five pieces in argument order rebuilds the JSON text that the client
            // split.
            ParseParamFromJson(param0 + param1 + param2 + param3 + param4);
            // RPCMode.Others sends the acknowledgement to every connected peer; with the
            // one-connection limit that is the sender.
            networkView.RPC("Reply", RPCMode.Others, "ok");
        }
    }

    [RPC]
    void Reply(string param)
    {
        Debug.Log(param);
    }

    void ShowParam()
    {
        if (playcontrol == null)
        {
            playcontrol = FindObjectOfType(typeof(PlayerControl5)) as PlayerControl5;
        }

        Debug.Log(playcontrol.flyControl.maxAngleX);
        Debug.Log(playcontrol.flyControl.maxAddAngleX);
        Debug.Log(playcontrol.maxFighterAngle);
        Debug.Log(playcontrol.flyControl.accelerationNeedTime);
        Debug.Log(playcontrol.flyControl.offsetPara);
        Debug.Log(playcontrol.flyControl.zoomCameraTime);
    }


    /// <summary>
    /// Each key frame becomes a dictionary with time, value, inTangent and outTangent, so a curve
    /// with three keys produces a list of three dictionaries; Dictionary.Add throws if keyName is
    /// already present.
    /// </summary>
    private void CollectCurveIntoDic(Dictionary<string, object> allClips, AnimationCurve curve, string keyName)
    {
        List<object> keys = new List<object>();
        for (int i = 0; i < curve.keys.Length; i++)
        {
            Dictionary<string, object> point = new Dictionary<string, object>();
            point.Add("time", curve[i].time);
            point.Add("value", curve[i].value);
            point.Add("inTangent", curve[i].inTangent);
            point.Add("outTangent", curve[i].outTangent);
            keys.Add(point);
        }
        allClips.Add(keyName, keys);
    }
    /// <summary>
    /// Builds the dictionary that ParseParamFromJson and ReadFromTxt read back; key names must stay
    /// in step with the strings those methods look up.
    /// </summary>
    private string CollectParamToJson()
    {
        Dictionary<string, object> allClips = new Dictionary<string, object>();

        CollectCurveIntoDic(allClips, animationClip, "animationClip");
        CollectCurveIntoDic(allClips, YD, "YD");
        CollectCurveIntoDic(allClips, YDReverse, "YDReverse");
        CollectCurveIntoDic(allClips, BD, "BD");
        CollectCurveIntoDic(allClips, BDReverse, "BDReverse");
        // The BDSX field is written under the key "CameraSX", the name the readers expect.
        CollectCurveIntoDic(allClips, BDSX, "CameraSX");
        CollectCurveIntoDic(allClips, SX, "SX");
        CollectCurveIntoDic(allClips, zoomCamerCure, "zoomCamerCure");


        allClips.Add("sensitivity", 1);
        allClips.Add("sensitivityX", sensitivityX);
        allClips.Add("sensitivityY", sensitivityY);
        allClips.Add("maxAngleX", maxAngleX);
        allClips.Add("maxAddAngleX", maxAddAngleX);
        allClips.Add("maxAngleZ", maxAngleZ);
        allClips.Add("inputSmoothCacheCnt", inputSmoothCacheCnt);

        // Vectors are stored as strings from Vector3ToString2, so UpdateVector3FromDic must read
        // that same string form.
        allClips.Add("accelerationNeedTime", accelerationNeedTime.Vector3ToString2());
        allClips.Add("offsetPara", offsetPara.Vector3ToString2());
        allClips.Add("zoomCameraTime", zoomCameraTime.Vector3ToString2());
        allClips.Add("fieldOfView", fieldOfView);
        allClips.Add("defaultLocalPosition", defaultLocalPosition.Vector3ToString2());
        allClips.Add("modelRotation", modelRotation.Vector3ToString2());
        CollectCurveIntoDic(allClips, modelRotateSpeedCurveZ, "modelRotateSpeedCurveZ");
        CollectCurveIntoDic(allClips, modelRotateValueCurveZ, "modelRotateValueCurveZ");
        CollectCurveIntoDic(allClips, BDValueCurve, "BDValueCurve");
        CollectCurveIntoDic(allClips, BDSpeedCurve, "BDSpeedCurve");


        allClips.Add("modelRotateSpeedZ", modelRotateSpeedZ);
        allClips.Add("modelAngleDeltaThresholdZ", modelAngleDeltaThresholdZ);
        allClips.Add("modelRotateZDelay", modelRotateZDelay);
        allClips.Add("modelMaxRotateY", modelMaxRotateY);

        allClips.Add("BDDeltaThreshold", BDDeltaThreshold);
        allClips.Add("BDSpeed", BDSpeed);
        allClips.Add("accelerationthreod", accelerationthreod.Vector3ToString2());
        allClips.Add("YDAngle", YDAngle);

        string result = Json.Serialize(allClips); // 这其实是压缩Json字符串
        // The formatted text, not the compact one, is returned, so it is what gets logged, parsed
        // and split for sending.
        string printableResult = JsonHelper.FormatJson(result);
        Debug.Log(printableResult);
        return printableResult;
    }
}
