/*
 * Drives a five-slot carousel of theme skins on the skin page. The slots are the children of the
 * page's Shield object, kept in _list in left-to-right screen order, and each slot's GameObject
 * name stores the GetSkinItemId value of the skin it shows. Start collects the slots, hooks
 * CallBack to one slot's position tween and calls DrawSkin, which puts the saved skin in the
 * centre with two neighbours on each side, wrapping around the theme list. ClickMove on a
 * neighbour sets Page_Skin's _left and _isMove flags and calls Move, which sends the outermost
 * slot to the opposite end and tweens every slot one step. When the tween ends, CallBack rotates
 * _list to match and then either saves the centre skin or shows its price and buy button.
 */
using UnityEngine;
using System.Collections.Generic;
public class MoveShield : MonoBehaviour {
    /// <summary>
    /// Set in Awake; if more than one instance wakes, the last one is kept.
    /// </summary>
    public static MoveShield instance;
    /// <summary>
    /// Local y that every slot's position tween in Move targets; the x comes from Page_Skin.GetX
    /// for the slot's new position.
    /// </summary>
    public const float _Y = -116f;
    /// <summary>
    /// Slots in screen order, with index 2 as the centre; DrawSkin, Move and CallBack index it from
    /// 0 to 4, so it needs at least five entries.
    /// </summary>
    public List<Transform> _list;
    /// <summary>
    /// Number of theme skins, read once in Start and used only by DrawSkin's wrap-around
    /// arithmetic; Move reads the list count again each time.
    /// </summary>
    public int count;

    public void Awake() {
        instance = this;
    }

    void Start() {
        // Children are added in hierarchy order, and that order becomes the starting left-to-right
        // slot order.
        for (int i = 0; i < Page_Skin.inst.Shield.transform.childCount; i++) {
            _list.Add(Page_Skin.inst.Shield.transform.GetChild(i));
        }

        // Every Move tweens all five slots, so this one child's tween finishes once per move
        // wherever the child sits, and that triggers CallBack. The callback is bound to the child
        // object, not to a _list position, so it stays valid as _list rotates.
        EventDelegate.Add(Page_Skin.inst.Shield.transform.GetChild(0).GetComponent<TweenPosition>().onFinished, () => CallBack());
        count = SingerObject<SkinManager>.inst.skins[SkinClassify.SkinType.Theme].Count;
        DrawSkin();
    }

    public void DrawSkin() {
        // Does nothing while the list is still empty.
        if (_list != null && _list.Count > 0) {
            // skinId is the saved skin's index in the theme list: CacheDate.instance.ShieldSkin
            // holds the GetSkinItemId value, and GetItemSkinId maps it back to an index.
            int skinId = SingerObject<SkinManager>.inst.GetItemSkinId(CacheDate.instance.ShieldSkin);
            // Neighbour indices wrap around the list once. With count 6 and skinId 0, slot 0 takes
            // 6 - (2 - 0) = 4 and slot 1 takes 5; with skinId 5, slot 3 takes 5 + 1 - 6 = 0. Only
            // one count is added or subtracted, so these indices stay in range only when count is
            // at least 2.
            _list[0].name = SingerObject<SkinManager>.inst.GetSkinItemId(SkinClassify.SkinType.Theme,
                    SingerObject<SkinManager>.inst.skins[SkinClassify.SkinType.Theme][
                        skinId - 2 >= 0 ? skinId - 2 : count - (2 - (skinId))]).ToString();
            _list[1].name = SingerObject<SkinManager>.inst.GetSkinItemId(SkinClassify.SkinType.Theme,
                    SingerObject<SkinManager>.inst.skins[SkinClassify.SkinType.Theme][
                        skinId - 1 >= 0 ? skinId - 1 : count - (1 - (skinId))]).ToString();
            // The centre slot takes the saved value directly, with no lookup.
            _list[2].name = CacheDate.instance.ShieldSkin.ToString();
            _list[3].name = SingerObject<SkinManager>.inst.GetSkinItemId(SkinClassify.SkinType.Theme,
                    SingerObject<SkinManager>.inst.skins[SkinClassify.SkinType.Theme][
                        skinId + 1 < count ? skinId + 1 : skinId + 1 - count]).ToString();
            _list[4].name = SingerObject<SkinManager>.inst.GetSkinItemId(SkinClassify.SkinType.Theme,
                    SingerObject<SkinManager>.inst.skins[SkinClassify.SkinType.Theme][
                        skinId + 2 < count ? skinId + 2 : skinId + 2 - count]).ToString();
            // Each slot's unlock state is read back from the name just written. Unlocked slots get
            // the "shield" frame and the plain skin sprite; locked slots get the "lock" frame and
            // the sprite name with "_1" appended.
            if (SingerObject<SkinManager>.inst.IsUnlock(SkinClassify.SkinType.Theme,
                    SingerObject<SkinManager>.inst.GetItemSkinId(int.Parse(_list[0].name)))) {
                _list[0].GetComponent<UISprite>()
                    .SetSprite("shield");
                _list[0].Find("Skin").GetComponent<UISprite>().SetSprite(
                    SingerObject<SkinManager>.inst.skins[SkinClassify.SkinType.Theme][
                        skinId - 2 >= 0 ? skinId - 2 : count - (2 - (skinId))].ToString());
            }
            else {
                _list[0].GetComponent<UISprite>()
                    .SetSprite("lock");
                _list[0].Find("Skin")
                    .GetComponent<UISprite>()
                    .SetSprite(
                        SingerObject<SkinManager>.inst.skins[SkinClassify.SkinType.Theme][
                                        skinId - 2 >= 0 ? skinId - 2 : count - (2 - (skinId))]
                                    .ToString() + "_1");
            }

            if (SingerObject<SkinManager>.inst.IsUnlock(SkinClassify.SkinType.Theme,
                    SingerObject<SkinManager>.inst.GetItemSkinId(int.Parse(_list[1].name)))) {
                _list[1].GetComponent<UISprite>()
                    .SetSprite("shield");
                _list[1].Find("Skin").GetComponent<UISprite>().SetSprite(
                    SingerObject<SkinManager>.inst.skins[SkinClassify.SkinType.Theme][
                        skinId - 1 >= 0 ? skinId - 1 : count - (1 - (skinId))].ToString());
            }
            else {
                _list[1].GetComponent<UISprite>()
                    .SetSprite("lock");
                _list[1].Find("Skin")
                    .GetComponent<UISprite>().SetSprite(SingerObject<SkinManager>.inst.skins[SkinClassify.SkinType.Theme][
                                        skinId - 1 >= 0 ? skinId - 1 : count - (1 - (skinId))]
                                    .ToString() + "_1");
            }

            if (SingerObject<SkinManager>.inst.IsUnlock(SkinClassify.SkinType.Theme,
                    SingerObject<SkinManager>.inst.GetItemSkinId(int.Parse(_list[2].name)))) {
                _list[2].GetComponent<UISprite>()
                    .SetSprite("shield");
                // The centre's skin sprite name is built from the index skinId itself, the same
                // form Move uses for a slot it moves to the other end.
                _list[2].Find("Skin")
                    .GetComponent<UISprite>().SetSprite(skinId.ToString());
            }
            else {
                _list[2].GetComponent<UISprite>()
                    .SetSprite("lock");
                _list[2].Find("Skin")
                    .GetComponent<UISprite>().SetSprite(skinId.ToString() + "_1");
            }

            if (SingerObject<SkinManager>.inst.IsUnlock(SkinClassify.SkinType.Theme,
                    SingerObject<SkinManager>.inst.GetItemSkinId(int.Parse(_list[3].name)))) {
                _list[3].GetComponent<UISprite>()
                    .SetSprite("shield");
                _list[3].Find("Skin")
                    .GetComponent<UISprite>().SetSprite(
                        SingerObject<SkinManager>.inst.skins[SkinClassify.SkinType.Theme][
                            skinId + 1 < count ? skinId + 1 : skinId + 1 - count].ToString());
            }
            else {
                _list[3].GetComponent<UISprite>()
                    .SetSprite("lock");
                _list[3].Find("Skin")
                    .GetComponent<UISprite>().SetSprite(
                        SingerObject<SkinManager>.inst.skins[SkinClassify.SkinType.Theme][
                                        skinId + 1 < count ? skinId + 1 : skinId + 1 - count]
                                    .ToString() + "_1");
            }

            if (SingerObject<SkinManager>.inst.IsUnlock(SkinClassify.SkinType.Theme,
                    SingerObject<SkinManager>.inst.GetItemSkinId(int.Parse(_list[4].name)))) {
                _list[4].GetComponent<UISprite>()
                    .SetSprite("shield");
                _list[4].Find("Skin")
                    .GetComponent<UISprite>().SetSprite(
                        SingerObject<SkinManager>.inst.skins[SkinClassify.SkinType.Theme][
                            skinId + 2 < count ? skinId + 2 : skinId + 2 - count].ToString());
            }
            else {
                _list[4].GetComponent<UISprite>()
                    .SetSprite("lock");
                _list[4].Find("Skin")
                    .GetComponent<UISprite>().SetSprite(
                        SingerObject<SkinManager>.inst.skins[SkinClassify.SkinType.Theme][
                                        skinId + 2 < count ? skinId + 2 : skinId + 2 - count]
                                    .ToString() +
                        "_1");
            }

            // The selection panel is shown for the saved skin without an unlock check. Its sprite
            // name is "shield" plus the index plus one, so index 0 gives "shield1".
            Page_Skin.inst.ShieldSelect.SetActive(true);
            int current = SingerObject<SkinManager>.inst.GetItemSkinId(int.Parse(_list[2].name));
            Page_Skin.inst.ShieldSelect.transform.Find("Sprite").GetComponent<UISprite>()
                .SetSprite("shield" + (current + 1));
            Page_Skin.inst.ShieldSelect.transform.Find("Sprite").GetComponent<UISprite>().MakePixelPerfect();
            Page_Skin.inst.ShieldBuy.gameObject.SetActive(false);
        }
    }

    public void ClickMove(Transform item) {
        // Clicks are ignored while a move is running; only CallBack clears _isMove.
        if (!Page_Skin.inst._isMove) {
            int index = _list.IndexOf(item);
            // Only the two direct neighbours of the centre respond. Slot 1 scrolls right (_left
            // false) and slot 3 scrolls left; the outer slots and the centre do nothing.
            if (index == 1) {
                Page_Skin.inst._left = false;
                Page_Skin.inst._isMove = true;
                Move(Page_Skin.inst._left);
            }
            else if (index == 3) {
                Page_Skin.inst._left = true;
                Page_Skin.inst._isMove = true;
                Move(Page_Skin.inst._left);
            }
        }
    }

    /// <summary>
    /// Shifts the strip one step. With _left true, every slot moves one place left and slot 0 goes
    /// to the right end; false is the mirror image. _list is not reordered here: CallBack does that
    /// after the tweens end, reading Page_Skin's _left, which ClickMove sets to match this
    /// argument.
    /// </summary>
    public void Move(bool _left) {
        if (_left) {
            int rightId = SingerObject<SkinManager>.inst.GetItemSkinId(int.Parse(_list[4].name));
            // The moved slot shows the skin after the rightmost one, wrapping to index 0: with 6
            // skins and slot 4 at index 5, it gets 0.
            rightId = rightId + 1 < SingerObject<SkinManager>.inst.skins[SkinClassify.SkinType.Theme].Count
                ? rightId + 1
                : 0;
            int skin = SingerObject<SkinManager>.inst.GetSkinItemId(SkinClassify.SkinType.Theme,
                SingerObject<SkinManager>.inst.skins[SkinClassify.SkinType.Theme][rightId]);
            _list[0].name = skin.ToString();
            if (SingerObject<SkinManager>.inst.IsUnlock(SkinClassify.SkinType.Theme,
                    SingerObject<SkinManager>.inst.GetItemSkinId(int.Parse(_list[0].name)))) {
                _list[0].gameObject.transform.Find("Skin").GetComponent<UISprite>().SetSprite(rightId.ToString());
                _list[0].GetComponent<UISprite>().SetSprite("shield");
            }
            else {
                _list[0].gameObject.transform.Find("Skin").GetComponent<UISprite>()
                    .SetSprite(rightId.ToString() + "_1");
                _list[0].GetComponent<UISprite>().SetSprite("lock");
            }

            // Negative depths draw the moved slot behind the others while it crosses the strip;
            // CallBack sets them back to 3 and 5.
            _list[0].gameObject.GetComponent<UISprite>().depth = -3;
            _list[0].gameObject.transform.Find("Skin").GetComponent<UISprite>().depth = -5;
            // Each tween starts from the slot's current position, so the slot moves from where it
            // is now to its new place.
            _list[0].GetComponent<TweenPosition>().from = _list[0].localPosition;
            _list[0].GetComponent<TweenPosition>().to = new Vector3(Page_Skin.inst.GetX(4), _Y, 0);
            _list[0].GetComponent<TweenPosition>().PlayTween();
            for (int i = 1; i < _list.Count; i++) {
                // The old centre shrinks to 0.8 and hides its Select marker, while slot 3, the new
                // centre, grows back to full size.
                if (i == 2) {
                    _list[i].Find("Select").gameObject.SetActive(false);
                    _list[i].GetComponent<TweenScale>().from = Vector3.one;
                    _list[i].GetComponent<TweenScale>().to = new Vector3(0.8f, 0.8f, 1f);
                    _list[i].GetComponent<TweenScale>().PlayTween();
                }
                else if (i == 3) {
                    _list[i].GetComponent<TweenScale>().from = new Vector3(0.8f, 0.8f, 1);
                    _list[i].GetComponent<TweenScale>().to = Vector3.one;
                    _list[i].GetComponent<TweenScale>().PlayTween();
                }

                _list[i].GetComponent<TweenPosition>().from = _list[i].localPosition;
                // Slot i moves to the x of position i - 1.
                _list[i].GetComponent<TweenPosition>().to = new Vector3(Page_Skin.inst.GetX(i - 1), _Y, 0);
                _list[i].GetComponent<TweenPosition>().PlayTween();
            }
        }
        else {
            int leftId = SingerObject<SkinManager>.inst.GetItemSkinId(int.Parse(_list[0].name));
            // Mirror of the left case: the moved slot gets the skin before slot 0's, wrapping to
            // the last index. With 6 skins and slot 0 at index 0, it gets 5.
            leftId = leftId - 1 >= 0 ? leftId - 1 : SingerObject<SkinManager>.inst.skins[SkinClassify.SkinType.Theme].Count - 1;
            int skin = SingerObject<SkinManager>.inst.GetSkinItemId(SkinClassify.SkinType.Theme,
                SingerObject<SkinManager>.inst.skins[SkinClassify.SkinType.Theme][leftId]);
            _list[4].name = skin.ToString();
            if (SingerObject<SkinManager>.inst.IsUnlock(SkinClassify.SkinType.Theme,
                    SingerObject<SkinManager>.inst.GetItemSkinId(int.Parse(_list[4].name)))) {
                _list[4].gameObject.transform.Find("Skin").GetComponent<UISprite>().SetSprite(leftId.ToString());
                _list[4].GetComponent<UISprite>().SetSprite("shield");
            }
            else {
                _list[4].gameObject.transform.Find("Skin").GetComponent<UISprite>().SetSprite(leftId.ToString() + "_1");
                _list[4].GetComponent<UISprite>().SetSprite("lock");
            }

            _list[4].gameObject.GetComponent<UISprite>().depth = -3;
            _list[4].gameObject.transform.Find("Skin").GetComponent<UISprite>().depth = -5;
            _list[4].GetComponent<TweenPosition>().from = _list[4].localPosition;
            // The moved slot travels behind the others to position 0.
            _list[4].GetComponent<TweenPosition>().to = new Vector3(Page_Skin.inst.GetX(0), _Y, 0);
            _list[4].GetComponent<TweenPosition>().PlayTween();
            for (int i = 0; i < _list.Count - 1; i++) {
                // The old centre shrinks, while slot 1, the new centre, grows back to full size.
                if (i == 2) {
                    _list[i].Find("Select").gameObject.SetActive(false);
                    _list[i].GetComponent<TweenScale>().from = Vector3.one;
                    _list[i].GetComponent<TweenScale>().to = new Vector3(0.8f, 0.8f, 1f);
                    _list[i].GetComponent<TweenScale>().PlayTween();
                }
                else if (i == 1) {
                    _list[i].GetComponent<TweenScale>().from = new Vector3(0.8f, 0.8f, 1);
                    _list[i].GetComponent<TweenScale>().to = Vector3.one;
                    _list[i].GetComponent<TweenScale>().PlayTween();
                }

                _list[i].GetComponent<TweenPosition>().from = _list[i].localPosition;
                // Slot i moves to the x of position i + 1.
                _list[i].GetComponent<TweenPosition>().to = new Vector3(Page_Skin.inst.GetX(i + 1), _Y, 0);
                _list[i].GetComponent<TweenPosition>().PlayTween();
            }
        }
    }

    /// <summary>
    /// Runs when the tracked child's position tween finishes, once per move.
    /// </summary>
    void CallBack() {
        if (Page_Skin.inst._left) {
            // Restores the moved slot's depth and puts it at the end of _list, so list order again
            // matches screen order: the new slots 0 to 4 are the old 1 to 4, then the old 0.
            _list[0].gameObject.GetComponent<UISprite>().depth = 3;
            _list[0].gameObject.transform.Find("Skin").GetComponent<UISprite>().depth = 5;
            var item = _list[0];
            _list.RemoveAt(0);
            _list.Add(item);
        }
        else {
            // Mirror case: the moved last slot goes to the front of the list.
            _list[4].gameObject.GetComponent<UISprite>().depth = 3;
            _list[4].gameObject.transform.Find("Skin").GetComponent<UISprite>().depth = 5;
            var item = _list[4];
            _list.RemoveAt(4);
            _list.Insert(0, item);
        }

        // Clearing _isMove lets ClickMove accept clicks again.
        Page_Skin.inst._isMove = false;
        Page_Skin.inst._shield = false;
        // The new centre's index in the theme list, derived from the value stored in its name.
        int currentID = SingerObject<SkinManager>.inst.GetItemSkinId(int.Parse(_list[2].name));
        // An unlocked centre is saved at once, so scrolling onto it is enough to select it.
        if (SingerObject<SkinManager>.inst.IsUnlock(SkinClassify.SkinType.Theme, currentID)) {
            _list[2].Find("Select").gameObject.SetActive(true);
            Page_Skin.inst.ShieldSelect.SetActive(true);
            Page_Skin.inst.ShieldSelect.transform.Find("Sprite").GetComponent<UISprite>().SetSprite("shield" + (currentID + 1));
            Page_Skin.inst.ShieldSelect.transform.Find("Sprite").GetComponent<UISprite>().MakePixelPerfect();
            Page_Skin.inst.ShieldBuy.gameObject.SetActive(false);
            // Stores the name value, the same form that DrawSkin reads back in the next session.
            CacheDate.instance.ShieldSkin = int.Parse(_list[2].name);
        }
        else {
            // A locked centre shows its coin price from ItemManager, keyed by the slot's name
            // value, in place of the selection panel.
            _list[2].Find("Select").gameObject.SetActive(false);
            Page_Skin.inst.ShieldSelect.SetActive(false);
            Page_Skin.inst.ShieldBuy.gameObject.SetActive(true);
            int coins = SingerObject<ItemManager>.inst.GetItem(int.Parse(_list[2].name)).coins;
            Page_Skin.inst.ShieldLabel.SetText(coins);
            // The buy button is enabled with the "buy" sprite only when Money1 covers the price;
            // otherwise it is disabled and shows "nobuy".
            if (SingerObject<MoneyManager>.inst.IsEnoughMoney(coins, MoneyManager.MoneyType.Money1)) {
                Page_Skin.inst.ShieldBuy.enabled = true;
                Page_Skin.inst.ShieldBuy.gameObject.GetComponent<UISprite>().SetSprite("buy");
            }
            else {
                Page_Skin.inst.ShieldBuy.enabled = false;
                Page_Skin.inst.ShieldBuy.gameObject.GetComponent<UISprite>().SetSprite("nobuy");
            }
        }
    }
}
