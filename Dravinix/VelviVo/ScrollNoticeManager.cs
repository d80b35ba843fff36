/*
 * Plays queued lucky-chest notices one at a time as text scrolling across a banner. A
 * "ScrollNotice" message or a call to OnBroadcastFromMe only sets a flag. Update then starts the
 * playback coroutine when none is running. The coroutine drains the LuckyChestMessageHandler
 * queue, sliding each message's text from x = 0 until it leaves the viewport, and shows the banner
 * Image only while it runs. inCoroutine and isTweening keep a second run from overlapping the
 * first.
 */
namespace VelviVo {
    using UnityEngine;
    using UnityEngine.UI;
    using Dravinix;
    using System.Collections;
    using DG.Tweening;
    using System.Collections.Generic;

    public class ScrollNoticeManager : MonoSingleton<ScrollNoticeManager> {
    
        public RectTransform scrollTxtRect;
        public float scrollSpeed;
        
        private bool isTweening;
        
        //scroll视口
        private float viewWidth;
        
        private bool inCoroutine;

        //滚动显示字符
        private Text scrollTxt;
        
        //消息队列
        private Queue<LuckyChestMessage> msgs;
        private float lastNewMsgTime;
        
       
        private bool hasMessageFromMe;
        
        
        public ScrollNoticeManager()
        {
            // Default scroll speed in units per second; a serialized value on the component
            // replaces it.
            this.scrollSpeed = 100f;
        }
    
        protected override void Construct()
        {
            if (scrollTxtRect != null) {
                scrollTxt = scrollTxtRect.GetComponent<Text>();
            }
    
            var v2 = transform.GetComponent<RectTransform>().rect.size;
            // The banner width is read once here, so later resizing does not change scroll
            // distances.
            this.viewWidth = v2.x;

            Messenger.AddListener("ScrollNotice", OnBroadcast);
        }
    
        public override void Release()
        {
            // StopAllCoroutines skips the coroutine's own reset at its end, so the flags are cleared
            // and the scroll is stopped here or no run could start again.
            inCoroutine = false;
            isTweening = false;
            if (scrollTxtRect != null) {
                scrollTxtRect.DOKill();
            }
            base.StopAllCoroutines();
            Messenger.RemoveListener("ScrollNotice", OnBroadcast);
        }
    
        //world广播
        private void OnBroadcast()
        {
            // The flag is raised only when no playback is running; messages queued while the loop
            // is still going are picked up by its next count check.
            if (!inCoroutine && MonoSingleton<MessageHandler>.Inst.LuckyChestMessageHandler.MsgCnt > 0) {
                hasMessageFromMe = true;                
            }
        }
    
    
        private void Update()
        {
            if (hasMessageFromMe && !inCoroutine)
            {
                StartCoroutine(OnBroadcast_Coroutine());
                hasMessageFromMe = false;
            }
        }
    
    
        //队列中消息播放
        private IEnumerator OnBroadcast_Coroutine()
        {
            LuckyChestMessage msg;
            Vector2 temp;
            
            inCoroutine = true;
            // Waits for any scroll still running before taking the next message.
            yield return new WaitUntil(() => !isTweening);
            
            if(scrollTxtRect != null && scrollTxt != null)
            {
                GetComponent<Image>().enabled = true;

                while(MonoSingleton<MessageHandler>.Inst.LuckyChestMessageHandler.MsgCnt > 0) {
                    
                    msg = MonoSingleton<MessageHandler>.Inst.LuckyChestMessageHandler.DequeueMsg();
                    scrollTxt.text = Dravinix.LocalizeUtils.GetLuckyCongratulateText(msg.SenderAlias, msg.LuckyPlane, msg.FromExchange);
                
                    temp = scrollTxtRect.anchoredPosition;
                    temp.x = 0;
                    scrollTxtRect.anchoredPosition = temp;                    
                    scrollTxt.enabled = true;
                    isTweening = true;

                    yield return Yielders.GetWaitForSecondsRealtime(0.2f);

                    // The text travels the banner width plus its own width at scrollSpeed, e.g.
                    // 600 + 400 units at 100 units/s takes 10 seconds.
                    var scrollMove = viewWidth + scrollTxtRect.rect.width;
                    var duration = scrollMove / scrollSpeed;
                    var move = scrollTxtRect.DOAnchorPosX(-scrollMove, duration).SetEase(Ease.Linear).SetAutoKill();

                    yield return move.WaitForCompletion();
                    scrollTxt.enabled = false;
                    isTweening = false;

                }
                
                GetComponent<Image>().enabled = false;
            }   
            
            inCoroutine = false;
        }
    
    
        //自己播放替换广播
        public void OnBroadcastFromMe(LuckyChestMessage msg)
        {
            // Without the text components the message is not queued at all.
            if (scrollTxtRect != null && scrollTxt != null) {

                //消息入队
                MonoSingleton<MessageHandler>.Inst.LuckyChestMessageHandler.EnqueueMsg(msg);
                if (!inCoroutine) {
                    hasMessageFromMe = true;
                }                
            }
        }

    }
}
