// Host program: the game's scenes, built in code in build order, with their assets.
using System.Collections.Generic;
using System.Linq;
using AudioSystem;
using Game;
using GameStatistics;
using GameView;
using GameView.MainMenu;
using GameView.Puzzle;
using Hints;
using InitSystem;
using LevelsSystem;
using LogicModel;
using Monetization.ADS;
using Monetization.IAP;
using Presenter;
using Presenter.Play;
using PuzzleMVP;
using Presenter.Play.Tutorial;
using Stub;
using SocialServices;
using SocialServices.Leaderboards;
using StandardAssets.DataContainer;
using StandardAssets.MotionInput;
using StandardAssets.TimeAssets;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using static Host.Kit;

namespace Host
{
    /// <summary>
    /// Builds each of the game's scenes in code and registers each builder under its scene name
    /// with EngineHost. Every builder creates its objects with Kit and wires serialized fields by
    /// name, so each name here must match the game's field exactly. Objects that refer to each
    /// other in a cycle are created first and linked afterwards, either with Set on assets or with
    /// lambdas that read a local variable assigned after the button exists. The saved data asset is
    /// made once in Register and handed to every builder that needs it, so all scenes work with the
    /// same instance.
    /// </summary>
    static class Scenes
    {
        /// <summary>
        /// Width of each full-screen panel and the horizontal step between level blocks on the
        /// select strip.
        /// </summary>
        const float Width = 800;

        /// <summary>The saved data asset, shared by the scenes as a project's asset is.</summary>
        static DataConteinerBase dataContainer;

        public static void Register()
        {
            dataContainer = (DataConteinerBase)Asset("StandardAssets.DataContainer.LocalDataContainer");
            EngineHost.RegisterScene("InitScene", BuildInitScene);
            EngineHost.RegisterScene("GameScene", BuildGameScene);
            EngineHost.RegisterScene("PuzzleScene", BuildPuzzleScene);
            EngineHost.RegisterScene("AssetsScene", BuildAssetsScene);
        }

        static void BuildInitScene()
        {
            Add(Obj("LocalizationSystem"), "Localization.LocalizationSystem");

            // Effects and music get separate proxies: the effects player holds one, while the
            // music source and the track manager share the other.
            var effects = Asset("StandardAssets.Audio.AudioSourceProxy");
            var music = Asset("StandardAssets.Audio.AudioSourceProxy");
            // The curve is 1 at time 0, drops to 0 at 0.5 and returns to 1 at 1; it goes to the
            // track manager with the music proxy.
            var crossfade = new AnimationCurve(new Keyframe(0, 1), new Keyframe(0.5f, 0), new Keyframe(1, 1));
            var sound = Obj("SoundManager");
            Add<SoundManager>(sound,
                "effectsPlayer", Add(sound, "StandardAssets.Audio.AudioPlayer", "proxy", effects),
                "musicSource", music,
                "trackManager", Asset("StandardAssets.Audio.TrackManager", "sourceProxy", music, "curve", crossfade),
                "track", new AudioClip("MainTheme"));

            Add<GoogleADSystem>(Obj("ADSystem"));
            Add<AuthenticationManager>(Obj("AuthenticationManager"));

            // The systems reach the init manager in this list order, and the InitStarter object is
            // what holds the manager in the scene.
            var initManager = Asset("StandardAssets.InitSystem.InitManager", "systemsList", new object[]
            {
                Asset("StandardAssets.InitSystem.JitOptimizer"),
                Asset<GameDataInit>("dataContainer", dataContainer),
                Asset<LocalizationInit>("dataContainer", dataContainer),
                Asset<ADSInit>("dataContainer", dataContainer),
                Asset<CompleteInit>()
            });
            Add(Obj("InitStarter"), "StandardAssets.InitSystem.InitStarter", "initSystem", initManager);
        }

        static void BuildGameScene()
        {
            var camera = Add<Camera>(Obj("MainCamera"));
            Add<EventSystem>(Obj("EventSystem"));

            // Play: the level prefabs in two blocks, the timer, the pick input and the play view.
            var hintManager = Asset<HintManager>("dataContainer", dataContainer);
            // Each inner array is a block; a level's number of operations sets its vertex count,
            // so Level 1 has three vertices and Level 3 five. The tutorial is the first level of
            // the first block.
            var blocks = new[]
            {
                new[]
                {
                    TutorialLevel(),
                    Level("Level 1", hintManager, new[] { 0, 1 }, new[] { 0, 1, 2 }, new[] { 1, 2 }),
                    Level("Level 2", hintManager, new[] { 3, 0, 1 }, new[] { 0, 1, 2 }, new[] { 1, 2, 3 }, new[] { 2, 3, 0 })
                },
                new[]
                {
                    Level("Level 3", hintManager, new[] { 4, 0, 1 }, new[] { 0, 1, 2 }, new[] { 1, 2, 3 }, new[] { 2, 3, 4 }, new[] { 3, 4, 0 }),
                    Level("Level 4", hintManager, new[] { 0, 1, 3 }, new[] { 0, 1, 2 }, new[] { 1, 2, 3 }, new[] { 0, 2, 3 })
                }
            };
            // Blocks are named from their index, "Block 1" and "Block 2", and each levels array
            // becomes the block's list through Set.
            var levelManager = Asset<LevelManager>("levelsHolder", Asset<LevelsHolder>("blocksList",
                blocks.Select((levels, i) => (object)Asset<LevelBlock>("_name", "Block " + (i + 1), "levelsList", levels.ToArray<object>())).ToArray()));
            var timer = (TickTimerBase)Add(Obj("PlayTimer"), "StandardAssets.TimeAssets.TickTimer");
            var motion = (DiscreteMotionBase)Add(Obj("PickMotion"), "StandardAssets.MotionInput.MousePickMotion",
                "motionCamera", camera, "ignorUI", true);
            // The pick input starts disabled; it goes to the game manager's data and to the play
            // presenter below.
            motion.enabled = false;

            var playGo = Obj("PlayView", Canvas("PlayCanvas"));
            var playView = Add<PlayView>(playGo,
                "hintText", Label(playGo, "HintsCount"), "timerText", Label(playGo, "TimerText"),
                "canvasGroup", Group(playGo, false), "animator", Animator(playGo), "playTimer", timer);
            Button(playGo, "UndoButton", playView.UndoMove, "Undo");
            Button(playGo, "HintButton", playView.GetHint, "Hint");
            Button(playGo, "PauseButton", playView.PauseGame, "Pause");

            // Settings and sign-in.
            var settingsCanvas = Canvas("SettingsCanvas");
            var settingsGo = Obj("SettingsView", settingsCanvas);
            var scrollGo = Obj("LanguageScroll", settingsGo);
            var scroll = Add(scrollGo, "StandardAssets.UI.TextScroll", "valueText", Label(scrollGo, "LanguageName"));
            // The arrow buttons send the callback name to the scroll object, so a component there
            // with a method of that name handles the click.
            Button(scrollGo, "LanguageLeftButton", () => scrollGo.SendMessage("LeftSlideCallback"));
            Button(scrollGo, "LanguageRightButton", () => scrollGo.SendMessage("RightSlideCallback"));
            // Declared null first because the buttons whose images the view needs must exist
            // before the view is added; the lambdas read the variable when clicked, by which time
            // it holds the view.
            SettingsView settingsView = null;
            var music = Button(settingsGo, "MusicButton", () => settingsView.MusicChangeCallback(), "Music");
            var effects = Button(settingsGo, "EffectsButton", () => settingsView.EffectsChangeCallback(), "Effects");
            var signIn = Button(settingsGo, "SignInButton", () => settingsView.AuthenticationChangeCallback(), "SignIn");
            Button(settingsGo, "SettingsCloseButton", () => settingsView.HideView(), "Back");
            settingsView = Add<SettingsView>(settingsGo, "languageScroll", scroll,
                "musicEnableSprite", new Sprite("MusicOn"), "musicDisableSprite", new Sprite("MusicOff"),
                "musicImage", Image(music.gameObject),
                "effectsEnableSprite", new Sprite("EffectsOn"), "effectsDisableSprite", new Sprite("EffectsOff"),
                "effectsImage", Image(effects.gameObject),
                "authenticationImage", Image(signIn.gameObject),
                "authenticationEnableSprite", new Sprite("SignedIn"), "authenticationDisableSprite", new Sprite("SignedOut"),
                "animator", Panel(settingsGo, "ShowSettings"));
            var authenticationGo = Obj("AuthenticationView", settingsCanvas);
            Label(authenticationGo, "SigningInText", "SigningIn");
            // Settings and sign-in share one canvas; each shows through its own animator bool,
            // ShowSettings and AuthenticationActive.
            var authenticationView = Add<AuthenticationView>(authenticationGo, "animator", Panel(authenticationGo, "AuthenticationActive"));
            Add<SettingsPresenter>(Obj("SettingsPresenter"), "settingsView", settingsView, "dataContainer", dataContainer,
                "authenticationView", authenticationView, "invariantCultureName", "English");

            // Shop, its products on the store, and the ads.
            var hintProduct = Asset<HintProduct>("_Id", "hint_pack", "_productType", ProductType.Consumable,
                "hintsCount", 5u, "hintManager", hintManager,
                "localizator", Localized("HintsAdded"));
            var noAdsProduct = Asset<NoADSProduct>("_Id", "no_ads", "_productType", ProductType.NonConsumable,
                "dataContainer", dataContainer);
            // The bundle's list holds the other two products, so it is built after them.
            var bundleProduct = Asset<CompositeProduct>("_Id", "bundle", "_productType", ProductType.NonConsumable,
                "produtcList", new object[] { hintProduct, noAdsProduct });
            // Prices are keyed by product id and set before the IAP system is added with all three
            // products.
            StoreStandIn.SetPrice(hintProduct.id, "0.99 USD");
            StoreStandIn.SetPrice(noAdsProduct.id, "1.99 USD");
            StoreStandIn.SetPrice(bundleProduct.id, "2.49 USD");
            var iap = Add<IAPSystem>(Obj("IAPSystem"), "productsList", new object[] { hintProduct, noAdsProduct, bundleProduct });

            var shopGo = Obj("ShopView", Canvas("ShopCanvas"), width: Width);
            var shopView = Add<ShopView>(shopGo, "canvasGroup", Group(shopGo, false));
            Product(shopGo, "HintPackProduct", hintProduct, iap, "HintPack");
            Product(shopGo, "NoAdsProduct", noAdsProduct, iap, "NoAds");
            Product(shopGo, "BundleProduct", bundleProduct, iap, "Bundle");
            Button(shopGo, "ShopCloseButton", shopView.HideView, "Back");

            // Main menu on one strip with the level select view.
            var menuCanvas = Canvas("MenuCanvas");
            var mainGo = Obj("MainView", menuCanvas, width: Width);
            var mainView = Add<MainView>(mainGo, "settingsView", settingsView, "shopView", shopView,
                "leaderboard", Asset<GameLeaderboard>("leaderboardId", GPGSIds.leaderboard_best_result),
                "raycaster", menuCanvas.GetComponent<GraphicRaycaster>(), "canvasGroup", Group(mainGo, true));
            Button(mainGo, "PlayButton", mainView.ShowLevelsCallback, "Play");
            Button(mainGo, "SettingsButton", mainView.ShowSettingsCallback, "Settings");
            Button(mainGo, "ShopButton", mainView.ShowShopCallback, "Shop");
            Button(mainGo, "LeaderboardButton", mainView.ShowLeaderboard, "Leaderboard");
            // The menu's no-ads button is a full product button that also carries an ADSButtonView
            // holding the same product.
            Add<ADSButtonView>(Product(mainGo, "NoAdsButton", noAdsProduct, iap, "NoAds"), "product", noAdsProduct);

            var levelsGo = Obj("LevelSelectView", mainGo, width: Width);
            var holder = Obj("LevelsHolder", levelsGo);
            var previews = new List<object>();
            for (int block = 0; block < blocks.Length; block++)
            {
                for (int level = 0; level < blocks[block].Length; level++)
                {
                    // Block index times Width plus level index times 100: the second level of the
                    // second block sits at x = 900.
                    previews.Add(Preview(holder, block, level, block * Width + level * 100));
                }
            }
            // blockOffset is Width as an int, the same step the previews use between blocks.
            var levelSelectView = Add<LevelSelectView>(levelsGo, "menuView", mainView, "_levelPreviewsList", previews.ToArray(),
                "levelsHolder", holder, "blockOffset", (int)Width);
            Button(levelsGo, "LevelsBackButton", mainView.HideLevelsCallback, "Back");

            // The views that stop play.
            var pauseGo = Obj("PauseView", Canvas("PauseCanvas"), width: Width);
            var pauseView = Add<PauseView>(pauseGo, "canvasGroup", Group(pauseGo, false),
                "settingsView", settingsView, "shopView", shopView);
            Button(pauseGo, "ResumeButton", pauseView.ResumeGameCallback, "Resume");
            Button(pauseGo, "PauseRestartButton", pauseView.ResetLevelCallback, "Restart");
            Button(pauseGo, "PauseMenuButton", pauseView.MainMenuCallback, "MainMenu");
            Button(pauseGo, "PauseSettingsButton", pauseView.ShowSettingsCallback, "Settings");
            Button(pauseGo, "PauseShopButton", pauseView.ShowShopCallback, "Shop");

            var endGo = Obj("EndGameView", Canvas("EndCanvas"), width: Width);
            Label(endGo, "EndTitle", "LevelComplete");
            EndGameView endView = null;
            // Same late binding as the settings buttons; the next button is also handed to the
            // view as nextButton.
            var next = Button(endGo, "NextLevelButton", () => endView.NextLevel(), "NextLevel");
            Button(endGo, "EndRestartButton", () => endView.RestartGame(), "Restart");
            Button(endGo, "EndMenuButton", () => endView.MainMenu(), "MainMenu");
            Button(endGo, "EndLeaderboardButton", () => endView.ShowLeaderboard(), "Leaderboard");
            endView = Add<EndGameView>(endGo,
                "leaderboard", Asset<GameLeaderboard>("leaderboardId", GPGSIds.leaderboard_best_score),
                "scoreText", Label(endGo, "ScoreText"), "timeText", Label(endGo, "TimeText"), "movesText", Label(endGo, "MovesText"),
                "nextButton", next, "starImage", Image(Obj("StarImage", endGo)),
                "starSprite", new Sprite("Star"), "fillStarSprite", new Sprite("FullStar"), "canvasGroup", Group(endGo, false));

            var offerGo = Obj("HintOfferView", Canvas("OfferCanvas"));
            Label(offerGo, "HintOfferText", "HintOffer");
            var offerView = Add<HintOfferView>(offerGo, "animator", Panel(offerGo, "HintOfferViewShow"));
            Button(offerGo, "AcceptOfferButton", offerView.AcceptOfferCallback, "Buy");
            Button(offerGo, "RejectOfferButton", offerView.RejectedOfferCallback, "NoThanks");

            var messageGo = Obj("AddHintView", Canvas("MessageCanvas"));
            var addHintView = Add<AddHintView>(messageGo, "messageText", Label(messageGo, "AddHintText"),
                "animator", Panel(messageGo, "ShowHintMessageTrigger", 2));

            // The game manager with its states, and the presenters.
            var menuState = Asset<MenuState>();
            // The states form cycles, play pointing to pause, end and offer and those pointing
            // back, so all are created first and the missing links are set afterwards with Set.
            var previewState = Asset<LevelPreviewState>();
            var playState = Asset<Game.PlayState>();
            var pauseState = Asset<PauseState>("playState", playState, "menuState", menuState, "levelPreviewState", previewState);
            var endState = Asset<EndGameState>("playState", playState, "menuState", menuState, "levelPreviewState", previewState);
            var offerState = Asset<HintOfferState>("playState", playState);
            Set(menuState, "levelPreviewState", previewState);
            Set(previewState, "playState", playState);
            Set(playState, "pauseState", pauseState, "endGameState", endState, "hintOfferState", offerState);
            // The game manager starts in the menu state.
            var gameManager = Add<GameManager>(Obj("GameManager"), "_state", menuState,
                "managerData", new GameManagerData(levelManager, timer, motion), "hintManager", hintManager,
                "resultPublisher", Asset<ResultPublisher>("dataContainer", dataContainer, "scoreCalculator", Asset<ComplexCalculator>()));
            Add<PlayScenePresenter>(Obj("PlayScenePresenter"), "levelManager", levelManager, "motion", motion,
                "playTimer", timer, "playView", playView, "hintManager", hintManager, "gameManager", gameManager);
            Add<MenuPresenter>(Obj("MenuPresenter"), "menuView", mainView, "levelSelectView", levelSelectView,
                "gameManager", gameManager, "levelManager", levelManager, "dataContainer", dataContainer);
            Add<PausePresenter>(Obj("PausePresenter"), "stopPlayView", pauseView, "gameManager", gameManager);
            Add<EndGamePresenter>(Obj("EndGamePresenter"), "stopPlayView", endView, "gameManager", gameManager,
                "levelManager", levelManager);
            Add<HintOfferPresenter>(Obj("HintOfferPresenter"), "hintOfferView", offerView, "gameManager", gameManager,
                "iapSystem", iap, "offeredProduct", hintProduct);
            Add<AddHintPresenter>(Obj("AddHintPresenter"), "addHintView", addHintView, "products", new object[] { hintProduct, noAdsProduct });
        }

        /// <summary>
        /// The puzzle debug scene: one live puzzle on infinite hints, driven by the debug panel's
        /// buttons.
        /// </summary>
        static void BuildPuzzleScene()
        {
            Add<Camera>(Obj("MainCamera"));
            var puzzle = Obj("Puzzle");
            // Root and presenter object are the same here, and Set gives the returned presenter a
            // PlayTimer through _playTimer, which the level puzzles do not set; hints come from a
            // TutorialHintManager.
            Set(Puzzle(puzzle, puzzle, Asset<TutorialHintManager>(), new[] { 0, 1 }, new[] { 0, 1, 2 }, new[] { 1, 2 }),
                "_playTimer", Add(Obj("PlayTimer"), "StandardAssets.TimeAssets.TickTimer"));
            var panel = Obj("DebugPanel", Canvas("DebugCanvas"));
            var gui = Add<CreateGUIStub>(panel);
            // The debug buttons carry no key, so they have no labels.
            Button(panel, "ExitButton", gui.Exit);
            Button(panel, "ShowHintButton", gui.ShowHint);
            Button(panel, "UndoMoveButton", gui.UndoMove);
            Button(panel, "NewCombinationButton", gui.NewCombination);
        }

        /// <summary>The StandardAssets library example.</summary>
        static void BuildAssetsScene()
        {
            var camera = Add<Camera>(Obj("MainCamera"));
            var mover = Obj("Mover");
            var body = mover.AddComponent<Rigidbody2D>();
            // A kinematic body with its Y position frozen, under a mover limited to 3.
            body.bodyType = RigidbodyType2D.Kinematic;
            body.constraints = RigidbodyConstraints2D.FreezePositionY;
            Add(mover, "StandardAssets.AI.PhysicsMover2D", "_maxVelocity", 3f);
            var brake = Asset<Brake>();
            // Named so that MoverState's entry log prints "brake"; accelerate keeps no name.
            brake.name = "brake";
            var accelerate = Asset<Accelerate>("step", new Vector2(1, 1), "next", brake);
            // The machine starts in accelerate, whose next state is brake; brake returns no next
            // state.
            Add<MoverMachine>(mover, "startState", accelerate);

            // The only collider in this scene, at (5, 5), for the touch pick to hit.
            Obj("Target", null, 5, 5).AddComponent<CircleCollider2D>();
            var music = Asset("StandardAssets.Audio.AudioSourceProxy");
            var example = Add<AssetsExample>(Obj("AssetsExample"),
                "pick", Add(Obj("TouchPick"), "StandardAssets.MotionInput.ObjectPickMotion", "motionCamera", camera),
                "trackManager", Asset("StandardAssets.Audio.TrackManager", "sourceProxy", music),
                "track", new AudioClip("ExampleTrack"),
                "loader", Asset("StandardAssets.InitSystem.SceneLoader", "sceneId", 0));
            // The load button has no key, so it gets no label.
            Button(Canvas("ExampleCanvas"), "LoadButton", example.LoadScene);
        }

        /// <summary>A level prefab holding one puzzle.</summary>
        static Level Level(string name, HintManagerBase hintManager, params int[][] operations)
        {
            var root = EngineHost.CreatePrefab(name);
            Puzzle(root, root, hintManager, operations);
            // The settings' last value is the operation count, which equals the puzzle's vertex
            // count.
            return Add<Level>(root, "_settings", new LevelSettings(10000, 20, operations.Length), "_name", name);
        }

        /// <summary>
        /// The tutorial level: the decorator on the root leads the player through its states to the
        /// play presenter on a child, which has infinite hints.
        /// </summary>
        static Level TutorialLevel()
        {
            // The root holds the vertices, their view, the decorator and the Level; the child
            // holds the model and presenter, and the message bus on the child points at the root.
            var root = EngineHost.CreatePrefab("Tutorial");
            var child = Obj("TutorialPuzzle", root);
            var presenter = Puzzle(root, child, Asset<TutorialHintManager>(), new[] { 0, 1 }, new[] { 0, 1, 2 }, new[] { 1, 2 });
            Add<PresenterMessageBus>(child, "otherObject", root);

            var complete = Asset<Presenter.Play.Tutorial.CompleteState>("stringLocalizer", Localized("TutorialComplete"));
            var oneMove = Asset<OneMoveState>("stringLocalizer", Localized("TutorialOneMove"), "nextState", complete);
            var hint = Asset<Presenter.Play.Tutorial.HintState>("stringLocalizer", Localized("TutorialHint"), "nextState", oneMove);
            var moveBack = Asset<MoveBackState>("stringLocalizer", Localized("TutorialUndo"), "nextState", hint);
            // The chain runs makeMove, moveBack, hint, oneMove, complete.
            var makeMove = Asset<MakeMoveState>("targetVertexNum", 0, "stringLocalizer", Localized("TutorialMakeMove"),
                "nextState", moveBack);
            // complete, hint and moveBack get makeMove as their firstState; oneMove and makeMove
            // get none.
            foreach (var state in new ScriptableObject[] { complete, hint, moveBack })
            {
                Set(state, "firstState", makeMove);
            }

            // The tutorial view is a separate prefab with its own Canvas, reaching the decorator
            // through its TutorialViewStub.
            var view = EngineHost.CreatePrefab("TutorialView");
            Add<TutorialViewStub>(view, "canvas", view.AddComponent<Canvas>(),
                "hintText", Label(view, "TutorialHintText", "Hint"), "messageTextField", Label(view, "TutorialMessage"));
            Add<TutorialPresenterDecorator>(root, "_playPresenter", presenter, "_tutorialState", makeMove,
                "_tutorialView", view.GetComponent<TutorialViewStub>());
            return Add<Level>(root, "_settings", new LevelSettings(10000, 20, 3), "_name", "Tutorial");
        }

        /// <summary>
        /// A puzzle: operation i flips the listed vertices. The vertices and their view go on the
        /// root, each vertex with its animator, the two animation events and a collider to be
        /// picked; the model and the play presenter go on presenterObject.
        /// </summary>
        static PlayPresenter Puzzle(GameObject root, GameObject presenterObject, HintManagerBase hintManager, params int[][] operations)
        {
            // The layout is square: one vertex per operation.
            int size = operations.Length;
            var vertices = new List<object>();
            for (int i = 0; i < size; i++)
            {
                // Vertices are spaced 2 apart and centered on 0: with size 3, x is -2, 0 and 2.
                var vertex = Obj("Vertex" + i, root, 2 * i - size + 1);
                var animator = Animator(vertex);
                // Both the on and off edge of ActiveState call MoveCompleteCallback, so it fires
                // whichever way a vertex flips; only entering CompleteState calls
                // VertexCompleteCallback.
                animator.AddEvent("ActiveState", true, "MoveCompleteCallback");
                animator.AddEvent("ActiveState", false, "MoveCompleteCallback");
                animator.AddEvent("CompleteState", true, "VertexCompleteCallback");
                vertex.AddComponent<CircleCollider2D>().radius = 0.5f;
                vertices.Add(Add<Vertex>(vertex, "animator", animator));
            }
            Add<PuzzleViewComplete>(root, "moveClip", new AudioClip("Move"), "completeClip", new AudioClip("Complete"),
                "vertexList", vertices.ToArray());

            // Row i of the binary model is operation i's vector: for Level 1, {0, 1} gives one,
            // one, zero.
            var model = Add<PuzzleModel>(presenterObject, "binaryModel", new BinaryModel(
                operations.Select(x => Vector(size, x)), null, Asset<DefaultLoopMaximizer>()));
            // idle and move refer to each other, so idle is made first and linked once move
            // exists; the hint and complete states also lead to move.
            var idle = Asset<Presenter.Play.PlayState>("hintManager", hintManager);
            var move = Asset<MoveState>("playState", idle);
            Set(idle, "moveState", move, "hintState", Asset<Presenter.Play.HintState>("moveState", move));
            // resultCalculator is one instance shared by every puzzle built.
            return Add<PlayPresenter>(presenterObject, "model", model, "resultCalculator", resultCalculator,
                "startState", idle, "completeState", Asset<Presenter.Play.CompleteState>("moveState", move));
        }

        static ScriptableObject Localized(string key)
        {
            return Asset("Localization.StringLocalizator", "keyValue", key);
        }

        /// <summary>
        /// A static initializer, so one calculator is created on first use of Scenes and reused by
        /// every scene.
        /// </summary>
        static readonly ResultCalculatorBase resultCalculator = ScriptableObject.CreateInstance<SimpleResultCalculator>();

        /// <summary>A buy button of one product with its price from the store.</summary>
        static GameObject Product(GameObject parent, string name, InternalProduct product, IAPSystemBase iap, string key)
        {
            ShopProductView view = null;
            // The lambda reads view at click time, after it is assigned below; the key labels the
            // button, and the price goes in a second label named after the button plus "Price".
            var go = Button(parent, name, () => view.BuyProduct(), key).gameObject;
            view = Add<ShopProductView>(go, "product", product, "IAPSystem", iap, "priceText", Label(go, name + "Price"));
            return go;
        }

        static LevelPreview Preview(GameObject holder, int block, int level, float x)
        {
            // Named from one-based numbers: block 0, level 2 gives "Level1_3"; its button takes
            // that name plus "Button" and has no label.
            var go = Obj("Level" + (block + 1) + "_" + (level + 1), holder, x);
            LevelPreview preview = null;
            Button(go, go.name + "Button", () => preview.OnClick());
            preview = Add<LevelPreview>(go, "_blockNum", block, "_levelNum", level,
                "lockImage", Image(Obj("Lock", go), new Sprite("Lock")), "cirleImage", Image(go, new Sprite("Circle")),
                "starImage", Image(Obj("Star", go)), "starSprite", new Sprite("Star"), "fullStarSprite", new Sprite("FullStar"),
                "levelNumberText", Label(go, "Number"));
            return preview;
        }
    }
}
