/*
 * Drives the server selection page. Each time the page is brought in, it fills the rows from
 * MyPingManager's pings, starts a new ping round and animates both rows until that round ends,
 * then refreshes them. Rows broadcast ChangePhotonServer, which this page handles by storing the
 * new address and disconnecting from the old server. It shows a confirm dialog first when the
 * chosen server's ping is higher than the current one's.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EZData;

public class PhotonServerPageLogic : SubPage
{
    PhotonServerModel model;
    private void Awake()
    {
        model = new PhotonServerModel();
        View.SetContext(model);
        // Paired with the removal in OnDestroy, so a destroyed page no longer receives the
        // broadcast.
        Messenger<string>.AddListener("ChangePhotonServer",ChangePhotonServer);
    }
    private void OnDestroy()
    {
        Messenger<string>.RemoveListener("ChangePhotonServer",ChangePhotonServer);
    }

    public override void OnCreate(Hashtable data)
    {
        model.Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("ServerTitle");
    }
    public override void OnBringIn(Hashtable data)
    {
        // Also stops any pending DisconnectToServer, not only an earlier ping animation.
        StopAllCoroutines();
        // Must run before the coroutine, because the coroutine reads rows 0 and 1 by index and
        // UpdatePage is what creates them.
        UpdatePage();
        StartCoroutine(PingAllRegionsCoroutine());
    }
    IEnumerator PingAllRegionsCoroutine()
    {
        MyPingManager.startPing();
        for (int i = 0; i < 2; i++)
        {
            PhotonServerItemModel item = model.Table.GetItem(i);
            item.AnimIndex = 0;
        }
        while (MyPingManager.Running())
        {
            for (int i = 0; i < 2; i++)
            {
                PhotonServerItemModel item = model.Table.GetItem(i);
                // Steps 0,1,2,3,4,0 every half second while the ping round is still running.
                item.AnimIndex +=1;
                if (item.AnimIndex > 4)
                    item.AnimIndex = 0;
            }
            yield return new WaitForSeconds(0.5f);
        }
        UpdatePage();
    }

    void UpdatePage()
    {
        Dictionary<CloudServerRegion, int> pings = new Dictionary<CloudServerRegion, int>(2)
        {
            {CloudServerRegion.American, MyPingManager.getPing(CloudServerRegion.American)},
            {CloudServerRegion.China, MyPingManager.getPing(CloudServerRegion.China)}
        };
        List<CloudServerRegion> regionsWithSortByPing = new List<CloudServerRegion>(2);
        // A tie puts China first.
        if (pings[CloudServerRegion.American] < pings[CloudServerRegion.China])
        {
            regionsWithSortByPing.Add(CloudServerRegion.American);
            regionsWithSortByPing.Add(CloudServerRegion.China);
        }
        else
        {
            regionsWithSortByPing.Add(CloudServerRegion.China);
            regionsWithSortByPing.Add(CloudServerRegion.American);
        }
        var i = 0;
        for (var index = 0; index < regionsWithSortByPing.Count; index++)
        {
            PhotonServerItemModel item;
            // Existing rows are reused in place, so the table keeps exactly two rows however often
            // the page refreshes.
            if (model.Table.Count > index)
            {
                item = model.Table.GetItem(index);
            }
            else
            {
                item = new PhotonServerItemModel();
                model.Table.Add(item);
            }
            item.SetValue(regionsWithSortByPing[index],pings[regionsWithSortByPing[index]]);
        }
    }
    /// <summary>
    /// Returns true when the candidate's ping is strictly higher than the current server's, for
    /// example 250 against 120; equal pings return false.
    /// </summary>
    private bool CompareSrvQuality(string address)
    {
        bool IsQualityBetter = false;
        int tmpPing = 0;
        int orgPing = 0;

        tmpPing = MyPingManager.getPing(address);
        orgPing = MyPingManager.getPing(MonoSingleton<PhotonMatchingManager>.inst.ServerAddress);

        if (tmpPing > orgPing)
        {
            IsQualityBetter = true;
        }
        else
        {
            IsQualityBetter = false;
        }

        return IsQualityBetter;
    }

    public void ChangePhotonServer(string address)
    {
        MonoBehaviourSingleton<AVChatMessageHandler>.inst.RefreshGlobalDisplayMsg();
        bool IsQualityBetter = CompareSrvQuality(address);
        if (IsQualityBetter)
        {
            // The new address is applied only if the user presses Continue; Cancel leaves the
            // current server unchanged.
            ConfirmDialogPage.Show("Hint",
                "PhotonBadPingWarnning",
                "Cancel",
                null,
                "Continue",
                () =>
                {
                    // ServerAddress is set before the coroutine and UpdatePage run, because both
                    // of them read it.
                    MonoSingleton<PhotonMatchingManager>.inst.ServerAddress = address;
                    StartCoroutine(DisconnectToServer());
                    UpdatePage();
                },
                false,
                null,
                true,
                false);
        }
        else
        {
            MonoSingleton<PhotonMatchingManager>.inst.ServerAddress = address;
            StartCoroutine(DisconnectToServer());
            UpdatePage();
        }
    }

    private IEnumerator DisconnectToServer()
    {
        // Waits frame by frame until the connection leaves any connecting, disconnecting or
        // initializing state.
        while (PhotonNetwork.connectionState == ConnectionState.Disconnecting
            || PhotonNetwork.connectionState == ConnectionState.Connecting
            || PhotonNetwork.connectionState == ConnectionState.InitializingApplication)
        {
            MyDebug.Debug.Log(PhotonNetwork.connectionState);
            yield return null;
        }
        // Disconnects only if the live connection is to a different address than the newly stored
        // one.
        if (PhotonNetwork.connectionState == ConnectionState.Connected
            && PhotonNetwork.ServerAddress != MonoSingleton<PhotonMatchingManager>.inst.ServerAddress)
        {
            PhotonNetwork.Disconnect();
        }
    }
}
