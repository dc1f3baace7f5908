/*
 * Keeps game state that lasts across scenes in one component: stamina (tili) that refills over
 * time, daily sign-in rewards, sale-purchase and interstitial-ad flags, per-level aim-angle
 * limits, and in-memory records of enemies kept for the current stage. The Instance getter creates
 * the object on first use, and Awake registers it as the single instance. init must then run to
 * read saved values from GameServices.GetDB() before Update starts refilling stamina. Saved values
 * are written back through the same DB when they change, and most changes broadcast a yunCore
 * event. Stage records (unhit groups, enemy types, unit lives) are cleared by their Init methods.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Storage keys for GameServices.GetDB(). Renaming any of them makes saved data under the old
    /// key unreachable.
    /// </summary>
    private const string KEY_TILI = "player_tili";
    private const string KEY_ANGLELEVEL = "player_angle_level";
    private const string KEY_ANGLEID = "player_angle_id";
    private const string KEY_BUYSALE = "player_buy_sale";
    private const string KEY_SIGN_TIMES = "player_sign_times";
    private const string KEY_SIGN_LASTTIME = "player_sign_lastTime";
    private const string KEY_SALEPRO = "player_sale_pro";
    private const string KEY_INTERAD = "player_inter_ad";
    private static GameManager _instance;
    /// <summary>
    /// True once Awake has registered an instance. Unlike Instance, reading it never creates the
    /// object.
    /// </summary>
    public static bool Valied
    {
        get
        {
            return _instance != null;
        }
    }
    public static GameManager Instance
    {
        get
        {
            // Adding the component runs its Awake at once, and Awake assigns _instance, so the
            // getter can return it on the next line.
            if (_instance == null)
            {
                GameObject init = new GameObject();
                init.AddComponent<GameManager>();
            }
            return _instance;
        }
    }
    private bool _debug = false;
    public bool DebugModel
    {
        get
        {
            return _debug;
        }
    }
    /// <summary>
    /// Keeps a single instance: an extra copy destroys its own GameObject before touching shared
    /// state, so _instance and the debug flag are set only once.
    /// </summary>
    void Awake()
    {
        if (_instance != null)
        {
            DestroyObject(this.gameObject);
            return;
        }
        Random.Range(0, (int)(BrataRen.Framework.TimeUtils.GetTime() & int.MaxValue));

        Random.Range(0, (int)(BrataRen.Framework.TimeUtils.GetTime() & int.MaxValue));

        this.gameObject.name = "GameManager";
        // The object survives scene loads, so the fields below keep their values for the whole
        // session.
        DontDestroyOnLoad(this.gameObject);
        _instance = this;
        // On Android the debug flag comes from the current activity's isDebug method. The Unity
        // editors always run in debug. Other platforms keep false.
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            _debug = jo.Call<bool>("isDebug");
        }
        else if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            _debug = true;
        }
        OutLog.debug = _debug;
    }
    /// <summary>
    /// Loads saved state. It must run before the first Update, because _updateTili reads
    /// m_tiliData, which stays null until _loadTili fills it.
    /// </summary>
    public void init()
    {
        Random.Range(0, System.DateTime.Now.Millisecond);
        Random.Range(0, System.DateTime.Now.Millisecond);
        Random.Range(0, System.DateTime.Now.Millisecond);
        _loadTili();
        _loadAngle();
        _buySale = GameServices.GetDB().GetBool(KEY_BUYSALE, false);
        _salepro = GameServices.GetDB().GetBool(KEY_SALEPRO, false);
        // Interstitial ads are on by default and stay off after NoAd has saved false.
        _interAd = GameServices.GetDB().GetBool(KEY_INTERAD, true);
        Debug.Log("====>_buySale=" + _buySale);
        _signTimes = GameServices.GetDB().GetInt(KEY_SIGN_TIMES, 0);
        _lastSignTime = GameServices.GetDB().GetLong(KEY_SIGN_LASTTIME, 0);
        Debug.Log("_signTimes:" + _signTimes);
        // _lastSignTime holds DateTime ticks, so the saved value rebuilds the sign-in time
        // directly. The default 0 gives DateTime.MinValue.
        System.DateTime clastday = new System.DateTime(_lastSignTime);
        Debug.Log("_lastSignTime:" + clastday.ToString());

        InitOpenDetial();
    }
    private void Update()
    {
        _updateTili();
    }
    #region sign
    private int _signTimes = 0;
    public int SignTimes
    {
        get
        {
            return _signTimes;
        }
    }
    /// <summary>
    /// Local time, in ticks, of the last successful sign-in. 0 means the player has never signed
    /// in.
    /// </summary>
    public long _lastSignTime = 0;
    //签到
    public bool CanSign()
    {
        if (_lastSignTime == 0)
        {
            return true;
        }
        System.DateTime nowday = System.DateTime.Now.ToLocalTime();
        System.DateTime clastday = new System.DateTime(_lastSignTime);
        if(nowday.Year != clastday.Year || nowday.Month != clastday.Month || nowday.Day != clastday.Day)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Grants the reward for day SignTimes from table_sign, then counts the sign-in and saves the
    /// count and time. EV_SignSuccess is broadcast whether or not a reward was granted.
    /// </summary>
    public void Sign()
    {
        if (CanSign())
        {
            var signdata = table_sign.GetDataByDay(SignTimes);
            // Reward types: 1 and 2 add soft or hard currency by m_num, 3 adds m_num stamina, and
            // 4 gives a chest with random currency. Any other type still uses up the day.
            switch (signdata.m_type)
            {
                case 1:
                    BrataRen.Bounzy.PlayerUtils.EarnCurrency(signdata.m_num, BrataRen.Bounzy.Currency.Soft, true);
                    break;
                case 2:
                    BrataRen.Bounzy.PlayerUtils.EarnCurrency(signdata.m_num, BrataRen.Bounzy.Currency.Hard, true);
                    break;
                case 3:
                    ChangeTili(signdata.m_num);
                    break;
                case 4:
                    BrataRen.Bounzy.PlayerUtils.GiveStageChest(new BrataRen.Bounzy.ChestData()
                    {
                        softCurrency = Random.Range(200, 400 + 1),
                        hardCurrency = Random.Range(2, 8 + 1),
                        earnedStage = 1000
                    }, true);

                    BrataRen.Bounzy.UiUtils.UpdateContext();

                    GameServices.GetChestService().CheckChestState();
                    break;
                default:
                    break;
            }
            ++_signTimes;
            // Ticks are stored, so CanSign rebuilds the date from them with new DateTime(ticks).
            _lastSignTime = System.DateTime.Now.ToLocalTime().Ticks;
            GameServices.GetDB().SetInt(KEY_SIGN_TIMES, _signTimes);
            GameServices.GetDB().SetLong(KEY_SIGN_LASTTIME, _lastSignTime);
        }
        yunCore.EventDispatcher.Broadcast(yunCore.EventName.EV_SignSuccess);
    }
    #endregion

    #region buySale
    private bool _salepro = false;
    /// <summary>
    /// Setting the property also saves it, so the flag persists across sessions.
    /// </summary>
    public bool SaleProShow
    {
        get
        {
            return _salepro;
        }
        set
        {
            _salepro = value;
            GameServices.GetDB().SetBool(KEY_SALEPRO, _salepro);
        }
    }
    private bool _buySale = false;
    public bool HaveBuySale()
    {
        return _buySale;
    }
    /// <summary>
    /// Buying the sale turns interstitial ads off for good, through NoAd, and tells listeners
    /// through EV_buySaleChanged.
    /// </summary>
    public void SaleBuySucced()
    {
        _buySale = true;
        GameServices.GetDB().SetBool(KEY_BUYSALE, true);
        NoAd();
        yunCore.EventDispatcher.Broadcast(yunCore.EventName.EV_buySaleChanged);
    }
    /// <summary>
    /// Kept only in memory, so it resets to true every session.
    /// </summary>
    public bool FirstShowBuySale = true;
    #endregion
    #region angle
    /// <summary>
    /// Screen fractions that mark the left and right zones. A mage whose x is left of 35% or right
    /// of 65% of Screen.width can get mirrored angle limits.
    /// </summary>
    private const float _leftP = 0.35f;
    private const float _rightP = 0.65f;
    /// <summary>
    /// Template chosen for the current level, and the node for the current wave. m_angleNode stays
    /// null until InitWave runs.
    /// </summary>
    private table_angles.angleTemplate m_angleTemplate = null;
    private table_angles.angleNode m_angleNode = null;
    private int m_angleLevel = -1;
    private int m_angleId = -1;
    /// <summary>
    /// Usually returns the node's left limit. When the mage is in the right zone and left is at
    /// least 90, or in the left zone and right is at least 90, the limits swap. Example: width
    /// 1000, x 700 (&gt; 650), left 120, right 30 returns 30, and AngleRight returns 120. Returns 0
    /// with no node.
    /// </summary>
    public int AngleLeft(Vector2 mageScreenPos)
    {
        if (m_angleNode != null)
        {
            if (
            (mageScreenPos.x > Screen.width * _rightP && m_angleNode.left >= 90) ||
            (mageScreenPos.x < Screen.width * _leftP && m_angleNode.right >= 90)
            )
            {
                return m_angleNode.right;
            }
            return m_angleNode.left;
        }
        return 0;
    }
    /// <summary>
    /// Mirror of AngleLeft under the same swap condition, so both always report the same pair of
    /// limits.
    /// </summary>
    public int AngleRight(Vector2 mageScreenPos)
    {
        if (m_angleNode != null)
        {
            if (
            (mageScreenPos.x > Screen.width * _rightP && m_angleNode.left >= 90) ||
            (mageScreenPos.x < Screen.width * _leftP && m_angleNode.right >= 90)
            )
            {
                return m_angleNode.left;
            }
            return m_angleNode.right;
        }
        return 0;
    }
    //角度是否有效
    public bool AngleValied
    {
        get
        {
            return m_angleNode != null && (m_angleNode.left > 0 || m_angleNode.right > 0);
        }
    }
    void _loadAngle()
    {
        m_angleLevel = GameServices.GetDB().GetInt(KEY_ANGLELEVEL, -1);
        m_angleId = GameServices.GetDB().GetInt(KEY_ANGLEID, -1);
    }
    /// <summary>
    /// Saves the level and template id together, so InitAngle can reuse the same template for that
    /// level in later sessions.
    /// </summary>
    void _saveAngle()
    {
        GameServices.GetDB().SetInt(KEY_ANGLELEVEL, m_angleLevel);
        GameServices.GetDB().SetInt(KEY_ANGLEID, m_angleId);
    }
    /// <summary>
    /// 根据波次取得角度
    /// </summary>
    /// <param name="times"></param>
    /// <returns></returns>
    public table_angles.angleNode GetAngleNode(int times)
    {
        if (m_angleTemplate == null)
        {
            return table_angles.s_normal;
        }
        return m_angleTemplate.GetAngleNodeByWave(times);
    }
    /// <summary>
    ///开启新的波段
    /// </summary>
    /// <param name="wave"></param>
    public void InitWave(int wave)
    {
        m_angleNode = GetAngleNode(wave);
        yunCore.EventDispatcher.Broadcast(yunCore.EventName.EV_angleChange);
    }
    /// <summary>
    /// 是否在角度范围内
    /// </summary>
    /// <param name="left"></param>
    /// <param name="right"></param>
    /// <param name="mageScreenPos"></param>
    /// <returns></returns>
    public bool InAngle(float left, float right, Vector2 mageScreenPos)
    {
        if (m_angleNode == null)
        {
            return true;
        }
        if (
           (mageScreenPos.x > Screen.width * _rightP && m_angleNode.left >= 90) ||
           (mageScreenPos.x < Screen.width * _leftP && m_angleNode.right >= 90)
           )
        {
            return left >= m_angleNode.right && right >= m_angleNode.left;
        }

        return m_angleNode.left <= left && m_angleNode.right <= right;
    }
    /// <summary>
    /// 初始化 当前关卡
    /// </summary>
    /// <param name="level"></param>
    public void InitAngle(int level)
    {
        if (m_angleLevel == level && m_angleId >= 0)
        {
            m_angleTemplate = table_angles.GetDataById(m_angleId);
            if (m_angleTemplate != null)
            {
                return;
            }
        }
        m_angleTemplate = table_angles.GetAngleTempleByLevel(level);
        m_angleLevel = level;
        if (m_angleTemplate == null)
        {
            m_angleId = -1;
        }
        else
        {
            m_angleId = m_angleTemplate.id;
        }
        _saveAngle();
    }
    #endregion
    #region tili
    private TiliData m_tiliData = null;
    /// <summary>
    /// Seconds counted toward the next stamina point. One point takes 1800 seconds (30 minutes).
    /// </summary>
    private float m_tiliDelay = 0f;
    /// <summary>
    /// Runs each frame while stamina is below max. Passing 1800 seconds carries the extra over,
    /// adds one point, saves, and broadcasts EV_TiliChange. EV_TiliTimeChange fires when the
    /// whole-second part changes, so a countdown display updates about once a second.
    /// </summary>
    void _updateTili()
    {
        if (m_tiliData.num < m_tiliData.max)
        {
            int prev = (int)m_tiliDelay;
            m_tiliDelay += Time.deltaTime;
            if (m_tiliDelay > 60f * 30f)
            {
                m_tiliDelay -= 60f * 30f;
                // lastTime marks when the current 1800-second period began, so a reload can tell
                // how much of it had passed.
                m_tiliData.lastTime = BrataRen.Framework.TimeUtils.GetTime();
                ++m_tiliData.num;
                _saveTili();
                yunCore.EventDispatcher.Broadcast(yunCore.EventName.EV_TiliChange);
            }
            if ((int)m_tiliDelay != prev)
            {
                yunCore.EventDispatcher.Broadcast(yunCore.EventName.EV_TiliTimeChange);
            }
        }
    }
    void _saveTili()
    {
        GameServices.GetDB().SetString(KEY_TILI, JsonConvert.SerializeObject(m_tiliData));
    }
    /// <summary>
    /// With nothing saved, creates default stamina and saves it. Otherwise restores it and credits
    /// the time spent offline.
    /// </summary>
    void _loadTili()
    {
        var s = GameServices.GetDB().GetString(KEY_TILI, null);
        if (string.IsNullOrEmpty(s))
        {
            m_tiliData = new TiliData();
            m_tiliData.num = 10;
            m_tiliData.max = 5;
            m_tiliDelay = 0f;
            m_tiliData.lastTime = BrataRen.Framework.TimeUtils.GetTime();
            _saveTili();
        }
        else
        {
            m_tiliData = JsonConvert.DeserializeObject<TiliData>(s);
            if (m_tiliData.num < m_tiliData.max)
            {
                // Seconds since the last point was credited. A negative value, from a clock set
                // backwards, is treated as no time passed.
                long second = BrataRen.Framework.TimeUtils.GetTime() - m_tiliData.lastTime;
                if (second < 0)
                {
                    second = 0;
                }
                // Offline refill example: 4000 seconds elapsed gives 4000 / 1800 = 2 points and a
                // remainder of 400. lastTime moves to now - 400 and the timer resumes at 400.
                // Reaching max clamps num to max and resets the timer.
                if (second > 60 * 30)
                {
                    m_tiliData.lastTime = BrataRen.Framework.TimeUtils.GetTime() - second % (60 * 30);
                    m_tiliData.num += (int)(second / (60 * 30));
                    m_tiliDelay = second % (60 * 30);
                    if (m_tiliData.num >= m_tiliData.max)
                    {
                        m_tiliData.num = m_tiliData.max;
                        m_tiliDelay = 0;
                    }
                    _saveTili();
                }
                else
                {
                    // Under one full period nothing is credited, and the timer just resumes from
                    // the elapsed seconds.
                    m_tiliDelay = second;
                }
            }
        }
        // Broadcast on both paths, so listeners get the loaded value even when nothing was saved.
        yunCore.EventDispatcher.Broadcast(yunCore.EventName.EV_TiliChange);
    }
    /// <summary>
    /// Countdown to the next point as mm:ss, and empty when full. Example: m_tiliDelay 400.5 gives
    /// left 1399 (cast truncates), which formats as "23:19".
    /// </summary>
    public string TiliLeftAddTime()
    {
        if (m_tiliData.num < m_tiliData.max)
        {
            int left = (int)((60f * 30f) - m_tiliDelay);
            int minutes = left / 60;
            int seconds = left % 60;
            return string.Format("{0:D2}:{1:D2}", minutes, seconds);
        }
        return string.Empty;
    }
    public int GetTili()
    {
        return m_tiliData.num;
    }
    public int GetMaxTili()
    {
        return m_tiliData.max;
    }
    public bool IsTiliFull()
    {
        return m_tiliData.num >= m_tiliData.max;
    }
    /// <summary>
    /// Negative values are ignored. num is clamped to at most 10, not to max, so values between max
    /// and 10 are kept and stop refilling. The timer resets only once num reaches max, and lastTime
    /// is set to now either way.
    /// </summary>
    public void SetTili(int n)
    {
        if (n >= 0)
        {
            m_tiliData.num = n;
            if (m_tiliData.num >= m_tiliData.max)
            {
                m_tiliDelay = 0f;
            }
            if (m_tiliData.num > 10)
            {
                m_tiliData.num = 10;
            }
            m_tiliData.lastTime = BrataRen.Framework.TimeUtils.GetTime();
            _saveTili();
            yunCore.EventDispatcher.Broadcast(yunCore.EventName.EV_TiliChange);
        }
    }
    /// <summary>
    /// Same rules as SetTili but relative. A change that would bring num below 0 is ignored as a
    /// whole, so spending more stamina than held changes nothing.
    /// </summary>
    public void ChangeTili(int n)
    {
        if (m_tiliData.num + n >= 0)
        {
            m_tiliData.num += n;
            if (m_tiliData.num >= m_tiliData.max)
            {
                m_tiliDelay = 0f;
            }
            if (m_tiliData.num > 10)
            {
                m_tiliData.num = 10;
            }
            m_tiliData.lastTime = BrataRen.Framework.TimeUtils.GetTime();
            _saveTili();
            yunCore.EventDispatcher.Broadcast(yunCore.EventName.EV_TiliChange);
        }
    }
    #endregion
    #region unhit
    private int m_unHitCount = 0;
    /// <summary>
    /// An owner (lord) that shields up to m_unHitCount users (soldiers) from hits. users holds the
    /// creation indices assigned to it.
    /// </summary>
    public class UnhitOwner
    {
        public int id;
        public List<int> users = new List<int>();
    }
    /// <summary>
    /// All owners by id. The Tmp list is the queue of owners that can still take users, with
    /// m_currentOwner at its head. m_unhitUsers holds every assigned user id.
    /// </summary>
    private Dictionary<int, UnhitOwner> m_unhitOwners = new Dictionary<int, UnhitOwner>();
    private List<UnhitOwner> m_unhitOwnersTmp = new List<UnhitOwner>();
    private List<int> m_unhitUsers = new List<int>();
    private UnhitOwner m_currentOwner = null;
    /// <summary>
    /// Resets the unhit groups for a stage. count is how many users each owner takes before the
    /// next owner in the queue becomes current.
    /// </summary>
    public void InitUnHit(int count)
    {
        OutLog.LogNormal("======>GameManager InitUnHit:" + count);
        m_unhitOwners.Clear();
        m_unhitOwnersTmp.Clear();
        m_unhitUsers.Clear();
        m_currentOwner = null;
        m_unHitCount = count;
    }
    /// <summary>
    /// Stops new assignments by emptying the queue. Existing owners and users stay, so
    /// CheckRemoveUnHit still works for them.
    /// </summary>
    public void FinishUnhit()
    {
        OutLog.LogNormal("======>GameManager FinishUnhit");
        m_unhitOwnersTmp.Clear();
        m_currentOwner = null;
    }
    /// <summary>
    /// A duplicate id is ignored. The first owner queued while the queue is empty becomes current
    /// at once.
    /// </summary>
    public void AddUnHitOwner(int id)
    {
        if (m_unhitOwners.ContainsKey(id))
        {
            return;
        }
        OutLog.LogNormal("=======>GameManager AddUnHitOwner:" + id);
        UnhitOwner owner = new UnhitOwner();
        owner.id = id;
        m_unhitOwners[id] = owner;
        m_unhitOwnersTmp.Add(owner);
        if (m_unhitOwnersTmp.Count == 1)
        {
            m_currentOwner = owner;
        }
    }
    /// <summary>
    /// Drops an owner from the map and the queue, moves current on to the next queued owner if
    /// needed, and frees its users. It returns the owner's user list, or null for an unknown id.
    /// </summary>
    List<int> removeUnhitOwner(int id)
    {
        if (!m_unhitOwners.ContainsKey(id))
        {
            return null;
        }
        var owner = m_unhitOwners[id];
        if (m_unhitOwnersTmp.Contains(owner))
        {
            m_unhitOwnersTmp.Remove(owner);
        }
        if (m_currentOwner == owner)
        {
            m_currentOwner = m_unhitOwnersTmp.Count > 0 ? m_unhitOwnersTmp[0] : null;
        }
        m_unhitOwners.Remove(id);
        foreach (int userId in owner.users)
        {
            m_unhitUsers.Remove(userId);
        }
        return owner.users;
    }
    /// <summary>
    /// Assigns a user to the current owner. It returns false if the user is already assigned or no
    /// owner is current. Example with count 2 and owners A, B: users 5 and 6 fill A, then B becomes
    /// current and user 7 goes to B.
    /// </summary>
    public bool AddUnhitUser(int id)
    {
        if (m_unhitUsers.Contains(id))
        {
            return false;
        }
        if (m_currentOwner != null)
        {
            m_currentOwner.users.Add(id);
            m_unhitUsers.Add(id);
            if (m_currentOwner.users.Count == m_unHitCount)
            {
                m_unhitOwnersTmp.Remove(m_currentOwner);
                m_currentOwner = m_unhitOwnersTmp.Count > 0 ? m_unhitOwnersTmp[0] : null;
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// Only enemies with a view, a visual key other than "ChestEnemy", a data type of "standard" or
    /// "strong", and an EnemyViewController can join. The view is marked unhit only when assignment
    /// succeeds.
    /// </summary>
    public void CheckAddUnhitUser(Entitas.Entity e)
    {
        if (IsUnhitUser(e.creationIndex))
        {
            return;
        }
        if (e.hasView && e.hasEnemy)
        {
            if(e.enemyVisual.key.Equals("ChestEnemy"))
            {
                return;
            }
            if (e.enemy.data.type.Equals("standard") || e.enemy.data.type.Equals("strong"))
            {
                BrataRen.Bounzy.EnemyViewController controller = e.view.controller.gameObject.GetComponent<BrataRen.Bounzy.EnemyViewController>();
                if (controller != null && AddUnhitUser(e.creationIndex))
                {
                    controller.SetUnHit(true);
                }
            }
        }
    }
    public bool IsUnhitUser(int id)
    {
        return m_unhitUsers.Contains(id);
    }
    /// <summary>
    /// 领主或者士兵被打死 如果是领主返回拥有的士兵 如果是士兵返回null
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public List<int> CheckRemoveUnHit(int id)
    {
        if (m_unhitUsers.Contains(id))
        {
            m_unhitUsers.Remove(id);
        }
        else
        {
            return removeUnhitOwner(id);
        }
        return null;
    }
    #endregion
    /// <summary>
    /// Fireballs in flight. Membership decides whether a finished tween still deals damage.
    /// </summary>
    private List<GameObject> _fireballs = new List<GameObject>();

    /// <summary>
    /// Returns every in-flight fireball to the pool and replaces the list. Tween callbacks still
    /// running read the field, do not find their projectile, and return without dealing damage or
    /// returning it to the pool again.
    /// </summary>
    public void TearDown()
    {
        if (_fireballs != null && _fireballs.Count > 0)
        {
            _fireballs.ForEach((f) => ObjectPool.GetInstance().ReturnObject(f));
            _fireballs.Clear();
            _fireballs = new List<GameObject>();
        }
    }

    /// <summary>
    /// Timeline: the fireball spawns at scale 0 at the enemy. At 0.3s it grows to full size over
    /// 0.6s, and at 0.6s it falls to y -9.2 over 1s. Its pending damage is registered at once and
    /// taken off again on impact.
    /// </summary>
    public void RangeAttack(Entitas.Entity entity, int damage)
    {
        //entity攻击
        entity.view.controller.Animate("attack");

        var projectile = ObjectPool.GetInstance().GetObject("Fire");
        projectile.transform.position = entity.view.controller.position;
        projectile.transform.localScale = Vector3.zero;
        projectile.SetActive(true);
        _fireballs.Add(projectile);

        GameServices.GetAudioService().PlayEffect("enemyfire", 1.0f, 1.0f, false);

        BrataRen.Bounzy.StageUtils.AddRangedEnemyDamageToHappen(damage);

        Vector3 worldPos = BrataRen.Bounzy.GridSystem.GetWorldGridPosition(entity.node.indices);

        Util.DelayedCall(0.3f, () =>
        {
            LeanTween.scale(projectile, Vector3.one, 0.6f);
        });

        Util.DelayedCall(0.6f, () =>
        {
            LeanTween.moveY(projectile, -9.2f, 1f).setEase(LeanTweenType.easeInQuad).setOnComplete(() => {
                if (!_fireballs.Contains(projectile)) return;

                // Damage, text and wall effect apply only while a commander exists. The projectile
                // is still removed and pooled in every case.
                if (Entitas.Pools.sharedInstance.game.isCommander)
                {
                    FloatingTextManager.CreateFloatingText("-" + damage, (Vector3?)new Vector3(worldPos.x, -9f, 0), 0.75f, 160, 1.5f, new Vector2(350, 200), Color.red, null, 100, TMPro.TextAlignmentOptions.Center, null, null, false);

                    Entitas.Pools.sharedInstance.game.commanderEntity.health.ApplyDamage(new BrataRen.Bounzy.Damage(damage, DamageType.Ranged));

                    //Projectile's delivered the goods
                    BrataRen.Bounzy.StageUtils.GiveDamageWithEnemies("projectile", damage);

                    //Hit the wall animation
                    EnemyHitsWallAnimation(projectile.transform.position);

                    BrataRen.Bounzy.StageUtils.AddRangedEnemyDamageToHappen(damage * -1);
                }

                _fireballs.Remove(projectile);
                ObjectPool.GetInstance().ReturnObject(projectile);
            });
        });
    }
    /// <summary>
    /// Plays the wall-hit particle and sound, then returns the particle to the pool after the
    /// particle system's main duration.
    /// </summary>
    private void EnemyHitsWallAnimation(Vector3 pos)
    {
        GameObject wallParticle = ObjectPool.GetInstance().GetObject(Util.GameObjects.enemy_hit_wall_particle.ToString());

        GameServices.GetAudioService().PlayEffect("walldamage", 1.0f, 1.0f, false);

        wallParticle.transform.localScale = Vector3.one;

        float lifetime = wallParticle.GetComponent<ParticleSystem>().main.duration;

        // Subtracting (0, -1.2, 0) moves the effect 1.2 units up. For example, an impact at y -9.2
        // shows at y -8.0.
        wallParticle.transform.position = pos - new Vector3(0, -1.2f, 0);
        wallParticle.transform.localEulerAngles = new Vector3(0, 0, 0);
        wallParticle.SetActive(true);

        Util.DelayedCall(lifetime, () =>
        {
            ObjectPool.GetInstance().ReturnObject(wallParticle);
        });

    }
    #region enemytype

    /// <summary>
    /// Creates an empty list for each enemy type and clears the index map. It must run before
    /// AddEnemy or GetEnemyCount, which index _enemyListDict directly.
    /// </summary>
    public void InitEnemyType()
    {
        _enemyListDict[ConstData.enemyType.et_none] = new List<int>();
        _enemyListDict[ConstData.enemyType.et_standard] = new List<int>();
        _enemyListDict[ConstData.enemyType.et_strong] = new List<int>();
        _enemyListDict[ConstData.enemyType.et_superstrong] = new List<int>();
        _enemyListDict[ConstData.enemyType.et_kulou] = new List<int>();
        _enemyListDict[ConstData.enemyType.et_huoyuansu] = new List<int>();
        _enemyListDict[ConstData.enemyType.et_yanmo] = new List<int>();
        _enemyListDict[ConstData.enemyType.et_shitou] = new List<int>();
        _enemyListDict[ConstData.enemyType.et_honglong] = new List<int>();
        _enemyListDict[ConstData.enemyType.et_heilong] = new List<int>();
        _enemyType.Clear();
    }

    /// <summary>
    /// The two maps are kept in step: each creation index in _enemyType appears in exactly the list
    /// of its type.
    /// </summary>
    private Dictionary<ConstData.enemyType, List<int>> _enemyListDict = new Dictionary<ConstData.enemyType, List<int>>();

    private Dictionary<int, ConstData.enemyType> _enemyType = new Dictionary<int, ConstData.enemyType>();

    /// <summary>
    /// Re-adding an index with a new type first takes it out of its old type's list, so an enemy is
    /// counted only once.
    /// </summary>
    public void AddEnemy(ConstData.enemyType t, int createIndex)
    {
        if (_enemyType.ContainsKey(createIndex))
        {
            _enemyListDict[_enemyType[createIndex]].Remove(createIndex);
        }
        _enemyType[createIndex] = t;
        _enemyListDict[t].Add(createIndex);
    }

    public void RemoveEnemy(int createIndex)
    {
        if(_enemyType.ContainsKey(createIndex))
        {
            _enemyListDict[_enemyType[createIndex]].Remove(createIndex);
            _enemyType.Remove(createIndex);
        }
    }

    /// <summary>
    /// Unknown indices report et_none.
    /// </summary>
    public ConstData.enemyType GetEnemyType(int createIndex)
    {
        if (_enemyType.ContainsKey(createIndex))
        {
            return _enemyType[createIndex];
        }
        return ConstData.enemyType.et_none;
    }

    public bool IsEnemyType(int createIndex, ConstData.enemyType t)
    {
        return GetEnemyType(createIndex).Equals(t);
    }

    public int AllEnemyCount()
    {
        return _enemyType.Count;
    }

    public int GetEnemyCount(ConstData.enemyType t)
    {
        return _enemyListDict[t].Count;
    }
    /// <summary>
    /// 判断当前空间内是否包含所有类型
    /// </summary>
    /// <param name="tlist"></param>
    /// <returns></returns>
    public bool AllInType(List<ConstData.enemyType> tlist)
    {
        foreach(var key in _enemyListDict.Keys)
        {
            if(tlist.Contains(key))
            {
                continue;
            }
            if(_enemyListDict[key].Count > 0)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// 判断是否只有一种怪
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public bool AllInType(ConstData.enemyType type)
    {
        foreach (var key in _enemyListDict.Keys)
        {
            if (key == type)
            {
                continue;
            }
            if (_enemyListDict[key].Count > 0)
            {
                return false;
            }
        }
        return true;
    }
    #endregion
    #region UnitLife
    /// <summary>
    /// Remaining life uses per enemy creation index, kept for the current stage only.
    /// </summary>
    private Dictionary<int,int> m_unitLife = new Dictionary<int, int>();
    public void InitUnitLife()
    {
        m_unitLife.Clear();
    }
    public void SaveUnitLife(int createIndex, int life)
    {
        m_unitLife[createIndex] = life;
    }
    /// <summary>
    /// 使用生命次数
    /// </summary>
    /// <param name="createIndex"></param>
    /// <returns>剩余生命次数</returns>
    public int UseLife(int createIndex)
    {
        int life = 0;
        if (m_unitLife.ContainsKey(createIndex))
        {
            life = m_unitLife[createIndex];
            if (life > 0)
            {
                life--;
                m_unitLife[createIndex] = life;
            }
        }
        return life;
    }
    public int GetUnitLife(int createIndex)
    {
        int life = 0;
        if(m_unitLife.ContainsKey(createIndex))
        {
            life = m_unitLife[createIndex];
        }
        return life;
    }
    #endregion
    #region openDetial
    /// <summary>
    /// A lock-progress entry loaded from JSON. type 1 targets stage level and type 2 targets
    /// commander level. data is filled by GetCurrentDetial with the levels still needed.
    /// </summary>
    public class OpenDetial
    {
        public int id;
        public int type;
        public int target;
        public bool format;
        public string text;
        public int data;
    }
    List<OpenDetial> m_openDetialList = new List<OpenDetial>();
    /// <summary>
    /// Reads the Resources text asset "Data/opendetials" as a JSON array and sorts it by id, so
    /// GetCurrentDetial goes through entries in id order.
    /// </summary>
    public void InitOpenDetial()
    {
        m_openDetialList.Clear();
        TextAsset ta = Resources.Load<TextAsset>("Data/opendetials");
        OpenDetial[] list = JsonConvert.DeserializeObject<OpenDetial[]>(ta.text);
        for (int i = 0; i < list.Length; i++)
        {
            m_openDetialList.Add(list[i]);
        }
        m_openDetialList.Sort((d1, d2) =>
        {
            return d1.id.CompareTo(d2.id);
        });
    }
    const int TYPE_STAGELEVEL = 1;
    const int TYPE_COMMANDER = 2;
    /// <summary>
    /// Returns the first entry by id whose target is not yet reached, with data set to the gap, or
    /// null when all are reached. Example: target 10 at stage 7 gives data 3. The shared entry
    /// itself is changed, not a copy.
    /// </summary>
    public OpenDetial GetCurrentDetial()
    {
        int stageLevel = BrataRen.Bounzy.PlayerUtils.GetGame().player.stageLevel;
        int commanderLevel = BrataRen.Bounzy.PlayerUtils.GetGame().player.commander.level;

        for (int i = 0; i < m_openDetialList.Count; i++)
        {
            var data = m_openDetialList[i];

            if (data.type == TYPE_STAGELEVEL && data.target > stageLevel)
            {
                data.data = data.target - stageLevel;
                return data;
            }
            if (data.type == TYPE_COMMANDER && data.target > commanderLevel)
            {
                data.data = data.target - commanderLevel;
                return data;
            }
        }
        return null;
    }
    #endregion
    private bool _interAd = true;
    public void NoAd()
    {
        GameServices.GetDB().SetBool(KEY_INTERAD, false);
        _interAd = false;
    }
    private int _intoGameTimes = 0;
    /// <summary>
    /// Counts entries into a game since the last interstitial was shown.
    /// </summary>
    public void IntoGame()
    {
        _intoGameTimes++;
    }
    /// <summary>
    /// Shows an interstitial only if ads are enabled, the stage level is at least 4, and the entry
    /// count is a positive even number. Showing resets the count, so with the other conditions met
    /// every second entry qualifies.
    /// </summary>
    public bool showInterAd()
    {
        bool b = _interAd && BrataRen.Bounzy.PlayerUtils.GetGame().player.stageLevel >= 4 && _intoGameTimes > 0 && _intoGameTimes % 2 == 0;

        if (b)
        {
            _intoGameTimes = 0;
        }
        return b;
    }
}
