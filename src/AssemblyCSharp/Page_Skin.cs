/*
 * Runs the skin shop page, which has two five-item carousels, one for shields and one for
 * princesses, driven by MoveShield and MovePrincess. A drag on a container or an item stores the
 * latest delta in del, and the drag end turns it into a single carousel step. Clicking an item
 * asks the carousel to move to that item. The buy buttons charge for the item in carousel slot 2,
 * add it to the inventory, equip it and refresh the page. The award button starts an AwardCutDown
 * cooldown and requests a rewarded video, and CallBack grants 50 coins.
 */
using UnityEngine;
using System.Collections.Generic;

public class Page_Skin : Page_SkinAutoProduce
{
    static Page_Skin _inst;

    /// <summary>
    /// _isMove blocks new drag steps while true. This class only ever sets it to true, and it is
    /// shared by both carousels, so a moving shield carousel also blocks the princess one.
    /// </summary>
    public bool _isMove;
    public bool _left;
    public bool _shield;
    public bool _princess;
    /// <summary>
    /// Holds only the most recent drag event's delta, not the total drag, and it is shared by every
    /// drag source.
    /// </summary>
    private Vector2 del;
    /// <summary>
    /// Cached local x positions of Shield's children, filled on demand by GetX.
    /// </summary>
    public List<float> _X;
    static string UIPath { get { return "Page_Skin"; } }

    /// <summary>
    /// Lazily created: the first read loads the "Page_Skin" prefab and adds this component to it.
    /// </summary>
    public static Page_Skin inst
    {
        get
        {
            if (_inst == null)
            {
                var _g = SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, true);
                _inst = _g.AddComponent<Page_Skin>();
            }
            return _inst;
        }
    }

    protected override void DoInit()
    {
        base.DoInit();
        // Adds the countdown label to AwardCutDown's label list and subscribes AwardCallBack with
        // +=, so each DoInit call adds one more subscription.
        AwardCutDown.inst.txtList.Add(this.CutdownLabel);
        AwardCutDown.inst.OnTimeEnd += AwardCallBack;
        Close.OnClick = (GameObject go) =>
        {
            // Both carousels are redrawn before going back to the main page.
            MoveShield.instance.DrawSkin();
            MovePrincess.instance.DrawSkin();
            Page_Main.inst.Show();
            Hide();
        };
        ShieldBuy.OnClick = (GameObject go) =>
        {
            // The item in _list[2] counts as the selected one, and its object name is parsed as
            // the item id. A non-numeric name makes int.Parse throw.
            int _price = SingerObject<ItemManager>.inst.GetItem(int.Parse(MoveShield.instance._list[2].name)).coins;
            // In test mode the money check is skipped, but UseMoney is still called.
            if (ProtectedEntry.inst.IsTest || SingerObject<MoneyManager>.inst.IsEnoughMoney(_price, MoneyManager.MoneyType.Money1))
            {
                SingerObject<MoneyManager>.inst.UseMoney(_price, MoneyManager.MoneyType.Money1);
                SingerObject<ItemManager>.inst.AddItem(int.Parse(MoveShield.instance._list[2].name), 1);
                MoveShield.instance._list[2].Find("Select").gameObject.SetActive(true);
                CacheDate.instance.ShieldSkin = int.Parse(MoveShield.instance._list[2].name);
                MoveShield.instance.DrawSkin();
                // Calls DoShow again to refresh the coin label after the purchase.
                DoShow();
            }
        };

        PrincessBuy.OnClick = (GameObject go) =>
        {
            int _price = SingerObject<ItemManager>.inst.GetItem(int.Parse(MovePrincess.instance._list[2].name)).coins;
            if (ProtectedEntry.inst.IsTest || SingerObject<MoneyManager>.inst.IsEnoughMoney(_price, MoneyManager.MoneyType.Money1))
            {
                SingerObject<MoneyManager>.inst.UseMoney(_price, MoneyManager.MoneyType.Money1);
                SingerObject<ItemManager>.inst.AddItem(int.Parse(MovePrincess.instance._list[2].name), 1);
                MovePrincess.instance._list[2].Find("Select").gameObject.SetActive(true);
                CacheDate.instance.PrincessSkin = int.Parse(MovePrincess.instance._list[2].name);
                MovePrincess.instance.DrawSkin();
                DoShow();
            }
        };

        // Hides the button right away and starts the cooldown. adsType is set before the video so
        // the reward can be matched to this page.
        Award.OnClick = (GameObject go) =>
        {
            NoAward.SetActive(true);
            Award.gameObject.SetActive(false);
            AwardCutDown.inst.Play();
            CacheDate.instance.adsType = CacheDate.AdsType.MoneySkin;
            UplTV_Main.instance.ShowRewardedVideo("cr_50coins");
        };

        SetOnDrag();
        SetOnDragEnd();
        SetItemOnClick();
    }

    protected override void DoShow()
    {
        // The Award button and the NoAward panel are mutually exclusive and follow
        // AwardCutDown.isCD each time the page is shown.
        if (AwardCutDown.inst.isCD)
        {
            NoAward.SetActive(true);
            Award.gameObject.SetActive(false);
        }
        else
        {
            NoAward.SetActive(false);
            Award.gameObject.SetActive(true);
        }
        SetText(Money.GetComponentInChildren<UILabel>(), SingerObject<MoneyManager>.inst.GetMoney(MoneyManager.MoneyType.Money1));
    }

    protected override void ReLoad()
    {
        SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, false);
    }
    private void ShieldMove()
    {

        // A step needs a delta beyond 2 pixels. For example, del.x = 5 sets _left false and calls
        // Move(false), del.x = -5 calls Move(true), and del.x = 1.5 does nothing.
        if (!_isMove)
        {
            if (del.x > 2)
            {
                _left = false;
                _isMove = true;
                MoveShield.instance.Move(_left);
            }
            else if (del.x < -2)
            {
                _left = true;
                _isMove = true;
                MoveShield.instance.Move(_left);
            }
        }

    }
    private void PrincessMove()
    {
        // Same rule as ShieldMove but for the princess carousel, and it shares del, _left and
        // _isMove with it.
        if (!_isMove)
        {
            if (del.x > 2)
            {
                _left = false;
                _isMove = true;
                MovePrincess.instance.Move(_left);
            }
            else if (del.x < -2)
            {
                _left = true;
                _isMove = true;
                MovePrincess.instance.Move(_left);
            }
        }

    }
    public float GetX(int index)
    {
        // Builds the cache on the first call, or whenever it is empty, from Shield's children
        // only. An index at or past the child count throws ArgumentOutOfRangeException.
        if (_X == null || _X.Count == 0)
        {
            _X = new List<float>();
            for (int i = 0; i < Shield.transform.childCount; i++)
            {
                _X.Add(Shield.transform.GetChild(i).localPosition.x);
            }
        }
        return _X[index];
    }

    private void SetItemOnClick()
    {
        // Each item click hands that item's transform to its carousel's ClickMove.
        ShieldItem1.OnClick = (GameObject go) =>
        {
            MoveShield.instance.ClickMove(ShieldItem1.transform);
        };
        ShieldItem2.OnClick = (GameObject go) =>
        {
            MoveShield.instance.ClickMove(ShieldItem2.transform);
        };
        ShieldItem3.OnClick = (GameObject go) =>
        {
            MoveShield.instance.ClickMove(ShieldItem3.transform);
        };
        ShieldItem4.OnClick = (GameObject go) =>
        {
            MoveShield.instance.ClickMove(ShieldItem4.transform);
        };
        ShieldItem5.OnClick = (GameObject go) =>
        {
            MoveShield.instance.ClickMove(ShieldItem5.transform);
        };

        PrincessItem1.OnClick = (GameObject go) =>
        {
            MovePrincess.instance.ClickMove(PrincessItem1.transform);
        };
        PrincessItem2.OnClick = (GameObject go) =>
        {
            MovePrincess.instance.ClickMove(PrincessItem2.transform);
        };
        PrincessItem3.OnClick = (GameObject go) =>
        {
            MovePrincess.instance.ClickMove(PrincessItem3.transform);
        };
        PrincessItem4.OnClick = (GameObject go) =>
        {
            MovePrincess.instance.ClickMove(PrincessItem4.transform);
        };
        PrincessItem5.OnClick = (GameObject go) =>
        {
            MovePrincess.instance.ClickMove(PrincessItem5.transform);
        };
    }

    private void SetOnDrag()
    {
        // Both containers and all ten items write into the same del field.
        UtilsNGUI.SetOnDrag(ShieldContainer, (GameObject _go, Vector2 _del) =>
        {
            del = _del;
        });
        UtilsNGUI.SetOnDrag(ShieldItem1.gameObject, (GameObject _go, Vector2 _del) =>
        {
            del = _del;
        });
        UtilsNGUI.SetOnDrag(ShieldItem2.gameObject, (GameObject _go, Vector2 _del) =>
        {
            del = _del;
        });
        UtilsNGUI.SetOnDrag(ShieldItem3.gameObject, (GameObject _go, Vector2 _del) =>
        {
            del = _del;
        });
        UtilsNGUI.SetOnDrag(ShieldItem4.gameObject, (GameObject _go, Vector2 _del) =>
        {
            del = _del;
        });
        UtilsNGUI.SetOnDrag(ShieldItem5.gameObject, (GameObject _go, Vector2 _del) =>
        {
            del = _del;
        });

        UtilsNGUI.SetOnDrag(PrincessContainer, (GameObject _go, Vector2 _del) =>
        {
            del = _del;
        });
        UtilsNGUI.SetOnDrag(PrincessItem1.gameObject, (GameObject _go, Vector2 _del) =>
        {
            del = _del;
        });
        UtilsNGUI.SetOnDrag(PrincessItem2.gameObject, (GameObject _go, Vector2 _del) =>
        {
            del = _del;
        });
        UtilsNGUI.SetOnDrag(PrincessItem3.gameObject, (GameObject _go, Vector2 _del) =>
        {
            del = _del;
        });
        UtilsNGUI.SetOnDrag(PrincessItem4.gameObject, (GameObject _go, Vector2 _del) =>
        {
            del = _del;
        });
        UtilsNGUI.SetOnDrag(PrincessItem5.gameObject, (GameObject _go, Vector2 _del) =>
        {
            del = _del;
        });
    }
    private void SetOnDragEnd()
    {
        // A drag ending on any shield source runs ShieldMove with the last stored del; the
        // princess sources below run PrincessMove.
        UtilsNGUI.SetOnDragEnd(ShieldContainer, _del =>
        {
            ShieldMove();
        });
        UtilsNGUI.SetOnDragEnd(ShieldItem1.gameObject, _del =>
        {
            ShieldMove();
        });
        UtilsNGUI.SetOnDragEnd(ShieldItem2.gameObject, _del =>
        {
            ShieldMove();
        });
        UtilsNGUI.SetOnDragEnd(ShieldItem3.gameObject, _del =>
        {
            ShieldMove();
        });
        UtilsNGUI.SetOnDragEnd(ShieldItem4.gameObject, _del =>
        {
            ShieldMove();
        });
        UtilsNGUI.SetOnDragEnd(ShieldItem5.gameObject, _del =>
        {
            ShieldMove();
        });

        UtilsNGUI.SetOnDragEnd(PrincessContainer, _del =>
        {
            PrincessMove();
        });
        UtilsNGUI.SetOnDragEnd(PrincessItem1.gameObject, _del =>
        {
            PrincessMove();
        });
        UtilsNGUI.SetOnDragEnd(PrincessItem2.gameObject, _del =>
        {
            PrincessMove();
        });
        UtilsNGUI.SetOnDragEnd(PrincessItem3.gameObject, _del =>
        {
            PrincessMove();
        });
        UtilsNGUI.SetOnDragEnd(PrincessItem4.gameObject, _del =>
        {
            PrincessMove();
        });
        UtilsNGUI.SetOnDragEnd(PrincessItem5.gameObject, _del =>
        {
            PrincessMove();
        });
    }

    /// <summary>
    /// The back key acts like Close but skips redrawing the carousels.
    /// </summary>
    public override void DoPauseKey()
    {
        Page_Main.inst.Show();
        Hide();
    }
    /// <summary>
    /// Runs when the award cooldown ends: the button comes back and isCD is cleared.
    /// </summary>
    public void AwardCallBack(CutDown cd)
    {
        Award.gameObject.SetActive(true);
        NoAward.SetActive(false);
        AwardCutDown.inst.isCD = false;
    }
    public void CallBack()
    {
        // Adds 50 coins and calls DoShow to refresh the money label.
        SingerObject<MoneyManager>.inst.AddMoney(50, MoneyManager.MoneyType.Money1);
        DoShow();
    }
}
