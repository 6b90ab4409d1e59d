/*
 * Sets up one play session and then releases enemies on a frame-counted timeline. Start resets the
 * shared State and PlayerAct statics from Configs and hides the menus. It then builds an 11-tier
 * table of enemy templates in CreateEnemyRankList, which also seeds Unity's Random with 0.
 * CreateStage expands that table into the flat spawnList using the seeded draws. Update then calls
 * ManageSpawn once per frame to walk spawnList in order, except while paused or while a boss is
 * counted in the arena, and latches stageEnd when the list is used up. CreateEnemyRankList must
 * run before CreateStage, because CreateStage reads enemyList.
 */
using UnityEngine;
using UnityEngine.UI;
using TouchScript.Gestures;

/// <summary>
/// Keeps the per-scene timeline in instance fields, while reading and writing static members of
/// State, PlayerAct and Configs that other scripts share.
/// </summary>
public class StageManager : MonoBehaviour
{
    /// <summary>
    /// Stops the AudioSource cached in Start, checking isPlaying first so that a call made when the
    /// music is not running does nothing.
    /// </summary>
    public void StopMusic()
    {
        if (audio.isPlaying)
            audio.Stop();
    }

    /// <summary>
    /// Order matters here: Configs defaults come before any config value is read, weapon slots are
    /// filled before the slider check reads them, and the two table builders run last, in a fixed
    /// order, before paused is cleared.
    /// </summary>
    void Start()
    {
        // Runs first because every later line reads Configs values.
        Configs.CreateDefaultConfiguration();

        // Score and coins are shared statics, so they are cleared for each new stage.
        State.nowScore = 0;
        State.nowCoin = 0;

        // Lives come from Configs, and the attacker ship gets one extra; a configured 3 becomes 4.
        PlayerAct.playerLife = Configs.playerLife;

        if (Configs.shipSelectedIndex == PlayerAct.PLAYER_ATTACKER)
            PlayerAct.playerLife++;

        // Cached for StopMusic; the music only starts when the BGM option is on.
        audio = GetComponent<AudioSource>();
        if (Configs.optionUseBGM)
        {
            audio.Play();
        }

        // Runs before the stage is built; see DisableMenus for why the menus must still be active
        // at this point.
        DisableMenus();

        // The score label is found by name and stored in State before AddScore(0) is called, with
        // nowScore cleared again just before that call.
        State.scoreText = GameObject.Find("TextScore").GetComponent<Text>();
        State.nowScore = 0;
        State.AddScore(0);

        // Spawn delays are counted in Update calls, so at this target 30 ticks is about one second
        // when the rate is met; regenerationEach below is scaled by the same 30.
        Application.targetFrameRate = 30;

        // Held true while the tables are built and cleared at the end of Start.
        State.paused = true;
        State.randomSeedNum = 0;
        
        // Cleared because Update spawns nothing while this count is above zero.
        State.bossNumInArena = 0;

        State.nowLevel = 0;
        // The label is set directly to match nowLevel = 0.
        GameObject.Find("TextLevel").GetComponent<Text>().text = "Level 0";

        PlayerAct.weaponSlotIndex = 0;
        // Slot 0 always takes the selected ship's first weapon, and slot 1 depends on the unlock
        // below.
        PlayerAct.weaponSlot[0] = Configs.shipConfig[Configs.shipSelectedIndex].weapon0;

        if(!Configs.secretUnlocked)
        {
            // Without the unlock, slot 1 is the ship's configured second weapon, which may be
            // WEAPON_NONE.
            PlayerAct.weaponSlot[1] = Configs.shipConfig[Configs.shipSelectedIndex].weapon1;
        }
        else
        {
            // With the unlock, an empty second slot is filled with the secret weapon, and a ship
            // that already has a second weapon keeps it.
            if (Configs.shipConfig[Configs.shipSelectedIndex].weapon1 == PlayerAct.WEAPON_NONE)
                PlayerAct.weaponSlot[1] = PlayerAct.WEAPON_SECRET;
            else
                PlayerAct.weaponSlot[1] = Configs.shipConfig[Configs.shipSelectedIndex].weapon1;
        }

        // Starting hit points are base plus addition for the selected ship, and the limit is set
        // to the same value so the player begins at full health.
        PlayerAct.hitPoint = Configs.shipConfig[Configs.shipSelectedIndex].healthBase + Configs.shipConfig[Configs.shipSelectedIndex].healthAddition;
        PlayerAct.hitPointLimit = PlayerAct.hitPoint;

        // The slider is hidden when either slot is empty; | evaluates both comparisons, which
        // gives the same result as || here.
        if (PlayerAct.weaponSlot[0] == PlayerAct.WEAPON_NONE | PlayerAct.weaponSlot[1] == PlayerAct.WEAPON_NONE)
        {
            // slider is only assigned in this branch and stays null otherwise.
            slider = GameObject.Find("SliderBase");
            slider.SetActive(false);
        }

        // Hands the selected ship index to the PlayerAct on the object named Player.
        GameObject.Find("Player").GetComponent<PlayerAct>().LoadPlayerProfile(Configs.shipSelectedIndex);

        // The regeneration amount is base plus addition from the ship config.
        PlayerAct.regenerationValue = Configs.shipConfig[Configs.shipSelectedIndex].regenerationBase + Configs.shipConfig[Configs.shipSelectedIndex].regenerationAddition;

        // A secret weapon in slot 1 doubles the amount and fixes the interval at 12 ticks.
        // Otherwise the configured interval is multiplied by 30, so a regenerationEach of 2
        // becomes 60.
        if (PlayerAct.weaponSlot[1] == PlayerAct.WEAPON_SECRET)
        {
            PlayerAct.regenerationValue *= 2;
            PlayerAct.regenerationEach = 12;
        }
        else
            PlayerAct.regenerationEach = Configs.shipConfig[Configs.shipSelectedIndex].regenerationEach * 30;


        // enemyList must exist before CreateStage reads it. The Random seed set inside
        // CreateEnemyRankList also fixes the draws CreateStage makes next.
        CreateEnemyRankList();
        CreateStage();

        // Cleared only after spawnList and enemyCount are filled.
        State.paused = false;
    }

    /// <summary>
    /// Each call that passes the checks below counts one tick in ManageSpawn, so spawn delays are
    /// measured in frames and stop counting while paused or while a boss is present.
    /// </summary>
    void Update()
    {
        if (State.paused)
            return;

        // While a boss is counted, the countdown is frozen, so the entries after the boss wait
        // until this count returns to zero.
        if (State.bossNumInArena>0)
            return;

        // Once ManageSpawn reports the list is used up, stageEnd stays true and ManageSpawn is not
        // called again.
        if (!stageEnd)
        {
            if (!ManageSpawn())
                stageEnd = true;
        }
    }

    /// <summary>
    /// Fills enemyList with 11 tiers, in region order from E to B+. Each tier has intro, middle and
    /// horde pools that CreateStage picks from at random, plus a boss list that it reads by
    /// position. Templates store delay 0 and a delayMin–delayMax range, which CreateStage draws
    /// from.
    /// </summary>
    void CreateEnemyRankList()
    {
        // A fixed seed makes every Random.value and Random.Range draw in CreateStage repeat the
        // same sequence, so the same stage is generated each time Start runs.
        Random.seed = 0;
        // i is the shared field counter. Each region uses it as the tier index and increments it,
        // ending at 11 to match the array size.
        i = 0;

        // Eleven tiers; adding a region needs a larger size, since each region writes
        // enemyList[i].
        enemyList = new EnemyRankList[11];

        #region E

        // EnemyRankList is a struct, so this is a copy. The arrays are set on the copy and written
        // back at the end of the region; without the write-back the tier stays empty.
        EnemyRankList enemy = enemyList[i];
        enemy.intro = new EnemyConfig.SpawnInfo[2];
        // The arguments after the formation are delay, delayMin and delayMax. Random.Range on ints
        // excludes the maximum, so 90 and 180 give delays from 90 to 179 ticks.
        CreateEnemy(ref enemy.intro[0], "EnemyRSS1", State.FormationBase.TOP_SINGLE, 0, 90, 180);
        CreateEnemy(ref enemy.intro[1], "EnemyRSS1", State.FormationBase.TOP_SINGLE, 0, 90, 180);
        enemy.middle = new EnemyConfig.SpawnInfo[2];
        CreateEnemy(ref enemy.middle[0], "EnemyRSS1", State.FormationBase.TOP_SINGLE, 0, 90, 150);
        CreateEnemy(ref enemy.middle[1], "EnemyRSS2", State.FormationBase.TOP_SINGLE, 0, 90, 150);
        enemy.horde = new EnemyConfig.SpawnInfo[3];
        CreateEnemy(ref enemy.horde[0], "EnemyRSS1", State.FormationBase.TOP_SINGLE, 0, 60, 120);
        CreateEnemy(ref enemy.horde[1], "EnemyRSS2", State.FormationBase.TOP_SINGLE, 0, 60, 120);
        CreateEnemy(ref enemy.horde[2], "EnemyRSS3", State.FormationBase.TOP_SINGLE, 0, 60, 120);
        // CreateStage reads boss entries by position: boss[0] for a swarm's first boss, boss[1]
        // for the second, and so on, reusing the last entry beyond the array's length.
        enemy.boss = new EnemyConfig.SpawnInfo[3];
        CreateEnemy(ref enemy.boss[0], "EnemyRSS3", State.FormationBase.TOP_FORMATION_3, 0, 50, 100);
        CreateEnemy(ref enemy.boss[1], "EnemyRSS3", State.FormationBase.RIGHT_FORMATION_3, 0, 50, 100);
        CreateEnemy(ref enemy.boss[2], "EnemyRSS3", State.FormationBase.LEFT_FORMATION_3, 0, 50, 100);
        // Write-back of the filled copy into the table.
        enemyList[i] = enemy;

        i++;

        #endregion
        #region E+

        // Reusing the local is fine because each region replaces all four arrays before the
        // write-back.
        enemy = enemyList[i];
        enemy.intro = new EnemyConfig.SpawnInfo[3];
        CreateEnemy(ref enemy.intro[0], "EnemyRSS1", State.FormationBase.TOP_SINGLE, 0, 80, 140);
        CreateEnemy(ref enemy.intro[1], "EnemyRSS2", State.FormationBase.LEFT_SINGLE, 0, 80, 140);
        CreateEnemy(ref enemy.intro[2], "EnemyRSS2", State.FormationBase.RIGHT_SINGLE, 0, 80, 140);
        enemy.middle = new EnemyConfig.SpawnInfo[5];
        CreateEnemy(ref enemy.middle[0], "EnemyRSS1", State.FormationBase.TOP_FORMATION_3, 0, 80, 130);
        CreateEnemy(ref enemy.middle[1], "EnemyRSS1", State.FormationBase.LEFT_SINGLE, 0, 80, 120);
        CreateEnemy(ref enemy.middle[2], "EnemyRSS1", State.FormationBase.RIGHT_SINGLE, 0, 80, 120);
        CreateEnemy(ref enemy.middle[3], "EnemyRSS2", State.FormationBase.TOP_SINGLE, 0, 80, 100);
        CreateEnemy(ref enemy.middle[4], "EnemyRSS3", State.FormationBase.TOP_SINGLE, 0, 80, 100);
        enemy.horde = new EnemyConfig.SpawnInfo[5];
        CreateEnemy(ref enemy.horde[0], "EnemyRSS1", State.FormationBase.TOP_FORMATION_3, 0, 40, 70);
        CreateEnemy(ref enemy.horde[1], "EnemyRSS2", State.FormationBase.TOP_SINGLE, 0, 40, 60);
        CreateEnemy(ref enemy.horde[2], "EnemyRSS2", State.FormationBase.LEFT_SINGLE, 0, 50, 60);
        CreateEnemy(ref enemy.horde[3], "EnemyRSS2", State.FormationBase.RIGHT_SINGLE, 0, 50, 60);
        CreateEnemy(ref enemy.horde[4], "EnemyRSS3", State.FormationBase.TOP_FORMATION_3, 0, 60, 80);
        enemy.boss = new EnemyConfig.SpawnInfo[3];
        // This tier's boss list uses EnemyUFO1 in three formations.
        CreateEnemy(ref enemy.boss[0], "EnemyUFO1", State.FormationBase.TOP_FORMATION_3, 0, 50, 100);
        CreateEnemy(ref enemy.boss[1], "EnemyUFO1", State.FormationBase.RIGHT_FORMATION_3, 0, 50, 100);
        CreateEnemy(ref enemy.boss[2], "EnemyUFO1", State.FormationBase.LEFT_FORMATION_3, 0, 50, 100);
        enemyList[i] = enemy;

        i++;

        #endregion
        #region D

        enemy = enemyList[i];
        // From this tier on, the intro pool holds six templates.
        enemy.intro = new EnemyConfig.SpawnInfo[6];
        CreateEnemy(ref enemy.intro[0], "EnemyRSS1", State.FormationBase.TOP_SINGLE, 0, 70, 150);
        CreateEnemy(ref enemy.intro[1], "EnemyRSS1", State.FormationBase.LEFT_SINGLE, 0, 70, 150);
        CreateEnemy(ref enemy.intro[2], "EnemyRSS1", State.FormationBase.RIGHT_SINGLE, 0, 70, 150);
        CreateEnemy(ref enemy.intro[3], "EnemyRSS2", State.FormationBase.TOP_SINGLE, 0, 80, 150);
        CreateEnemy(ref enemy.intro[4], "EnemyRSS2", State.FormationBase.LEFT_SINGLE, 0, 80, 150);
        CreateEnemy(ref enemy.intro[5], "EnemyRSS2", State.FormationBase.RIGHT_SINGLE, 0, 80, 150);
        enemy.middle = new EnemyConfig.SpawnInfo[8];
        CreateEnemy(ref enemy.middle[0], "EnemyRSS1", State.FormationBase.TOP_FORMATION_3, 0, 70, 130);
        CreateEnemy(ref enemy.middle[1], "EnemyRSS1", State.FormationBase.LEFT_SINGLE, 0, 60, 100);
        CreateEnemy(ref enemy.middle[2], "EnemyRSS1", State.FormationBase.RIGHT_SINGLE, 0, 60, 100);
        CreateEnemy(ref enemy.middle[3], "EnemyRSS2", State.FormationBase.TOP_SINGLE, 0, 60, 100);
        CreateEnemy(ref enemy.middle[4], "EnemyRSS2", State.FormationBase.LEFT_SINGLE, 0, 60, 100);
        CreateEnemy(ref enemy.middle[5], "EnemyRSS2", State.FormationBase.RIGHT_SINGLE, 0, 60, 100);
        CreateEnemy(ref enemy.middle[6], "EnemyRSS3", State.FormationBase.TOP_SINGLE, 0, 60, 100);
        CreateEnemy(ref enemy.middle[7], "EnemyRSS1", State.FormationBase.TOP_FORMATION_3, 0, 70, 140);
        enemy.horde = new EnemyConfig.SpawnInfo[8];
        CreateEnemy(ref enemy.horde[0], "EnemyRSS2", State.FormationBase.TOP_FORMATION_3, 0, 50, 70);
        CreateEnemy(ref enemy.horde[1], "EnemyRSS2", State.FormationBase.LEFT_FORMATION_3, 0, 40, 60);
        CreateEnemy(ref enemy.horde[2], "EnemyRSS2", State.FormationBase.RIGHT_FORMATION_3, 0, 40, 60);
        CreateEnemy(ref enemy.horde[3], "EnemyRSS3", State.FormationBase.TOP_FORMATION_3, 0, 40, 80);
        CreateEnemy(ref enemy.horde[4], "EnemyRSS3", State.FormationBase.LEFT_SINGLE, 0, 50, 60);
        CreateEnemy(ref enemy.horde[5], "EnemyRSS3", State.FormationBase.RIGHT_SINGLE, 0, 50, 60);
        CreateEnemy(ref enemy.horde[6], "EnemyUFO1", State.FormationBase.LEFT_SINGLE, 0, 50, 70);
        CreateEnemy(ref enemy.horde[7], "EnemyUFO1", State.FormationBase.RIGHT_SINGLE, 0, 50, 70);
        enemy.boss = new EnemyConfig.SpawnInfo[3];
        // All three boss positions hold Boss1, each with a different formation.
        CreateEnemy(ref enemy.boss[0], "Boss1", State.FormationBase.TOP_SINGLE, 0, 50, 100);
        CreateEnemy(ref enemy.boss[1], "Boss1", State.FormationBase.LEFT_SINGLE, 0, 50, 100);
        CreateEnemy(ref enemy.boss[2], "Boss1", State.FormationBase.RIGHT_SINGLE, 0, 50, 100);
        enemyList[i] = enemy;

        i++;

        #endregion
        #region C-

        enemy = enemyList[i];
        enemy.intro = new EnemyConfig.SpawnInfo[6];
        CreateEnemy(ref enemy.intro[0], "EnemyRSS2", State.FormationBase.TOP_FORMATION_3, 0, 70, 90);
        CreateEnemy(ref enemy.intro[1], "EnemyRSS2", State.FormationBase.LEFT_SINGLE, 0, 70, 90);
        CreateEnemy(ref enemy.intro[2], "EnemyRSS2", State.FormationBase.RIGHT_SINGLE, 0, 70, 90);
        CreateEnemy(ref enemy.intro[3], "EnemyRSS3", State.FormationBase.TOP_SINGLE, 0, 80, 90);
        CreateEnemy(ref enemy.intro[4], "EnemyRSS3", State.FormationBase.LEFT_SINGLE, 0, 80, 90);
        CreateEnemy(ref enemy.intro[5], "EnemyRSS3", State.FormationBase.RIGHT_SINGLE, 0, 80, 90);
        enemy.middle = new EnemyConfig.SpawnInfo[8];
        CreateEnemy(ref enemy.middle[0], "EnemyRSS3", State.FormationBase.TOP_FORMATION_3, 0, 70, 90);
        CreateEnemy(ref enemy.middle[1], "EnemyRSS3", State.FormationBase.LEFT_SINGLE, 0, 50, 80);
        CreateEnemy(ref enemy.middle[2], "EnemyRSS3", State.FormationBase.RIGHT_SINGLE, 0, 50, 80);
        CreateEnemy(ref enemy.middle[3], "EnemyUFO1", State.FormationBase.TOP_FORMATION_3, 0, 70, 80);
        CreateEnemy(ref enemy.middle[4], "EnemyUFO1", State.FormationBase.LEFT_SINGLE, 0, 50, 70);
        CreateEnemy(ref enemy.middle[5], "EnemyUFO1", State.FormationBase.RIGHT_SINGLE, 0, 50, 70);
        CreateEnemy(ref enemy.middle[6], "EnemyUFO2", State.FormationBase.TOP_SINGLE, 0, 70, 80);
        CreateEnemy(ref enemy.middle[7], "EnemyUFO2", State.FormationBase.TOP_FORMATION_3, 0, 70, 90);
        enemy.horde = new EnemyConfig.SpawnInfo[8];
        CreateEnemy(ref enemy.horde[0], "EnemyUFO1", State.FormationBase.TOP_FORMATION_3, 0, 50, 70);
        CreateEnemy(ref enemy.horde[1], "EnemyUFO1", State.FormationBase.LEFT_FORMATION_3, 0, 30, 60);
        CreateEnemy(ref enemy.horde[2], "EnemyUFO1", State.FormationBase.RIGHT_FORMATION_3, 0, 30, 60);
        CreateEnemy(ref enemy.horde[3], "EnemyUFO2", State.FormationBase.TOP_FORMATION_3, 0, 30, 60);
        CreateEnemy(ref enemy.horde[4], "EnemyUFO2", State.FormationBase.LEFT_SINGLE, 0, 40, 50);
        CreateEnemy(ref enemy.horde[5], "EnemyUFO2", State.FormationBase.RIGHT_SINGLE, 0, 40, 50);
        CreateEnemy(ref enemy.horde[6], "EnemyUFO2", State.FormationBase.LEFT_FORMATION_3, 0, 50, 70);
        CreateEnemy(ref enemy.horde[7], "EnemyUFO2", State.FormationBase.RIGHT_FORMATION_3, 0, 50, 70);
        enemy.boss = new EnemyConfig.SpawnInfo[3];
        // The first boss of each swarm in this tier is BossMini, and the later ones are Boss1.
        CreateEnemy(ref enemy.boss[0], "BossMini", State.FormationBase.LEFT_SINGLE, 0, 50, 100);
        CreateEnemy(ref enemy.boss[1], "Boss1", State.FormationBase.TOP_SINGLE, 0, 50, 100);
        CreateEnemy(ref enemy.boss[2], "Boss1", State.FormationBase.TOP_SINGLE, 0, 50, 100);
        enemyList[i] = enemy;

        i++;

        #endregion
        #region C

        enemy = enemyList[i];
        enemy.intro = new EnemyConfig.SpawnInfo[6];
        // Pools differ only in contents and size; CreateStage works from each array's Length, but
        // every pool needs at least one entry, because index 0 is read even when the pick is
        // lowest.
        CreateEnemy(ref enemy.intro[0], "EnemyUFO1", State.FormationBase.TOP_FORMATION_3, 0, 60, 80);
        CreateEnemy(ref enemy.intro[1], "EnemyUFO1", State.FormationBase.LEFT_SINGLE, 0, 60, 80);
        CreateEnemy(ref enemy.intro[2], "EnemyUFO1", State.FormationBase.RIGHT_SINGLE, 0, 60, 80);
        CreateEnemy(ref enemy.intro[3], "EnemyUFO2", State.FormationBase.TOP_SINGLE, 0, 60, 80);
        CreateEnemy(ref enemy.intro[4], "EnemyUFO2", State.FormationBase.LEFT_SINGLE, 0, 60, 80);
        CreateEnemy(ref enemy.intro[5], "EnemyUFO2", State.FormationBase.RIGHT_SINGLE, 0, 60, 80);
        enemy.middle = new EnemyConfig.SpawnInfo[8];
        CreateEnemy(ref enemy.middle[0], "EnemyUFO2", State.FormationBase.TOP_FORMATION_3, 0, 60, 90);
        CreateEnemy(ref enemy.middle[1], "EnemyUFO2", State.FormationBase.LEFT_SINGLE, 0, 50, 80);
        CreateEnemy(ref enemy.middle[2], "EnemyUFO2", State.FormationBase.RIGHT_SINGLE, 0, 50, 80);
        CreateEnemy(ref enemy.middle[3], "EnemyUFO3", State.FormationBase.TOP_FORMATION_3, 0, 70, 80);
        CreateEnemy(ref enemy.middle[4], "EnemyUFO3", State.FormationBase.LEFT_SINGLE, 0, 50, 60);
        CreateEnemy(ref enemy.middle[5], "EnemyUFO3", State.FormationBase.RIGHT_SINGLE, 0, 50, 60);
        CreateEnemy(ref enemy.middle[6], "EnemyLTS1", State.FormationBase.TOP_SINGLE, 0, 70, 80);
        CreateEnemy(ref enemy.middle[7], "EnemyLTS1", State.FormationBase.TOP_FORMATION_3, 0, 70, 90);
        enemy.horde = new EnemyConfig.SpawnInfo[8];
        CreateEnemy(ref enemy.horde[0], "EnemyUFO3", State.FormationBase.TOP_FORMATION_3, 0, 50, 70);
        CreateEnemy(ref enemy.horde[1], "EnemyUFO3", State.FormationBase.LEFT_FORMATION_3, 0, 40, 70);
        CreateEnemy(ref enemy.horde[2], "EnemyUFO3", State.FormationBase.RIGHT_FORMATION_3, 0, 40, 70);
        CreateEnemy(ref enemy.horde[3], "EnemyLTS1", State.FormationBase.TOP_FORMATION_3, 0, 30, 60);
        CreateEnemy(ref enemy.horde[4], "EnemyLTS1", State.FormationBase.LEFT_SINGLE, 0, 40, 50);
        CreateEnemy(ref enemy.horde[5], "EnemyLTS1", State.FormationBase.RIGHT_SINGLE, 0, 40, 50);
        CreateEnemy(ref enemy.horde[6], "EnemyMTS1", State.FormationBase.LEFT_FORMATION_3, 0, 50, 60);
        CreateEnemy(ref enemy.horde[7], "EnemyMTS1", State.FormationBase.RIGHT_FORMATION_3, 0, 50, 60);
        enemy.boss = new EnemyConfig.SpawnInfo[3];
        CreateEnemy(ref enemy.boss[0], "Boss1", State.FormationBase.RIGHT_SINGLE, 0, 50, 100);
        CreateEnemy(ref enemy.boss[1], "Boss1", State.FormationBase.TOP_SINGLE, 0, 50, 100);
        CreateEnemy(ref enemy.boss[2], "Boss1", State.FormationBase.TOP_SINGLE, 0, 50, 100);
        enemyList[i] = enemy;

        i++;

        #endregion
        #region C2

        enemy = enemyList[i];
        enemy.intro = new EnemyConfig.SpawnInfo[6];
        CreateEnemy(ref enemy.intro[0], "EnemyUFO2", State.FormationBase.TOP_FORMATION_3, 0, 60, 80);
        CreateEnemy(ref enemy.intro[1], "EnemyUFO2", State.FormationBase.LEFT_SINGLE, 0, 60, 70);
        CreateEnemy(ref enemy.intro[2], "EnemyUFO2", State.FormationBase.RIGHT_SINGLE, 0, 60, 70);
        CreateEnemy(ref enemy.intro[3], "EnemyUFO3", State.FormationBase.TOP_SINGLE, 0, 60, 80);
        CreateEnemy(ref enemy.intro[4], "EnemyUFO3", State.FormationBase.LEFT_SINGLE, 0, 60, 80);
        CreateEnemy(ref enemy.intro[5], "EnemyUFO3", State.FormationBase.RIGHT_SINGLE, 0, 60, 80);
        enemy.middle = new EnemyConfig.SpawnInfo[8];
        CreateEnemy(ref enemy.middle[0], "EnemyUFO3", State.FormationBase.TOP_FORMATION_3, 0, 60, 90);
        CreateEnemy(ref enemy.middle[1], "EnemyUFO3", State.FormationBase.LEFT_SINGLE, 0, 50, 70);
        CreateEnemy(ref enemy.middle[2], "EnemyUFO3", State.FormationBase.RIGHT_SINGLE, 0, 50, 70);
        CreateEnemy(ref enemy.middle[3], "EnemyLTS1", State.FormationBase.TOP_FORMATION_3, 0, 60, 70);
        CreateEnemy(ref enemy.middle[4], "EnemyLTS1", State.FormationBase.LEFT_SINGLE, 0, 50, 60);
        CreateEnemy(ref enemy.middle[5], "EnemyLTS1", State.FormationBase.RIGHT_SINGLE, 0, 50, 60);
        CreateEnemy(ref enemy.middle[6], "EnemyMTS1", State.FormationBase.TOP_SINGLE, 0, 70, 70);
        CreateEnemy(ref enemy.middle[7], "EnemyMTS1", State.FormationBase.TOP_FORMATION_3, 0, 70, 75);
        enemy.horde = new EnemyConfig.SpawnInfo[8];
        // TOP_FORMATION_5 first appears here, as the first horde template.
        CreateEnemy(ref enemy.horde[0], "EnemyLTS1", State.FormationBase.TOP_FORMATION_5, 0, 50, 65);
        CreateEnemy(ref enemy.horde[1], "EnemyLTS1", State.FormationBase.LEFT_FORMATION_3, 0, 50, 67);
        CreateEnemy(ref enemy.horde[2], "EnemyLTS1", State.FormationBase.RIGHT_FORMATION_3, 0, 50, 70);
        CreateEnemy(ref enemy.horde[3], "EnemyMTS1", State.FormationBase.TOP_FORMATION_3, 0, 50, 80);
        CreateEnemy(ref enemy.horde[4], "EnemyMTS1", State.FormationBase.LEFT_SINGLE, 0, 60, 80);
        CreateEnemy(ref enemy.horde[5], "EnemyMTS1", State.FormationBase.RIGHT_SINGLE, 0, 60, 80);
        CreateEnemy(ref enemy.horde[6], "EnemyMTS2", State.FormationBase.LEFT_FORMATION_3, 0, 70, 80);
        CreateEnemy(ref enemy.horde[7], "EnemyMTS2", State.FormationBase.RIGHT_FORMATION_3, 0, 70, 80);
        enemy.boss = new EnemyConfig.SpawnInfo[3];
        CreateEnemy(ref enemy.boss[0], "Boss1", State.FormationBase.LEFT_SINGLE, 0, 50, 100);
        CreateEnemy(ref enemy.boss[1], "Boss2", State.FormationBase.TOP_SINGLE, 0, 50, 100);
        CreateEnemy(ref enemy.boss[2], "Boss2", State.FormationBase.TOP_SINGLE, 0, 50, 100);
        enemyList[i] = enemy;

        i++;

        #endregion
        #region C3

        enemy = enemyList[i];
        enemy.intro = new EnemyConfig.SpawnInfo[6];
        CreateEnemy(ref enemy.intro[0], "EnemyUFO3", State.FormationBase.TOP_FORMATION_3, 0, 80, 90);
        CreateEnemy(ref enemy.intro[1], "EnemyUFO3", State.FormationBase.LEFT_SINGLE, 0, 55, 80);
        CreateEnemy(ref enemy.intro[2], "EnemyUFO3", State.FormationBase.RIGHT_SINGLE, 0, 55, 80);
        CreateEnemy(ref enemy.intro[3], "EnemyLTS1", State.FormationBase.TOP_SINGLE, 0, 55, 90);
        CreateEnemy(ref enemy.intro[4], "EnemyLTS1", State.FormationBase.LEFT_SINGLE, 0, 55, 90);
        CreateEnemy(ref enemy.intro[5], "EnemyLTS1", State.FormationBase.RIGHT_SINGLE, 0, 55, 90);
        enemy.middle = new EnemyConfig.SpawnInfo[8];
        CreateEnemy(ref enemy.middle[0], "EnemyLTS1", State.FormationBase.TOP_FORMATION_5, 0, 70, 90);
        CreateEnemy(ref enemy.middle[1], "EnemyLTS1", State.FormationBase.LEFT_FORMATION_3, 0, 65, 70);
        CreateEnemy(ref enemy.middle[2], "EnemyLTS1", State.FormationBase.RIGHT_FORMATION_3, 0, 65, 70);
        CreateEnemy(ref enemy.middle[3], "EnemyMTS1", State.FormationBase.TOP_FORMATION_3, 0, 70, 80);
        CreateEnemy(ref enemy.middle[4], "EnemyMTS1", State.FormationBase.LEFT_SINGLE, 0, 55, 70);
        CreateEnemy(ref enemy.middle[5], "EnemyMTS1", State.FormationBase.RIGHT_SINGLE, 0, 65, 70);
        CreateEnemy(ref enemy.middle[6], "EnemyMTS2", State.FormationBase.TOP_SINGLE, 0, 60, 90);
        CreateEnemy(ref enemy.middle[7], "EnemyMTS2", State.FormationBase.TOP_FORMATION_3, 0, 90, 105);
        enemy.horde = new EnemyConfig.SpawnInfo[8];
        CreateEnemy(ref enemy.horde[0], "EnemyMTS1", State.FormationBase.TOP_FORMATION_5, 0, 50, 60);
        CreateEnemy(ref enemy.horde[1], "EnemyMTS1", State.FormationBase.LEFT_FORMATION_3, 0, 50, 70);
        CreateEnemy(ref enemy.horde[2], "EnemyMTS1", State.FormationBase.RIGHT_FORMATION_3, 0, 50, 70);
        CreateEnemy(ref enemy.horde[3], "EnemyMTS2", State.FormationBase.TOP_FORMATION_5, 0, 50, 70);
        CreateEnemy(ref enemy.horde[4], "EnemyMTS2", State.FormationBase.LEFT_SINGLE, 0, 65, 70);
        CreateEnemy(ref enemy.horde[5], "EnemyMTS2", State.FormationBase.RIGHT_SINGLE, 0, 65, 70);
        CreateEnemy(ref enemy.horde[6], "EnemyHTS1", State.FormationBase.LEFT_FORMATION_3, 0, 65, 70);
        CreateEnemy(ref enemy.horde[7], "EnemyHTS1", State.FormationBase.RIGHT_FORMATION_3, 0, 65, 70);
        enemy.boss = new EnemyConfig.SpawnInfo[3];
        CreateEnemy(ref enemy.boss[0], "Boss2", State.FormationBase.TOP_SINGLE, 0, 50, 100);
        // BossMini2 sits in the second boss position, between two Boss2 entries.
        CreateEnemy(ref enemy.boss[1], "BossMini2", State.FormationBase.TOP_SINGLE, 0, 50, 100);
        CreateEnemy(ref enemy.boss[2], "Boss2", State.FormationBase.TOP_SINGLE, 0, 50, 100);
        enemyList[i] = enemy;

        i++;

        #endregion
        #region C+

        enemy = enemyList[i];
        enemy.intro = new EnemyConfig.SpawnInfo[6];
        CreateEnemy(ref enemy.intro[0], "EnemyLTS1", State.FormationBase.TOP_FORMATION_3, 0, 75, 95);
        CreateEnemy(ref enemy.intro[1], "EnemyLTS1", State.FormationBase.LEFT_SINGLE, 0, 75, 95);
        CreateEnemy(ref enemy.intro[2], "EnemyLTS1", State.FormationBase.RIGHT_SINGLE, 0, 75, 95);
        CreateEnemy(ref enemy.intro[3], "EnemyMTS1", State.FormationBase.TOP_SINGLE, 0, 75, 105);
        CreateEnemy(ref enemy.intro[4], "EnemyMTS1", State.FormationBase.LEFT_SINGLE, 0, 75, 105);
        CreateEnemy(ref enemy.intro[5], "EnemyMTS1", State.FormationBase.RIGHT_SINGLE, 0, 75, 105);
        enemy.middle = new EnemyConfig.SpawnInfo[8];
        CreateEnemy(ref enemy.middle[0], "EnemyMTS1", State.FormationBase.TOP_FORMATION_5, 0, 65, 115);
        CreateEnemy(ref enemy.middle[1], "EnemyMTS1", State.FormationBase.LEFT_FORMATION_3, 0, 65, 85);
        CreateEnemy(ref enemy.middle[2], "EnemyMTS1", State.FormationBase.RIGHT_FORMATION_3, 0, 65, 85);
        CreateEnemy(ref enemy.middle[3], "EnemyMTS2", State.FormationBase.TOP_FORMATION_3, 0, 75, 85);
        CreateEnemy(ref enemy.middle[4], "EnemyMTS2", State.FormationBase.LEFT_SINGLE, 0, 65, 85);
        CreateEnemy(ref enemy.middle[5], "EnemyMTS2", State.FormationBase.RIGHT_SINGLE, 0, 65, 85);
        CreateEnemy(ref enemy.middle[6], "EnemyHTS1", State.FormationBase.TOP_SINGLE, 0, 85, 95);
        CreateEnemy(ref enemy.middle[7], "EnemyHTS1", State.FormationBase.TOP_FORMATION_3, 0, 75, 95);
        enemy.horde = new EnemyConfig.SpawnInfo[8];
        CreateEnemy(ref enemy.horde[0], "EnemyMTS1", State.FormationBase.TOP_FORMATION_5, 0, 55, 65);
        CreateEnemy(ref enemy.horde[1], "EnemyMTS1", State.FormationBase.LEFT_FORMATION_3, 0, 45, 65);
        CreateEnemy(ref enemy.horde[2], "EnemyMTS1", State.FormationBase.RIGHT_FORMATION_3, 0, 45, 65);
        CreateEnemy(ref enemy.horde[3], "EnemyMTS2", State.FormationBase.TOP_FORMATION_5, 0, 45, 65);
        CreateEnemy(ref enemy.horde[4], "EnemyMTS2", State.FormationBase.LEFT_SINGLE, 0, 55, 65);
        CreateEnemy(ref enemy.horde[5], "EnemyMTS2", State.FormationBase.RIGHT_SINGLE, 0, 55, 65);
        CreateEnemy(ref enemy.horde[6], "EnemyHTS1", State.FormationBase.LEFT_FORMATION_3, 0, 55, 65);
        CreateEnemy(ref enemy.horde[7], "EnemyHTS1", State.FormationBase.RIGHT_FORMATION_3, 0, 55, 65);
        // This tier and the later ones have four boss entries, so a fourth boss uses boss[3];
        // earlier tiers clamp to boss[2].
        enemy.boss = new EnemyConfig.SpawnInfo[4];
        CreateEnemy(ref enemy.boss[0], "Boss2", State.FormationBase.TOP_SINGLE, 0, 50, 100);
        CreateEnemy(ref enemy.boss[1], "Boss2", State.FormationBase.TOP_SINGLE, 0, 50, 100);
        CreateEnemy(ref enemy.boss[2], "BossNganu", State.FormationBase.TOP_SINGLE, 0, 50, 100);
        CreateEnemy(ref enemy.boss[3], "BossNganu", State.FormationBase.TOP_SINGLE, 0, 50, 100);
        enemyList[i] = enemy;

        i++;

        #endregion
        #region B-

        enemy = enemyList[i];
        enemy.intro = new EnemyConfig.SpawnInfo[6];
        CreateEnemy(ref enemy.intro[0], "EnemyMTS1", State.FormationBase.TOP_FORMATION_3, 0, 70, 90);
        CreateEnemy(ref enemy.intro[1], "EnemyMTS1", State.FormationBase.LEFT_FORMATION_3, 0, 70, 90);
        CreateEnemy(ref enemy.intro[2], "EnemyMTS1", State.FormationBase.RIGHT_FORMATION_3, 0, 70, 90);
        CreateEnemy(ref enemy.intro[3], "EnemyMTS2", State.FormationBase.TOP_SINGLE, 0, 70, 100);
        CreateEnemy(ref enemy.intro[4], "EnemyMTS2", State.FormationBase.LEFT_SINGLE, 0, 70, 100);
        CreateEnemy(ref enemy.intro[5], "EnemyMTS2", State.FormationBase.RIGHT_SINGLE, 0, 70, 100);
        enemy.middle = new EnemyConfig.SpawnInfo[8];
        CreateEnemy(ref enemy.middle[0], "EnemyMTS1", State.FormationBase.TOP_FORMATION_5, 0, 70, 110);
        CreateEnemy(ref enemy.middle[1], "EnemyMTS1", State.FormationBase.LEFT_FORMATION_3, 0, 60, 80);
        CreateEnemy(ref enemy.middle[2], "EnemyMTS1", State.FormationBase.RIGHT_FORMATION_3, 0, 60, 80);
        CreateEnemy(ref enemy.middle[3], "EnemyMTS2", State.FormationBase.TOP_FORMATION_3, 0, 70, 80);
        CreateEnemy(ref enemy.middle[4], "EnemyMTS2", State.FormationBase.LEFT_FORMATION_3, 0, 60, 80);
        CreateEnemy(ref enemy.middle[5], "EnemyMTS2", State.FormationBase.RIGHT_FORMATION_3, 0, 60, 80);
        CreateEnemy(ref enemy.middle[6], "EnemyHTS1", State.FormationBase.TOP_SINGLE, 0, 80, 90);
        CreateEnemy(ref enemy.middle[7], "EnemyHTS1", State.FormationBase.TOP_FORMATION_3, 0, 70, 90);
        // The horde pool grows to 10 templates here, and to 11 and 12 in the next two tiers.
        enemy.horde = new EnemyConfig.SpawnInfo[10];
        CreateEnemy(ref enemy.horde[0], "EnemyMTS1", State.FormationBase.TOP_FORMATION_5, 0, 50, 60);
        CreateEnemy(ref enemy.horde[1], "EnemyMTS1", State.FormationBase.LEFT_FORMATION_3, 0, 40, 60);
        CreateEnemy(ref enemy.horde[2], "EnemyMTS1", State.FormationBase.RIGHT_FORMATION_3, 0, 40, 60);
        CreateEnemy(ref enemy.horde[3], "EnemyMTS2", State.FormationBase.TOP_FORMATION_3, 0, 40, 60);
        CreateEnemy(ref enemy.horde[4], "EnemyMTS2", State.FormationBase.LEFT_FORMATION_3, 0, 50, 60);
        CreateEnemy(ref enemy.horde[5], "EnemyMTS2", State.FormationBase.RIGHT_FORMATION_3, 0, 50, 60);
        CreateEnemy(ref enemy.horde[6], "EnemyHTS1", State.FormationBase.TOP_FORMATION_3, 0, 50, 60);
        CreateEnemy(ref enemy.horde[7], "EnemyHTS1", State.FormationBase.LEFT_FORMATION_3, 0, 50, 60);
        CreateEnemy(ref enemy.horde[8], "EnemyHTS1", State.FormationBase.RIGHT_FORMATION_3, 0, 50, 60);
        CreateEnemy(ref enemy.horde[9], "EnemyRSS3", State.FormationBase.TOP_FORMATION_5, 0, 45, 55);
        enemy.boss = new EnemyConfig.SpawnInfo[4];
        CreateEnemy(ref enemy.boss[0], "Boss2", State.FormationBase.TOP_SINGLE, 0, 50, 100);
        CreateEnemy(ref enemy.boss[1], "BossMini3", State.FormationBase.TOP_SINGLE, 0, 50, 100);
        CreateEnemy(ref enemy.boss[2], "BossMini3", State.FormationBase.TOP_SINGLE, 0, 50, 100);
        CreateEnemy(ref enemy.boss[3], "BossNganu", State.FormationBase.TOP_SINGLE, 0, 50, 100);
        enemyList[i] = enemy;

        i++;

        #endregion
        #region B

        enemy = enemyList[i];
        enemy.intro = new EnemyConfig.SpawnInfo[6];
        CreateEnemy(ref enemy.intro[0], "EnemyMTS1", State.FormationBase.TOP_FORMATION_3, 0, 65, 85);
        CreateEnemy(ref enemy.intro[1], "EnemyMTS1", State.FormationBase.LEFT_FORMATION_3, 0, 65, 85);
        CreateEnemy(ref enemy.intro[2], "EnemyMTS1", State.FormationBase.RIGHT_FORMATION_3, 0, 65, 85);
        CreateEnemy(ref enemy.intro[3], "EnemyMTS2", State.FormationBase.TOP_FORMATION_3, 0, 65, 95);
        CreateEnemy(ref enemy.intro[4], "EnemyMTS2", State.FormationBase.LEFT_SINGLE, 0, 65, 95);
        CreateEnemy(ref enemy.intro[5], "EnemyMTS2", State.FormationBase.RIGHT_SINGLE, 0, 65, 95);
        // The middle pool here has 7 entries, one fewer than the neighbouring tiers.
        enemy.middle = new EnemyConfig.SpawnInfo[7];
        CreateEnemy(ref enemy.middle[0], "EnemyMTS1", State.FormationBase.TOP_FORMATION_5, 0, 65, 105);
        CreateEnemy(ref enemy.middle[1], "EnemyMTS1", State.FormationBase.LEFT_FORMATION_3, 0, 55, 75);
        CreateEnemy(ref enemy.middle[2], "EnemyMTS1", State.FormationBase.RIGHT_FORMATION_3, 0, 55, 75);
        CreateEnemy(ref enemy.middle[3], "EnemyMTS2", State.FormationBase.TOP_FORMATION_3, 0, 65, 75);
        CreateEnemy(ref enemy.middle[4], "EnemyMTS2", State.FormationBase.LEFT_FORMATION_3, 0, 55, 75);
        CreateEnemy(ref enemy.middle[5], "EnemyMTS2", State.FormationBase.RIGHT_FORMATION_3, 0, 55, 75);
        CreateEnemy(ref enemy.middle[6], "EnemyHTS1", State.FormationBase.TOP_FORMATION_3, 0, 75, 85);
        enemy.horde = new EnemyConfig.SpawnInfo[11];
        CreateEnemy(ref enemy.horde[0], "EnemyMTS1", State.FormationBase.TOP_FORMATION_5, 0, 45, 55);
        CreateEnemy(ref enemy.horde[1], "EnemyMTS1", State.FormationBase.LEFT_FORMATION_3, 0, 35, 55);
        CreateEnemy(ref enemy.horde[2], "EnemyMTS1", State.FormationBase.RIGHT_FORMATION_3, 0, 35, 55);
        CreateEnemy(ref enemy.horde[3], "EnemyMTS2", State.FormationBase.TOP_FORMATION_5, 0, 35, 55);
        CreateEnemy(ref enemy.horde[4], "EnemyMTS2", State.FormationBase.LEFT_FORMATION_3, 0, 45, 55);
        CreateEnemy(ref enemy.horde[5], "EnemyMTS2", State.FormationBase.RIGHT_FORMATION_3, 0, 45, 55);
        CreateEnemy(ref enemy.horde[6], "EnemyHTS1", State.FormationBase.TOP_FORMATION_3, 0, 45, 55);
        CreateEnemy(ref enemy.horde[7], "EnemyHTS1", State.FormationBase.LEFT_FORMATION_3, 0, 45, 55);
        CreateEnemy(ref enemy.horde[8], "EnemyHTS1", State.FormationBase.RIGHT_FORMATION_3, 0, 45, 55);
        CreateEnemy(ref enemy.horde[9], "EnemyRSS3", State.FormationBase.LEFT_FORMATION_5, 0, 45, 55);
        CreateEnemy(ref enemy.horde[10], "EnemyRSS3", State.FormationBase.RIGHT_FORMATION_5, 0, 45, 55);
        enemy.boss = new EnemyConfig.SpawnInfo[4];
        CreateEnemy(ref enemy.boss[0], "Boss2", State.FormationBase.TOP_SINGLE, 0, 50, 100);
        CreateEnemy(ref enemy.boss[1], "Boss2", State.FormationBase.TOP_SINGLE, 0, 50, 100);
        CreateEnemy(ref enemy.boss[2], "BossNganu", State.FormationBase.TOP_SINGLE, 0, 50, 100);
        CreateEnemy(ref enemy.boss[3], "BossNganu", State.FormationBase.TOP_SINGLE, 0, 50, 100);
        enemyList[i] = enemy;

        i++;

        #endregion
        #region B+

        enemy = enemyList[i];
        enemy.intro = new EnemyConfig.SpawnInfo[6];
        CreateEnemy(ref enemy.intro[0], "EnemyMTS1", State.FormationBase.TOP_FORMATION_5, 0, 60, 75);
        CreateEnemy(ref enemy.intro[1], "EnemyMTS1", State.FormationBase.LEFT_FORMATION_3, 0, 60, 75);
        CreateEnemy(ref enemy.intro[2], "EnemyMTS1", State.FormationBase.RIGHT_FORMATION_3, 0, 60, 75);
        CreateEnemy(ref enemy.intro[3], "EnemyMTS2", State.FormationBase.TOP_FORMATION_3, 0, 60, 75);
        CreateEnemy(ref enemy.intro[4], "EnemyMTS2", State.FormationBase.LEFT_SINGLE, 0, 60, 80);
        CreateEnemy(ref enemy.intro[5], "EnemyMTS2", State.FormationBase.RIGHT_SINGLE, 0, 60, 80);
        // This middle pool has only three EnemyRSS3 templates, in five-formations from the top,
        // left and right.
        enemy.middle = new EnemyConfig.SpawnInfo[3];
        CreateEnemy(ref enemy.middle[0], "EnemyRSS3", State.FormationBase.TOP_FORMATION_5, 0, 45, 55);
        CreateEnemy(ref enemy.middle[1], "EnemyRSS3", State.FormationBase.LEFT_FORMATION_5, 0, 45, 55);
        CreateEnemy(ref enemy.middle[2], "EnemyRSS3", State.FormationBase.RIGHT_FORMATION_5, 0, 45, 55);
        enemy.horde = new EnemyConfig.SpawnInfo[12];
        CreateEnemy(ref enemy.horde[0], "EnemyMTS1", State.FormationBase.TOP_FORMATION_5, 0, 45, 55);
        CreateEnemy(ref enemy.horde[1], "EnemyMTS1", State.FormationBase.LEFT_FORMATION_3, 0, 35, 55);
        CreateEnemy(ref enemy.horde[2], "EnemyMTS1", State.FormationBase.RIGHT_FORMATION_3, 0, 35, 55);
        CreateEnemy(ref enemy.horde[3], "EnemyMTS2", State.FormationBase.TOP_FORMATION_5, 0, 35, 55);
        CreateEnemy(ref enemy.horde[4], "EnemyMTS2", State.FormationBase.LEFT_FORMATION_3, 0, 45, 55);
        CreateEnemy(ref enemy.horde[5], "EnemyMTS2", State.FormationBase.RIGHT_FORMATION_3, 0, 45, 55);
        CreateEnemy(ref enemy.horde[6], "EnemyHTS1", State.FormationBase.TOP_FORMATION_3, 0, 45, 55);
        CreateEnemy(ref enemy.horde[7], "EnemyHTS1", State.FormationBase.LEFT_FORMATION_3, 0, 45, 55);
        CreateEnemy(ref enemy.horde[8], "EnemyHTS1", State.FormationBase.RIGHT_FORMATION_3, 0, 45, 55);
        CreateEnemy(ref enemy.horde[9], "EnemyRSS3", State.FormationBase.TOP_FORMATION_5, 0, 45, 55);
        CreateEnemy(ref enemy.horde[10], "EnemyRSS3", State.FormationBase.LEFT_FORMATION_5, 0, 45, 55);
        CreateEnemy(ref enemy.horde[11], "EnemyRSS3", State.FormationBase.RIGHT_FORMATION_5, 0, 45, 55);
        enemy.boss = new EnemyConfig.SpawnInfo[4];
        CreateEnemy(ref enemy.boss[0], "Boss2", State.FormationBase.TOP_SINGLE, 0, 50, 100);
        CreateEnemy(ref enemy.boss[1], "Boss2", State.FormationBase.TOP_SINGLE, 0, 50, 100);
        CreateEnemy(ref enemy.boss[2], "BossNganu", State.FormationBase.TOP_SINGLE, 0, 50, 100);
        CreateEnemy(ref enemy.boss[3], "BossNganu", State.FormationBase.TOP_SINGLE, 0, 50, 100);
        enemyList[i] = enemy;

        i++;

        #endregion
    }

    /// <summary>
    /// Expands enemyList into spawnList, a flat list that ManageSpawn walks in order. Each entry's
    /// delay is the number of ticks to wait after it before the next entry runs, and entries with
    /// an empty name spawn nothing and act as pauses. There are stageSwarmMax + 1 swarms. Each
    /// swarm has intro, middle and horde phases followed by its bosses, with LevelUp entries
    /// between swarms, and the list ends with a pause and Win.
    /// </summary>
    void CreateStage()
    {
        int index = 0;
        float lastIndex;

        //	Level 0
        CreateEnemy(ref spawnList[index], string.Empty, State.FormationBase.LEFT_SINGLE, 75, 0, 0);
        // Entry 0 is a 75-tick pause before the first enemy. Its formation is never used, because
        // the empty name makes it non-spawning.
        index++;

        int introCount = 0;
        int entryIndex = 0;
        int middleCount = 0;

        int hordeCount = 0;
        // intensity sets the size of each phase and is multiplied by stageEnemyNumberFactor per
        // swarm. level sets the boss count and grows by stageBossNumberFactor. rank picks the tier
        // and grows by stageRankNumberFactor.
        float intensity = stageFirstEnemyNumber;
        float level = stageFirstBossNumber;
        // rank is truncated, so with a step of 1.0 the swarms use tiers 0, 1, 2 … 10 in turn.
        float rank = 0.27f;

        // addDelay and delaySequence are declared outside the swarm loop, so the pacing counters
        // carry across phases and swarms instead of restarting.
        int delay = 0;
        int addDelay = 0;
        int delaySequence = 0;
        int j = 0;

        // j runs from 0 to stageSwarmMax inclusive, so the default 10 gives 11 swarms.
        while (j <= stageSwarmMax)
        {
            //	Busy
            introCount = Mathf.Max((int)(0.35f * intensity), 1);
            // At the starting intensity of 8, the phases get 2 intro (2.8 truncated), 2 middle and
            // 2 horde (2.4). By the last swarm, intensity is 8 × 1.18^10, about 41.9, giving 14,
            // 14 and 12. Only introCount is forced to at least 1.
            middleCount = (int)(0.35f * intensity);
            hordeCount = (int)(0.3f * intensity);

            // bossNum truncates level, which starts at 1 and grows by 0.2 per swarm, so it rises
            // by one about every five swarms.
            int bossNum = (int)level;
            int rankI = (int)rank;

            // Clamps to the last tier, so a longer stage or a larger rank step keeps reusing that
            // tier instead of indexing past enemyList.
            if (rankI >= enemyList.Length)
                rankI = enemyList.Length - 1;

            EnemyRankList rankList = enemyList[rankI];
            lastIndex = rankList.intro.Length - 1;

            for (i = 0; i < introCount; i++)
            {
                lastIndex = rankList.intro.Length - 1;
                // Random.value lies in [0,1], so value × lastIndex + 0.45 runs from 0.45 to
                // lastIndex + 0.45 and truncates to 0 … lastIndex. With 6 entries, index 0 needs a
                // value below 0.11 and index 5 needs at least 0.91, so the end entries come up
                // less often than the middle ones.
                entryIndex = (int)(Random.value * lastIndex + 0.45f);
                EnemyConfig.SpawnInfo spawnInfo = rankList.intro[entryIndex];
                // The upper bound is excluded, so a 70–150 template yields 70 to 149.
                delay = Random.Range(spawnInfo.delayMin, spawnInfo.delayMax);
                addDelay += delay;
                delaySequence++;
                // Every 8th spawn in the shared count, the summed delays since the last check are
                // tested. Below 440, this entry's delay becomes 30, and the sum is then cleared.
                // For example, eight delays of 50 sum to 400, so the eighth becomes 30.
                if (delaySequence >= 8)
                {
                    delaySequence = 0;
                    if (addDelay < 440)
                        delay = 30;
                    addDelay = 0;
                }

                // The template's name and formation are copied with the drawn delay, and delayMin
                // and delayMax are stored as 0, because only delay is read from spawnList.
                CreateEnemy(ref spawnList[index], spawnInfo.name, spawnInfo.formation, delay, 0, 0);
                index++;
            }

            // A 60-tick pause closes the intro phase, and the same kind of entry closes the other
            // two phases.
            CreateEnemy(ref spawnList[index], string.Empty, State.FormationBase.NONE, 60, 0, 0);
            index++;

            // Set once before the loop, unlike the intro loop, which recomputes it on each pass to
            // the same value.
            lastIndex = rankList.middle.Length - 1;

            for (i = 0; i < middleCount; i++)
            {
                entryIndex = (int)(Random.value * lastIndex + 0.45f);
                EnemyConfig.SpawnInfo spawnInfo = rankList.middle[entryIndex];
                delay = Random.Range(spawnInfo.delayMin, spawnInfo.delayMax);
                addDelay += delay;
                delaySequence++;
                // Same pacing rule as the intro, with a 10-spawn window, a 550-tick threshold and
                // 20 as the replacement delay.
                if (delaySequence >= 10)
                {
                    delaySequence = 0;
                    if (addDelay < 550)
                        delay = 20;
                    addDelay = 0;
                }
                CreateEnemy(ref spawnList[index], spawnInfo.name, spawnInfo.formation, delay, 0, 0);
                index++;
            }

            CreateEnemy(ref spawnList[index], string.Empty, State.FormationBase.NONE, 60, 0, 0);
            index++;

            lastIndex = rankList.horde.Length - 1;

            for (i = 0; i < hordeCount; i++)
            {
                entryIndex = (int)(Random.value * lastIndex + 0.45f);
                EnemyConfig.SpawnInfo spawnInfo = rankList.horde[entryIndex];
                delay = Random.Range(spawnInfo.delayMin, spawnInfo.delayMax);
                addDelay += delay;
                delaySequence++;
                // Horde pacing uses a 12-spawn window, a 660-tick threshold and 15 as the
                // replacement delay.
                if (delaySequence >= 12)
                {
                    delaySequence = 0;
                    if (addDelay < 660)
                        delay = 15;
                    addDelay = 0;
                }
                CreateEnemy(ref spawnList[index], spawnInfo.name, spawnInfo.formation, delay, 0, 0);
                index++;
            }

            CreateEnemy(ref spawnList[index], string.Empty, State.FormationBase.NONE, 60, 0, 0);
            index++;

            //	Boss
            for (i = 0; i < bossNum; i++)
            {
                // Switches on the shared loop counter i. The first boss spawns at once, the second
                // follows a wave from the intro pool, the third a wave from the middle pool, and
                // any later ones a wave from the horde pool.
                switch (i)
                {
                    case 0:
                        // The whole switch is one scope, so spawn, declared here, is reused by the
                        // other cases, each of which assigns it before reading.
                        EnemyConfig.SpawnInfo spawn = rankList.boss[i];
                        delay = Random.Range(spawn.delayMin, spawn.delayMax);
                        CreateEnemy(ref spawnList[index], spawn.name, spawn.formation, delay, 0, 0);
                        index++;
                        // This 45-tick entry keeps the boss formation but has no name, so it
                        // spawns nothing and only acts as a pause.
                        CreateEnemy(ref spawnList[index], string.Empty, spawn.formation, 45, 0, 0);
                        index++;
                        break;
                    case 1://Respite
                        lastIndex = rankList.intro.Length - 1;
                        // The lead-in wave is half the intro count plus one; introCount 2 gives 2
                        // enemies, and 5 gives 3. waveSize is declared here and reused by the
                        // later cases.
                        int waveSize = (int)(0.5f * introCount) + 1;
                        entryIndex = 0;

                        for (int g = 0; g < waveSize; g++)
                        {
                            entryIndex = (int)(Random.value * lastIndex + 0.45f);
                            spawn = rankList.intro[entryIndex];
                            delay = Random.Range(spawn.delayMin, spawn.delayMax);
                            addDelay += delay;
                            delaySequence++;
                            // The lead-in waves use a 10-spawn window, a 660-tick threshold and 9
                            // as the replacement delay, on the same running counters.
                            if (delaySequence >= 10)
                            {
                                delaySequence = 0;
                                if (addDelay < 660)
                                    delay = 9;
                                addDelay = 0;
                            }
                            CreateEnemy(ref spawnList[index], spawn.name, spawn.formation, delay, 0, 0);
                            index++;
                        }

                        CreateEnemy(ref spawnList[index], string.Empty, State.FormationBase.NONE, 45, 0, 0);
                        index++;

                        // The boss index follows i but is clamped to the last entry; with a
                        // 3-entry boss list, i = 4 uses boss[2].
                        entryIndex = i;
                        if (entryIndex >= rankList.boss.Length)
                            entryIndex = rankList.boss.Length - 1;

                        spawn = rankList.boss[entryIndex];
                        delay = Random.Range(spawn.delayMin, spawn.delayMax);
                        CreateEnemy(ref spawnList[index], spawn.name, spawn.formation, delay, 0, 0);
                        index++;

                        CreateEnemy(ref spawnList[index], string.Empty, State.FormationBase.NONE, 45, 0, 0);
                        index++;
                        break;
                    case 2:
                        lastIndex = rankList.middle.Length - 1;
                        // This lead-in draws from the middle pool; middleCount 4 gives a wave of
                        // 3.
                        waveSize = (int)(0.5f * middleCount) + 1;
                        entryIndex = 0;

                        for (int g = 0; g < waveSize; g++)
                        {
                            entryIndex = (int)(Random.value * lastIndex + 0.45f);
                            spawn = rankList.middle[entryIndex];
                            delay = Random.Range(spawn.delayMin, spawn.delayMax);
                            addDelay += delay;
                            delaySequence++;
                            if (delaySequence >= 10)
                            {
                                delaySequence = 0;
                                if (addDelay < 660)
                                    delay = 9;
                                addDelay = 0;
                            }
                            CreateEnemy(ref spawnList[index], spawn.name, spawn.formation, delay, 0, 0);
                            index++;
                        }

                        CreateEnemy(ref spawnList[index], string.Empty, State.FormationBase.NONE, 45, 0, 0);
                        index++;

                        entryIndex = i;
                        if (entryIndex >= rankList.boss.Length)
                            entryIndex = rankList.boss.Length - 1;

                        spawn = rankList.boss[entryIndex];
                        delay = Random.Range(spawn.delayMin, spawn.delayMax);
                        CreateEnemy(ref spawnList[index], spawn.name, spawn.formation, delay, 0, 0);
                        index++;

                        CreateEnemy(ref spawnList[index], string.Empty, State.FormationBase.NONE, 45, 0, 0);
                        index++;
                        break;
                    default:
                        lastIndex = rankList.horde.Length - 1;
                        // This lead-in draws from the horde pool, and the +1 keeps the wave at one
                        // or more enemies.
                        waveSize = (int)(0.5f * hordeCount) + 1;
                        entryIndex = 0;

                        for (int g = 0; g < waveSize; g++)
                        {
                            entryIndex = (int)(Random.value * lastIndex + 0.45f);
                            spawn = rankList.horde[entryIndex];
                            delay = Random.Range(spawn.delayMin, spawn.delayMax);
                            addDelay += delay;
                            delaySequence++;
                            if (delaySequence >= 10)
                            {
                                delaySequence = 0;
                                if (addDelay < 660)
                                    delay = 9;
                                addDelay = 0;
                            }
                            CreateEnemy(ref spawnList[index], spawn.name, spawn.formation, delay, 0, 0);
                            index++;
                        }

                        CreateEnemy(ref spawnList[index], string.Empty, State.FormationBase.NONE, 45, 0, 0);
                        index++;

                        entryIndex = i;
                        if (entryIndex >= rankList.boss.Length)
                            entryIndex = rankList.boss.Length - 1;

                        spawn = rankList.boss[entryIndex];
                        delay = Random.Range(spawn.delayMin, spawn.delayMax);
                        CreateEnemy(ref spawnList[index], spawn.name, spawn.formation, delay, 0, 0);
                        index++;

                        CreateEnemy(ref spawnList[index], string.Empty, State.FormationBase.NONE, 45, 0, 0);
                        index++;
                        break;
                }
            }

            j++;

            // LevelUp goes only between swarms, not after the last one. Its delay of 0 makes
            // ManageSpawn take the next entry in the same tick.
            if (j <= stageSwarmMax)
            {
                CreateEnemy(ref spawnList[index], "LevelUp", State.FormationBase.NONE, 0, 0, 0);
                index++;
            }

            // Growth per swarm, applied after the swarm is written, so swarm 0 uses the starting
            // values.
            intensity *= stageEnemyNumberFactor;
            level += stageBossNumberFactor;
            rank += stageRankNumberFactor;
        }

        // After the last swarm comes a 150-tick pause, then Win as the final entry.
        CreateEnemy(ref spawnList[index], string.Empty, State.FormationBase.NONE, 150, 0, 0);
        index++;

        CreateEnemy(ref spawnList[index], "Win", State.FormationBase.NONE, 0, 0, 0);
        index++;

        // ManageSpawn stops at this count, and slots beyond it are never read. spawnList holds
        // ENEMY_NUMBER entries and index is never compared with that size, so the generated total
        // must fit or the array write throws.
        enemyCount = index;

        //	Powerup scatter
        for (i = 0; i < powerupScatter; i++)
        {
            // Random.Range excludes its maximum, so the draws cover 0 to enemyCount − 2. The loop
            // repeats until it finds an entry that spawns, has a formation other than NONE and has
            // no powerup yet; LevelUp and Win never qualify. It only ends if at least
            // powerupScatter such entries exist.
            do
                delay = Random.Range(0, enemyCount - 1);
            while (!spawnList[delay].spawn || spawnList[delay].formation == State.FormationBase.NONE || spawnList[delay].havePowerup);
            // The flag travels with the entry to State.CreateEnemy when ManageSpawn reaches it.
            spawnList[delay].havePowerup = true;
        }
    }

    /// <summary>
    /// Overwrites every field of the referenced SpawnInfo in place, so it works for both template
    /// arrays and spawnList slots without copying back. spawn is true exactly when the name is
    /// non-empty, which turns empty-name entries into pauses. havePowerup is always reset, so only
    /// the scatter step sets it; callers pass string.Empty, not null, for pauses.
    /// </summary>
    void CreateEnemy(ref EnemyConfig.SpawnInfo obj, string name, State.FormationBase formation, int delay, int delayMin, int delayMax)
    {
        obj.name = name;
        obj.spawn = (obj.name.Length > 0);
        obj.formation = formation;
        obj.delay = delay;
        obj.delayMin = delayMin;
        obj.delayMax = delayMax;
        obj.havePowerup = false;
    }

    /// <summary>
    /// Advances the timeline by one tick and returns false once every entry has been processed.
    /// tickdown counts down the delay of the last entry taken. When it reaches 0 or below, the next
    /// entry is taken, its delay becomes the new countdown, and the loop repeats while that delay
    /// is 0. Entry 0 has delay 75, so the first call takes it and entry 1 is taken on the 75th call
    /// after that.
    /// </summary>
    bool ManageSpawn()
    {
        tickdown--;
        while (tickdown <= 0)
        {
            // Returning false here makes Update set stageEnd, and spawnIndex stays at enemyCount.
            if (spawnIndex >= enemyCount)
                return false;

            spawnObject = spawnList[spawnIndex];
            // The new countdown is this entry's own delay, so a pause entry delays whatever comes
            // after it.
            tickdown = spawnObject.delay;

            if (spawnObject.spawn)
            {
                // Named entries, including LevelUp and Win, go to State.CreateEnemy with their
                // formation and powerup flag; only entries with an empty name are skipped.
                State.CreateEnemy(spawnObject.name, spawnObject.formation, spawnObject.havePowerup);
            }

            spawnIndex++;
        }

        return true;
    }

    /// <summary>
    /// Fixed capacity of spawnList, which CreateStage fills from index 0.
    /// </summary>
    private const int ENEMY_NUMBER = 1450;
    
    /// <summary>
    /// powerupScatter is the number of entries that get a powerup. Being a public serialized field,
    /// a value set on the component overrides 20.
    /// </summary>
    public int enemyCount, powerupScatter=20;

    /// <summary>
    /// A value type: copying it copies the four array references, which is why each tier is written
    /// back after it is filled.
    /// </summary>
    struct EnemyRankList
    {
        /// <summary>
        /// intro, middle and horde are picked from at random, while boss is read by position.
        /// </summary>
        public EnemyConfig.SpawnInfo[] intro, middle, horde, boss;
    }
    private EnemyRankList[] enemyList;

    /// <summary>
    /// Written by CreateStage and read by ManageSpawn; only the first enemyCount entries are
    /// meaningful.
    /// </summary>
    public EnemyConfig.SpawnInfo[] spawnList = new EnemyConfig.SpawnInfo[ENEMY_NUMBER];

    bool stageEnd;
    /// <summary>
    /// Both start at 0, so the first ManageSpawn call takes entry 0 at once.
    /// </summary>
    int tickdown, spawnIndex;
    /// <summary>
    /// Holds a copy of the entry most recently taken by ManageSpawn.
    /// </summary>
    EnemyConfig.SpawnInfo spawnObject;
    /// <summary>
    /// i serves as the tier counter in CreateEnemyRankList and as the counter for every for loop in
    /// CreateStage, where the boss switch also reads it.
    /// </summary>
    int i, ii, m;
    /// <summary>
    /// Assigned only when Start hides the slider.
    /// </summary>
    GameObject slider;
    /// <summary>
    /// Set in Start and used by StopMusic.
    /// </summary>
    AudioSource audio;

    /// <summary>
    /// Per-swarm growth: phase sizes × 1.18, tier + 1.0 and boss level + 0.2.
    /// </summary>
    float stageEnemyNumberFactor = 1.18f, stageRankNumberFactor = 1.0f, stageBossNumberFactor = 0.2f;
    /// <summary>
    /// Starting intensity for swarm 0.
    /// </summary>
    int stageFirstEnemyNumber = 8;
    /// <summary>
    /// Starting boss level, giving one boss per swarm at first.
    /// </summary>
    float stageFirstBossNumber = 1;
    /// <summary>
    /// Highest swarm index, so the stage has this many swarms plus one.
    /// </summary>
    int stageSwarmMax = 10;

    #region CONFIRMATION

    #region Menus

    /// <summary>
    /// Static so other scripts can reach the menus. DisableMenus reassigns them on each Start.
    /// </summary>
    public static GameObject gameoverMenu;
    public static GameObject continueMenu;
    public static GameObject pauseMenu;
    public static GameObject winMenu;
    public static GameObject confirmMenu;

    /// <summary>
    /// GameObject.Find only returns active objects, so each menu must be active in the scene when
    /// this runs. Afterwards they are inactive, and a second call in the same scene would not find
    /// them.
    /// </summary>
    void DisableMenus()
    {
        gameoverMenu = GameObject.Find("MenuGameover");
        gameoverMenu.SetActive(false);

        continueMenu = GameObject.Find("MenuContinue");
        continueMenu.SetActive(false);

        pauseMenu = GameObject.Find("MenuPause");
        pauseMenu.SetActive(false);

        winMenu = GameObject.Find("MenuWin");
        winMenu.SetActive(false);

        confirmMenu = GameObject.Find("MenuConfirmation");
        confirmMenu.SetActive(false);
    }

    #endregion

    #endregion
}
