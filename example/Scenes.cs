// The host's part of the game: each scene's objects, as its scene file would hold them, with the
// animation events that its animators carry. Sprites are blank placeholders named after their art.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using SceneName = DischargedGameScenes.SceneName;

public static class Scenes
{
    /// <summary>
    /// Each key has to match what DischargedGameScenes.GetSceneFileName builds, because
    /// Program.Start and FadeSceneManager load scenes by that name. For example, Bar is enum value
    /// 5, which formats to "05-Bar", and VA is 8, which gives "08-VA".
    /// </summary>
    public static void Register()
    {
        Engine.Register("01-Intro", Intro);
        Engine.Register("02-Track", Track);
        Engine.Register("03-Airport", Airport);
        Engine.Register("04-Street", Street);
        Engine.Register("05-Bar", Bar);
        Engine.Register("06-DrinkingGame", DrinkingGame);
        Engine.Register("08-VA", VA);
    }

    /// <summary>An object at a local position under its parent; Add, Sprite and Box put components on it.</summary>
    static GameObject Make(string name, float x = 0, float y = 0, Transform parent = null)
    {
        // The false argument keeps local values, so x and y are relative to the parent. With a
        // null parent the object sits at the scene root and x and y are world coordinates.
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// The optional setUp runs right after AddComponent and before the component is returned.
    /// Fields can be wired inline, and later lines can read what setUp filled.
    /// </summary>
    static T Add<T>(this GameObject go, Action<T> setUp = null) where T : Component, new()
    {
        T component = go.AddComponent<T>();
        setUp?.Invoke(component);
        return component;
    }

    /// <summary>
    /// With shown false the renderer starts disabled. HintBubbleController shows and hides its
    /// bubble by toggling this same SpriteRenderer.enabled.
    /// </summary>
    static GameObject Sprite(this GameObject go, string sprite, bool shown = true)
    {
        go.Add<SpriteRenderer>(r => { r.sprite = new Sprite(sprite); r.enabled = shown; });
        return go;
    }

    /// <summary>
    /// The BoxCollider2D is what raises Interactor's OnTriggerEnter2D and OnTriggerExit2D, so an
    /// object without a Box is never reported in or out of range.
    /// </summary>
    static GameObject Box(this GameObject go, float width, float height)
    {
        go.Add<BoxCollider2D>(c => c.size = new Vector2(width, height));
        return go;
    }

    /// <summary>
    /// The fade Image always gets its own "Fade" object. The FadeSceneManager goes on the given
    /// object if one is passed, otherwise on a new one.
    /// </summary>
    static FadeSceneManager Fade(GameObject on = null)
    {
        Image image = Make("Fade").Add<Image>();
        return (on ?? Make("FadeSceneManager")).Add<FadeSceneManager>(f => f.fadeImage = image);
    }

    static Camera Camera(string name = "Main Camera", float x = 0, float y = 0)
    {
        // The camera sits at z -10, behind the sprites at z 0. CameraFollow keeps the camera's own
        // z, so it stays at -10 while following.
        return Make(name).Add<Camera>(c => c.transform.position = new Vector3(x, y, -10));
    }

    /// <summary>The walking player: Move and Interact bound, an Interactor and a trigger box.</summary>
    static PlayerController Player(float x, float y)
    {
        // The 1 by 1 box lets the Interactor on this object receive trigger callbacks from doors
        // and other interactables.
        GameObject go = Make("Player", x, y).Sprite("player").Box(1, 1);
        // The Animator is added before PlayerController because PlayerController.Awake caches it
        // with GetComponent. The PlayerPassedOut event fires two seconds into PassedOut, which
        // starts after PassOut sets the trigger, and it calls onPassedOut.
        go.Add<Animator>().Starts("Idle").When("PassOut", true, "PassedOut").After("PassedOut", 2f, "PlayerPassedOut");
        PlayerController player = go.Add<PlayerController>();
        // Move goes straight to PlayerController.Move. Interact goes to the Interactor, which
        // forwards the press to every interactable currently in range.
        go.Add<PlayerInput>().Bind("Move", player.Move).Bind("Interact", go.Add<Interactor>().Interact);
        return player;
    }

    static DoorSceneTrigger Door(string name, float x, float y, SceneName to, FadeSceneManager fade, Transform parent = null)
    {
        // DoorSceneTrigger.OnInRange calls GetComponent<PlayerController> on the entering
        // Interactor, so only an Interactor sitting on a PlayerController object can walk through
        // it.
        return Make(name, x, y, parent).Sprite("door").Box(1, 2).Add<DoorSceneTrigger>(d => { d.nextScene = to; d.fadeSceneManager = fade; });
    }

    static void Intro()
    {
        Camera();
        // A single bubble is shared by both characters and the select manager, so all three drive
        // the same Animator.
        Animator bubble = Make("ConfirmBubble", 0, 2).Sprite("confirm_bubble").Add<Animator>().Starts("Hidden")
            .When("ShowInteractBubble", false, "Hidden").When("ShowInteractBubble", true, "Shown");
        Animator Character(string name, float x, bool female, string idle, string select)
        {
            GameObject go = Make(name, x).Sprite(name);
            go.Add<CharacterAnimatorEvents>(e => { e.isFemaleCharacter = female; e.introBubblePrompyAnimator = bubble; });
            // The select trigger is selectF or selectM depending on female. OnCharacterSelected
            // fires one second into the select state and reaches the CharacterAnimatorEvents on
            // the same object.
            return go.Add<Animator>().Starts(idle).When("idle", true, idle).When(female ? "selectF" : "selectM", true, select)
                .After(select, 1f, "OnCharacterSelected");
        }
        Animator male = Character("Male", 2, false, "M_selection_idle", "M_select");
        Animator female = Character("Female", -2, true, "F_select_idle", "F_select");
        FadeSceneManager fade = Fade();
        CharacterSelectManager select = Make("CharacterSelect").Add<CharacterSelectManager>(m =>
        {
            m.nextScene = SceneName.Track;
            m.malePlayerCharacter = male;
            m.femalePlayerCharacter = female;
            m.introBubblePrompyAnimator = bubble;
            m.fadeSceneManager = fade;
        });
        // This object has no PlayerController, so Move only picks a character through ChoosePlayer
        // and Interact confirms it through LockPlayer.
        select.gameObject.Add<PlayerInput>().Bind("Move", select.ChoosePlayer).Bind("Interact", select.LockPlayer);
    }

    static void Track()
    {
        GameObject mainCamera = Camera().gameObject;
        // The zoom camera is placed at x 9, over the Recruiters object built further down. It
        // starts inactive, and RightRecruiter is handed both cameras.
        GameObject zoomCamera = Camera("ZoomCamera", 9, 1).gameObject;
        zoomCamera.SetActive(false);
        TrackSceneManager manager = Make("TrackSceneManager").Add<TrackSceneManager>(m =>
        {
            m.Coach = Make("Coach", -3, 1).Sprite("coach");
            m.Coach.Add<Animator>().Starts("Idle").When("OnMark", true, "OnMark");
            m.SpeechBubble = Make("SpeechBubble", -3, 3).Sprite("controls_bubble");
            m.FinishBanner = Make("FinishBanner", 20, 3).Sprite("finish_banner");
            m.RaceTimer = 15;
        });
        AudioSource Audio(string name) => Make(name).Add<AudioSource>();
        Make("TrackSceneAudio").Add<TrackSceneAudioController>(a =>
        {
            a.trackSceneManager = manager;
            a.raceMusicSource = Audio("RaceMusic");
            a.cheerSource = Audio("Cheer");
            a.crowdSource = Audio("Crowd");
            a.whistleSource = Audio("Whistle");
        });
        // The finish line is at x 20, under the FinishBanner, and is 4 high, so it spans the
        // runners' lanes at y -1, 0 and 1.
        Make("FinishLine", 20).Box(0.5f, 4).Add<TrackEndController>(e => e.trackSceneManager = manager);
        NPCScript Npc(string name, float y) => Make(name, 0, y).Sprite("npc_runner").Add<NPCScript>(n =>
        {
            n.trackSceneManager = manager;
            n.gameObject.Add<Animator>().Starts("Idle").When("OnMark", true, "OnMark", "Idle").When("IsRunning", true, "Run", "OnMark");
        });
        // The two NPC runners at y 1 and -1 flank the player's runner at y 0.
        Make("NPCManager").Add<NPCManager>(m => { m.trackSceneManager = manager; m.npcs = new[] { Npc("NPC1", 1), Npc("NPC2", -1) }; });

        GameObject recruiters = Make("Recruiters", 9);
        // AudioFadeOut.FadeAudio looks up the AudioSource on its own object, so the source has to
        // be added to this same object.
        recruiters.Add<AudioSource>();
        recruiters.Add<AudioFadeOut>();
        RecruiterCutsceneManager cutscene = recruiters.Add<RecruiterCutsceneManager>(r =>
        {
            r.leftRecruiterAnimator = Make("LeftRecruiter", -1, 0, recruiters.transform).Sprite("left_recruiter").Add<Animator>()
                .Starts("Idle").When("startL_anim", true, "Recruiting");
            r.iconBubbleAnimator = Make("IconBubble", 0, 2, recruiters.transform).Add<Animator>().Starts("Hidden").When("startRecruiting", true, "Shown");
        });
        GameObject right = Make("RightRecruiter", 1, 0, recruiters.transform).Sprite("right_recruiter");
        right.Add<RightRecruiter>(r =>
        {
            r.recruiterCutsceneManager = cutscene;
            // This reads cutscene.leftRecruiterAnimator, which the setUp at the
            // RecruiterCutsceneManager has already filled. It must stay after that call.
            r.leftRecuiterAnimator = cutscene.leftRecruiterAnimator;
            r.mainCamera = mainCamera;
            r.zoomRCamera = zoomCamera;
        });
        // The events fire 0.5, 1, 1.5 and 3 seconds into Recruiting and reach components on the
        // RightRecruiter object. The Animator is created only after RightRecruiter and the
        // cutscene manager exist.
        cutscene.rightRecruiterAnimator = right.Add<Animator>().Starts("Idle").When("startRecruiting", true, "Recruiting")
            .After("Recruiting", 0.5f, "PlayLRecruiter").After("Recruiting", 1f, "ZoomRecruiterR")
            .After("Recruiting", 1.5f, "PlayRecruiterAudio").After("Recruiting", 3f, "MainCameraActive");

        FadeSceneManager fade = Fade();
        ClipboardCutsceneManager clipboard = Make("Clipboard").Add<ClipboardCutsceneManager>(c => { c.fadeSceneManager = fade; c.nextScene = SceneName.Airport; });
        // The paper and pen are children of the clipboard, start inactive, and use lower-cased
        // sprite names such as "clipboardpaper".
        foreach (string part in new[] { "ClipboardPaper", "ClipboardPen" })
            Make(part, 0, 0, clipboard.transform).Sprite(part.ToLower()).SetActive(false);

        GameObject runner = Make("Runner").Sprite("runner").Box(1, 1);
        runner.Add<Rigidbody2D>(r => { r.mass = 2; r.drag = 1; });
        // This Interactor still reports triggers entered and left. The Interact press, though, is
        // bound only to TrackPlayerController.Interact on the next lines.
        runner.Add<Interactor>();
        runner.Add<Animator>().Starts("Idle").When("IsListening", true, "Listening").When("OnMark", true, "OnMark", "Idle").When("IsRunning", true, "Run", "OnMark")
            .After("Listening", 4f, "ShowClipboard");
        TrackPlayerController player = runner.Add<TrackPlayerController>(p => { p.trackSceneManager = manager; p.recruiterManager = cutscene; p.clipboardManager = clipboard; });
        runner.Add<PlayerInput>().Bind("Interact", player.Interact);
    }

    static void Airport()
    {
        RoomTransition rooms = Make("RoomTransition").Add<RoomTransition>(r =>
        {
            r.mainCamera = Camera().gameObject;
            r.playerController = Player(0, 0);
            r.northRoomPos = new Vector3(0, 12, 0);
            r.eastRoomPos = new Vector3(20, 0, 0);
            r.southRoomPos = new Vector3(0, -12, 0);
            r.westRoomPos = new Vector3(-20, 0, 0);
        });
        // Each room appends itself to rooms.allRooms inside setUp. Its sprite name is the
        // lower-cased room name plus "_background", for example "terminal_background".
        RoomLayout Room(string name) => Make(name).Sprite(name.ToLower() + "_background").Add<RoomLayout>(r => rooms.allRooms.Add(r));
        // The chained assignment both stores Terminal as the startingRoom and keeps it in the
        // local variable.
        RoomLayout terminal = rooms.startingRoom = Room("Terminal"), gates = Room("Gates"), baggage = Room("Baggage");
        // Links are set in both directions, so every door below can lead back the way it came.
        terminal.eastRoom = gates;
        gates.westRoom = terminal;
        terminal.northRoom = baggage;
        baggage.southRoom = terminal;
        TransitionDoor Door(RoomLayout room, RoomLayout.Direction direction, float x, float y) =>
            Make(room.name + direction + "Door", x, y, room.transform).Sprite("door").Box(1, 1).Add<TransitionDoor>(d =>
            {
                d.direction = direction;
                d.roomTransitionManager = rooms;
                // The offset is scaled to length 2 along the door's axis, pointing away from the
                // room. For example, (7,0) gives max 7 and (7,0)·2/7 = (2,0), while (0,4) gives
                // (0,4)·0.5 = (0,2).
                d.exitOffset = new Vector3(x, y, 0) * (2f / Math.Max(Math.Abs(x), Math.Abs(y)));
            });
        (TransitionDoor east, TransitionDoor west) = (Door(terminal, RoomLayout.Direction.East, 7, 0), Door(gates, RoomLayout.Direction.West, -7, 0));
        (east.destination, west.destination) = (west, east);
        (TransitionDoor north, TransitionDoor south) = (Door(terminal, RoomLayout.Direction.North, 0, 4), Door(baggage, RoomLayout.Direction.South, 0, -4));
        (north.destination, south.destination) = (south, north);
        // The class is named explicitly because the local Door function shadows the static one.
        // The street door hangs under Gates at x 7.
        Scenes.Door("StreetDoor", 7, 0, SceneName.Street, Fade(), gates.transform);
    }

    static void Street()
    {
        PlayerController player = Player(0, 0);
        // The camera follows the player's transform, and the spawn controller gets both the follow
        // script and the player.
        CameraFollow follow = Camera().gameObject.Add<CameraFollow>(c => c.target = player.transform);
        Transform Exit(string name, float x) => Make(name, x).transform;
        Make("StreetSpawnPosition").Add<StreetSpawnPositionController>(s =>
        {
            s.cameraFollow = follow;
            s.player = player.transform;
            (s.ExitAirportPosition, s.ExitBarPosition, s.ExitVAPosition) = (Exit("ExitAirport", -3), Exit("ExitBar", 6), Exit("ExitVA", 12));
            (s.ExitUniversityPosition, s.ExitArcadePosition) = (Exit("ExitUniversity", 18), Exit("ExitArcade", 24));
        });
        FadeSceneManager fade = Fade();
        StreetSceneController street = Make("StreetSceneController").Add<StreetSceneController>(s =>
        {
            s.FroggerLevel = Make("FroggerLevel", -12).Sprite("frogger_level");
            // The Frogger level exists from load but stays inactive until StreetSceneController
            // turns it on.
            s.FroggerLevel.SetActive(false);
            s.BarDoor = Door("BarDoor", 4, 0, SceneName.Bar, fade).gameObject;
            s.VADoor = Door("VADoor", 10, 0, SceneName.VA, fade).gameObject;
            s.UniversityDoor = Door("UniversityDoor", 16, 0, SceneName.University, fade).gameObject;
            s.ArcadeDoor = Door("ArcadeDoor", 22, 0, SceneName.Arcade, fade).gameObject;
        });
        GameObject cop = Make("Cop", -6).Sprite("cop").Box(1, 2);
        // CopLeft fires 1.5 seconds into FadeOut and reaches the components on the cop object,
        // among them CopManager.
        street.cop = cop.Add<Animator>().Starts("Idle").When("ShouldReact", true, "React", "Idle").When("ShouldReact", false, "Idle", "React")
            .When("FadeoutTrigger", true, "FadeOut").After("FadeOut", 1.5f, "CopLeft");
        cop.Add<CopManager>(c => { c.streetSceneController = street; c.playerController = player; });

        ObjectPool Pool(string cloud) => Make(cloud + "Pool").Add<ObjectPool>(p =>
        {
            // ObjectPool.Awake instantiates poolSize copies, so at most two clouds of each size
            // show at once. Create returns null while both are active.
            p.poolSize = 2;
            p.prefab = Engine.Prefab(Make(cloud).Sprite(cloud.ToLower()));
            p.prefab.Add<CloudScript>();
        });
        Make("CloudManager").Add<CloudManager>(c =>
        {
            // Clouds are spawned from a point at y 6.
            c.CloudSpawnPosition = Make("CloudSpawnPosition", 0, 6).transform;
            (c.smallPool, c.mediumPool, c.largePool) = (Pool("SmallCloud"), Pool("MediumCloud"), Pool("LargeCloud"));
        });
    }

    /// <summary>The friend prefab of the bar and the drinking game: the body relays its pass-out event, the bubble invites.</summary>
    static GameObject Friend(string name)
    {
        GameObject friend = Make(name).Sprite(name.ToLower()).Box(1, 2);
        BarFriendScript script = friend.Add<BarFriendScript>();
        GameObject body = Make("Body", 0, 0, friend.transform);
        // The body's Animator carries the FriendPassedOut event. BarFriendAnimationEvents sits on
        // the same body object to receive it and hand it to the root's BarFriendScript.
        body.Add<BarFriendAnimationEvents>(e => e.barFriendScript = script);
        script.bodyAnimators = new[] { body.Add<Animator>().Starts("Idle").When("FriendDrinking", true, "Drinking")
            .When("FriendPassedOut", true, "PassedOut").After("PassedOut", 2f, "FriendPassedOut") };
        GameObject bubble = Make("FriendSpeechBubble", 0, 2, friend.transform);
        bubble.Add<LoadScene>(l => l.sceneToLoad = SceneName.DrinkingGame);
        // LoadGameScene fires three seconds into Icons and reaches the LoadScene on this bubble
        // object.
        script.speechAnimator = bubble.Add<Animator>().Starts("Hidden").When("StartFriendIcons", true, "Icons").After("Icons", 3f, "LoadGameScene");
        // Both Bar and DrinkingGame call this to get their own male and female prefabs.
        return Engine.Prefab(friend);
    }

    static void Bar()
    {
        Camera();
        PlayerController player = Player(0, 0);
        // The invitation bubble starts hidden, 1.5 above the player, and moves with the player as
        // its child.
        Make("InvitationBubble", 0, 1.5f, player.transform).Sprite("invitation_bubble", false).Add<HintBubbleController>();
        GameObject managerObject = Make("BarSceneManager");
        // Putting the fade on the manager object lets LoadScene and the FadeSceneManager share
        // that object.
        FadeSceneManager fade = Fade(managerObject);
        managerObject.Add<LoadScene>(l => { l.fadeSceneManager = fade; l.sceneToLoad = SceneName.DrinkingGame; });
        BarSceneManager manager = managerObject.Add<BarSceneManager>(m =>
        {
            m.playerController = player;
            m.barExitDoor = Door("ExitDoor", -11, 0, SceneName.Street, fade);
            (m.maleFriendPrefab, m.femaleFriendPrefab) = (Friend("MaleFriend"), Friend("FemaleFriend"));
            m.friendParent = Make("FriendParent", 6).transform;
            m.enterBarPosition = Make("EnterBar", -8).transform;
            m.exitDrinkingGamePosition = Make("ExitDrinkingGame", 4).transform;
        });
        GameObject vet = Make("Vet", -1).Sprite("vet").Box(1, 2);
        vet.Add<Animator>().Starts("Idle").When("isDrinking", true, "Drinking").When("isDrinking", false, "Idle")
            .After("Drinking", 2f, "PlayVetSpeechBubble").After("Drinking", 5f, "SendVetHome");
        Animator speech = Make("VetSpeechBubble", 0, 2, vet.transform).Add<Animator>().Starts("Hidden")
            .When("isTalking", true, "Talking", "Hidden").When("startVetIcons", true, "Icons").When("isTalking", false, "Hidden");
        vet.Add<BarVetController>(v => { v.barSceneManager = manager; v.playerController = player; v.vetSpeechAnimator = speech; });
        // The hint controller waits 3 seconds before it shows the player hint.
        vet.Add<BarVetHintController>(h => { h.playerController = player; h.timeToWaitToShowPlayerHint = 3; });

        GameObject tv = Make("TV", -8, 3).Sprite("tv").Box(2, 2);
        ObjectPool icons = Make("TVIconPool").Add<ObjectPool>(p =>
        {
            // Five icon copies are kept. Each copy picks from the medal, flag and helmet sprites
            // through IconBehavior.
            p.poolSize = 5;
            p.prefab = Engine.Prefab(Make("TVIcon").Sprite("tv_icon"));
            p.prefab.Add<IconBehavior>(i => i.sprites = new[] { new Sprite("medal_icon"), new Sprite("flag_icon"), new Sprite("helmet_icon") });
        });
        // Icons spawn at the TV's center and move toward a target three units above it.
        tv.Add<TVController>(t => { t.iconSpawner = Make("IconSpawner", 0, 0, tv.transform); t.iconMoveTarget = Make("IconTarget", 0, 3, tv.transform); t.tvIconPool = icons; });
    }

    static void DrinkingGame()
    {
        Camera();
        GameObject managerObject = Make("DrinkingGameSceneManager");
        FadeSceneManager fade = Fade(managerObject);
        managerObject.Add<LoadScene>(l => { l.fadeSceneManager = fade; l.sceneToLoad = SceneName.Bar; });
        DrinkingGameSceneManager manager = managerObject.Add<DrinkingGameSceneManager>(m =>
        {
            m.hintThoughtBubbleAnimator = Make("HintThoughtBubble", -2, 3).Add<Animator>().Starts("Hidden").When("FlashDownArrow", true, "Flash");
            // Index i runs from 1 to 6, giving bottles at x 0.5, 1.0 and so on up to 3.0, all at y
            // -1.
            m.bottlesOnTable = Enumerable.Range(1, 6).Select(i => Make("TableBottle" + i, i * 0.5f, -1).Sprite("bottle")).ToArray();
            m.timeToWin = 3;
            (m.maleFriendPrefab, m.femaleFriendPrefab) = (Friend("MaleFriend"), Friend("FemaleFriend"));
            m.friendParent = Make("FriendParent", 3).transform;
        });
        GameObject player = Make("DrinkingPlayer", -3).Sprite("player_drinking");
        player.Add<Animator>().Starts("Idle").When("Drink", true, "Drinking").When("HeadDown", true, "HeadDown").When("BackToIdle", true, "Idle");
        GameObject bottle = Make("HeldBottle", 0.5f, 0.5f, player.transform).Sprite("held_bottle");
        // The chained assignment stores the controller on the manager and in the local variable
        // used for the input binding.
        DrinkingGamePlayerController controller = manager.drinkingGamePlayerController = player.Add<DrinkingGamePlayerController>(p =>
        {
            p.drinkingGameSceneManager = manager;
            p.heldBottleTransform = bottle.transform;
            p.targetAngle = 90;
            p.heldBottleAnimator = bottle.Add<Animator>().Starts("Full").When("DrinkBottle", true, "Drinking").When("ResetBottle", true, "Full");
        });
        player.Add<PlayerInput>().Bind("Interact", controller.Interact);
    }

    static void VA()
    {
        Camera();
        GameObject managerObject = Make("BossRoundManagerVA");
        // The manager's own Animator is the boss cabinet. Its EnablePlayerMovement event fires one
        // second into Closing and reaches components on this object.
        BossRoundManagerVA manager = managerObject.Add<BossRoundManagerVA>(m => m.instructionsDelaySeconds = 1);
        manager.BossCabinet = managerObject.Add<Animator>().Starts("Open").When("LevelDone", true, "Closing").After("Closing", 1f, "EnablePlayerMovement");
        // The orders sit at y 4, at x -2, 0 and 2. Each uses its own Has trigger to go from
        // Displaying to Marked.
        Animator Order(string item, string has, float x) => Make(item + "Order", x, 4).Sprite(item.ToLower() + "_order").Add<Animator>().Starts("Blank")
            .When("DisplayOrders", true, "Displaying", "Blank").When(has, true, "Marked", "Displaying").When("OrdersCompleted", true, "Completed");
        manager.SignatureAnimator = Order("Signature", "HasSignature", -2).After("Displaying", 1.5f, "FinishedDisplayingOrders").After("Completed", 1f, "CloseCabinet");
        manager.StampAnimator = Order("Stamp", "HasStamp", 0);
        // The events are spread out: Signature carries FinishedDisplayingOrders and CloseCabinet,
        // Folder carries HasAllItems, and Stamp carries none.
        manager.FolderAnimator = Order("Folder", "HasFolder", 2).After("Marked", 1f, "HasAllItems");
        manager.SpeechBubble = Make("BossSpeechBubble", 0, 2.5f).Add<Animator>().Starts("Hidden").When("ShowSpeechBubble", true, "Shown")
            .When("ShowSpeechBubble", false, "Hidden").After("Shown", 3f, "FinishedInstructions");
        // Only the three animators that carry events get an AnimationController pointing at the
        // manager. The stamp order therefore has none.
        foreach (Animator events in new[] { manager.SignatureAnimator, manager.FolderAnimator, manager.SpeechBubble })
            events.gameObject.Add<AnimationController>(a => a.BossScript = manager);
        GameObject boss = Make("Boss").Sprite("boss").Box(1, 2);
        manager.BossSpeaking = boss.Add<Animator>().Starts("Idle").When("isSpeaking", true, "Speaking").When("isSpeaking", false, "Idle");
        boss.Add<BossVA>();
        foreach (float x in new[] { -9f, -6f, 6f, 9f })
            manager.workers.Add(Make("Worker" + x, x).Sprite("worker_item").Box(1, 2).Add<WorkerVA>(w =>
                (w.SignatureSprite, w.StampSprite, w.FolderSprite) = (new Sprite("signature"), new Sprite("stamp"), new Sprite("folder"))));

        PlayerController player = manager.Player = Player(-3, 0);
        // The item circle rides at (1,1) relative to the player. Its SpriteRenderer starts with no
        // sprite for the inventory to fill.
        GameObject circle = Make("ItemCircle", 1, 1, player.transform);
        circle.Add<SpriteRenderer>();
        circle.Add<Animator>().Starts("Hidden").When("Hidden", false, "Shown", "Hidden").When("Hidden", true, "Hidden", "Shown")
            .When("Dissolve", true, "Dissolve").When("Hidden", true, "Hidden", "Dissolve").After("Dissolve", 1f, "StartNewRound");
        manager.PlayerInventory = circle.Add<PlayerInventoryVA>(i =>
        {
            (i.bossRoundManager, i.playerController) = (manager, player);
            (i.SignatureUI, i.StampUI, i.FolderUI, i.FormUI) = (new Sprite("signature"), new Sprite("stamp"), new Sprite("folder"), new Sprite("form"));
        });
        // This reads manager.PlayerInventory, which the assignment just above sets, so the two
        // lines must stay in this order.
        circle.Add<InventoryAnimation>(a => a.Player = manager.PlayerInventory);
        FadeSceneManager fade = Fade();
        // The exit at x -13 sends the player back to Street through the fade.
        Make("VAExit", -13).Sprite("door").Box(1, 2).Add<VAExit>(e => (e.playerController, e.nextScene, e.fadeSceneManager) = (player, SceneName.Street, fade));
    }
}
