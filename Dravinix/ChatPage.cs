/*
 * Base for chat pages that rebuild a pooled list of message rows. A refresh request goes through
 * UpdatePage, which starts a coroutine only while the object is active and no build is running.
 * That coroutine waits a frame, calls the subclass's MakeMessageList, has the table reposition,
 * and can spring the scroll view back to zero. When the spring panel finishes moving up and more
 * text messages exist than the current cap, the cap grows and the list rebuilds without springing.
 */
using System.Collections;
using System.Collections.Generic;
using EZData;
using UnityEngine;

public abstract class ChatPage : SubInnerPage
{
    public GameObject chatItemPrefab;
    public UIChatTableExtend table;
    public UIScrollView scrollView;
    public SpringPanel springPanel;
    public Vector3 leftPosition = new Vector3(-5, 0, 0);
    public Vector3 rightPosition = new Vector3(15, 0, 0);
    public UIInput input;

    /// <summary>
    /// Stays true until a build completes, so a refresh requested while the page was inactive still
    /// runs in OnBringIn.
    /// </summary>
    private bool refreshMessage = true;
    public List<UIChatMsgItem> msgItems = new List<UIChatMsgItem>();

    /// <summary>
    /// Guards against overlapping builds; OnBringIn clears it because deactivating the object stops
    /// a running coroutine and would leave it stuck at true.
    /// </summary>
    private bool making = false;
    
    /// <summary>
    /// Caps how many source messages MakeMessageList reads. For example, with 25 text messages, an
    /// upward spring finish raises the cap from 20 to 30 and rebuilds.
    /// </summary>
    protected int maxShowMsgCount = 20;
    protected int incrementShowMsgCount = 10;
    protected int textMsgCount = 0;

    public override void OnCreate(Hashtable data)
    {
        refreshMessage = true;
    }

    //发送信息
    public abstract void OnSubmit();

    public virtual void Awake(){
        springPanel.onFinished += OnSpringPanelFinished;
    }

    public virtual void OnDestroy(){
        springPanel.onFinished -= OnSpringPanelFinished;
    }

    public override void OnBringIn(Hashtable data){
        making = false;
        if (refreshMessage) { UpdatePage(); }
    }

    protected void UpdateMsg(int unreadMsgCount, bool msgNeedChange)
    {
        // A later call with no unread messages and no change leaves a pending refresh in place.
        if (msgNeedChange || unreadMsgCount > 0) { refreshMessage = true; UpdatePage(); }
    }

    protected void UpdatePage(bool springPanel = true)
    {
        if (gameObject.activeInHierarchy && !making)
        {
            StartCoroutine(UpdatePage_Coroutine(springPanel));
        }
    }

    private IEnumerator UpdatePage_Coroutine(bool springPanel)
    {
        making = true;

        // The list is built one frame after the request, not in the calling frame.
        yield return null;
        MakeMessageList();

        making = false;
        refreshMessage = false;

        yield return null;
        table.repositionNow = true;

        if (springPanel) 
        {
            yield return null;
            // Springs the scroll view's panel back to the zero position after repositioning.
            SpringPanel.Begin(scrollView.gameObject, Vector3.zero, 13);
        }
    }

    public T GetChatMsgItem<T>(int index) where T : UIChatMsgItem
    {
        T item;
        // Rows are reused by position: an existing pooled row at this index is reactivated, and
        // only indexes past the pool's end create new rows.
        if (msgItems.Count > index)
        {
            item = msgItems[index] as T;
            NGUITools.SetActive(item.gameObject, true);
        }
        else
        {
            GameObject obj = GameObject.Instantiate(chatItemPrefab) as GameObject;
            obj.transform.parent = table.transform;
            // A new row starts far from view until the table repositions its children.
            obj.transform.position = Vector3.up*5000;
            obj.transform.localScale = Vector3.one;
            item = obj.GetComponent<T>();
            msgItems.Add(item);
        }
        return item;
    }
    
    public abstract void MakeMessageList();
    
    public void OnSpringPanelFinished(SpringPanelDirection direction)
    {
        if (direction == SpringPanelDirection.Up)
        {
            if (this.textMsgCount > this.maxShowMsgCount)
            {
                this.maxShowMsgCount += this.incrementShowMsgCount;
                this.UpdatePage(false);
            }
        }
    }
    
    /// <summary>
    /// Subclasses call this every frame, so the input follows the manager's ChatEnable flag.
    /// </summary>
    public void OnUpdate()
    {
        input.enabled = MonoSingleton<AVChatManager>.inst.ChatEnable;
    }
}
