/*
 * Drives the player's shield body. It follows finger drags, pushes food it touches, picks up
 * protection buffs, and freezes or restores its Rigidbody2D velocity when a GameStatusChange event
 * arrives. ProtectedGame calls Init at each game start; Init wires the drag callback, then Reset
 * restores the scale, hides the side shields and returns the body to startPos. The protection buff
 * either grows the scale or turns on the temps objects, chosen by isBuffBig, and
 * RemoveBuff_Protected undoes whichever one was applied.
 */
using UnityEngine;
using UtilsDLL;

public class Knight : GameElement {
    public float size = 1f;
    public bool isBuffBig = true;

    [Header("最大受力")]
    public int max_force = 100;

    [Header("临时保护罩尺寸")]
    public float tempSize = 0.5f;

    [Header("施加力与位移比例")]
    public float force_rate = 1.27f;
    /// <summary>
    /// Side shields: even indexes sit to the left, odd indexes to the right, and each pair sits
    /// further out than the last.
    /// </summary>
    public LockObj[] temps;
    public Vector3 startPos;
    private Rigidbody2D rbody;
    public bool hasTemps = false;
    /// <summary>
    /// Extra scale added while the protection buff is active: incShiled divided by 100, so 20 gives
    /// 0.2.
    /// </summary>
    private float bigerScale;
    public float radius;
    private ProtectedGame pGame;

    public void Init(CKGame _game) {
        // Guarded so the component lookup, the listener and the buff scale are set up only on the
        // first Init, and later restarts don't subscribe twice.
        if (rbody == null) {
            rbody = GetComponent<Rigidbody2D>();
            SingerObject<EventDispatcher>.inst.AddEvent("GameStatusChange", OnGameStatusChange);
            bigerScale = ProtectedEntry.gameSetting.incShiled / 100f;
        }
        velWhenStop = Vector2.zero;
        contrller.OnDraging = OnDrag;
        game = _game;
        pGame = _game as ProtectedGame;
        radius = this.GetComponent<CircleCollider2D>().radius;
        // Reset runs before the placement loop so size already holds the current upgraded scale.
        Reset();
        UtilsCollections.ListDoSomething(temps, (t, ind) => {
            if (t != null) {
                t.transform.localScale = Vector3.one * size * tempSize;
                if (ind % 2 == 0) {
                    // Offset = (radius*size*(1+tempSize)+5) times the pair number. With radius 50,
                    // size 1 and tempSize 0.5, index 0 sits at -80, 1 at +80, 2 at -160 and 3 at
                    // +160.
                    t.distance = new Vector3((-radius * size * (1f + tempSize) - 5) * (ind / 2 + 1), 0, 0);
                } else {
                    t.distance = new Vector3((radius * size * (1f + tempSize) + 5) * (ind / 2 + 1), 0, 0);
                }
            }
        });
    }

    private void OnGameStatusChange(object obj) {
        switch ((CKGame.GameStatus) obj) {
            case CKGame.GameStatus.Stop:
            case CKGame.GameStatus.Over:
                // Saves the current velocity so the Gaming status can restore it; Init clears the
                // saved value, so a new game starts at rest.
                velWhenStop = rbody.velocity;
                rbody.velocity = Vector2.zero;
                break;
            case CKGame.GameStatus.Gaming:
                rbody.velocity = velWhenStop;
                break;
        }
    }

    private void OnDestroy() {
        // Unhooks the listener added in the first Init.
        SingerObject<EventDispatcher>.inst.RemoveEvent("GameStatusChange", OnGameStatusChange);
    }

    public void Reset() {
        ResetScale();
        UtilsCollections.ListDoSomething(temps, (t, ind) => {
            if (t != null) {
                UtilsGameObject.SetActive(t, false);
            }
        });
        hasTemps = false;
        this.transform.localPosition = startPos;
    }

    private void ResetScale(float addScale = 0) {
        UpgradeSetting setting = UpgradeSettingList.inst.list[2];
        // Scale = initialValue + ProtectorSize level * incValue + addScale, e.g. 1 + 3*0.1 + 0.2 =
        // 1.5. Entry 2 of the upgrade table matches LevelType.ProtectorSize.
        size = setting.initialValue + SingerObject<LevelManager>.inst.GetLevel(LevelManager.LevelType.ProtectorSize) * setting.incValue + addScale;
        this.transform.localScale = Vector3.one * size;
    }

    public FingerController contrller;
    private Vector2 velWhenStop;
    private bool isDrag;
    private Vector3 nextPos;

    private void OnDrag(Vector3 pos) {
        isDrag = true;
        nextPos = pos;
    }

    /// <summary>
    /// If a drag arrived since the last physics step, the body jumps to the latest drag point;
    /// otherwise its position is clamped by the controller's BoxSpace. Clearing isDrag means each
    /// drag is applied only once.
    /// </summary>
    protected override void DoFixedUpdate() {
        if (!isDrag) {
            this.transform.localPosition = contrller.BoxSpace(this.transform.localPosition);
            return;
        }
        this.transform.localPosition = nextPos;
        isDrag = false;
    }

    public void AddBuff_Protected() {
        if (!isBuffBig) {
            UtilsCollections.ListDoSomething(temps, (t, ind) => {
                UtilsGameObject.SetActive(t, true);
            });
            hasTemps = true;
        } else {
            ResetScale(bigerScale);
        }
        GameWindow.inst.ShowProtecedEff();
    }

    public void RemoveBuff_Protected() {
        if (!isBuffBig) {
            UtilsCollections.ListDoSomething(temps, (t, ind) => {
                UtilsGameObject.SetActive(t, false);
            });
            hasTemps = false;
        } else {
            ResetScale();
        }

    }

    private void OnCollisionEnter2D(Collision2D col) {
        if (colliderFood(col, true)) { }
        else if (col.gameObject.layer == LayerMask.NameToLayer("Buff")) {
            // Buffs are ignored once the game has flagged the run as over.
            if (pGame != null && pGame.fingerController.isOver)
                return;
            FoodBuff foodBuff = col.gameObject.GetComponent<FoodBuff>();
            if (foodBuff == null) {
                Debug.LogError("策划请检查下：检测到碰撞，但是没有FoodBuff类");
                return;
            }
            if (foodBuff.buffType == FoodBuff.BuffType.Protected) {
                AddBuff_Protected();
            }
            // Every buff is consumed, but only the Protected type has an effect here.
            foodBuff.UseBuff();
        }
    }

    private void OnCollisionStay2D(Collision2D col) {
        // Keeps pushing food on each physics step that the contact lasts, without the hit sound.
        colliderFood(col);
    }

    /// <summary>
    /// Returns true only for a Food-layer collision with at least one contact, which lets
    /// OnCollisionEnter2D skip the buff check.
    /// </summary>
    private bool colliderFood(Collision2D col, bool needSe = false) {
        if (col.gameObject.layer == LayerMask.NameToLayer("Food") &&
            col.contacts != null && col.contacts.Length > 0) {
            // Push = finger delta * force_rate, with its length capped at max_force: a delta of
            // length 100 gives 127, which is scaled down to 100.
            var dir = contrller.delta * force_rate;
            if (dir.magnitude > max_force) {
                dir = dir.normalized * max_force;
            }
            // The force is applied at the first contact point, so an off-centre hit also turns the
            // food.
            col.rigidbody.AddForceAtPosition(dir, col.contacts[0].point);
            if (needSe) {
                SingerObject<SoundManagerExtends>.inst.PlaySound("" + (int)SoundClassify.SeType.HitFood, 1);
            }
            return true;
        }
        return false;
    }
}
