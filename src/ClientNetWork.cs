/*
 * Keeps cars in a battle in step over the network and watches the connection. While the player is
 * logged in and in a ready battle, Update runs a sync pass on the 6th call and then on every 5th
 * call. Each pass first writes the newest received sample for each player in m_syndataDic onto
 * that car, then samples the local cars in _synPosLst and sends them under a rising counter
 * _LastK. Server replies come in through OnRecviveUdp, which also measures delay against the
 * stored send times. A ping every 3 seconds, the reconnect and error dialogs, and a version-file
 * check after reconnecting share this one instance from Instance().
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using ZalviTix;

public class ClientNetWork
{
   
    /// <summary>
    /// Local cars whose transforms are sampled on each send pass. An entry is skipped if it is
    /// null, has no behaviour or operation manager, is in an impact (IsImpactEnd), or its car is
    /// dead.
    /// </summary>
    public List<VirtualCarMove> _synPosLst = new List<VirtualCarMove>();
    /// <summary>
    /// Sync sequence counter. It goes up once per send pass, even when no sample was taken. It is
    /// sent with each packet, used as a key in networkUdp, and compared in bLateLastK against the
    /// sequence numbers that come back.
    /// </summary>
    public int _LastK = 0;
    float _SendMsgRate = CommonDefines._SendRate;
    float _ReciveMsgRate = CommonDefines._RecvRate;
    float _lastRecvTime = 0.0f;
    bool bRecviveUdp = false;

    float _sendUdptime = 0.0f;
    bool bnetworkUdp = false;
    bool _bStop = false;
    /// <summary>
    /// Maps a sent _LastK to the realtimeSinceStartup at which it was sent. A matching reply
    /// removes its entry. The map is cleared on the next send only if some reply came in, so sends
    /// that go unanswered pile up until one is answered.
    /// </summary>
    Dictionary<int, float> networkUdp = new Dictionary<int, float>();
    
    /// <summary>
    /// Time from a send to its matching reply. Update replaces it with the time elapsed since the
    /// last reply while none is arriving, and career guidance sets it to a fixed 0.05.
    /// </summary>
    float networkDelay = 0.0f;
    float _sendUdpTime = 0.0f;
    public float _synTimeOut = 0.0f;
    bool _bRecvie = false;

    int _sendIndex = 0;

    /// <summary>
    /// Samples gathered during one send pass. The list is cleared at the end of SendUdp_SynlPos, so
    /// each packet carries only the current pass.
    /// </summary>
    List<syndata> _syndataLst = new List<syndata>();

    public float _PingTimeOutCount = CommonDefines._PingTimeOutLimitCount;

    float _sendnetworktime = 0.0f;
    /// <summary>
    /// Pings sent since the last reply. ReceiveNetWorkPing and ReConnect set it back to 0.
    /// </summary>
    int sendnetworkIndex = 0;

    public bool _bShowingMsg = false;
    /// <summary>
    /// Counts error dialogs shown by ShowNetErrorMsg. When it equals exactly 10, the _bShowingMsg
    /// guard is lifted.
    /// </summary>
    int _ShowReconnectMsgCount = 0;

    syndata compensatesyndata = new syndata();
    Vector3 compensatevelocity = Vector3.zero;

    /// <summary>
    /// Scratch vectors that UpdateReceiveData refills for each car before calling SetPosition.
    /// </summary>
    Vector3 _pos = Vector3.zero;
    Vector3 _v = Vector3.zero;
    private static ClientNetWork sInstance;

    #region unity

    static string VersionDataTxt = "versiondata.txt";
    VersionHelper _helper;

    
    /// <summary>
    /// Finds VersionHelper on the "CommScript" object on the first call and caches it. It then
    /// downloads versiondata.txt into the persistent folder, and the callback compares the
    /// versions. ReConnect calls this.
    /// </summary>
    void DownLoadVersionDataTxt()
    {
        if (null == _helper)
        {
            GameObject go = GameObject.Find("CommScript");
            _helper = go.GetComponent<VersionHelper>();
        }

        _helper.DownLoadFile(false, CommonDefines.WebAdress,GetChannelName_Persistent(), VersionDataTxt, DownLoadVersionDataTxtCallBack);
    }

    /// <summary>
    /// Returns persistentDataPath followed by "/AssetBundleAndroid/". The callback uses the same
    /// folder to read the downloaded file back.
    /// </summary>
    string GetChannelName_Persistent()
    {
        string url = string.Empty;
        url = Application.persistentDataPath + "/AssetBundleAndroid/";

        return url;
    }

    /// <summary>
    /// On a successful download, the text is split on ';' and the first field is compared with
    /// CommonDefines.ClientAssetsVersion as integers. For example, a file starting "12;" against
    /// client version "11" shows message 1022, and its OK button quits the app. int.Parse throws if
    /// either value is not an integer.
    /// </summary>
    void DownLoadVersionDataTxtCallBack(bool b)
    {
        if(b)
        {
            string text = File.ReadAllText(GetChannelName_Persistent() + VersionDataTxt);

            char[] screenSplitChar = { ';' };

            string[] strs = text.Split(screenSplitChar);

            string verstr1 = strs[0];

            int ClientA = int.Parse(CommonDefines.ClientAssetsVersion);
            int ServerA = int.Parse(verstr1);
            if (ServerA > ClientA)
            {
               
                {
                    UISingleton<MessageCtrl>.Instance.Show(1022, AssetsUpdate_Quit, UIMessageType.OKBtn);
                }
            }
        }
    }

    public void AssetsUpdate_Quit(bool bOK)
    {
        Application.Quit();
    }

    /// <summary>
    /// Created on the first call and returned on every later call.
    /// </summary>
    public static ClientNetWork Instance()
    {
        if (sInstance == null) sInstance = new ClientNetWork();
        return sInstance;
    }

    #endregion
    public float GetnetworkDelay()
    {
        return networkDelay;
    }

    /// <summary>
    /// Stamps _synTimeOut, then works out the delay if LastK matches a pending send. For example,
    /// K=40 sent at 10.00 and answered at 10.12 gives 0.12. Then it stores the samples and sets
    /// bnetworkUdp, which tells Update and the next send that a reply arrived.
    /// </summary>
    public void OnRecviveUdp(int LastK, syndata[] data)
    {
        _synTimeOut = Time.realtimeSinceStartup;
        if (networkUdp.ContainsKey(LastK))
        {
            float _tTime = networkUdp[LastK];
            networkDelay = _synTimeOut - _tTime;
            networkUdp.Remove(LastK);
        }
        ReceiveData(LastK, data);
        bnetworkUdp = true;
    }

    public void SendUdp_SynlPos()
    {
        if (CoreGame.Instance._bBattleFinish == true)
        {
            return;
        }

        for (int i = 0; i < _synPosLst.Count; i++)
        {
            if (_synPosLst[i] == null)
            {
                continue;
            }
            if (_synPosLst[i].m_CarBehaviour == null)
            {
                continue;
            }
            if (_synPosLst[i].m_CarOperationMgr == null)
            {
                continue;
            }
            if (_synPosLst[i].m_CarOperationMgr.IsImpactEnd == true)
            {
                continue;
            }
            if (_synPosLst[i].m_CarBehaviour.m_CarEventLogic.m_CarDeath == true)
            {
                continue;
            }
            syndata data = new syndata();
            data.pos_x = _synPosLst[i].transform.position.x;
            data.pos_z = _synPosLst[i].transform.position.z;
            data.userid = _synPosLst[i].playerId;
            data.v_x = _synPosLst[i].CarVelocity.x;
            data.v_z = _synPosLst[i].CarVelocity.z;

            data.angle = _synPosLst[i].transform.eulerAngles.y;
            // The car keeps its own last sent sample so UpdateReceiveData can replay it when no
            // server update comes for that car.
            _synPosLst[i].sendlastsyndata = data;
            _syndataLst.Add(data);
        }

        // Goes up before the empty check, so a pass with no live cars still uses up a sequence
        // number.
        _LastK++;
        if (_syndataLst.Count == 0)
        {
            return;
        }
        // During guidance, or in career mode once guidance has stopped, samples loop back locally
        // into m_syndataDic instead of being sent. Only a non-career battle after guidance reaches
        // the server and records a send time.
        if (UIGuidanceMgr.StopGuidance == true)
        {
            if (CoreGame.Instance.bCareermode() == true)
            {
                bnetworkUdp = true;
                networkDelay = 0.05f;

                ReceiveGuidanceData(_syndataLst.ToArray());
            }
            else
            {
                NetRequest.Send_Syn_Pos_Msg(_LastK, _syndataLst);
                _sendUdpTime = Time.realtimeSinceStartup;
                // Clears earlier entries only when a reply has arrived since the last send.
                if (bnetworkUdp)
                {
                    networkUdp.Clear();
                }
                networkUdp.Add(_LastK, _sendUdpTime);
                bnetworkUdp = false;
            }
        }
        else
        {
            ReceiveGuidanceData(_syndataLst.ToArray());
        }

        _syndataLst.Clear();
    }

    /// <summary>
    /// Does nothing until login. Ping handling runs in any scene, but syncing needs InBattle and
    /// GameLogicInstance.bReady, and it stops once bGameSettlement is set.
    /// </summary>
    public void Update()
    {
        if (CoreGame.Instance.ClientPlayerInstance.bLogin == false)
        {
            return;
        }
        UpdateNetWorkPing();

        if (CoreGame.Instance.InBattle() && CoreGame.Instance.GameLogicInstance.bReady == true)
        {
            if (CoreGame.Instance.GameLogicInstance.bGameSettlement == true)
            {
                return;
            }

            if (CoreGame.Instance.GameLogicInstance.bGameBegin == true)
            {
                if (bnetworkUdp == false)
                {
                    // While no reply has arrived, this measures the time since the last frame that
                    // saw one. With a send rate of 0.1 s, a gap above 0.2 s becomes the reported
                    // delay.
                    float _times = Time.realtimeSinceStartup - _sendUdptime;

                    if (_times > CommonDefines._SendRate * 2)
                    {
                        networkDelay = _times;
                    }
                }
                else
                {
                    _sendUdptime = Time.realtimeSinceStartup;
                }
            }

            // _sendIndex counts from 0 up to 5 the first time, then from 1 up to 5 after each
            // pass. So the first pass runs on the 6th call and later passes run on every 5th call.
            if (_sendIndex >= 5)
            {
                // Received data is applied before the new samples are taken. _bRecvie is still
                // false on the very first pass, so that pass only sends.
                UpdatePosition();
                _bRecvie = true;
                SendUdp_SynlPos();
                _sendIndex = 0;
            }
            _sendIndex++;
        }
    }

    public void UpdatePosition()
    {
        if (CoreGame.Instance.GameLogicInstance.bGameBegin == true && _bRecvie == true)
        {
            UpdateReceiveData();
        }
    }

    public void UpdateNetWorkPing()
    {
        if (CoreGame.Instance.ClientPlayerInstance.bNetworkPing == false)
        {
            return;
        }

        // Sends a ping at most once every 3 seconds. After the 4th unanswered ping, about 9
        // seconds after the first, every Update calls ShowReconectMsg until the counter is reset.
        if (Time.realtimeSinceStartup > _sendnetworktime)
        {
            NetRequest.Send_Ping_Msg();
            _sendnetworktime = Time.realtimeSinceStartup + 3f;
            sendnetworkIndex++;
        }

        if (sendnetworkIndex > 3)
        {
            Instance().ShowReconectMsg();
        }
    }

    public void ReceiveNetWorkPing()
    {
        sendnetworkIndex = 0;
    }

    /// <summary>
    /// True if the id is the local player, or a car whose owner is the local player. False if the
    /// id matches no car.
    /// </summary>
    public bool bOwnAI_Self(int playerId)
    {
        if (CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(playerId))
        {
            return true;
        }
        else
        {
            CarEventLogic carEventLogic = CoreGame.Instance.GameLogicInstance.GetCar(playerId);
            if (carEventLogic == null)
            {
                return false;
            }
            if (CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(carEventLogic.CarData.ownerid))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 重新连接
    /// </summary>
    public void ShowReconectMsg()
    {
        // Tells an open logon view about the failure, then shows message 96, whose OK button runs
        // ReConnect.
        if (UISingleton<AccountCtrl>.Instance.m_LogOnView != null)
        {
            UISingleton<AccountCtrl>.Instance.m_LogOnView.LoginSDKFail();
        }
        UISingleton<MessageCtrl>.Instance.Show(96, ReConnect, UIMessageType.OKBtn);
    }

    /// <summary>
    /// 显示网络错误提示
    /// </summary>
    public void ShowNetErrorMsg()
    {
        // Runs only when the player is not logged in. It shows one dialog at a time, chosen by
        // whether the device reports any network reachability.
        if (CoreGame.Instance.ClientPlayerInstance.bLogin == true)
        {
            return;
        }
        if (_ShowReconnectMsgCount == 10)
        {
            _bShowingMsg = false;
        }

        if (_bShowingMsg == true)
        {
            return;
        }

        if (UISingleton<AccountCtrl>.Instance.m_LogOnView != null)
        {
            UISingleton<AccountCtrl>.Instance.m_LogOnView.LoginSDKFail();
        }

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            UISingleton<MessageCtrl>.Instance.Show(3, null, UIMessageType.OKBtn);
        }
        else
        {
            UISingleton<MessageCtrl>.Instance.Show(34, null, UIMessageType.OKBtn);
        }

        _bShowingMsg = true;
        _ShowReconnectMsgCount++;
    }

    /// <summary>
    /// Resets the dialog guard and count, but only when the player is not logged in.
    /// </summary>
    public void NetError(bool bOK)
    {
        if (CoreGame.Instance.ClientPlayerInstance.bLogin == true)
        {
            return;
        }
        _ShowReconnectMsgCount = 0;
        _bShowingMsg = false;
        
    }


    /// <summary>
    /// 重新连接
    /// </summary>
    public void ReConnect(bool bOK)
    {
        // _bShowingMsg is left true, so ShowNetErrorMsg stays silent until something clears it.
        // The steps then close the connection, leave the battle or scene, check the version again,
        // and stop pinging.
        _ShowReconnectMsgCount = 0;
        _bShowingMsg = true;
        MyNetWork.Close();

        if (CoreGame.Instance.curMode() == battletype.BATTLETYPE_GUIDEMODE)
        {
            if (CoreGame.Instance.InBattle())
            {
                CoreGame.Instance.ExitGuideToEmptyScene();
            }
        }
        else
        {
            if (CoreGame.Instance.InBattle())
            {
                CoreGame.Instance.OnDisconnection(CoreGame.Instance.ClientPlayerInstance.playerID);
            }

            SceneMgr.Instance.LoadToEmptyScene(null);
        }

        DownLoadVersionDataTxt();

        sendnetworkIndex = 0;

        CoreGame.Instance.ClientPlayerInstance.SetbNetworkPing(false); 
    }


    /// <summary>
    /// Forgets the tracked cars and any samples not yet applied. _LastK, networkUdp and the ping
    /// state are left as they are.
    /// </summary>
    public void Clear()
    {
        _synPosLst.Clear();
        m_syndataDic.Clear();
    }

    /// <summary>
    /// The newest sample for each player id. A value is set to null once it has been applied, and
    /// UpdateReceiveData reads null as "no new sample this pass". The key is removed when the car
    /// dies.
    /// </summary>
    Dictionary<int, syndata> m_syndataDic = new Dictionary<int, syndata>();

    public void DeleteSynDataDic(int playerID)
    {
        if (m_syndataDic.ContainsKey(playerID))
        {
            m_syndataDic.Remove(playerID);
        }
    }

    public void OnClearSyndata()
    {
        m_syndataDic.Clear();
    }

    /// <summary>
    /// Ignored outside a battle. A later sample for the same user overwrites an earlier one, so
    /// only the newest is kept until the next pass.
    /// </summary>
    public void ReceiveData(int lastK, syndata[] data)
    {
        if (!CoreGame.Instance.InBattle())
        {
            return;
        }
        for (int i = 0; i < data.Length; i++)
        {
            // Moves the car's _RecvLastK up to lastK when lastK is not older.
            bool _ = bLateLastK(lastK, data[i].userid);
            if (m_syndataDic.ContainsKey(data[i].userid))
            {
                m_syndataDic[data[i].userid] = data[i];
            }
            else
            {
                m_syndataDic.Add(data[i].userid, data[i]);
            }
        }
    }

    /// <summary>
    /// Same storing as ReceiveData, but with no battle check and no sequence bookkeeping. It is
    /// used for samples looped back locally.
    /// </summary>
    public void ReceiveGuidanceData(syndata[] data)
    {
        for (int i = 0; i < data.Length; i++)
        {
            if (m_syndataDic.ContainsKey(data[i].userid))
            {
                m_syndataDic[data[i].userid] = data[i];
            }
            else
            {
                m_syndataDic.Add(data[i].userid, data[i]);
            }
        }
    }


    /// <summary>
    /// 是否有小于现在的数据
    /// </summary>
    bool bLateLastK(int lastk, int userid)
    {
        // Finds the car whose playerid is userid. It returns false if lastk is below that car's
        // _RecvLastK (for example 48 against 50), and otherwise records lastk (52 becomes the new
        // _RecvLastK). For a car owned by the local player, it also returns false when lastk is
        // behind the local _LastK. It returns true if no car matches.
        List<CarEventLogic> lst = CoreGame.Instance.GameLogicInstance.GetCars();
        for (int i = 0; i < lst.Count; i++)
        {
            if (lst[i].CarData.playerid == userid) //判断是否服务器转发玩家自己的数据
            {
                //该车辆为异常车辆
                if (lst[i] == null)
                {
                    return false;
                }
                if (lastk < lst[i].m_CarBehaviour._RecvLastK)
                {
                    return false;
                }
                else
                {
                    lst[i].m_CarBehaviour._RecvLastK = lastk;
                }

                if (lst[i].IsAICar && CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(lst[i].CarData.ownerid) ||
                    CoreGame.Instance.ClientPlayerInstance.bSelfPlayer(lst[i].CarData.ownerid))//判断转发的是玩家宿主机
                {
                    if (lastk < _LastK)
                    {
                        return false;
                    }
                }
                break;
            }
        }

        return true;
    }
    

    /// <summary>
    /// 接口识数据
    /// </summary>
    void UpdateReceiveData()
    {
        // Runs once per sync pass for each car that has an entry in m_syndataDic. Cars with no
        // behaviour, and cars in an impact, are left alone.
        List<CarEventLogic> lst = CoreGame.Instance.GameLogicInstance.GetCars();
        for (int i = 0; i < lst.Count; i++)
        {
            if (lst[i].m_CarBehaviour == null)
            {
                continue;
            }

            if (lst[i].m_CarBehaviour.m_CarOperationMgr != null && lst[i].m_CarBehaviour.m_CarOperationMgr.IsImpactEnd == true)//在冲撞中
            {
                continue;
            }

            if (m_syndataDic.ContainsKey(lst[i].CarData.playerid))
            {
                if (lst[i].m_CarDeath == true)
                {
                    m_syndataDic[lst[i].CarData.playerid] = null;
                    m_syndataDic.Remove(lst[i].CarData.playerid);
                    continue;
                }
                syndata data = m_syndataDic[lst[i].CarData.playerid];
                // A fresh sample is applied and its slot is set to null, so the next pass takes
                // the fallback path unless a new packet arrives first.
                if (data != null)
                {
                    lst[i].m_CarBehaviour.lastsyndata = data;
                    m_syndataDic[lst[i].CarData.playerid] = null;
                    lst[i].m_CarBehaviour.m_VirtualCar_Stop = false;

                    _pos.x = data.pos_x;
                    _pos.y = CommonDefines._carposition_y;
                    _pos.z = data.pos_z;

                    _v.x = data.v_x;
                    _v.y = 0;
                    _v.z = data.v_z;
                    lst[i].m_CarBehaviour.SetPosition(_pos, data.angle);
                }
                else//假车模拟位置
                {
                    if (lst[i].m_CarBehaviour.m_VirtualCarMove != null)
                    {
                        if (lst[i].m_CarBehaviour.m_VirtualCarMove.sendlastsyndata != null)
                        {
                            // Replays the car's own last sent sample while isFirstLeak goes from 0
                            // to 20, which is 21 passes. On the next pass the car is stopped and
                            // the counter goes back to 0.
                            if (lst[i].m_CarBehaviour.isFirstLeak > 20)
                            {
                                lst[i].m_CarBehaviour.m_VirtualCar_Stop = true;
                                ClientLog.Instance.LogError("StopStopStopStopStopStopStopStopStopStopStop");
                                lst[i].m_CarBehaviour.isFirstLeak = 0;
                            }
                            else
                            {
                                lst[i].m_CarBehaviour.isFirstLeak++;
                                _pos.x = lst[i].m_CarBehaviour.m_VirtualCarMove.sendlastsyndata.pos_x;
                                _pos.y = CommonDefines._carposition_y;
                                _pos.z = lst[i].m_CarBehaviour.m_VirtualCarMove.sendlastsyndata.pos_z;

                                _v.x = lst[i].m_CarBehaviour.m_VirtualCarMove.sendlastsyndata.v_x;
                                _v.y = 0;
                                _v.z = lst[i].m_CarBehaviour.m_VirtualCarMove.sendlastsyndata.v_z;

                                _angle = lst[i].m_CarBehaviour.m_VirtualCarMove.sendlastsyndata.angle;

                                lst[i].m_CarBehaviour.SetPosition(_pos, _angle);
                            }
                        }
                    }
                    else if (lst[i].m_CarBehaviour.isFirstLeak < 5)
                    {
                        // Moves the last received sample forward by one receive interval. For
                        // example, pos_x 10 with v_x 4 and _RecvRate 0.1 gives 10.4. lastsyndata
                        // does not change here, so each of these up to five passes puts the car at
                        // the same point.
                        if (lst[i].m_CarBehaviour.lastsyndata != null)
                        {
                            lst[i].m_CarBehaviour.isFirstLeak++;
                            compensatesyndata.angle = lst[i].m_CarBehaviour.lastsyndata.angle;
                            _pos.x = lst[i].m_CarBehaviour.lastsyndata.pos_x +
                                (lst[i].m_CarBehaviour.lastsyndata.v_x * CommonDefines._RecvRate);
                            _pos.y = CommonDefines._carposition_y;
                            _pos.z = lst[i].m_CarBehaviour.lastsyndata.pos_z + 
                                (lst[i].m_CarBehaviour.lastsyndata.v_z * CommonDefines._RecvRate);

                            _v.x = lst[i].m_CarBehaviour.lastsyndata.v_x;
                            _v.y = 0;
                            _v.z = lst[i].m_CarBehaviour.lastsyndata.v_z;
                            _angle = lst[i].m_CarBehaviour.lastsyndata.angle;
                            lst[i].m_CarBehaviour.SetPosition(_pos, _angle);
                        }
                    }
                    else
                    {
                        lst[i].m_CarBehaviour.m_VirtualCar_Stop = true;
                    }
                }
            }
        }
    }

    float _angle = 0;
}
