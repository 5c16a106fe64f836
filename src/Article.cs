/*
 * Runs the throwing game. It spawns a flying copy, a thrown-back copy and an on-ground copy of
 * each item type, launches the flying copy from the camera toward the aimed point, and settles the
 * outcome when the item's trigger reports a ground landing or a body-part hit. Hits award coins by
 * part and item and build a hit streak. Misses and landings build a miss streak, and a hand hit
 * may instead start a delayed throw back at the camera. Copies are reused and parked at the world
 * origin when idle, and canThrow gates launches until an outcome re-arms it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Article : MonoBehaviour
{
    /// <summary>
    /// 攻击部位
    /// </summary>
    public enum BodyParts
    {
        /// <summary>
        /// Values 0 to 5 index the rows of got_money; BodyParts_Back is 6 and has no row, so
        /// HitPlayer maps it to Head first.
        /// </summary>
        BodyParts_Head,         //脑袋
        BodyParts_Ass,          //屁股
        BodyParts_lHand,        //左手
        BodyParts_rHand,        //右手
        BodyParts_lFoot,        //左脚
        BodyParts_rFoot,        //右脚
        BodyParts_Back          //后背
    };

    /// <summary>
    /// 扔出去的道具的类型
    /// </summary>
    public enum ArticleType
    {
        /// <summary>
        /// The order matches Article_Name and the columns of got_money, so a type's int value
        /// indexes every per-type list and array.
        /// </summary>
        ArticleType_Excrement,  //牛粪
        ArticleType_Mud,        //泥巴
        ArticleType_Cake,       //蛋糕
        ArticleType_Tomato,     //番茄
        ArticleType_Pillow,     //枕头
        ArticleType_Egg         //鸡蛋

    };

    /// <summary>
    /// 运动方式
    /// </summary>
    public enum MotionType
    {
        MotionType_Middle,      //直线
        MotionType_Left,        //曲线左边
        MotionType_Right        //曲线右边
    };

    /// <summary>
    /// 小孩搞的恶作剧的道具
    /// </summary>
    private List<string> Article_Name = new List<string>()
    {
        "Excrement", "Mud", "Cake", "Tomato", "Pillow", "Egg"
    };

    /// <summary>
    /// 前一秒按键控制动画
    /// </summary>
    private PressKeyToPlayAnim pressKeyToPlayAnim;
    /// <summary>
    /// Prefab spawned above the player when a second consecutive hit lands on the head or back.
    /// </summary>
    public Transform dizzyEffect;

    /// <summary>
    /// 扔出去的道具类型
    /// </summary>
    ArticleType articleType = ArticleType.ArticleType_Excrement;

    /// <summary>
    /// 道具对象预设
    /// </summary>
    List<GameObject> articleObj;

    /// <summary>
    /// 道具初始位置
    /// </summary>
    List<GameObject> article;

    /// <summary>
    /// 道具击中地面预设
    /// </summary>
    List<GameObject> articleHitGroundObj;

    /// <summary>
    /// 道具击中地面
    /// </summary>
    List<GameObject> articleHitGround;

    /// <summary>
    /// 道具击中小孩预设
    /// </summary>
    List<GameObject> articleThrowBkObj;

    /// <summary>
    /// 道具击中小孩
    /// </summary>
    List<GameObject> articleThrowBk;

    /// <summary>
    /// 判定道具是否移动
    /// </summary>
    private bool moveFlag = false;

    /// <summary>
    /// 目前道具的运动方式
    /// </summary>
    private MotionType currentMotion = MotionType.MotionType_Middle;

    /// <summary>
    /// 投掷出去的道具运动范围
    /// </summary>
    private float motionDelta = 2;

    /// <summary>
    /// 道具运动速度
    /// </summary>
    private float speed;

    /// <summary>
    /// 道具正常运动速度
    /// </summary>
    private float normalSpeed = 0.05f;

    /// <summary>
    /// 道具开始运动速度
    /// </summary>
    private float startSpeed;

    /// <summary>
    /// 当前游戏阶段
    /// </summary>
    private int stage;

    /// <summary>
    /// 判定是否扔道具
    /// </summary>
    private bool hasThrow;

    /// <summary>
    /// 投掷时间
    /// </summary>
    private float throwTime = 0.5f;

    /// <summary>
    /// 预设攻击部位
    /// </summary>
    private BodyParts bodyPartsToAttack;

    /// <summary>
    /// 连续击中次数
    /// </summary>
    private int hitPlayerNum;

    /// <summary>
    /// 连续不中次数
    /// </summary>
    private int notHitPlayerNum;

    /// <summary>
    /// 是否击中
    /// </summary>
    private bool hitPlayer;

    /// <summary>
    /// 每个部位被砸中得金币数
    /// </summary>
    int[,] got_money = new int[,]
    {
        {18, 15, 14, 14, 13, 13},
        {16, 13, 12, 12, 11, 11},
        {13, 10, 9, 9, 8, 8},
        {12, 9, 8, 8, 7, 7},
        {11, 8, 7, 7, 6, 6},
        {9, 6, 5, 5, 4, 4}
    };

    /// <summary>
    /// 每个部位被砸中的概率
    /// </summary>
    int[,] hit_ratio;

    /// <summary>
    /// 刚被扔出去的道具的类型
    /// </summary>
    ArticleType lastThrowedArticle;

    /// <summary>
    /// 道具是否反弹回去
    /// </summary>
    private bool articleIsBack;

    /// <summary>
    /// 扔在地板上道具的位置偏移值
    /// </summary>
    private List<Vector3> addPos = new List<Vector3>()
    {
        new Vector3(0, 1.8f, 1.8f),
        new Vector3(0, 0.8f, 1.8f),
        new Vector3(-0.2f, 0.9f, 1.8f),
        new Vector3(0.2f, 0.9f, 1.8f),
        new Vector3(-0.2f, 0.6f, 1.8f),
        new Vector3(0.2f, 0.6f, 1.8f)
    };

    /// <summary>
    /// Landings per item type, so only a type's latest landing parks its ground copy.
    /// </summary>
    private int[] groundLandings = new int[6];

    /// <summary>
    /// 场景内玩家对象
    /// </summary>
    private GameObject playerObj;

    /// <summary>
    /// 扔出道具后玩家原地停留的对象/优化玩家躲避体验
    /// </summary>
    private GameObject playerFirstObj;

    /// <summary>
    /// 静止速度
    /// </summary>
    private float staticVel = 10.0f;

    /// <summary>
    /// 速度角度
    /// </summary>
    private float VelAngle;


    /// <summary>
    /// 每次投掷连续命中数
    /// </summary>
    private int lastHit;

    /// <summary>
    /// 能否投掷
    /// </summary>
    private bool canThrow;

    /// <summary>
    /// canThrow starts false, so NotHitPlayer launches nothing until this is called with true or a
    /// previous throw has resolved as a hit or a miss.
    /// </summary>
    public bool GetCanThrow()
    {
        return canThrow;
    }

    public void SetCanThrow(bool bValue)
    {
        canThrow = bValue;
    }


	public void SetHasThrow(bool var){
		hasThrow = var;
	}

    /// <summary>
    /// 设置不中次数
    /// </summary>
    /// <param name="num"></param>
    public void SetNotHitNum(int num)
    {
        notHitPlayerNum = num;
    }

    public int GetNotHitNum()
    {
        return notHitPlayerNum;
    }

    /// <summary>
    /// 设置连续击中次数
    /// </summary>
    /// <param name="num"></param>
	public void SetHitNum(int num){
		hitPlayerNum = num;
	}

	/// <summary>
    /// 获取连续击中次数
	/// </summary>
	/// <returns></returns>
	public int GetHitNum(){
		return hitPlayerNum;
	}

	/// <summary>
    /// 设置道具类型
	/// </summary>
	/// <param name="type"></param>
	public void SetArticleType(ArticleType type){
		articleType = type;
	}

	/// <summary>
    /// 获取道具类型
	/// </summary>
	/// <returns></returns>
	public ArticleType GetArticleType(){
		return articleType;
	}

	/// <summary>
	/// 设置攻击部位
	/// </summary>
	/// <param name="part"></param>
	public void SetBodyParts(BodyParts part){
		bodyPartsToAttack = part;
	}

    /// <summary>
    /// 设置运动状态
    /// </summary>
    /// <param name="var"></param>
	public void SetMoveFlag(bool var){
		moveFlag = var;
	}

	// Use this for initialization
	void Start () {
        // Egg is the starting item; NotHitPlayer checks its count but never decreases it.
        lastThrowedArticle = ArticleType.ArticleType_Egg;
	    pressKeyToPlayAnim = GameObject.FindWithTag("MainCamera").GetComponent<PressKeyToPlayAnim>();

        hit_ratio = new int[6,6];
        for (int i = 0; i <= 5; i++)
        {
            for (int j = 0; j <= 5; j++)
            {
                hit_ratio[i, j] = (20 - got_money[i, j]) * 5;
                hit_ratio[i, j] = 100;
            }
        }

        SetArticleType(ArticleType.ArticleType_Egg);
        
        playerObj = GameObject.FindWithTag("Player");
        playerFirstObj = GameObject.FindWithTag("PlayerRunFirst");
        // Must run after the lookups above and before any throw, because every launch and outcome
        // method indexes the lists it fills.
        initWithArticle();
    }
	
	// Update is called once per frame
	void Update () {

        // Keypad 1 to 6 choose the part used by Dodge; Back cannot be chosen, and on a frame only
        // the first matching key in this order counts.
        if (Input.anyKeyDown)
        {
            if (Input.GetKeyDown(KeyCode.Keypad1))
            {
                SetBodyParts(BodyParts.BodyParts_Head);
            }
            else if (Input.GetKeyDown(KeyCode.Keypad2))
            {
                SetBodyParts(BodyParts.BodyParts_Ass);
            }
            else if (Input.GetKeyDown(KeyCode.Keypad3))
            {
                SetBodyParts(BodyParts.BodyParts_lHand);
            }
            else if (Input.GetKeyDown(KeyCode.Keypad4))
            {
                SetBodyParts(BodyParts.BodyParts_rHand);
            }
            else if (Input.GetKeyDown(KeyCode.Keypad5))
            {
                SetBodyParts(BodyParts.BodyParts_lFoot);
            }
            else if (Input.GetKeyDown(KeyCode.Keypad6))
            {
                SetBodyParts(BodyParts.BodyParts_rFoot);
            }
        }
    }


    /// <summary>
    /// 向瞄准位置投掷道具
    /// </summary>
    public void NotHitPlayer()
    {
        // Blocks a new launch until the previous item has resolved through HitPlayer or NotHit.
        if (!canThrow)
        {
            return;
        }
        GameObject mainCamera = GameObject.FindWithTag("MainCamera");
        GUIManager guiManager = mainCamera.GetComponent<GUIManager>();
        //道具不足
        if (guiManager.GetArticleNum(articleType) <= 0)
        {
            GameObject.Find("Audio").GetComponent<SoundManager>().PlayingSound("NoArticle", 1);
            return;
        }
        //更新道具信息
        if (articleType != ArticleType.ArticleType_Egg)
        {
            // Eggs pass the count check above but are never decremented.
            guiManager.DecreaseArticleNum(articleType);
        }

        canThrow = false;
        Vector3 startPos = Vector3.zero;
        Vector3 endPos = Vector3.zero;
        
        //设置道具飞行速度轴向力
        float delta = 20;
        float angle = 0;
        // Aim height is clamped to the middle 60 percent of the screen and mapped linearly to a
        // launch angle of 0 to 60 degrees.
        float maxY = Screen.height * 0.8f;
        float minY = Screen.height * 0.2f;
        float maxAngle = 60 * Mathf.Deg2Rad;

        #region 计算力
        float z = 0;
        float y = 0;
        // While an item is flying back, lastThrowedArticle keeps naming it, so ThrowBack and
        // ArticleHitScreen keep moving and parking the right copy.
        if (!articleIsBack)
        {
            lastThrowedArticle = articleType;
        }
        #endregion

        GameObject.Find("Audio").GetComponent<SoundManager>().PlayingSound("za", 0.3f);
        //设置道具初始位置
        article[(int) articleType].GetComponent<ArticalTouchGround>().flag = false;
        // Disarmed on the line above so the jump to the launch point cannot count as a contact.
        article[(int) articleType].transform.position = GameObject.Find("MainCamera/Line").transform.position;
        
        Vector3 touchPos = GameObject.Find("AimingDevice").GetComponent<RayTest>().GetLastTouchPos();
        // In about half of throws the child plays a dodge 0.15 seconds later, toward the part set
        // by the keypad.
        int random = Random.Range(0, 100);
        if (random < 50)
        {
            StartCoroutine(Dodge(0.15f, articleType));
        }

        startPos = GameObject.Find("MainCamera/Line").transform.position;

        Ray ray = Camera.main.ScreenPointToRay(touchPos);
        RaycastHit hitInfo;
        // If the ray hits nothing, endPos stays at the world origin and the throw heads toward it
        // horizontally.
        if (Physics.Raycast(ray, out hitInfo))
        {
            endPos = hitInfo.point;
        }

        if (touchPos.y > maxY)
        {
            touchPos.y = maxY;
        }
        else if (touchPos.y < minY)
        {
            touchPos.y = minY;
        }

        // Example: screen height 1000 and touch y 500 give (500-200)/600*60 = 30 degrees, so z =
        // 20*cos30 ≈ 17.3 horizontal and y = 20*sin30 = 10 upward.
        angle = (touchPos.y - minY) / (maxY - minY) * maxAngle;
        z = delta * Mathf.Cos(angle);
        y = delta * Mathf.Sin(angle);

        // Only the horizontal direction comes from the hit point; the vertical speed comes from
        // the angle instead.
        Vector2 boltDir = new Vector2(endPos.x, endPos.z) - new Vector2(startPos.x, startPos.z);
        boltDir.Normalize();
        
        //设置道具飞行速度
        article[(int) articleType].GetComponent<ArticalTouchGround>().SetFlag(true);
        article[(int) articleType].rigidbody.useGravity = true;
        // The horizontal speed z is split along the normalized XZ direction, so the launch speed
        // is 20 whenever that direction is non-zero.
        article[(int) articleType].rigidbody.velocity = new Vector3(z * boltDir.x, y, z * boltDir.y);

        //加一个碰撞检测
        StartCoroutine(WaitToCheckTouchGround(0.1f, articleType));
    }

	/// <summary>
	///  投掷失败,道具不会落在固定地点,而是向用户投掷 
	/// </summary>
    public void NotHitPlayer1()
    {
        // Launches the current item from 1 unit above the PlayerRunFirst object, pushed along the
        // camera's forward axis, toward a point 1.5 above the player's origin.
        GameObject.Find("Audio").GetComponent<SoundManager>().PlayingSound("za", 0.3f);
        //目的地
        Vector3 targetPos = playerFirstObj.transform.position;
        targetPos.y+=1;
        targetPos += GameObject.FindWithTag("MainCamera").transform.TransformDirection(new Vector3(0, 0, 1f/Mathf.Cos(0.26179168f)));

        Vector3 end = playerObj.transform.position;
        end.y += 1.5f;
        int randY = Random.Range(0, 8);
        // randY is 0 to 7, moving the target that many units along the player's forward axis.
        end += playerObj.transform.TransformDirection(Vector3.forward*randY);

        article[(int) articleType].transform.position = targetPos;
        // Facing the player makes local +z point toward it, so the local velocity below is forward
        // and up relative to that facing.
        article[(int) articleType].transform.LookAt(playerObj.transform);

        //横向速度/飞行路程/飞行时间=速度
        float xyLength = Vector3.Distance(targetPos, end);
        float allTime = throwTime + 0.1f;
        // With throwTime 0.5 the flight time is 0.6, so a 3-unit distance gives xVel 5; the upward
        // part is 0/0.6 + 10*0.6 = 6.
        float xVel = xyLength/allTime;

        //纵向为零
        float y = 0;
        float z = y/allTime + 10*allTime;

        article[(int)articleType].rigidbody.useGravity = true;
        article[(int)articleType].rigidbody.velocity = article[(int)articleType].transform.TransformDirection(new Vector3(0, z, xVel));

        // Sets this type's contact gate after 0.01 seconds.
        StartCoroutine(WaitToCheckTouchGround(0.01f, articleType));
    }



	//初始化道具
    public void initWithArticle()
    {
        // Each type gets three copies in parallel lists indexed by ArticleType: the flying item,
        // the thrown-back item and the on-ground item, all spawned at the origin.
        articleObj = new List<GameObject>();
        article = new List<GameObject>();

        articleThrowBkObj = new List<GameObject>();
        articleThrowBk = new List<GameObject>();

        articleHitGroundObj = new List<GameObject>();
        articleHitGround = new List<GameObject>();

        //按下道具类型生成道具
        for (int i = 0; i < Article_Name.Count; ++i)
        {
            // Prefab names come from Article_Name, so its order must follow ArticleType.
            articleObj.Add(Resources.Load("Prefabs/" + Article_Name[i]) as GameObject);
            //扔出去的道具
            article.Add(Instantiate(articleObj[i], Vector3.zero, Quaternion.identity) as GameObject);

            //道具击中玩家反弹的道具
            articleThrowBkObj.Add(Resources.Load("Prefabs/" + Article_Name[i]) as GameObject);
            articleThrowBk.Add(Instantiate(articleThrowBkObj[i], Vector3.zero, Quaternion.identity) as GameObject);

            //道具击中地面的道具
            articleHitGroundObj.Add(Resources.Load("Prefabs/" + Article_Name[i] + "OnGround") as GameObject);
            articleHitGround.Add(Instantiate(articleHitGroundObj[i], Vector3.zero, Quaternion.identity) as GameObject);
        }
    }

    /// <summary>
    /// 销毁创建的对象
    /// </summary>
    void OnDestroy()
    {
        for (int i = 0; i < Article_Name.Count; ++i)
        {
            // Only the spawned instances are destroyed; the prefab references are left as they
            // are.
            Destroy(article[i]);
            Destroy(articleThrowBk[i]);
            Destroy(articleHitGround[i]);
        }
    }

    /// <summary>
    /// 曲线运动
    /// </summary>
    /// <param name="paths"></param>
    /// <param name="time"></param>
    /// <param name="speed"></param>
    public void CurvilinearMotion(Transform[] paths, float time, float speed)
    {
        // The current item is moved to the first path point, then iTween carries it along the
        // whole path with linear easing over 2 seconds, turning it to face along the path.
        article[(int) articleType].transform.position = paths[0].position;

        Hashtable table = new Hashtable();
        table.Add("path", paths);
        table.Add("easeType", iTween.EaseType.linear);
        table.Add("time", 2f);
        table.Add("movetopath", true);
        table.Add("orienttopath", true);
        iTween.MoveTo(article[(int) articleType], table);
    }

    void OnDrawGizmos()
    {
    }
    
    /// <summary>
    /// 显示掉落在地上的道具
    /// </summary>
    /// <param name="type"></param>
    /// <param name="pos"></param>
    public void ShowArticalOnGround(ArticleType type, Vector3 pos)
    {
    
        // A ground landing always counts as a miss, even when the item is then not shown because
        // the player is moving.
        NotHit();
        
        //判定玩家已经进入走动模式的话,不会掉落在地上
        if (moveFlag)
        {
            return;
        }
        articleHitGround[(int)type].transform.position = pos;
        // Parks the flying copy at the origin until the next launch.
        article[(int)type].transform.position = Vector3.zero;

        if (type == ArticleType.ArticleType_Pillow)
        {
            // A pillow's ground copy is held still in place; HitPlayer turns its gravity back on
            // when a pillow hits the child.
            articleHitGround[(int)type].rigidbody.velocity = Vector3.zero;
            articleHitGround[(int)type].rigidbody.useGravity = false;
        }
        // 30 s after this type's latest landing, the coroutine parks its ground copy.
        StartCoroutine(OnGroundEnded(30, (int)type));
    }

    /// <summary>
    /// 检测道具落在地上
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    IEnumerator OnGroundEnded(float time, int tag)
    {
        // Each landing of a type takes a new ticket, and after the wait only the coroutine holding
        // the latest ticket parks the ground copy. Example: landings at 0 s and 10 s take tickets
        // 1 and 2, so at 30 s the first does nothing and at 40 s the second parks it.
        int landing = ++groundLandings[tag];
        float t = 0;
        // The wait adds scaled frame time, so it does not advance while the time scale is zero.
        while (t < time)
        {
            t += Time.deltaTime;
            yield return 0;
        }
        if (landing == groundLandings[tag])
        {
            articleHitGround[tag].transform.position = Vector3.zero;
        }
        StopCoroutine("OnGroundEnded");
    }

    /// <summary>
    /// 道具发射时,有一个缓冲时间
    /// </summary>
    /// <param name="time"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    IEnumerator WaitToCheckTouchGround(float time, ArticleType type)
    {
        float t = 0;
        while (t < time)
        {
            t += Time.deltaTime;
            yield return 0;
        }
        // Sets the contact gate of this type's flying copy once the delay has passed, whatever it
        // was set to in between.
        article[(int) type].GetComponent<ArticalTouchGround>().flag = true;
        StopCoroutine("WaitToCheckTouchGround");
    }


    /// <summary>
    /// 道具砸到人事件
    /// </summary>
    /// <param name="part">Part.</param>
    public void HitPlayer(BodyParts part, ArticleType type)
    {
        GUIManager guiManager = GameObject.FindWithTag("MainCamera").GetComponent<GUIManager>();
        SoundManager soundManager = GameObject.Find("Audio").GetComponent<SoundManager>();
        // Non-hand parts keep 2 and always count as hits; a hand rolls 0 to 2, and a 1, one chance
        // in three, sends the item back instead of scoring.
        int hitRatio = 2;
        if (part == BodyParts.BodyParts_rHand || part == BodyParts.BodyParts_lHand)
        {
            hitRatio = Random.Range(0, 3);
        }
        
        if (hitRatio != 1)
        {
            // Range(1, 4) gives 1 to 3, so two in three play the first sound; otherwise Range(1,
            // 3) picks one of the two numbered sounds.
            int ranNum = Random.Range(1, 4);
            if (ranNum < 3)
            {
                soundManager.PlayingSound("hemadaxiaojianzazhong", 1f);
            }
            else
            {
                int ranNum2 = Random.Range(1, 3);
                soundManager.PlayingSound("beizazhong" + ranNum2.ToString(), 1f);
            }
            if (type==ArticleType.ArticleType_Pillow)
            {
                // A pillow's ground copy takes over at the flying copy's spot and falls under
                // gravity, which ShowArticalOnGround had turned off.
                articleHitGround[(int) type].transform.position = article[(int) type].transform.position;
                articleHitGround[(int) type].rigidbody.useGravity = true;
            }
            // Every flying copy is parked, not just this type's.
            for (int i = 0; i < Article_Name.Count; ++i)
            {
                article[i].transform.position = Vector3.zero;
            }

            canThrow = true;
            #region 分数增益
            // Consecutive hits grow hitPlayerNum; a hit after a miss restarts it at 1, and any hit
            // clears the miss streak.
            if (lastHit == 1)
            {
                hitPlayerNum ++;
            }
            else
            {
                hitPlayerNum = 1;
            }
            lastHit = 1;
            notHitPlayerNum = 0;
            #endregion
            //砸中人播放特效
            pressKeyToPlayAnim.ZaZhong(part, type);

            // got_money has six rows and Back is value 6, so back hits score and animate as head
            // hits, which also lets them trigger the dizzy effect below.
            if (part == BodyParts.BodyParts_Back)
            {
                part = BodyParts.BodyParts_Head;
            }

            //根据部位判定kou分
            guiManager.AddMoney(got_money[(int) part, (int)type]);
            // The coins added on the line above are got_money[part, type], e.g. Ass with Cake
            // gives 12 and Head with Tomato gives 14.
            guiManager.AddHitNum();

            pressKeyToPlayAnim.PlayHitAnim(part);
            // Two hits in a row play the angry animation and reset the streak, so the next trigger
            // needs two more hits.
            if (hitPlayerNum >= 2)
            {
                hitPlayerNum = 0;
                //小孩被打得很疼
                pressKeyToPlayAnim.PlayAngryAnim(BodyParts.BodyParts_Head);

                //显示眩晕卡通图形
                Vector3 dizzyPos = playerObj.transform.position + new Vector3(0, 1.6f, 0);
                // The dizzy effect and its sound play only when the final part is Head, which
                // includes remapped back hits.
                if (part == BodyParts.BodyParts_Head)
                {
                    //眩晕特效
                    Instantiate(dizzyEffect, dizzyPos, Quaternion.identity);
                    soundManager.PlayingSound("maoxingxing");
                }
            }
        }
        else
        {
            //道具弹回去
            NotHit();
            // The miss is counted at once; the throw back follows 0.9 seconds later in
            // WaitToThrowBack.
            pressKeyToPlayAnim.PlayThrowBkAnimation();
            StartCoroutine(WaitToThrowBack(0.9f, type));
        }
    }

    IEnumerator WaitToThrowBack(float time, ArticleType type)
    {
        float t = 0;
        while (t < time)
        {
            t += Time.deltaTime;
            yield return 0;
        }
        // The item that hit is thrown back, even if another was thrown while the child wound up.
        lastThrowedArticle = type;
        // The item starts 0.6 to the player's left and 1.4 above its origin, measured along the
        // player's own axes.
        ThrowBack(playerObj.transform.position + playerObj.transform.TransformDirection(new Vector3(-0.6f, 1.4f, 0)));
    }


    IEnumerator Dodge(float time, ArticleType type)
    {
        float t = 0;
        while (t<time)
        {
            t += Time.deltaTime;
            yield return 0;
        }
        pressKeyToPlayAnim.PlayDodgeAnim(bodyPartsToAttack);
        StopCoroutine("Dodge");
    }


    /// <summary>
    /// 将道具扔回主摄像机
    /// </summary>
    /// <param name="startPos"></param>
    public void ThrowBack(Vector3 startPos)
    {
        SoundManager soundManager = GameObject.Find("Audio").GetComponent<SoundManager>();
        soundManager.PlayingSound("zahuilai1", 1f);
        soundManager.PlayingSound("zahuilai", 1f);

        // articleIsBack stops NotHitPlayer from changing lastThrowedArticle until ArticleHitScreen
        // clears it.
        articleIsBack = true;

        GameObject mainCamera = GameObject.FindWithTag("MainCamera");
        //道具在小孩手
        articleThrowBk[(int)lastThrowedArticle].transform.position = startPos;

        //道具目标位置
        Vector3 end = mainCamera.transform.position;
        // Facing the camera makes local +z point at it, and the velocity below uses the same
        // 0.6-second math as NotHitPlayer1, e.g. 6 units away gives xVel 10 and 6 upward.
        articleThrowBk[(int)lastThrowedArticle].transform.LookAt(mainCamera.transform);
        //横向速度/飞行路程/飞行时间=速度
        float xyLength = Vector3.Distance(startPos, end);
        float allTime = throwTime + 0.1f;
        float xVel = xyLength / allTime;

        //纵向为零
        float y = 0;
        float z = y/allTime + 10*allTime;

        articleThrowBk[(int)lastThrowedArticle].rigidbody.useGravity = true;
        articleThrowBk[(int)lastThrowedArticle].rigidbody.velocity = articleThrowBk[(int)lastThrowedArticle].transform.TransformDirection(new Vector3(0, z, xVel));

        // After 0.5 seconds the screen-hit effect runs, with no check of where the item actually
        // is.
        StartCoroutine(ArticleHitScreen(0.5f));
    }

    /// <summary>
    /// 击中屏幕检测
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    IEnumerator ArticleHitScreen(float time)
    {
        float t = 0;
        while (t < time)
        {
            t += Time.deltaTime;
            yield return 0;
        }
        // Parks the thrown-back copy and lets NotHitPlayer record a new lastThrowedArticle.
        articleThrowBk[(int)lastThrowedArticle].transform.position = Vector3.zero;
        articleIsBack = false;

        //玻璃裂开图片显示
        if (lastThrowedArticle != ArticleType.ArticleType_Pillow)
        {
            // Pillows skip this; other types splash at a camera child named after the item plus
            // OnGround, and that child's ArticleOnScreen shows its mesh for one second.
            CreateParticle(GameObject.Find("MainCamera/" + Article_Name[(int) lastThrowedArticle] + "OnGround").transform.position,
                lastThrowedArticle);
            GameObject.Find("MainCamera/" + Article_Name[(int)lastThrowedArticle] + "OnGround")
                .GetComponent<ArticleOnScreen>().Show();
        }
        StopCoroutine("ArticleHitScreen");
    }


    /// <summary>
    /// 道具没砸到
    /// </summary>
    private void NotHit()
    {
        // Re-arms throwing, since a miss ends the current throw.
        canThrow = true;
        //连续没砸中,小孩高兴地跳起来
        #region 分数增益
        if (lastHit == 0)
        {
            // Consecutive misses grow notHitPlayerNum; a miss after a hit restarts it at 1 and
            // clears the hit streak.
            notHitPlayerNum++;
        }
        else
        {
            notHitPlayerNum = 1;
        }
        lastHit = 0;
        hitPlayerNum = 0;
        #endregion
        // The third miss in a row plays the happy animation and resets the count, so a fourth miss
        // starts again at 1.
        if (notHitPlayerNum >= 3)
        {
            notHitPlayerNum = 0;
            pressKeyToPlayAnim.PlayHappyAnim(BodyParts.BodyParts_Head);
        }

    }

    /// <summary>
    /// 道具落在地面或者击中墙壁产生的粒子效果
    /// </summary>
    private void CreateParticle(Vector3 pos, ArticleType type)
    {
        // Egg, Pillow and any unmatched type use the default resource name; the effect is spawned
        // at pos and is not kept.
        string str = "jidanEffect";
        if (type == ArticleType.ArticleType_Tomato)
        {
            str = "fanqieEffect";
        }
        else if (type == ArticleType.ArticleType_Excrement)
        {
            str = "niufenEffect";
        }
        else if (type == ArticleType.ArticleType_Mud)
        {
            str = "nibaEffect";
        }
        else if (type == ArticleType.ArticleType_Cake)
        {
            str = "dangaoEffect";
        }
        Object effect = Resources.Load("Effect/" + str);
        Instantiate(effect, pos, Quaternion.identity);
    }


    /// <summary>
    /// 保存数据
    /// </summary>
    public void SaveData()
    {
        int scoreHit = GameObject.FindWithTag("MainCamera").GetComponent<GUIManager>().GetHitNum();
        // A game counts as won with 30 or more hits, e.g. 29 stores 0 and 30 stores 1.
        PlayerPrefs.SetInt("WinOrNot", ((scoreHit < 30) ? (0) : (1)));

        int scoreLastGet = GameObject.FindWithTag("MainCamera").GetComponent<GUIManager>().GetScore();
        PlayerPrefs.SetInt("ScoreLastGet", scoreLastGet);
        // BestScore reads as 0 when never saved and is overwritten only by a strictly higher
        // score.
        if (PlayerPrefs.GetInt("BestScore", 0) < scoreLastGet)
        {
            PlayerPrefs.SetInt("BestScore", scoreLastGet);
        }
    }
}
