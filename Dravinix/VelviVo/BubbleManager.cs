/*
 * Singleton that opens popup bubble pages beside the UI element just selected and closes them when
 * the user clicks elsewhere. Show reads the EventSystem's selected object, closes the bubble
 * instead when the same button is clicked again, refuses elements near a screen corner, and
 * settles an Auto direction. A coroutine then waits for any open copy of the page to finish hiding
 * before opening it at the chosen edge of the button. lastClickGo, lastBubbleName and bubbleShown
 * are shared by Show, Hide and LateUpdate to tell repeat clicks, outside clicks and the open
 * bubble apart.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using Dravinix;
using UnityEngine.UI;

// 气泡管理器 
namespace VelviVo
{
    public class BubbleManager : MonoSingletonAC<BubbleManager>
    {
        /// <summary>
        /// Used by CalcWorldPos when the direction is still Auto.
        /// </summary>
        private BubbleDirection defaultDirection = BubbleDirection.Bottom;
     
	    /// <summary>
	    /// The object that opened the current bubble or was last clicked; a click on it again
	    /// toggles the bubble off.
	    /// </summary>
	    private GameObject lastClickGo;
	
        private string lastBubbleName;

        private bool bubbleShown = false;

        /// <summary>
        /// With zero padding a point must lie beyond half the screen size on both axes to count as
        /// a corner, so larger values widen the corner zone.
        /// </summary>
        public Vector2 paddingScreen = new Vector2(0, 0); // 屏幕边缘的间隔

        protected override void Construct()
        {
        }

        public override void Release()
        {
            StopAllCoroutines();
        }

        public void Show(string bubbleName, BubbleDirection direction, PageParam pageParams)
        {
            // A click on something the EventSystem does not select leaves this null and shows
            // nothing.
            GameObject currentGo = EventSystem.current.currentSelectedGameObject;
		    if(currentGo == null)
	    	{
		    	return;
            }
            // 同一个弹出框 同一个按钮
            if (bubbleShown && currentGo == lastClickGo)
            {
                // A second click on the opening button closes the bubble instead of showing it
                // again.
                Hide(bubbleName);
                return;
            }
            RectTransform currentGoRect = currentGo.transform.GetComponent<RectTransform>();
            if (currentGoRect == null)
            {
                return;
            }
            // 是否在屏幕边缘
            if (IsInScreenCorner(currentGoRect, ref direction))
            {
                // The call has also resolved an Auto direction through ref; a corner element gets
                // no bubble and no sound.
                return;
            }
            UnitsAudioHelper.PlayeUIClip("BubbleAppear");
            // Cancels an earlier show that is still waiting, so only the latest request opens a
            // page.
            StopAllCoroutines();
            StartCoroutine(Show_Coroutine(bubbleName, direction, pageParams, currentGoRect));
         }

        private IEnumerator Show_Coroutine(string bubbleName, BubbleDirection direction, PageParam pageParams, RectTransform currentGoRect)
        {
            // 处理bubble显示和隐藏后冲突
            if (PageMgr.IsPageActice(bubbleName))
            {
                // Waits until the old page is fully hidden so the new show does not overlap its
                // closing.
                lastClickGo = null;
                var activePage = PageMgr.Hide(bubbleName);
                yield return new WaitUntil(() => !activePage.Shown);
            }
            if (pageParams == null)
            {
                pageParams = new PageParam();
            }
            // The position is placed in the page parameters under "centerPos" and "direction" and
            // also set directly on the page.
            Vector3 centerPos = CalcWorldPos(currentGoRect, direction);
            pageParams.Add("centerPos", centerPos);
            pageParams.Add("direction", direction);
            AbstractPage gotPage = PageMgr.ShowPopPage(bubbleName, pageParams);
            gotPage.transform.position = centerPos;
            lastClickGo = currentGoRect.gameObject;
            lastBubbleName = bubbleName;
            bubbleShown = true;
        }

        /// <summary>
        /// Clearing lastClickGo lets the next click on any button, including the last one, open a
        /// bubble again.
        /// </summary>
        public void Hide(string bubbleName)
	    {
           lastClickGo = null;
	    	if(!string.IsNullOrEmpty(bubbleName))
	    	{
	    		PageMgr.Hide(bubbleName);
	    	}
	    	bubbleShown = false;
	    }

        /// <summary>
        /// 隐藏上一个气泡
        /// </summary>
        public void HideLastBubble()
        {
            // Closes only when the remembered page is still active.
            if (!string.IsNullOrEmpty(lastBubbleName) && PageMgr.IsPageActice(lastBubbleName))
            {
                Hide(lastBubbleName);
            }
        }

	    void LateUpdate()
	    {
	    	// Fires on any left mouse press and on every frame a finger touches.
	    	if (Input.GetMouseButtonDown(0) || Input.touchCount > 0)
	    	{
	    		GameObject currentClickGo = EventSystem.current.currentSelectedGameObject;
	    		// Clicking where nothing is selected closes the open bubble.
	    		if (currentClickGo == null && bubbleShown)
	    		{
	    			Hide(lastBubbleName);
	    		}
	    		else if (currentClickGo != null && currentClickGo != lastClickGo)
	    		{
	    			// A BubbleFlag on the clicked object or a parent keeps the bubble open unless
	    			// hideOnClickMe is set; clicks on anything else close it.
	    			BubbleFlag bubbleFlag = currentClickGo.GetComponentInParent<BubbleFlag>();
					if(bubbleFlag!=null)
	    			{	
	    				if(bubbleFlag.hideOnClickMe)
						{	
		    				Hide(lastBubbleName);
						}
	    			}
	    			else
	    			{
	    				Hide(lastBubbleName);
	    			}
	    			// Remembering the object stops the same selection from being handled again on
	    			// later frames.
	    			lastClickGo = currentClickGo;
	    		}	
	    	}
	    }

        /// <summary>
        /// Converts the element to screen space and measures its offset from the centre. In each
        /// quadrant it is a corner when both offsets exceed half the screen minus paddingScreen. An
        /// Auto direction points back toward the centre along the larger offset. On 1920x1080, an
        /// element at (1800, 700) has offset (840, 160): x is larger, so Left.
        /// </summary>
        private bool IsInScreenCorner(RectTransform rt, ref BubbleDirection direction)
        {
            bool isInScreenCorner = false;
            var position =  RectTransformUtility.WorldToScreenPoint(PageMgr.UICam, rt.position); // 世界坐标转屏幕坐标
            // 屏幕中心点
            int wDiv2 = (Screen.width) / 2;
            int hDiv2 = (Screen.height) / 2;
            Vector2 screenCenterV2 = new Vector2(wDiv2, hDiv2);
            // An offset of exactly zero on x falls in the left branch and zero on y in the lower
            // one.
            Vector2 directionV2 = position - screenCenterV2;
            // 右上方向
            if (directionV2.x > 0)
            {
                // 正右上方向
                if (directionV2.y > 0)
                {
                    if (directionV2.x > (wDiv2 - paddingScreen.x) && directionV2.y > (hDiv2 - paddingScreen.y))
                    {
                        isInScreenCorner = true;
                    }
                    if (direction == BubbleDirection.Auto)
                    {
                        if (directionV2.x > directionV2.y) // 右
                        {
                            direction = BubbleDirection.Left;
                        }
                        else
                        {
                            direction = BubbleDirection.Bottom;
                        }
                    }
                }
                // 反右上方向
                else
                {
                    // Below the centre, y is mirrored so the same checks as above apply.
                    var tempY = -directionV2.y;
                    if (directionV2.x > (wDiv2 - paddingScreen.x) && tempY > (hDiv2 - paddingScreen.y))
                    {
                        isInScreenCorner = true;
                    }
                    if (direction == BubbleDirection.Auto)
                    {
                        if (directionV2.x > tempY) // 右
                        {
                            direction = BubbleDirection.Left;
                        }
                        else
                        {
                            direction = BubbleDirection.Top;
                        }
                    }
                }
            }
            // 左上方向
            else
            {
                // Left of the centre, x is mirrored; the chosen side is Right so the bubble opens
                // toward the centre.
                var tempX = -directionV2.x;
                // 正左上方向
                if (directionV2.y > 0)
                {
                    if (tempX > (wDiv2 - paddingScreen.x) && directionV2.y > (hDiv2 - paddingScreen.y))
                    {
                        isInScreenCorner = true;
                    }
                    if (direction == BubbleDirection.Auto)
                    {
                        if (tempX > directionV2.y)
                        {
                            direction = BubbleDirection.Right;
                        }
                        else
                        {
                            direction = BubbleDirection.Bottom;
                        }
                    }
                }
                // 反左上方向
                else
                {
                    var tempY = -directionV2.y;
                    if (tempX > (wDiv2 - paddingScreen.x) && tempY > (hDiv2 - paddingScreen.y))
                    {
                        isInScreenCorner = true;
                    }
                    if (direction == BubbleDirection.Auto)
                    {
                        if (tempX > tempY)
                        {
                            direction = BubbleDirection.Right;
                        }
                        else
                        {
                            direction = BubbleDirection.Top;
                        }
                    }

                }
            }
            return isInScreenCorner;
        }

        private Vector3 CalcWorldPos(RectTransform rt,BubbleDirection direction)
        {
            // Moves the element's pivot position to the edge on the chosen side, keeping the other
            // coordinate.
            if (direction == BubbleDirection.Auto)
            {
                direction = defaultDirection;
            }
            Vector3 bubbleCenterPos = rt.position;
            Vector3[] worldCorners = new Vector3[4];
            rt.GetWorldCorners(worldCorners);
            switch (direction)
            {
                case BubbleDirection.Bottom:
                    // GetWorldCorners fills bottom-left, top-left, top-right, bottom-right, so
                    // index 0 gives the bottom and left edges and index 2 the top and right.
                    bubbleCenterPos.y = worldCorners[0].y;
                    break;
                case BubbleDirection.Left:
                    bubbleCenterPos.x = worldCorners[0].x;
                    break;
                case BubbleDirection.Right:
                    bubbleCenterPos.x = worldCorners[2].x;
                    break;
                case BubbleDirection.Top:
                    bubbleCenterPos.y = worldCorners[2].y;
                    break;
            }
            return bubbleCenterPos;
        }
    }
}
