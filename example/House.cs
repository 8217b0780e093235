// The host's part: the scenes of the start, built in code from the real classes (the engine's
// scene files are not written). Scene 0 is the map; scene 1 is the house with the persistent core
// that the scripts expect to find, a doll, props and tappable objects.
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using static Example.Make;

namespace Example
{
    public static class House
    {
        public const int DollLayer = 12, PropLayer = 17, TapLayer = 8, FloorLayer = 10, BackgroundLayer = 21;

        /// <summary>Registers the start's scenes: 0 (map) and 1 (house).</summary>
        public static void Register()
        {
            Host.RegisterScene(0, Map);
            Host.RegisterScene(1, () => { Core(); Room(); });
        }

        /// <summary>The map: a button whose onClick calls UI_Map.LoadScene(1).</summary>
        public static void Map()
        {
            var map = Obj("Map").Add<UI_Map>();
            var button = Obj("HouseButton", map.transform).Add<Button>();
            button.onClick.AddListener(() => map.LoadScene(1));
        }

        /// <summary>The objects every playable scene holds; the first copy survives later loads and
        /// the copies brought by each load destroy themselves.</summary>
        public static void Core()
        {
            var manager = Obj("GameManager");
            var persistence = manager.Add<PERSISTENCE>();
            manager.Add<FSM>();
            persistence.furColours = new List<Color> { Color.white, new Color(1, 0.5f, 0), new Color(0.5f, 0.5f, 1) };
            persistence.OutfitListForStandingOutfit = Sprites("standingOutfit", 4);
            persistence.OutfitListForSittingOutfit = Sprites("sittingOutfit", 4);
            persistence.OutfitListForStraightArm = Sprites("straightArm", 4);
            persistence.OutfitListForBentArm = Sprites("bentArm", 4);
            persistence.OutfitListForCapes = Sprites("cape", 4);
            persistence.foldedOutfitList = Sprites("folded", 4);
            persistence.unfoldedOutfitList = Sprites("unfolded", 4);
            persistence.showingFurBehindCostumes = new List<bool> { false, true, false, true };
            persistence.wearingCapeWithCostume = new List<bool> { false, false, true, false };
            persistence.crumpledOutfitColors = new List<Color> { Color.white };

            // The UI canvas, kept with the manager.
            var ui = Obj("Canvas", manager.transform);
            persistence.LoadingCurtain = Obj("LoadingCurtain", ui.transform);
            persistence.CDButton = Obj("CDButton", ui.transform);
            persistence.CDButton.Add<Button>();
            persistence.SceneChangeButton = Obj("SceneChangeButton", ui.transform);
            persistence.FullScreenPanel = Obj("TVFullScreenPanel", ui.transform);
            persistence.Screen01 = Obj("Screen01", persistence.FullScreenPanel.transform);
            persistence.Screen02 = Obj("Screen02", persistence.FullScreenPanel.transform);
            persistence.PlayAdButton = Obj("PlayAdButton", persistence.FullScreenPanel.transform).Add<Button>();
            persistence.FullScreenPanel.SetActive(false);

            var reward = Obj("RewardMeter", ui.transform).Add<UI_Reward_Meter>();
            reward.LoadingPanel = persistence.LoadingCurtain;
            reward.TVFullScreenPanel = persistence.FullScreenPanel;
            reward.myAnimator = reward.gameObject.Add<Animator>();
            reward.myRewardMeterAnimator = Obj("RewardMeterBox", reward.transform).Add<Animator>();
            reward.RewardMeterText = Obj("Counter", reward.transform).Add<Text>();
            reward.myButton = reward.gameObject.Add<Button>();
            reward.DeliveryManAnimator = Obj("DeliveryMan", reward.transform).Add<Animator>();
            persistence.myRewardMeter = reward;

            var stars = Obj("StarMeter", ui.transform).Add<UI_Star_Meter>();
            stars.meterSize = 6;
            stars.BigStar = Obj("BigStar", stars.transform, 0, 5);
            stars.TVStar = Obj("TVStar", stars.transform, 0, 6);
            stars.Present = Obj("Present", stars.transform, 0, 4);
            stars.Screen01 = persistence.Screen01;
            stars.Screen02 = persistence.Screen02;
            stars.TV_FullScreenPanel = persistence.FullScreenPanel;
            var meter = new GameObject[8];
            for (int i = 0; i < 8; i++) meter[i] = Obj("Star0" + (i + 1), stars.transform, i, 7);
            stars.Star01 = meter[0]; stars.Star02 = meter[1]; stars.Star03 = meter[2]; stars.Star04 = meter[3];
            stars.Star05 = meter[4]; stars.Star06 = meter[5]; stars.Star07 = meter[6]; stars.Star08 = meter[7];
            stars.RewardMeter = reward;
            stars.myAnimator = stars.gameObject.Add<Animator>();
            stars.myAudioSource = stars.gameObject.Add<AudioSource>();
            stars.canvasTransform = ui.transform;
            stars.inGameStar = Host.Prefab("InGameStar");
            reward.myStarMeter = stars;
            persistence.myStarMeter = stars;
            stars.freeStarManager = FreeStars();

            Dolls = Obj("Dolls").Add<PERSIST_DOLLS>();
            Props = Obj("Props").Add<PERSIST_PROPS>();
            persistence.PropsParent = Props.transform;

            Camera(persistence);
        }

        /// <summary>The kept free-star manager with its seven free stars, tapped to fly into the star meter.</summary>
        static ECON_FreeStar_Manager FreeStars()
        {
            var manager = Obj("FreeStars").Add<ECON_FreeStar_Manager>(m => { m.FreeStarFrequency = "Medium"; m.FreeStarInterval = 5; });
            var free = new ECON_StarGameObject[7];
            for (int i = 0; i < 7; i++)
            {
                var go = Obj("Star_0" + (i + 1), manager.transform, -6 + 2 * i, 3, -5, TapLayer);
                go.transform.localScale = Vector3.zero;
                go.Add<SpriteRenderer>(r => r.enabled = false);
                var collider = go.Box(1, 1);
                free[i] = go.Add<ECON_StarGameObject>(s =>
                {
                    s.myFreeStarManager = manager; s.myCollider = collider; s.FirstFloorPosition = go.transform.position;
                    s.mySE = go.Add<AudioSource>(); s.myPE = go.Add<ParticleSystem>();
                });
                go.Add<Tap_Controller>(t => t.triggerStarCollection = true);
            }
            manager.Star01 = free[0]; manager.Star02 = free[1]; manager.Star03 = free[2]; manager.Star04 = free[3];
            manager.Star05 = free[4]; manager.Star06 = free[5]; manager.Star07 = free[6];
            return manager;
        }

        /// <summary>The rosters of the last core built, which new dolls and props join.</summary>
        public static PERSIST_DOLLS Dolls;
        public static PERSIST_PROPS Props;

        /// <summary>The main camera with its controller and the character drawer under it, and the
        /// scene's UIManager (Input_Controller).</summary>
        static void Camera(PERSISTENCE persistence)
        {
            var cam = Obj("Main Camera", null, 0, 0, -100, tag: "MainCamera");
            cam.Add<Camera>(c => c.orthographicSize = 7.5f);
            var controller = cam.Add<Camera_Controller>();
            controller.myAudioSource = cam.Add<AudioSource>();
            // Each scene brings its own UIManager, which hands itself to the kept camera on Awake.
            Obj("UIManager").Add<Input_Controller>(i => { i.xScreenMin = -14; i.xScreenMax = 64; i.yScreenMin = -6.5f; i.yScreenMax = 6.5f; i.LeftEdgeBoundary4x3 = -15.4f; i.RightEdgeBoundary4x3 = 66.6f; });
            controller.LeftEdgeBoundaryScene1 = -15.4f; controller.RightEdgeBoundaryScene1 = 66.6f;
            controller.SchoolDownstairsPosition = new Vector3(0, 0, -100);
            controller.leftScreenCollider = Obj("LeftEdge", cam.transform, -9.5f, 0, 100, tag: "LeftEdge").Box(1, 15);
            controller.rightScreenCollider = Obj("RightEdge", cam.transform, 9.5f, 0, 100, tag: "RightEdge").Box(1, 15);

            // The drawer stays at world y 0 while the camera slides down to y -5.2 to show it, so its
            // tabs, slot and drop trigger sit below the closed view. The trigger, from y -9 down,
            // holds a put-away doll at its slot, its tab and its hidden spot 13 below the slot.
            var drawer = Obj("CharacterDrawer", cam.transform, 0, 0, 100, tag: "CharacterDrawer");
            drawer.Box(19, 16).offset = new Vector2(0, -17);
            var cd = drawer.Add<Character_Drawer>();
            controller.CharacterDrawer = drawer;
            var tabs = new UI_CharacterDrawer_Tab[4];
            // One slot, shown under every tab field: each tab puts its own doll in it.
            var slot = Obj("Slot (1)", drawer.transform, -7.5f, -10).Add<UI_CharacterDrawer_Slot>(x => x.slotID = 1);
            for (int t = 0; t < 4; t++)
            {
                var tab = Obj("Tab (" + (t + 1) + ")", drawer.transform, -4.5f + 4 * t, -11, -1, TapLayer);
                Obj("PE", tab.transform).Add<ParticleSystem>();
                tabs[t] = tab.Add<UI_CharacterDrawer_Tab>(x =>
                {
                    x.tabNumber = t + 1; x.isActiveTab = t == 0;
                    x.Slot01 = x.Slot02 = x.Slot03 = x.Slot04 = x.Slot05 = x.Slot06 = slot;
                });
                tabs[t].mySpriteRenderer = tab.Add<SpriteRenderer>(r => r.enabled = false);
                tabs[t].myAudioSource = tab.Add<AudioSource>();
                tabs[t].backgroundSpriteRenderer = drawer.GetComponent<SpriteRenderer>() ?? drawer.Add<SpriteRenderer>();
                tabs[t].backgroundSprite = Art("drawerBackground" + (t + 1));
                tab.Box(3, 1, false).enabled = false;
                tab.Add<Tap_Controller>(x => x.triggerTab = true);
            }
            cd.Tab01 = tabs[0].mySpriteRenderer; cd.Tab02 = tabs[1].mySpriteRenderer; cd.Tab03 = tabs[2].mySpriteRenderer; cd.Tab04 = tabs[3].mySpriteRenderer;
            cd.TabCollider01 = tabs[0].GetComponent<BoxCollider2D>(); cd.TabCollider02 = tabs[1].GetComponent<BoxCollider2D>();
            cd.TabCollider03 = tabs[2].GetComponent<BoxCollider2D>(); cd.TabCollider04 = tabs[3].GetComponent<BoxCollider2D>();
            Drawer = (tabs, slot);
            var button = persistence.CDButton.GetComponent<Button>();
            button.onClick.AddListener(controller.OpenCharacterDrawer);
            button.onClick.AddListener(cd.ActivateCharacterDrawer);
        }

        /// <summary>The drawer of the last core built (its tabs and its one slot), for dolls to point at.</summary>
        public static (UI_CharacterDrawer_Tab[] tabs, UI_CharacterDrawer_Slot slot) Drawer;

        /// <summary>The room of scene 1: background, a floor, a chair, a bed, a lamp, three dolls and a prop.</summary>
        public static void Room()
        {
            Obj("Background", null, 25, 0, 50, BackgroundLayer).Box(100, 20, false);
            // The view's bounds sit on layer 2 (Ignore Raycast), so touches reach the background behind.
            var view = Obj("CameraCollider", null, 0, 0, 50, 2);
            view.Add<CameraCollider>(c => c.myBoxCollider = view.Box(19, 15));
            Floor("Floor01", 0, -7, 40, 1);
            Seat("Chair", 6, -3);
            Bed("Bed", 12, -3, 1);
            var lamp = Obj("Lamp", null, -6, 2, -1, TapLayer);
            lamp.Box(1, 2, false);
            lamp.Add<ENV_Lamp>(l => { l.myAudioSource = lamp.Add<AudioSource>(); l.lightSpriteRenderer = Obj("Light", lamp.transform).Add<SpriteRenderer>(r => r.enabled = false); });
            lamp.Add<Tap_Controller>(t => t.triggerLamp = true);
            // The drawer's slot holds a doll on each of tabs 1 to 3; dolls 2 and 3 live on level 2.
            Doll(1, 0, 1, 1, 1);
            Doll(2, 20, 1, 2, 2);
            Doll(3, 24, 1, 2, 3);
            Prop("Teacup", -3, -6.2f);
        }

        public static ENV_FloorCollider Floor(string name, float x, float y, float width, int level)
        {
            var floor = Obj(name, null, x, y, 0, FloorLayer);
            floor.Box(width, 0.5f);
            return floor.Add<ENV_FloorCollider>(f => f.floorColliderLevel = level);
        }

        public static ENV_Seat Seat(string name, float x, float y)
        {
            var seat = Obj(name, null, x, y, 0, 0, "Chair");
            seat.Box(1.5f, 2);
            return seat.Add<ENV_Seat>(s => s.seatPosition = new Vector2(x, y + 0.5f));
        }

        public static ENV_Bed Bed(string name, float x, float y, int number)
        {
            var bed = Obj(name, null, x, y, 0, 0, "Bed");
            bed.Box(3, 1.5f);
            return bed.Add<ENV_Bed>(b => { b.bedNumber = number; b.bedPosition = new Vector2(x, y + 0.3f); b.OrderInBed = 5; b.thisBedDirection = ENV_Bed.bedDirection.left; b.thisBlanketColour = ENV_Bed.blanketColour.red; });
        }

        /// <summary>A doll as the game's scripts expect it, kept by the PERSIST_DOLLS roster.</summary>
        public static Doll_Controller Doll(int id, float x, float y, int level, int tab)
        {
            var roster = Dolls;
            var root = Obj("Doll" + id, roster == null ? null : roster.transform, x, y, -11, DollLayer, "Doll");
            var doll = root.Add<Doll_Controller>(d => { d.dollID = id; d.currentLevel = level; d.OriginalScale = Vector3.one; d.scaleTo = 1.3f; d.dollSavedState = new DollData(); });
            root.Add<Doll_Persistence>(p => { p.lastPosition = new Vector3(x, y, -11); p.lastSortingLayer = "Floor01"; });
            doll.myAudioSource = root.Add<AudioSource>();
            doll.myRigidbody2D = root.Add<Rigidbody2D>(r => r.isKinematic = true);
            doll.myCollider2D = root.Box(1.6f, 3.4f, false);
            doll.mySortingGroup = root.Add<SortingGroup>();
            doll.myCharacterDrawerTab = Drawer.tabs[tab - 1].gameObject;
            doll.myCharacterDrawerSlot = Drawer.slot.gameObject;
            doll.myParticleSystem = Obj("PE", root.transform).Add<ParticleSystem>();
            doll.Sparkles = Obj("Sparkles", root.transform).Add<ParticleSystem>();
            doll.leftHandUnpurchased = Obj("PE_Left", root.transform).Add<ParticleSystem>();
            doll.rightHandUnpurchased = Obj("PE_Right", root.transform).Add<ParticleSystem>();
            // The seat or bed frees itself when this small "Butt" trigger leaves it.
            doll.dollsArse = Obj("Arse", root.transform, 0, -0.5f, 0, 0, "Butt");
            doll.dollsArse.Box(0.4f, 0.4f);
            doll.myBlanket = Obj("Blanket", root.transform);
            doll.myBlanket.Add<SpriteRenderer>();
            doll.myBlanket.SetActive(false);
            doll.redBlanket = Art("redBlanket"); doll.greenBlanket = Art("greenBlanket"); doll.blueBlanket = Art("blueBlanket");
            doll.purpleBlanket = Art("purpleBlanket"); doll.lightBlueBlanket = Art("lightBlueBlanket");
            doll.trolleyFeet = Obj("TrolleyFeet", root.transform, 0, -1.7f);
            doll.trolleyFeet.SetActive(false);
            doll.myPropMask = Obj("PropMask", root.transform, 0, 0, 0, 0, "PropMask").Add<CapsuleCollider2D>(c => { c.size = new Vector2(1.2f, 3); c.isTrigger = true; });
            doll.myDollMask = Obj("DollMask", root.transform).Add<BoxCollider2D>(c => { c.size = new Vector2(1.2f, 3); c.isTrigger = true; c.enabled = false; });

            var feet = Obj("Feet", root.transform, 0, -0.9f);
            feet.Box(0.8f, 0.3f);
            feet.Add<Doll_Foot>();
            doll.myFeet = feet;

            var body = Obj("Body", root.transform, 0, 0, 0, 0, "DollBody");
            body.Box(1.2f, 2);
            var bodyRenderer = body.Add<SpriteRenderer>();
            doll.myBody = body.Add<Doll_Body>(b =>
            {
                b.mySpriteRenderer = bodyRenderer; b.myBodySpriteRenderer = Obj("Fur", body.transform).Add<SpriteRenderer>(); b.myDollController = doll;
                b.bodyFurStanding = Art("furStanding"); b.bodyFurSitting = Art("furSitting");
                b.myParticleSystem = body.Add<ParticleSystem>(); b.myAudioSource = body.Add<AudioSource>();
                b.myCapeSpriteRenderer = Obj("Cape", body.transform).Add<SpriteRenderer>();
            });
            // The paws (layer 15) sit under a holder with a SortingGroup, which a held prop joins.
            var arms = Obj("Arms", root.transform);
            arms.Add<SortingGroup>();
            doll.myLeftArm = Arm(arms, doll, Doll_Arm.side.left, -0.7f);
            doll.myRightArm = Arm(arms, doll, Doll_Arm.side.right, 0.7f);
            doll.myBody.myLeftArm = doll.myLeftArm;
            doll.myBody.myRightArm = doll.myRightArm;

            var head = Obj("Head", root.transform, 0, 1.2f, 0, 0, "DollHead");
            head.Box(1.4f, 1.2f);
            doll.myHead = head.Add<Doll_Head>(h =>
            {
                h.myAnimator = head.Add<Animator>(); h.mySpriteRenderer = head.Add<SpriteRenderer>();
                h.headWithEars = Art("headWithEars"); h.headForHat = Art("headForHat"); h.closedEyeSprite = Art("closedEyes");
                h.leftEye = Obj("LeftEye", head.transform).Add<SpriteRenderer>(); h.rightEye = Obj("RightEye", head.transform).Add<SpriteRenderer>();
                h.shampooPE = Obj("Shampoo", head.transform).Add<ParticleSystem>();
            });
            doll.myBody.myHead = head;
            var face = Obj("Face", head.transform, 0, -0.1f, 0, 0, "DollFace");
            face.Box(0.8f, 0.5f);
            doll.myFace = face.Add<Doll_Face>();
            var mouth = Obj("Mouth", head.transform, 0, -0.4f, 0, 0, "DollMouth");
            var mouthCollider = mouth.Box(0.4f, 0.3f);
            mouth.Add<Doll_Mouth>(m => { m.myCollider = mouthCollider; m.myParticleSystem = mouth.Add<ParticleSystem>(); m.myAudioSource = mouth.Add<AudioSource>(); });

            if (roster != null) roster.allDolls.Add(root);
            typeof(UI_CharacterDrawer_Slot).GetField("tab0" + tab + "Doll").SetValue(Drawer.slot, doll);
            return doll;
        }

        static GameObject Arm(GameObject holder, Doll_Controller doll, Doll_Arm.side side, float x)
        {
            var arm = Obj(side + "Arm", holder.transform, x, 0.2f, 0, 15, "DollArm");
            arm.Box(0.5f, 1.2f);
            var sleeve = Obj("Sleeve", arm.transform);
            var a = arm.Add<Doll_Arm>(d =>
            {
                d.thisArm = side; d.mySortingGroup = arm.Add<SortingGroup>(); d.mySpriteRenderer = arm.Add<SpriteRenderer>();
                d.straightArmFur = Art("straightArmFur"); d.bentArmFur = Art("bentArmFur"); d.myDollController = doll;
                d.PE_Unpurchased = arm.Add<ParticleSystem>();
            });
            a.mySleeve = sleeve.Add<Doll_Sleeve>(s => { s.myArm = a; s.mySpriteRenderer = sleeve.Add<SpriteRenderer>(); });
            return arm;
        }

        /// <summary>A prop as the game's scripts expect it: root on layer 17 with Prop_Controller,
        /// BoxCollider2D, Rigidbody2D and AudioSource, a child with the SortingGroup and Prop_Foot,
        /// kept by the PERSIST_PROPS roster; a prop of level 3 belongs to its scene alone, as its
        /// Start leaves it without the roster.</summary>
        public static Prop_Controller Prop(string name, float x, float y, string tag = "Untagged", int level = 1)
        {
            var roster = level == 3 ? null : Props;
            var root = Obj(name, roster == null ? null : roster.transform, x, y, -11, PropLayer, tag);
            var prop = Dress(root, level);
            if (roster != null) { roster.allProps.Add(root); prop.Props = roster.transform; }
            return prop;
        }

        /// <summary>The parts of a prop on an existing object (a scene object or a template).</summary>
        public static Prop_Controller Dress(GameObject root, int level = 1)
        {
            root.layer = PropLayer;
            root.Box(1, 1);
            var body = root.Add<Rigidbody2D>(r => r.isKinematic = true);
            root.Add<AudioSource>();
            var art = Obj("Art", root.transform);
            art.Add<SortingGroup>();
            var renderer = art.Add<SpriteRenderer>(r => r.sprite = Art(root.name));
            var foot = Obj("Foot", art.transform, 0, -0.5f);
            foot.Box(0.6f, 0.2f);
            foot.Add<Prop_Foot>();
            return root.Add<Prop_Controller>(p => { p.propIsOnLevel = level; p.mySpriteRenderer = renderer; p.scaleFrom = 1; p.scaleTo = 1.2f; p.propSavedState = new PropData(); p.myRigidbody2D = body; });
        }

        static List<Sprite> Sprites(string name, int count)
        {
            var list = new List<Sprite>();
            for (int i = 0; i < count; i++) list.Add(Art(name + i));
            return list;
        }
    }
}
