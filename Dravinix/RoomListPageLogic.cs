/*
 * Drives the versus room list page by binding a RoomListModel to the view and starting a server
 * connection when the page is brought in. It rebuilds the model's rows whenever a
 * "RoomListUpdated" message arrives, and listens for it only while the component is enabled. Rooms
 * are filtered by the search text, sorted by level and written into reused RoomItemModel rows, and
 * leftover rows are hidden.
 */
using MyDebug;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RoomListPageLogic : SubPage
{
    private RoomListModel model;

    public UIGrid grid;

    void Awake()
    {
        model = new RoomListModel();

        View.SetContext(model);

        model.PhotonPinging = false;
    }

    public override void OnCreate(Hashtable data)
    {
    }

    public override void OnBringIn(Hashtable data)
    {
        var ServerRegion = ServerSettings.FindRegionOfServerAddress(MonoSingleton<PhotonMatchingManager>.inst.ServerAddress);
        model.VersusRoomTitle = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("VersusRoom");

        model.PhotonPinging = MyPingManager.Running();

        // Runs as a coroutine so the page can wait, frame by frame, for a pending connect or
        // disconnect to settle.
        StartCoroutine(ConnectToServer());
    }

    IEnumerator ConnectToServer()
    {
        // Yields one frame per pass while the state is in transition. A connect starts only if the
        // state ends as Disconnected, so an existing connection is left alone.
        while (PhotonNetwork.connectionState == ConnectionState.Disconnecting
            || PhotonNetwork.connectionState == ConnectionState.Connecting
            || PhotonNetwork.connectionState == ConnectionState.InitializingApplication)
        {
            MyDebug.Debug.Log(PhotonNetwork.connectionState);
            yield return null;
        }

        if (PhotonNetwork.connectionState == ConnectionState.Disconnected)
        {
            MonoSingleton<PhotonMatchingManager>.inst.ConnectToServer(false);
        }
    }

    /// <summary>
    /// Pairs the registration with the removal in OnDisable, so a disabled page receives no list
    /// updates.
    /// </summary>
    void OnEnable()
    {
        Messenger.AddListener("RoomListUpdated", RoomListUpdated);
    }

    void OnDisable()
    {
        Messenger.RemoveListener("RoomListUpdated", RoomListUpdated);
    }

    public void RoomListUpdated()
    {
        
        List<RoomInfo> list = MonoSingleton<PhotonMatchingManager>.inst.GetRoomList();
        if (!string.IsNullOrEmpty(model.SearchText))
        {
            list = list.Where(r => r.name.StartsWith(model.SearchText, StringComparison.CurrentCultureIgnoreCase)).ToList();
        }
        // Sorts ascending by room level minus the player's level, a signed difference. With the
        // player at level 10, rooms of level 5, 12 and 10 give -5, 2 and 0, and come out in the
        // order 5, 10, 12.
        list = list.OrderBy(r => {
            return int.Parse(r.customProperties["level"].ToString()) - UserProfile.inst.Level;
        }).ToList();

        // Row i shows room i. Existing rows are reused, and new ones are appended only when the
        // list is longer than the table.
        for (int i = 0; i < list.Count; i++)
        {
            RoomItemModel item;
            if (model.Table.Count > i)
            {
                item = model.Table.GetItem(i);
            }
            else
            {
                item = new RoomItemModel();
                model.Table.Add(item);
            }

            ExitGames.Client.Photon.Hashtable customProps = list[i].customProperties;
            if (customProps.ContainsKey("alias") && customProps.ContainsKey("level") && customProps.ContainsKey("avatar"))
            {
                item.OwnerName = customProps["alias"].ToString();
                item.OwnerLevel = int.Parse(customProps["level"].ToString());
                item.OwnerAvatar = UIDataUtils.GetAvatarSprite(int.Parse(customProps["avatar"].ToString()));

                
                item.Count = list[i].playerCount + "/" + list[i].maxPlayers;
                item.RoomRealName = list[i].name;
                item.RoomName = PhotonMatchingManager.RoomNameToShorName(list[i].name);
                item.BKGSprite = UIDataUtils.GetRoomItemSprite(i);
                // Any "C0" value other than the string "5" maps to 2V2.
                item.GameMode = customProps["C0"].ToString()=="5" ? GameModes.PHOTON_VER_1V1 : GameModes.PHOTON_VER_2V2;
                item.Visible = true;
            }
        }

        // Surplus rows are hidden, not removed, so the collection keeps the largest size it has
        // reached.
        for (int i = list.Count; i < model.Table.Count; i++)
        {
            RoomItemModel item = model.Table.GetItem(i);

            item.Visible = false;
        }

        // Asks the grid to lay out again, since row order and visibility may have changed.
        grid.repositionNow = true;
    }

}
