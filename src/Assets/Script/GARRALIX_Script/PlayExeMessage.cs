/*
 * Runs one race. Start measures the closed waypoint loop, spawns AI racers from a template and
 * fills the nitrogen tank, and a once-a-second invoke counts down. After the countdown, Update
 * moves each racer by speed along one shared distance, counts coins and stunts, ranks the player,
 * fires guide steps and ends the race by laps or knockout. Place turns distance plus a lateral
 * offset into a world pose. The UI buttons call the public methods, which set flags DrivePlayer
 * reads or switch menus through MenuRootController.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 比赛逻辑：倒计时，赛车沿路点行驶，名次、圈数与结果；比赛界面按钮的操作；重来、下一关与返回菜单
/// </summary>
public class PlayExeMessage : MonoBehaviour
{
    /// <summary>
    /// Awake sets this, so it refers to the race object of the loaded level.
    /// </summary>
    public static PlayExeMessage instance;

    // 赛道路点（闭合一圈）
    public GameObject[] waypoints;
    public MotorInput player;
    // AI赛车模板（不激活）
    public MotorInput aiMotor;
    public GameObject missile;
    public GameObject[] cameras;
    public string menuScene = "Menu";

    // 发动机值换算成速度
    public float speedRate = 1 / 3f;
    /// <summary>
    /// An AI racer's speed is this plus 3 per AI level.
    /// </summary>
    public float aiBaseSpeed = 24f;
    public float brakeRate = 0.3f;
    // 灵敏度为1时的转向速度
    public float turnSpeed = 16f;
    public float roadHalfWidth = 6f;
    /// <summary>
    /// This is spent per second of boosting, so a full tank of 100 lasts 5 seconds.
    /// </summary>
    public float nitrogenUse = 20f;
    /// <summary>
    /// The reach is measured as a gap in track distance, not world distance. obstacleReach, by
    /// contrast, is a world distance.
    /// </summary>
    public float weaponReach = 20f;
    public float obstacleReach = 3f;
    // 桶滚与螺旋路段的终点路点：骑过一次算一次特技
    public int rollerWaypoint;
    public int spiralWaypoint;
    // 教程关卡：各步提示出现的路点，按 guideSteps 的顺序
    public int[] guideWaypoints;

    static readonly GuideType[] guideSteps =
    {
        GuideType.START, GuideType.TURN_LEFT, GuideType.PRESS_NITRO, GuideType.PRESS_BRAKE, GuideType.TURN_RIGHT,
        GuideType.ATTACK, GuideType.SHOOT_MISSILE, GuideType.JUMP, GuideType.FINISH
    };

    /// <summary>
    /// Index 0 is always the player; the AI racers follow.
    /// </summary>
    private MotorInput[] racers;
    /// <summary>
    /// legs[i] is the length from waypoint i to the next one, and the last leg closes the loop back
    /// to waypoint 0.
    /// </summary>
    private float[] legs;
    private float lapLength;
    private bool isBraking;
    private bool isSpeeding;
    private bool isOver;
    private bool isWarned;
    private float sprintTime;
    private float weaponTime;
    private int cameraIndex;
    /// <summary>
    /// This is the index in guideSteps of the next hint to show.
    /// </summary>
    private int guideStep;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        LevelData level = GameData.selectedLevel;
        legs = new float[waypoints.Length];
        lapLength = 0;
        for (int i = 0; i < waypoints.Length; i++)
        {
            legs[i] = Vector3.Distance(waypoints[i].transform.position, waypoints[(i + 1) % waypoints.Length].transform.position);
            lapLength += legs[i];
        }
        racers = new MotorInput[level.GetPlayerCount()];
        racers[0] = player;
        for (int i = 1; i < racers.Length; i++)
        {
            racers[i] = ((GameObject)Instantiate(aiMotor.gameObject)).GetComponent<MotorInput>();
            racers[i].gameObject.SetActive(true);
            // The AI level comes from level.aiInfos when an entry exists and is not null,
            // otherwise it is i plus the season. For example, in season 1 with no aiInfos, racer 2
            // gets level 3, so 24 + 9 = 33.
            int aiLevel = i - 1 < level.aiInfos.Length && level.aiInfos[i - 1] != null ? level.aiInfos[i - 1].aiLevel : i + level.seasonIndex;
            racers[i].speed = aiBaseSpeed + aiLevel * 3;
            // The AI racers are staggered toward the start line. With 4 racers they start at
            // distances 12, 8 and 4.
            racers[i].distance = (racers.Length - i) * 4;
        }
        foreach (MotorInput racer in racers)
        {
            Place(racer);
        }
        // The reserve prop doubles both the fill and the cap. For example, 60 with reserve gives
        // 120, below the cap of 200.
        level.CurrentNitrogenCount = Mathf.Clamp(GameData.selectedProp.nitrogenValue * (GameData.selectedProp.isReserve ? 2 : 1), 0, NitrogenCapacity());
        // 加载界面先看到本关场景已加载（关闭车库镜头，教程关卡显示引导板），再显示倒计时
        Invoke("ShowCountDown", 0f);
        // The first tick comes one second in, so the countdown menu is up before the count begins.
        InvokeRepeating("CountDown", 1f, 1f);
    }

    void ShowCountDown()
    {
        MenuRootController.instance.ShowMenu(MenuType.COUNT_DOWN);
    }

    void CountDown()
    {
        GameData.selectedLevel.CountDownTime--;
        if (GameData.selectedLevel.CountDownTime <= 0)
        {
            // The countdown stops repeating at zero, and the start sprint begins only then.
            CancelInvoke("CountDown");
            if (GameData.selectedProp.isStartSprint)
            {
                sprintTime = GameData.selectedProp.startSprintTime;
                SoundManager.instance.PlayStartSprintVoices();
            }
        }
    }

    void Update()
    {
        LevelData level = GameData.selectedLevel;
        float dt = Time.deltaTime;
        // Nothing moves while counting down, after the race is over, or while paused, because
        // timeScale 0 gives dt 0.
        if (level.CountDownTime > 0 || isOver || dt <= 0)
        {
            return;
        }
        level.CurrentTime += dt;
        DrivePlayer(dt);
        // Waypoints are counted before and after moving, so a frame yields at most one coin even
        // if it crosses several waypoints.
        int passed = PassedWaypoints();
        foreach (MotorInput racer in racers)
        {
            if (racer.isOut)
            {
                continue;
            }
            if (racer.fsm.crashLeft > 0)
            {
                // A knock is counted only while crashLeft has not yet been lowered below
                // crashTime, so each crash counts once.
                if (racer != player && racer.fsm.crashLeft >= MotorFSM.crashTime)
                {
                    level.KnockedCount++;
                    SoundManager.instance.PlayKnockedVoices();
                }
                racer.fsm.crashLeft -= dt;
                continue;
            }
            racer.distance += racer.speed * dt;
            Place(racer);
        }
        // 每经过一个路点吃到一枚金币
        int reached = PassedWaypoints();
        if (reached > passed)
        {
            level.GetCoinCount++;
            SoundManager.instance.PlayEatGold();
            // The waypoint index is taken within the lap. For example, with 10 waypoints, reached
            // 13 means waypoint 3.
            int waypoint = reached % waypoints.Length;
            if (waypoint == rollerWaypoint)
            {
                level.RollerCount++;
            }
            if (waypoint == spiralWaypoint)
            {
                level.SpiralCount++;
            }
        }
        // Steps fire in order, at most one per frame.
        if (GameData.isInGuideScene && guideStep < guideSteps.Length && reached >= guideWaypoints[guideStep])
        {
            ShowGuideStep();
        }
        HitObstacles();
        // Rank is 1 plus the AI racers still in and strictly ahead, so ties favour the player.
        level.CurrentRank = 1;
        foreach (MotorInput racer in racers)
        {
            if (racer != player && !racer.isOut && racer.distance > player.distance)
            {
                level.CurrentRank++;
            }
        }
        // For example, a lap of 500 and a distance of 1200 give 1 + 2 = 3, clamped to lapCount.
        level.CurrentLap = Mathf.Clamp(1 + (int)(player.distance / lapLength), 1, level.lapCount);
        weaponTime -= dt;
        // UseWeapon sets weaponTime to 1, so auto-attack fires at most once a second.
        if (GameData.isAutoAttack && weaponTime <= 0 && Nearest(weaponReach) != null)
        {
            UseWeapon();
        }
        // Knockout races never end by distance; only eliminations end them.
        if (level.levelType == LevelType.Knockout)
        {
            UpdateKnockout(dt);
        }
        else if (player.distance >= level.lapCount * lapLength)
        {
            Finish(level.CurrentRank);
        }
    }

    void DrivePlayer(float dt)
    {
        LevelData level = GameData.selectedLevel;
        float speed = GameData.selectedMotor.CurrentEngineValue * speedRate;
        // A start or revival sprint overrides braking-free speed without spending the tank.
        // Pressed nitrogen works only while the tank is above 0.
        if (sprintTime > 0)
        {
            sprintTime -= dt;
            speed = GameData.selectedMotor.CurrentNitrogenValue * speedRate;
        }
        else if (isSpeeding && level.CurrentNitrogenCount > 0)
        {
            speed = GameData.selectedMotor.CurrentNitrogenValue * speedRate;
            level.CurrentNitrogenCount = Mathf.Max(0, level.CurrentNitrogenCount - nitrogenUse * dt);
        }
        if (GameData.selectedProp.isAutoNitrogen)
        {
            // Auto-nitrogen refills 1 unit per second up to capacity.
            level.CurrentNitrogenCount = Mathf.Min(NitrogenCapacity(), level.CurrentNitrogenCount + dt);
        }
        if (isBraking)
        {
            speed *= brakeRate;
        }
        player.speed = speed;
        // The display shows 0 while crashed, even though speed is still stored.
        level.CurrentSpeed = player.fsm.crashLeft > 0 ? 0 : (int)(speed * 3.6f);
        float turn = turnSpeed * GameData.sensitivityValue * dt;
        // In tilt mode the x tilt steers. The turn buttons below still apply in either mode.
        if (!GameData.isButtonMode)
        {
            // 重力模式：按手机的倾斜转向
            player.lateral = Mathf.Clamp(player.lateral + Input.acceleration.x * turn, -roadHalfWidth, roadHalfWidth);
        }
        if (GameData.isTurnLeft)
        {
            player.lateral = Mathf.Max(-roadHalfWidth, player.lateral - turn);
        }
        if (GameData.isTurnRight)
        {
            player.lateral = Mathf.Min(roadHalfWidth, player.lateral + turn);
        }
    }

    // 教程关卡：显示下一步的提示，比赛暂停到提示关闭；发射导弹一步先开放导弹，结束一步之后不再比赛
    void ShowGuideStep()
    {
        // The index advances before the hint shows, so each step is shown once.
        GuideType step = guideSteps[guideStep++];
        if (step == GuideType.SHOOT_MISSILE)
        {
            GameData.useMissileEnable = true;
        }
        // Reaching FINISH stops Update for good, and timeScale 0 halts the race until the hint
        // closes.
        isOver = step == GuideType.FINISH;
        GuideExeMessage.instance.ShowGuide(step);
        Time.timeScale = 0f;
    }

    // 玩家起跑后经过的路点数
    int PassedWaypoints()
    {
        // The count is the total since the start, spread evenly per waypoint whatever the leg
        // lengths. For example, a lap of 1000 with 10 waypoints and a distance of 2350 gives 23.
        return (int)(player.distance / lapLength * waypoints.Length);
    }

    // 氮气罐容量：储量翻倍道具使其加倍
    float NitrogenCapacity()
    {
        return GameData.selectedProp.isReserve ? 200 : 100;
    }

    // 赛车放到赛道上：沿路点的距离加上横向偏移
    void Place(MotorInput racer)
    {
        float d = racer.distance % lapLength;
        // This keeps a negative distance on the loop, since % keeps the sign.
        if (d < 0)
        {
            d += lapLength;
        }
        int i = 0;
        // Walks the legs until the remainder fits. A remainder exactly equal to a leg's length
        // stays on that leg, at its end.
        while (d > legs[i])
        {
            d -= legs[i];
            i = (i + 1) % legs.Length;
        }
        Vector3 from = waypoints[i].transform.position;
        Vector3 to = waypoints[(i + 1) % waypoints.Length].transform.position;
        Vector3 forward = (to - from).normalized;
        // Cross(up, forward) points to the right, so a positive lateral is right of the centre
        // line, matching TurnRight adding to it.
        racer.transform.position = from + forward * d + Vector3.Cross(Vector3.up, forward) * racer.lateral;
        racer.transform.rotation = Quaternion.LookRotation(forward);
    }

    // 障碍模式中撞上障碍：损坏，停下片刻
    void HitObstacles()
    {
        DistanceEnableManager manager = DistanceEnableManager.GetManager();
        // Without a DistanceEnableManager no obstacles are checked. A player already crashed
        // cannot be hit again.
        if (manager == null || player.fsm.crashLeft > 0)
        {
            return;
        }
        foreach (DistanceEnable obstacle in FindObjectsOfType<DistanceEnable>())
        {
            if (Vector3.Distance(obstacle.transform.position, player.transform.position) < obstacleReach)
            {
                // A shield takes one hit and is used up. The obstacle is removed either way.
                if (GameData.selectedProp.isShield)
                {
                    GameData.selectedProp.isShield = false;
                }
                else
                {
                    GameData.selectedLevel.DamageCount++;
                    player.fsm.processEvent(MotorFSM.Event.CRASH, null);
                    Vibrate();
                    SoundManager.instance.PlayDamageVoices();
                    MenuRootController.instance.ShowMenu(MenuType.DAMAGE);
                    // Invoke runs on scaled time, so a pause delays the end of the damage stop.
                    Invoke("EndDamage", MotorFSM.crashTime);
                }
                manager.Remove(obstacle);
                Destroy(obstacle.gameObject);
                return;
            }
        }
    }

    // 赛车损坏或被淘汰时手机振动，只在设置打开时
    void Vibrate()
    {
        if (GameData.isShockOpened)
        {
            Handheld.Vibrate();
        }
    }

    void EndDamage()
    {
        // The menu backs out only if the damage menu is still on top, so another menu opened
        // meanwhile is kept.
        if (MenuRootController.instance.currentType() == MenuType.DAMAGE)
        {
            MenuRootController.instance.BackMenu();
        }
    }

    // 淘汰赛：倒计时结束淘汰最后一名
    void UpdateKnockout(float dt)
    {
        LevelData level = GameData.selectedLevel;
        level.CurrentCountDownTime -= dt;
        if (level.CurrentCountDownTime <= GameData.baseKnockoutWarnTime && !isWarned)
        {
            // The warning plays once per round; isWarned resets when the timer refills.
            isWarned = true;
            SoundManager.instance.PlayCountDownElimination();
        }
        if (level.CurrentCountDownTime > 0)
        {
            return;
        }
        level.CurrentCountDownTime = GameData.baseKnockoutTime;
        isWarned = false;
        SoundManager.instance.PlayCountDownEliminationOver();
        MotorInput last = null;
        foreach (MotorInput racer in racers)
        {
            // The strict less-than keeps the earlier racer on ties, and the player is index 0, so
            // the player loses a tie for last.
            if (!racer.isOut && (last == null || racer.distance < last.distance))
            {
                last = racer;
            }
        }
        if (last == player)
        {
            isOver = true;
            Vibrate();
            MenuRootController.instance.ShowMenu(MenuType.KNOCKED);
            // Being knocked out ranks the player last among those still in.
            level.OverRank = level.CurrentPlayerCount;
            Invoke("ShowOver", 2f);
            return;
        }
        last.isOut = true;
        last.gameObject.SetActive(false);
        SoundManager.instance.PlayElimination();
        level.CurrentPlayerCount--;
        // Finish(1) runs when only the player remains.
        if (level.CurrentPlayerCount <= 1)
        {
            Finish(1);
        }
    }

    void Finish(int rank)
    {
        isOver = true;
        GameData.selectedLevel.OverRank = rank;
        ShowOver();
    }

    // 最后一圈结束：记录时间与名次，显示结果
    void ShowOver()
    {
        GameData.selectedLevel.OverTime = GameData.selectedLevel.CurrentTime;
        SoundManager.instance.StopGameBackGroundMusic();
        MenuRootController.instance.ClearMenu();
        MenuRootController.instance.ShowMenu(GameData.isLoadComp ? MenuType.END_COMP : MenuType.OVER);
    }

    // 攻击范围内最近的对手
    MotorInput Nearest(float reach)
    {
        MotorInput nearest = null;
        foreach (MotorInput racer in racers)
        {
            // The gap counts both behind and ahead. Crashed or eliminated racers are skipped.
            float gap = Mathf.Abs(racer.distance - player.distance);
            if (racer != player && !racer.isOut && racer.fsm.crashLeft <= 0 && gap < reach
                && (nearest == null || gap < Mathf.Abs(nearest.distance - player.distance)))
            {
                nearest = racer;
            }
        }
        return nearest;
    }

    public void StartTurnLeft()
    {
        GameData.isTurnLeft = true;
    }

    public void EndTurnLeft()
    {
        GameData.isTurnLeft = false;
    }

    public void StartTurnRight()
    {
        GameData.isTurnRight = true;
    }

    public void EndTurnRight()
    {
        GameData.isTurnRight = false;
    }

    public void StartBrakeMotor()
    {
        isBraking = true;
    }

    public void EndBrakeMotor()
    {
        isBraking = false;
    }

    public void UseSpeedMotor()
    {
        isSpeeding = true;
    }

    public void EndSpeedMotor()
    {
        isSpeeding = false;
    }

    // 用武器击倒攻击范围内最近的对手
    public void UseWeapon()
    {
        MotorInput target = Nearest(weaponReach);
        // The cooldown starts even when no one is in reach.
        weaponTime = 1f;
        if (target != null)
        {
            target.fsm.processEvent(MotorFSM.Event.CRASH, null);
            // Each hit gives 10 nitrogen, capped at the tank size.
            GameData.selectedLevel.CurrentNitrogenCount = Mathf.Min(NitrogenCapacity(), GameData.selectedLevel.CurrentNitrogenCount + 10);
        }
    }

    // 沿路点向前方的对手发射导弹
    public void UseMissile()
    {
        MotorInput target = null;
        foreach (MotorInput racer in racers)
        {
            // The target is the closest racer ahead of the player. When the player leads it stays
            // null.
            if (racer != player && !racer.isOut && racer.distance > player.distance && (target == null || racer.distance < target.distance))
            {
                target = racer;
            }
        }
        GameObject shot = (GameObject)Instantiate(missile, player.transform.position, player.transform.rotation);
        shot.SetActive(true);
        // This is the waypoint just ahead in the current lap. For example, with 10 waypoints at
        // 35% of the lap it gives 3 + 1 = 4.
        int next = (int)(player.distance % lapLength / lapLength * waypoints.Length) + 1;
        shot.GetComponent<MissleParent>().SetWayPoints(new ArrayList(waypoints), next % waypoints.Length);
        shot.GetComponentInChildren<Missile>().Target = target == null ? null : target.gameObject;
        SoundManager.instance.PlayUseMissileVoices();
    }

    public void ChangeCamera()
    {
        cameras[cameraIndex].SetActive(false);
        cameraIndex = (cameraIndex + 1) % cameras.Length;
        cameras[cameraIndex].SetActive(true);
    }

    public void PauseGame()
    {
        MenuRootController.instance.ShowMenu(MenuType.PAUSE);
        OnlyPauseGame();
        SoundManager.instance.PauseGameBackGroundMusic();
    }

    public void ResumeGame()
    {
        MenuRootController.instance.BackMenu();
        OnlyResumGame();
        SoundManager.instance.ResumeGameBackGroundMusic();
    }

    public void OnlyPauseGame()
    {
        Time.timeScale = 0f;
    }

    public void OnlyResumGame()
    {
        // Time is not restarted while the pause menu is still on top. ResumeGame calls BackMenu
        // first, so there it goes through.
        if (MenuRootController.instance.currentType() != MenuType.PAUSE)
        {
            Time.timeScale = 1f;
        }
    }

    // 回到赛道上继续；有重置加速道具时加速
    public void ResetGame()
    {
        player.fsm.crashLeft = 0;
        player.lateral = 0;
        GameData.selectedLevel.isResetGame = true;
        if (GameData.selectedProp.isRevivalSprint)
        {
            sprintTime = GameData.selectedProp.revivalSprintTime;
        }
        // Menus are closed only if reset was chosen from pause or damage.
        if (MenuRootController.instance.currentType() == MenuType.PAUSE || MenuRootController.instance.currentType() == MenuType.DAMAGE)
        {
            ResumeGame();
        }
    }

    public void RestartGame()
    {
        StartLevel();
    }

    public void NextLevel()
    {
        SeasonShowController seasonController = OverResultInfo.instance.seasonController;
        seasonController.ToNextLevel();
        GameData.selectedLevel = seasonController.SelectedLevel();
        StartLevel();
    }

    void StartLevel()
    {
        // A restart can come from a paused state, so time is set running again.
        Time.timeScale = 1f;
        MenuRootController.instance.ClearMenu();
        MenuRootController.instance.ShowMenu(MenuType.START_LOAD);
    }

    public void BackLevel()
    {
        Back(MenuType.LEVEL);
    }

    public void BackMain()
    {
        Back(MenuType.MAIN);
    }

    void Back(MenuType type)
    {
        Time.timeScale = 1f;
        GameData.isStartToPlay = false;
        SoundManager.instance.StopGameBackGroundMusic();
        MenuRootController.instance.ClearMenu();
        MenuRootController.instance.ShowMenu(MenuType.BACK_LOAD);
        // LoadMenu is static and runs on MenuRootController, so it keeps nothing from this object
        // while the level unloads.
        MenuRootController.instance.StartCoroutine(LoadMenu(menuScene, type));
    }

    // 由保留的菜单界面执行：本关场景卸载后回到菜单
    static IEnumerator LoadMenu(string scene, MenuType type)
    {
        yield return Application.LoadLevelAsync(scene);
        SoundManager.instance.OpenListener();
        SoundManager.instance.PlayMenuBackGroundMusic();
        MenuRootController.instance.ClearMenu();
        // For MAIN the menus stay cleared and nothing is pushed.
        if (type != MenuType.MAIN)
        {
            MenuRootController.instance.ShowMenu(type);
        }
    }
}
