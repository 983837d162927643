/*
 * Builds the match's Field object in code and wires it to controllers the caller has already made:
 * a gameplay camera with a shake component, the striker, the stadium and goalkeeper backgrounds,
 * five element pools and then the cinematic director. Two local helpers capture `field`,
 * `disablePoint` and the striker, so every pool and element they create shares the same release
 * point, player, spawn depth and speed. Each pool's elements go into a fresh list that becomes
 * that pool's `pooledObjects`. BuildCinematics runs last and reads `clash.clashesConfig`, so that
 * config must be set before BuildField is called.
 */
using System.Collections.Generic;
using UnityEngine;

// The match field, in the Field's local space: lanes at x = -1, 0, 1; elements come from z = SPAWN_Z towards the striker at z = 0 and
// are released behind it (disablePoint). Trigger colliders of each element kind sit in their own y band, all inside the striker's tall
// collider, so only the striker meets them (as Unity's collision layers would). The cinematics: every sequence the Clash assets name.
public static partial class Scenes
{
    /// <summary>
    /// ELEMENT_SPEED drives both each element's MovableObject and the barrier pools' barrierSpeed,
    /// so they move together. At 6 units/s an element takes 20 / 6 ≈ 3.3 s to reach the striker and
    /// 26 / 6 ≈ 4.3 s to reach disablePoint at z = -6.
    /// </summary>
    const float SPAWN_Z = 20f, ELEMENT_SPEED = 6f;

    /// <summary>
    /// game.touchPlayerZone must already exist, because the striker's drag controller and its
    /// `content` are set from it.
    /// </summary>
    static void BuildField(GameController game, MatchController match, ClashController clash, EnergyController energy, ClashControllerUI clashUI, ClickFeedbackController feedback)
    {
        Transform field = Build.Obj("Field").transform;
        GameplayController gameplay = game.gameplayController = field.gameObject.AddComponent<GameplayController>();
        gameplay.cam = Build.Add<Camera>("gameplayCamera", field);
        // The camera sits 3 up and 6 behind the striker, which is the same z as disablePoint, so
        // elements are released at the camera's plane.
        gameplay.cam.transform.localPosition = new Vector3(0f, 3f, -6f);
        // There is a single CameraShake: match.gameplayCamera and striker.cameraShake both point
        // to it.
        CameraShake shake = match.gameplayCamera = gameplay.cam.gameObject.AddComponent<CameraShake>();
        shake.amplitude = new Vector2(0.02f, 0.02f);
        shake.frequency = 2f;

        SoccerPlayerController striker = Build.Add<SoccerPlayerController>("striker", field);
        game.playerController = match.playerController = energy.playerController = clashUI.playerController = striker;
        // "RUN" is listed first, so it is the initial state; the two PASSED states go back to RUN
        // when they finish.
        striker.spriteAnimationStates = GameParts.States(striker.gameObject, "RUN", "UP_PASSED>RUN", "DOWN_PASSED>RUN", "DAMAGE", "CHARGING");
        striker.playerSpriteRenderer = striker.GetComponent<SpriteRenderer>();
        striker.ballAnimation = GameParts.States(Build.Obj("strikerBall", striker.transform), "RUNNING", "CHARGING", "DISCHARGING");
        striker.dragController = game.touchPlayerZone;
        game.touchPlayerZone.content = striker.transform;
        striker.cameraShake = shake;
        striker.energyController = energy;
        striker.coinCollectedFX = Build.Add<CoinCollectedFX>("coinCollectedFX", striker.transform);
        striker.coinCollectedFX.particlesSystems = new[] { Build.Add<ParticleSystem>("coinParticles", striker.coinCollectedFX.transform) };
        striker.damageTime = 1f;
        striker.blinkTime = 0.1f;
        // The box spans y -5 to 5, covering every band from -4 to -1. Its 0.4 width (x -0.2 to 0.2
        // in the centre lane) does not reach a lane-wide box at x = ±1, which spans 0.5 to 1.5.
        GameParts.Boxes(striker.gameObject, Vector3.zero, new Vector3(0.4f, 10f, 1f));

        BackgroundController background = game.backgroundController = field.gameObject.AddComponent<BackgroundController>();
        background.trBackground = Build.Obj("background", field).transform;
        background.spStadium = Build.Add<SpriteRenderer>("spStadium", background.trBackground);
        background.expansionScale = 1.5f;
        background.stadiumFadeTime = 1f;
        GoalkeeperBackground keeperBackground = game.goalkeeperBackground = Build.Add<GoalkeeperBackground>("goalkeeperBackground", field);
        keeperBackground.goalkeeper = Build.Add<Goalkeeper>("goalkeeper", keeperBackground.transform);
        // The goalkeeper starts at z = 40, twice SPAWN_Z, and moves slowly compared with the
        // elements.
        keeperBackground.goalkeeper.transform.localPosition = new Vector3(0f, 0f, 40f);
        keeperBackground.goalkeeper.movableObject = keeperBackground.goalkeeper.gameObject.AddComponent<MovableObject>();
        keeperBackground.goalkeeper.movableObject.speed = 0.5f;
        keeperBackground.spGoalkeeper = keeperBackground.goalkeeper.gameObject.AddComponent<SpriteRenderer>();

        Transform disablePoint = Build.Obj("disablePoint", field).transform;
        disablePoint.localPosition = new Vector3(0f, 0f, -6f);
        // Puts a pool on the Field and gives it the pool type, the shared disablePoint and the
        // striker.
        T Pool<T>(string name, PoolType type) where T : GameplayElementPool
        {
            T pool = Build.Add<T>(name, field);
            pool.poolType = type;
            pool.disablePoint = disablePoint;
            pool.playerController = striker;
            return pool;
        }
        // Creates an inactive element under its pool at lane x and z = SPAWN_Z, with its own mover
        // at ELEMENT_SPEED, and appends it to the caller's list.
        T Element<T>(string name, Component pool, float x, List<PooleableObject> into) where T : GameplayElement
        {
            T element = Build.Add<T>(name, pool.transform, false);
            element.transform.localPosition = new Vector3(x, 0f, SPAWN_Z);
            element.movableObject = element.gameObject.AddComponent<MovableObject>();
            element.movableObject.speed = ELEMENT_SPEED;
            into.Add(element);
            return element;
        }
        // A height of 0.5 centred on a band value keeps each box within ±0.25 of that band, so
        // bands one unit apart never overlap.
        Vector3 Size(float width, float depth = 0.25f) => new Vector3(width, 0.5f, depth);

        // Barriers (band y = -4): hit colliders beside the hole, a pass collider in it (none for ACROSS).
        BarrierPool barriers = Pool<BarrierPool>("barriersPool", PoolType.BARRIER);
        barriers.barrierSpeed = ELEMENT_SPEED;
        barriers.initialBarrierPosition = Build.Obj("initialBarrierPosition", barriers.transform).transform;
        barriers.initialBarrierPosition.localPosition = new Vector3(0f, 0f, SPAWN_Z);
        // `hits` holds (x centre, width) pairs. DOWN/UP {-1,1,1,1} gives unit boxes at x = -1 and
        // x = 1, leaving the centre lane open. ACROSS_SMALL_LEFT {0.5,2} gives one box spanning
        // -0.5 to 1.5, so only the left lane is open; the RIGHT kind mirrors it.
        var barrierKinds = new (Barrier.BarrierType type, Barrier.HolePosition hole, float[] hits)[]
        {
            (Barrier.BarrierType.DOWN_BIG_CENTER, Barrier.HolePosition.DOWN, new[] { -1f, 1f, 1f, 1f }),
            (Barrier.BarrierType.UP_BIG_CENTER, Barrier.HolePosition.UP, new[] { -1f, 1f, 1f, 1f }),
            (Barrier.BarrierType.ACROSS_SMALL_LEFT, Barrier.HolePosition.ACROSS, new[] { 0.5f, 2f }),
            (Barrier.BarrierType.ACROSS_SMALL_RIGHT, Barrier.HolePosition.ACROSS, new[] { -0.5f, 2f })
        };
        var pooled = new List<PooleableObject>();
        // Two instances per kind, eight barriers in all.
        foreach (var kind in barrierKinds)
            for (int i = 0; i < 2; i++)
            {
                Barrier barrier = Element<Barrier>("barrier_" + kind.type + "_" + i, barriers, 0f, pooled);
                barrier.barrierType = kind.type;
                barrier.holePosition = kind.hole;
                barrier.spriteAnimation = GameParts.States(barrier.gameObject, "IDLE");
                // Both fields refer to the SpriteRenderer that States added.
                barrier.spRenderer = barrier.spBarrier = barrier.GetComponent<SpriteRenderer>();
                barrier.spBarrier.size = new Vector2(3f, 1f);
                barrier.spMask = Build.Add<SpriteRenderer>("spMask", barrier.transform);
                barrier.barrierHit = Build.Add<BarrierHit>("goHitColliders", barrier.transform);
                barrier.goHitColliders = barrier.barrierHit.gameObject;
                // The array length must be even, because index h + 1 is read for each pair.
                for (int h = 0; h < kind.hits.Length; h += 2)
                    GameParts.Boxes(barrier.goHitColliders, new Vector3(kind.hits[h], -4f, 0f), Size(kind.hits[h + 1]));
                barrier.barrierPassed = Build.Add<BarrierPassed>("goPassCollider", barrier.transform);
                barrier.goPassCollider = barrier.barrierPassed.gameObject;
                // ACROSS barriers get no box here, so their pass object has no collider.
                if (kind.hole != Barrier.HolePosition.ACROSS)
                    GameParts.Boxes(barrier.goPassCollider, new Vector3(0f, -4f, 0f), Size(1f));
            }
        barriers.pooledObjects = pooled.ToArray();

        // Small barriers (band y = -3): SMALL one lane wide, DOUBLE two posts with the middle free.
        BarriersSmallPool smallBarriers = Pool<BarriersSmallPool>("barriersSmallPool", PoolType.BARRIERS_SMALL);
        smallBarriers.barrierSpeed = ELEMENT_SPEED;
        smallBarriers.srcPosition = Build.Obj("srcPosition", smallBarriers.transform).transform;
        smallBarriers.srcPosition.localPosition = new Vector3(0f, 0f, SPAWN_Z);
        // A new list is used so this pool's array holds only its own elements.
        pooled = new List<PooleableObject>();
        foreach (BarrierSmall.BarrierSmallType type in new[] { BarrierSmall.BarrierSmallType.SMALL, BarrierSmall.BarrierSmallType.DOUBLE })
            for (int i = 0; i < 3; i++)
            {
                BarrierSmall barrier = Element<BarrierSmall>("barrierSmall_" + type + "_" + i, smallBarriers, 0f, pooled);
                barrier.type = type;
                barrier.zThreasholdToAction = 10f;
                barrier.statesSpriteAnimation = new[] { GameParts.States(barrier.gameObject, "IDLE", "TURNING_ON") };
                if (type == BarrierSmall.BarrierSmallType.SMALL)
                    GameParts.Boxes(barrier.gameObject, new Vector3(0f, -3f, 0f), Size(1f));
                else
                    GameParts.Boxes(barrier.gameObject, new Vector3(-1f, -3f, 0f), Size(0.6f), new Vector3(1f, -3f, 0f), Size(0.6f));
            }
        smallBarriers.pooledObjects = pooled.ToArray();

        // Coins (band y = -2): groups of three in a lane, one coin a unit apart.
        CoinsPool coins = Pool<CoinsPool>("coinsPool", PoolType.COINS);
        coins.matchController = match;
        // A single animator table is shared by every coin.
        AnimatorController coinSpin = new AnimatorController().State("Coin_01", 1f, "Coin_01");
        pooled = new List<PooleableObject>();
        // Three kinds × three groups × three coins makes 27 coins.
        var coinKinds = new (CoinsGroup.CoinsGroupType type, float x)[]
            { (CoinsGroup.CoinsGroupType.COINS_X3, 0f), (CoinsGroup.CoinsGroupType.GROUP_01_LEFT, -1f), (CoinsGroup.CoinsGroupType.GROUP_01_RIGHT, 1f) };
        foreach (var kind in coinKinds)
            for (int i = 0; i < 3; i++)
            {
                CoinsGroup group = Element<CoinsGroup>("coins_" + kind.type + "_" + i, coins, kind.x, pooled);
                group.coinsGroupType = kind.type;
                group.coins = new Coin[3];
                for (int c = 0; c < group.coins.Length; c++)
                {
                    Coin coin = group.coins[c] = Build.Add<Coin>("coin" + c, group.transform);
                    // The coins sit at z 0, 1 and 2 within their group.
                    coin.transform.localPosition = new Vector3(0f, 0f, c);
                    coin.coinAnimator = Build.Animator(coin.gameObject, coinSpin);
                    GameParts.Boxes(coin.gameObject, new Vector3(0f, -2f, 0f), new Vector3(0.6f, 0.5f, 0.5f));
                }
            }
        coins.pooledObjects = pooled.ToArray();

        // Charger areas (band y = -1): MEDIUM one lane (placed at the left/right source), FULL the three lanes; one slice each, 4 units long.
        ChargerAreasPool chargers = Pool<ChargerAreasPool>("chargerAreasPool", PoolType.CHARGER_AREA);
        chargers.energyController = energy;
        chargers.zThreasholdToAction = 10f;
        chargers.leftSrcPosition = Build.Obj("leftSrcPosition", chargers.transform).transform;
        chargers.leftSrcPosition.localPosition = new Vector3(-1f, 0f, SPAWN_Z);
        chargers.rightSrcPosition = Build.Obj("rightSrcPosition", chargers.transform).transform;
        chargers.rightSrcPosition.localPosition = new Vector3(1f, 0f, SPAWN_Z);
        // One two-frame sprite array is reused for every state of every slice.
        Sprite[] sliceFrames = GameParts.Sprites("charger_slice");
        pooled = new List<PooleableObject>();
        foreach (ChargerArea.ChargerAreaSize size in new[] { ChargerArea.ChargerAreaSize.MEDIUM, ChargerArea.ChargerAreaSize.FULL })
            for (int i = 0; i < 2; i++)
            {
                ChargerArea area = Element<ChargerArea>("chargerArea_" + size + "_" + i, chargers, 0f, pooled);
                area.size = size;
                area.timeBetweenSliceActivation.timer = 0.1f;
                ChargerHorizontalLine line = Build.Add<ChargerHorizontalLine>("chargerLine", area.transform);
                ChargerSlice slice = Build.Add<ChargerSlice>("chargerSlice", line.transform);
                slice.statesSpriteAnimation = GameParts.States(slice.gameObject, "APPROACHING", "TURNING_ON>LOOPED", "LOOPED");
                slice.charging_turningOn = slice.charging_looped = slice.charging_approaching = sliceFrames;
                slice.discharging_turningOn = slice.discharging_looped = slice.discharging_approaching = sliceFrames;
                // The box spans z 0 to 4 relative to its area. FULL is 3 wide (x -1.5 to 1.5, all
                // lanes); MEDIUM is 1 wide.
                GameParts.Boxes(slice.gameObject, new Vector3(0f, -1f, 2f), new Vector3(size == ChargerArea.ChargerAreaSize.FULL ? 3f : 1f, 0.5f, 4f));
                line.slices = new[] { slice };
                area.chargerLines = new[] { line };
            }
        chargers.pooledObjects = pooled.ToArray();

        // Defenders: no collider; passing offsetPlayerThreasholdToVersusAnimation ahead of the striker starts the versus.
        DefendersPool defenders = match.defendersPool = Pool<DefendersPool>("defendersPool", PoolType.DEFENDERS);
        defenders.gameplayController = game;
        defenders.soccerPlayerType = SoccerPlayerType.DEFENDER;
        defenders.offsetPlayerThershold = 1f;
        defenders.offsetPlayerThreasholdToVersusAnimation = 4f;
        pooled = new List<PooleableObject>();
        for (int i = 0; i < 2; i++)
            Element<Defender>("defender" + i, defenders, 0f, pooled);
        defenders.pooledObjects = pooled.ToArray();
        // The five pools are listed in the order they were built.
        match.pools = new ObjectPool[] { barriers, smallBarriers, coins, chargers, defenders };

        BuildCinematics(game, clash);
    }

    // One sequence per id the Clash assets name. Durations: > 0 timed shot, 0 the clash shot (stays, with the ball), < 0 a slot the
    // tournament's prefab fills (GameController.SetUpGameplay).
    static void BuildCinematics(GameController game, ClashController clash)
    {
        // The director is created without a parent.
        CinematicDirector director = clash.cinematicDirector = Build.Add<CinematicDirector>("CinematicDirector");
        director.clashController = clash;
        var sequences = new List<CinematicSequence>();
        // Builds one GameObject per id. The shots array has one slot per duration, and a negative
        // duration leaves its slot null. For example, {0.5, -1, 1} gives shots[0] at 0.5 s,
        // shots[1] null and shots[2] at 1 s.
        CinematicSequence Sequence(string id, bool clashSequence, params float[] durations)
        {
            GameObject owner = Build.Obj(id, director.transform);
            CinematicSequence sequence = clashSequence ? owner.AddComponent<CinematicClashSequence>() : owner.AddComponent<CinematicSequence>();
            sequence.sequenceID = id;
            sequence.shots = new CinematicShot[durations.Length];
            for (int i = 0; i < durations.Length; i++)
            {
                if (durations[i] < 0f)
                    continue;
                CinematicShot shot = sequence.shots[i] = GameParts.Shot(id + "_" + i, owner.transform, durations[i]);
                if (durations[i] == 0f)
                    GameParts.Ball(shot.transform);
                // Every built shot of a sequence whose id starts with VERSUS gets the localized
                // versus label.
                if (id.StartsWith("VERSUS"))
                    Build.LocalizedLabel("lbVersus", shot.transform, "str_gameplay_versus");
            }
            sequences.Add(sequence);
            return sequence;
        }
        // Each clash yields four sequences. Ids are not checked for repeats, so a repeated id
        // gives two objects with the same id.
        foreach (Clash c in clash.clashesConfig.clashes)
        {
            // A non-goalkeeper clash gets a 1.5 s versus, a clash shot with the ball, and 1 s
            // success and failure shots.
            bool keeper = c.enemyType == SoccerPlayerType.GOALKEEPER;
            CinematicSequence versus = Sequence(c.versusSequenceID, false, keeper ? -1f : 1.5f);
            CinematicSequence clashShot = Sequence(c.clashSequenceID, true, keeper ? -1f : 0f);
            CinematicSequence success = Sequence(c.successSequenceID, true, keeper ? new[] { 0.5f, -1f, 1f } : new[] { 1f });
            CinematicSequence failure = Sequence(c.failureSequenceID, true, keeper ? new[] { 0.5f, -1f, 1f } : new[] { 1f });
            // Only goalkeeper clashes are stored on the game; if more than one exists, the last
            // one wins.
            if (!keeper)
                continue;
            game.versusSequence = versus;
            // These casts hold because clashSequence was true when these three were built.
            game.clashStrikerGoalkeeperSequence = (CinematicClashSequence)clashShot;
            game.strikerGoalkeeperSuccessSequence = (CinematicClashSequence)success;
            game.strikerGoalkeeperFailureSequence = (CinematicClashSequence)failure;
        }
        director.sequences = sequences.ToArray();
    }
}
