/*
 * Drives a five-slot carousel of princess skins on the skin page, where the center slot is the
 * current skin and the slots on either side show its wrapped neighbours in the skin list. Each
 * slot's Transform name holds the numeric item id of the skin it shows, and the other methods
 * parse that name back to find skin indices. Start collects the slots and draws them once. A click
 * on a slot next to the center calls Move, which relabels the slot leaving the view, sends it to
 * the opposite end and tweens the rest by one position. When the first child's position tween
 * finishes, CallBack rotates _list to match the new positions, clears the moving flag, and either
 * selects the centered skin or shows its buy button.
 */
using UnityEngine; 
using System.Collections.Generic;

public class MovePrincess : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; if several instances exist, it refers to the one that woke last.
    /// </summary>
    public static MovePrincess instance;
    /// <summary>
    /// Local y coordinate that every slot is tweened to; only x changes between slot positions.
    /// </summary>
    public const float _Y = -58;
    /// <summary>
    /// Slot Transforms in on-screen order from left to right: index 2 is the center, 1 and 3 are
    /// its clickable neighbours, and 0 and 4 are the outer ends. Move plays tweens without
    /// reordering the list, and CallBack rotates it once they end.
    /// </summary>
    public List<Transform> _list;
    public int _time = 0;
    /// <summary>
    /// Number of skins of type None, read once in Start and used by DrawSkin to wrap neighbour
    /// indices; Move reads the list count afresh instead.
    /// </summary>
    public int count = 0;

    public void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        // Children are taken in hierarchy order, which becomes the initial left-to-right order;
        // the code indexes slots 0 to 4, so at least five children are needed.
        for (int i = 0; i < Page_Skin.inst.Princess.transform.childCount; i++)
        {
            _list.Add(Page_Skin.inst.Princess.transform.GetChild(i));
        }
        // Only child 0's position tween reports completion; every move plays the position tween of
        // all slots, so this fires CallBack once per move.
        EventDelegate.Add(Page_Skin.inst.Princess.transform.GetChild(0).GetComponent<TweenPosition>().onFinished, () => { CallBack(); });
        // Must be set before DrawSkin, which uses it for wrapping.
        count = SingerObject<SkinManager>.inst.skins[SkinClassify.SkinType.None].Count;
        DrawSkin();
    }

    /// <summary>
    /// Rebuilds all five slots from the saved skin without animation; it reads count, so Start must
    /// have run first.
    /// </summary>
    public void DrawSkin()
    {
        //生成当前皮肤图片
        if (_list != null && _list.Count > 0)
        {
            // Index of the current skin within the None skin list, from the saved item id; the
            // other slots are laid out around it.
            int skinIndex = SingerObject<SkinManager>.inst.GetItemSkinId(CacheDate.instance.PrincessSkin);
            // Neighbour indices wrap around by one lap: with count 6 and skinIndex 1, two to the
            // left gives 6 - (2 - 1) = 5, and one to the left gives 0.
            _list[0].name = SingerObject<SkinManager>.inst.GetSkinItemId(SkinClassify.SkinType.None, SingerObject<SkinManager>.inst.skins[SkinClassify.SkinType.None][skinIndex - 2 >= 0 ? skinIndex - 2 : (count - (2 - skinIndex))]).ToString();
            _list[1].name = SingerObject<SkinManager>.inst.GetSkinItemId(SkinClassify.SkinType.None, SingerObject<SkinManager>.inst.skins[SkinClassify.SkinType.None][skinIndex - 1 >= 0 ? skinIndex - 1 : (count - (1 - skinIndex))]).ToString();
            // The center slot takes the saved item id directly rather than a looked-up one.
            _list[2].name = CacheDate.instance.PrincessSkin.ToString();
            // To the right, skinIndex 5 with count 6 gives (5 + 1) - 6 = 0 for slot 3 and (5 + 2)
            // - 6 = 1 for slot 4.
            _list[3].name = SingerObject<SkinManager>.inst.GetSkinItemId(SkinClassify.SkinType.None, SingerObject<SkinManager>.inst.skins[SkinClassify.SkinType.None][skinIndex + 1 < count ? skinIndex + 1 : (skinIndex + 1) - count]).ToString();
            _list[4].name = SingerObject<SkinManager>.inst.GetSkinItemId(SkinClassify.SkinType.None, SingerObject<SkinManager>.inst.skins[SkinClassify.SkinType.None][skinIndex + 2 < count ? skinIndex + 2 : (skinIndex + 2) - count]).ToString();

            //已解锁则显示黑色公主，否则显示灰色公主
            if (SingerObject<SkinManager>.inst.IsUnlock(SkinClassify.SkinType.None, SingerObject<SkinManager>.inst.GetItemSkinId(int.Parse(_list[0].name))))
            {
                // An unlocked skin gets the princess frame and a skin sprite named by its list
                // value plus one with suffix _1; a locked one gets the lock frame and suffix _1_1.
                // The same pattern repeats for all five slots.
                UtilsNGUI.SetSprite(_list[0].GetComponent<UISprite>(), "princess");
                UtilsNGUI.SetSprite(_list[0].Find("Skin").GetComponent<UISprite>(), (SingerObject<SkinManager>.inst.skins[SkinClassify.SkinType.None][skinIndex - 2 >= 0 ? skinIndex - 2 : (count - (2 - skinIndex))] + 1).ToString() + "_1");
            }
            else
            {
                UtilsNGUI.SetSprite(_list[0].GetComponent<UISprite>(), "lock");
                UtilsNGUI.SetSprite(_list[0].Find("Skin").GetComponent<UISprite>(), (SingerObject<SkinManager>.inst.skins[SkinClassify.SkinType.None][skinIndex - 2 >= 0 ? skinIndex - 2 : (count - (2 - skinIndex))] + 1).ToString() + "_1_1");
            }
            if (SingerObject<SkinManager>.inst.IsUnlock(SkinClassify.SkinType.None, SingerObject<SkinManager>.inst.GetItemSkinId(int.Parse(_list[1].name))))
            {
                UtilsNGUI.SetSprite(_list[1].GetComponent<UISprite>(), "princess");
                UtilsNGUI.SetSprite(_list[1].Find("Skin").GetComponent<UISprite>(), (SingerObject<SkinManager>.inst.skins[SkinClassify.SkinType.None][skinIndex - 1 >= 0 ? skinIndex - 1 : (count - (1 - skinIndex))] + 1).ToString() + "_1");
            }
            else
            {
                UtilsNGUI.SetSprite(_list[1].GetComponent<UISprite>(), "lock");
                UtilsNGUI.SetSprite(_list[1].Find("Skin").GetComponent<UISprite>(), (SingerObject<SkinManager>.inst.skins[SkinClassify.SkinType.None][skinIndex - 1 >= 0 ? skinIndex - 1 : (count - (1 - skinIndex))] + 1).ToString() + "_1_1");
            }
            if (SingerObject<SkinManager>.inst.IsUnlock(SkinClassify.SkinType.None, SingerObject<SkinManager>.inst.GetItemSkinId(int.Parse(_list[2].name))))
            {
                UtilsNGUI.SetSprite(_list[2].GetComponent<UISprite>(), "princess");
                // The center's skin sprite uses skinIndex + 1 directly, while the neighbours use
                // the stored list value plus one.
                UtilsNGUI.SetSprite(_list[2].Find("Skin").GetComponent<UISprite>(), (skinIndex + 1).ToString() + "_1");
            }
            else
            {
                UtilsNGUI.SetSprite(_list[2].GetComponent<UISprite>(), "lock");
                UtilsNGUI.SetSprite(_list[2].Find("Skin").GetComponent<UISprite>(), (skinIndex + 1).ToString() + "_1_1");
            }
            if (SingerObject<SkinManager>.inst.IsUnlock(SkinClassify.SkinType.None, SingerObject<SkinManager>.inst.GetItemSkinId(int.Parse(_list[3].name))))
            {
                UtilsNGUI.SetSprite(_list[3].GetComponent<UISprite>(), "princess");
                UtilsNGUI.SetSprite(_list[3].Find("Skin").GetComponent<UISprite>(), (SingerObject<SkinManager>.inst.skins[SkinClassify.SkinType.None][skinIndex + 1 < count ? skinIndex + 1 : (skinIndex + 1) - count] + 1).ToString() + "_1");
            }
            else
            {
                UtilsNGUI.SetSprite(_list[3].GetComponent<UISprite>(), "lock");
                UtilsNGUI.SetSprite(_list[3].Find("Skin").GetComponent<UISprite>(), (SingerObject<SkinManager>.inst.skins[SkinClassify.SkinType.None][skinIndex + 1 < count ? skinIndex + 1 : (skinIndex + 1) - count] + 1).ToString() + "_1_1");
            }
            if (SingerObject<SkinManager>.inst.IsUnlock(SkinClassify.SkinType.None, SingerObject<SkinManager>.inst.GetItemSkinId(int.Parse(_list[4].name))))
            {
                UtilsNGUI.SetSprite(_list[4].GetComponent<UISprite>(), "princess");
                UtilsNGUI.SetSprite(_list[4].Find("Skin").GetComponent<UISprite>(), (SingerObject<SkinManager>.inst.skins[SkinClassify.SkinType.None][skinIndex + 2 < count ? skinIndex + 2 : (skinIndex + 2) - count] + 1).ToString() + "_1");
            }
            else
            {
                UtilsNGUI.SetSprite(_list[4].GetComponent<UISprite>(), "lock");
                UtilsNGUI.SetSprite(_list[4].Find("Skin").GetComponent<UISprite>(), (SingerObject<SkinManager>.inst.skins[SkinClassify.SkinType.None][skinIndex + 2 < count ? skinIndex + 2 : (skinIndex + 2) - count] + 1).ToString() + "_1_1");
            }

            // After drawing, the select panel is shown with the center's portrait and the buy
            // button is hidden, whether or not the center skin is unlocked.
            Page_Skin.inst.PrincessSelect.SetActive(true);
            // Same lookup as skinIndex, since slot 2's name is the saved item id.
            int current = SingerObject<SkinManager>.inst.GetItemSkinId(int.Parse(_list[2].name));
            UtilsNGUI.SetSprite(Page_Skin.inst.PrincessSelect.transform.Find("Sprite").GetComponent<UISprite>(), "princess" + (current + 1));
            // Resizes the sprite to the native pixel size of the newly set image.
            Page_Skin.inst.PrincessSelect.transform.Find("Sprite").GetComponent<UISprite>().MakePixelPerfect();
            Page_Skin.inst.PrincessBuy.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Called with the clicked slot's Transform; starts a one-step slide only when no slide is
    /// running.
    /// </summary>
    public void ClickMove(Transform item)
    {
        // _isMove stays true from here until CallBack, so clicks during an animation are ignored.
        if (!Page_Skin.inst._isMove)
        {
            // Only the two center neighbours respond; clicks on the center, on the outer slots, or
            // on a Transform not in the list (index -1) do nothing.
            int index = _list.IndexOf(item);
            if (index == 1)//点击左边公主，列表内所有元素往右移动一位
            {
                // _left records the direction for CallBack, which reads it to decide how to rotate
                // the list.
                Page_Skin.inst._left = false;
                Page_Skin.inst._isMove = true;
                Move(Page_Skin.inst._left);
            }
            else if (index == 3)//点击右边公主，列表内所有元素往左移动一位
            {
                // Clicking the right neighbour slides everything left, bringing slot 3 to the
                // center.
                Page_Skin.inst._left = true;
                Page_Skin.inst._isMove = true;
                Move(Page_Skin.inst._left);
            }
        }
    }
    /// <summary>
    /// 公主滑动
    /// </summary>
    public void Move(bool _left)
    {
        // Left slide: the leftmost slot is relabelled as the skin after the rightmost one and
        // slides to the right end, while the others step one position left.
        if (_left)
        {
            int skinIndex = SingerObject<SkinManager>.inst.GetItemSkinId(int.Parse(_list[4].name));
            // Wraps past the last skin back to 0; with 6 skins, index 5 becomes 0.
            skinIndex = skinIndex + 1 < SingerObject<SkinManager>.inst.skins[SkinClassify.SkinType.None].Count ? skinIndex + 1 : 0;
            int skin = SingerObject<SkinManager>.inst.GetSkinItemId(SkinClassify.SkinType.None, SingerObject<SkinManager>.inst.skins[SkinClassify.SkinType.None][skinIndex]);
            // Slot 0 is relabelled before it moves, so CallBack and later moves see the new skin's
            // item id.
            _list[0].name = skin.ToString();
            //移动过来的肯定是最左边的公主，若已解锁则显示黑色公主，否则显示灰色公主
            if (SingerObject<SkinManager>.inst.IsUnlock(SkinClassify.SkinType.None, SingerObject<SkinManager>.inst.GetItemSkinId(int.Parse(_list[0].name))))
            {
                UtilsNGUI.SetSprite(_list[0].gameObject.transform.Find("Skin").GetComponent<UISprite>(), (skinIndex + 1) + "_1");
                UtilsNGUI.SetSprite(_list[0].GetComponent<UISprite>(), "princess");
            }
            else
            {
                UtilsNGUI.SetSprite(_list[0].gameObject.transform.Find("Skin").GetComponent<UISprite>(), (skinIndex + 1) + "_1_1");
                UtilsNGUI.SetSprite(_list[0].GetComponent<UISprite>(), "lock");
            }
            //移到最上层 解决滑动过程中出现UI遮盖的问题
            _list[0].gameObject.GetComponent<UISprite>().depth = -3;
            // CallBack restores these depths to 3 and 5; the skin sprite stays two below its frame
            // in both states.
            _list[0].gameObject.transform.Find("Skin").GetComponent<UISprite>().depth = -5;
            _list[0].GetComponent<TweenPosition>().from = _list[0].localPosition;
            // Slot i sits at GetX(i), so the outgoing slot targets the far right position GetX(4).
            _list[0].GetComponent<TweenPosition>().to = new Vector3(Page_Skin.inst.GetX(4), _Y, 0);
            //播放位移动画
            UtilsNGUI.PlayTween(_list[0].GetComponent<TweenPosition>());
            // Starts at 1 because slot 0 was handled above.
            for (int i = 1; i < _list.Count; i++)
            {
                //第二个缩小
                if (i == 2)
                {
                    // The old center hides its Select marker and shrinks to 0.8 scale; CallBack
                    // shows the marker again only if the new center skin is unlocked.
                    _list[i].Find("Select").gameObject.SetActive(false);
                    _list[i].GetComponent<TweenScale>().from = Vector3.one;
                    _list[i].GetComponent<TweenScale>().to = new Vector3(0.8f, 0.8f, 1f);
                    UtilsNGUI.PlayTween(_list[i].GetComponent<TweenScale>());
                }
                else if (i == 3)//第三个放大
                {
                    // Slot 3 becomes the new center, so it grows from 0.8 back to full size.
                    _list[i].GetComponent<TweenScale>().from = new Vector3(0.8f, 0.8f, 1f);
                    _list[i].GetComponent<TweenScale>().to = Vector3.one;
                    UtilsNGUI.PlayTween(_list[i].GetComponent<TweenScale>());
                }
                _list[i].GetComponent<TweenPosition>().from = _list[i].localPosition;
                // Each remaining slot moves one position left; for example, slot 1 goes to
                // GetX(0).
                _list[i].GetComponent<TweenPosition>().to = new Vector3(Page_Skin.inst.GetX((i - 1)), _Y, 0);
                UtilsNGUI.PlayTween(_list[i].GetComponent<TweenPosition>());
            }
        }
        else
        {
            int skinIndex = SingerObject<SkinManager>.inst.GetItemSkinId(int.Parse(_list[0].name));
            // Wraps below 0 to the last skin; with 6 skins, index 0 becomes 5.
            skinIndex = skinIndex - 1 >= 0 ? skinIndex - 1 : SingerObject<SkinManager>.inst.skins[SkinClassify.SkinType.None].Count - 1;
            int skin = SingerObject<SkinManager>.inst.GetSkinItemId(SkinClassify.SkinType.None, SingerObject<SkinManager>.inst.skins[SkinClassify.SkinType.None][skinIndex]);
            // Mirror of the left case: slot 4 takes the skin before the leftmost one and slides to
            // GetX(0).
            _list[4].name = skin.ToString();
            //移动过来的肯定是最右边的公主，若已解锁则显示黑色公主，否则显示灰色公主
            if (SingerObject<SkinManager>.inst.IsUnlock(SkinClassify.SkinType.None, SingerObject<SkinManager>.inst.GetItemSkinId(int.Parse(_list[4].name))))
            {
                UtilsNGUI.SetSprite(_list[4].gameObject.transform.Find("Skin").GetComponent<UISprite>(), (skinIndex + 1) + "_1");
                UtilsNGUI.SetSprite(_list[4].GetComponent<UISprite>(), "princess");
            }
            else
            {
                UtilsNGUI.SetSprite(_list[4].gameObject.transform.Find("Skin").GetComponent<UISprite>(), (skinIndex + 1) + "_1_1");
                UtilsNGUI.SetSprite(_list[4].GetComponent<UISprite>(), "lock");
            }
            //移到最上层 解决滑动过程中出现UI遮盖的问题
            _list[4].gameObject.GetComponent<UISprite>().depth = -3;
            _list[4].gameObject.transform.Find("Skin").GetComponent<UISprite>().depth = -5;
            _list[4].GetComponent<TweenPosition>().from = _list[4].localPosition;
            _list[4].GetComponent<TweenPosition>().to = new Vector3(Page_Skin.inst.GetX(0), _Y, 0);
            //播放位移动画
            UtilsNGUI.PlayTween(_list[4].GetComponent<TweenPosition>());
            // Stops before slot 4, which was handled above; slots 0 to 3 each move one position
            // right.
            for (int i = 0; i < _list.Count - 1; i++)
            {
                //第二个缩小
                if (i == 2)
                {
                    _list[i].Find("Select").gameObject.SetActive(false);
                    _list[i].GetComponent<TweenScale>().from = Vector3.one;
                    _list[i].GetComponent<TweenScale>().to = new Vector3(0.8f, 0.8f, 1f);
                    UtilsNGUI.PlayTween(_list[i].GetComponent<TweenScale>());
                }
                else if (i == 1)//第一个放大
                {
                    // Slot 1 becomes the new center, so it grows to full size.
                    _list[i].GetComponent<TweenScale>().from = new Vector3(0.8f, 0.8f, 1f);
                    _list[i].GetComponent<TweenScale>().to = Vector3.one;
                    UtilsNGUI.PlayTween(_list[i].GetComponent<TweenScale>());
                }
                _list[i].GetComponent<TweenPosition>().from = _list[i].localPosition;
                _list[i].GetComponent<TweenPosition>().to = new Vector3(Page_Skin.inst.GetX((i + 1)), _Y, 0);
                UtilsNGUI.PlayTween(_list[i].GetComponent<TweenPosition>());
            }
        }
    }

    //移动动画回调
    private void CallBack()
    {
        // Rotates _list to match where the tweens left the slots, so indexes again mean on-screen
        // positions; without this, the next DrawSkin, click or Move would address the wrong slots.
        if (Page_Skin.inst._left)
        {
            //回位 解决滑动过程中出现UI遮盖的问题
            _list[0].gameObject.GetComponent<UISprite>().depth = 3;
            _list[0].gameObject.transform.Find("Skin").GetComponent<UISprite>().depth = 5;
            Transform item = _list[0];
            _list.RemoveAt(0);
            // The slot that went to the right end becomes the last entry.
            _list.Add(item);
        }
        else
        {
            //回位 解决滑动过程中出现UI遮盖的问题
            _list[4].gameObject.GetComponent<UISprite>().depth = 3;
            _list[4].gameObject.transform.Find("Skin").GetComponent<UISprite>().depth = 5;
            Transform item = _list[4];
            _list.RemoveAt(4);
            // The slot that went to the left end becomes the first entry.
            _list.Insert(0, item);
        }

        // Clearing _isMove re-enables ClickMove.
        Page_Skin.inst._isMove = false;
        Page_Skin.inst._princess = false;
        //判断当前公主是否解锁，解锁则显示Select
        int id = SingerObject<SkinManager>.inst.GetItemSkinId(int.Parse(_list[2].name));
        if (SingerObject<SkinManager>.inst.IsUnlock(SkinClassify.SkinType.None, id))
        {
            _list[2].Find("Select").gameObject.SetActive(true);
            Page_Skin.inst.PrincessSelect.SetActive(true);
            UtilsNGUI.SetSprite(Page_Skin.inst.PrincessSelect.transform.Find("Sprite").GetComponent<UISprite>(), "princess" + (id + 1));
            Page_Skin.inst.PrincessSelect.transform.Find("Sprite").GetComponent<UISprite>().MakePixelPerfect();
            Page_Skin.inst.PrincessBuy.gameObject.SetActive(false);
            // Scrolling to an unlocked skin also makes it the saved princess skin by storing its
            // item id.
            CacheDate.instance.PrincessSkin = int.Parse(_list[2].name);
        }
        else//否则隐藏Select
        {
            _list[2].Find("Select").gameObject.SetActive(false);
            Page_Skin.inst.PrincessSelect.SetActive(false);
            Page_Skin.inst.PrincessBuy.gameObject.SetActive(true);
            // The price is the coins value of the item whose id is the center slot's name.
            int price = SingerObject<ItemManager>.inst.GetItem(int.Parse(_list[2].name)).coins;
            UtilsNGUI.SetText(Page_Skin.inst.PrincessLabel, price);
            // The buy button is shown either way, but it is enabled with the buy sprite only when
            // MoneyManager reports enough money; otherwise it is disabled with the nobuy sprite.
            if (SingerObject<MoneyManager>.inst.IsEnoughMoney(price))
            {
                Page_Skin.inst.PrincessBuy.enabled = true;
                UtilsNGUI.SetSprite(Page_Skin.inst.PrincessBuy.gameObject.GetComponent<UISprite>(), "buy");
            }
            else
            {
                Page_Skin.inst.PrincessBuy.enabled = false;
                UtilsNGUI.SetSprite(Page_Skin.inst.PrincessBuy.gameObject.GetComponent<UISprite>(), "nobuy");
            }
        }
    }
}
