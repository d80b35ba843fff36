/*
 * Holds the display state for one Photon server row: its region, the address looked up for that
 * region, and its last ping, plus bindable name, selection, button label, animation index and
 * warning flag. SetValue fills every bindable field at once, marking the row selected when its
 * address equals the matching manager's current ServerAddress. Click sends a ChangePhotonServer
 * message with this row's address.
 */
using UnityEngine;
using EZData;

public class PhotonServerItemModel : Context
{
    /// <summary>
    /// Set only by SetValue; until it runs, address is null and Click compares that null against
    /// the current server address.
    /// </summary>
    int ping;
    string address;
    private CloudServerRegion region;
    /// <summary>
    /// Each bindable value lives in a readonly Property&lt;T&gt; that views bind to, and the plain
    /// property next to it reads and writes through GetValue and SetValue on that object.
    /// </summary>
    private readonly Property<string> _privateItemNameProperty = new Property<string>();
    public Property<string> ItemNameProperty
    {
        get
        {
            return _privateItemNameProperty;
        }
    }

    public string ItemName
    {
        get
        {
            return this.ItemNameProperty.GetValue();
        }
        set
        {
            this.ItemNameProperty.SetValue(value);
        }
    }

    private readonly Property<int> _privateAnimIndexProperty = new Property<int>();
    public Property<int> AnimIndexProperty
    {
        get
        {
            return _privateAnimIndexProperty;
        }
    }

    public int AnimIndex
    {
        get
        {
            return this.AnimIndexProperty.GetValue();
        }
        set
        {
            this.AnimIndexProperty.SetValue(value);
        }
    }

    private readonly Property<bool> _privateSelectedProperty = new Property<bool>();
    public Property<bool> SelectedProperty
    {
        get
        {
            return _privateSelectedProperty;
        }
    }

    public bool Selected
    {
        get
        {
            return this.SelectedProperty.GetValue();
        }
        set
        {
            this.SelectedProperty.SetValue(value);
        }
    }

    private readonly Property<string> _privateButtonTextProperty= new Property<string>();
    public Property<string> ButtonTextProperty
    {
        get
        {
            return _privateButtonTextProperty;
        }
    }

    public string ButtonText
    {
        get
        {
            return this.ButtonTextProperty.GetValue();
        }
        set
        {
            this.ButtonTextProperty.SetValue(value);
        }
    }

    private readonly Property<bool> _privateWarnningVisibleProperty = new Property<bool>();
    public Property<bool> WarnningVisibleProperty
    {
        get
        {
            return _privateWarnningVisibleProperty;
        }
    }

    public bool WarnningVisible
    {
        get
        {
            return this.WarnningVisibleProperty.GetValue();
        }
        set
        {
            this.WarnningVisibleProperty.SetValue(value);
        }
    }

    public void Click()
    {
        // Pressing the row that is already the current server sends nothing.
        if (address != MonoSingleton<PhotonMatchingManager>.inst.ServerAddress)
            Messenger<string>.Broadcast("ChangePhotonServer",address);
    }
    
    public void SetValue(CloudServerRegion region, int ping)
    {
        this.region = region;
        this.address = ServerSettings.FindServerAddressForRegion(region);
        this.ping = ping;
        this.ItemName = UIDataUtils.GetPhotonServerAlias(region);
        // Selection follows the resolved address, not the region.
        if (address == MonoSingleton<PhotonMatchingManager>.inst.ServerAddress)
        {
            this.Selected = true;
            this.ButtonText = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Connected");
            
        }
        else
        {
            this.Selected = false;
            this.ButtonText = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Disconnected");
        }
        // While the page is pinging, its coroutine cycles AnimIndex instead; here it becomes a
        // quality level, and any level below 4 means a ping of 150 or more and shows the warning,
        // so a ping of 200 gives 3 with the warning on.
        this.AnimIndex = PingToStatus(ping);
        if (this.AnimIndex < 4)
            this.WarnningVisible = true;
        else
            this.WarnningVisible = false;
    }

    /// <summary>
    /// Below 150 gives 4, 150 to 299 gives 3, and 300 or more gives 2; negative pings also give 4.
    /// </summary>
    int PingToStatus(int ping)
    {
        if (ping < 150)
            return 4;
        else if (ping < 300)
            return 3;
        else
            return 2;
    }
}
