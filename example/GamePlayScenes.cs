/*
 * Builds every gameplay scene and its loadable parts in code. RegisterGamePlay binds scene names
 * and resource paths to factories, which run only when that scene or resource is loaded. Each
 * scene factory calls GameScene, which makes the shared Stage: manager, camera pivot, customers,
 * canvas, tool list, tool objects and tutorial. The variant then adds its beard, hair or
 * controller wiring to that Stage. The static tool tables decide which buttons, popups and tool
 * scripts a scene gets. Inside GameScene the order of creation matters, because later parts read
 * fields that earlier steps set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cinemachine;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Tool = Utility.Tool;

/// <summary>
/// The gameplay scenes. The camera's pivot is at z -10 and looks along +z at the customer, 100 pixels
/// to a world unit with the screen's centre on x 0 y 0, so a piece at world x y is at pixel
/// (960 + 100x, 540 + 100y). The README gives the layout.
/// </summary>
public static partial class Scenes
{
    /// <summary>Where a tool rests, local to the pivot: world (5, -2, 0), pixel (1460, 340). Its blade
    /// is one unit (100 pixels) above its grip.</summary>
    static readonly Vector3 toolRest = new Vector3(5, -2, 10);
    /// <summary>The beard's top left piece: pixel (810, 440); columns 100 pixels apart, rows 50.</summary>
    static readonly Vector3 beardTopLeft = new Vector3(-1.5f, -1, 0);

    /// <summary>The hair's top left piece: pixel (810, 740), laid out as the beard.</summary>
    static readonly Vector3 hairTopLeft = new Vector3(-1.5f, 2, 0);

    /// <summary>
    /// Used by the razor-only beard cut and by the razor haircut.
    /// </summary>
    static readonly Tool[] razors = { Tool.RAZOR_1, Tool.RAZOR_2, Tool.RAZOR_3 };
    /// <summary>
    /// The array order is the order the tool buttons appear in the list. Its seven tools give the
    /// scroll list five positions.
    /// </summary>
    static readonly Tool[] beardTools = { Tool.RAZOR_1, Tool.RAZOR_2, Tool.RAZOR_3, Tool.TRIMMER_1, Tool.TRIMMER_2, Tool.TRIMMER_3, Tool.SCISSORFORBEARD };
    /// <summary>
    /// BeardWash hides these four buttons and hands them to its ToolController.
    /// </summary>
    static readonly Tool[] washTools = { Tool.SHOWER, Tool.TOWEL, Tool.PERFUME, Tool.SHAVING_LOTION };

    /// <summary>Free mode's tools; the first nine are FreeBarberModeController's alluiButtons, the last two
    /// its hair tool controller's.</summary>
    static readonly Tool[] freeTools = { Tool.FOAM_BRUSH, Tool.RAZOR_1, Tool.HEMOSTATIC_PENCIL, Tool.TRIMMER_1, Tool.COLORTOOL,
        Tool.RAZOR_2, Tool.RAZOR_3, Tool.TRIMMER_2, Tool.SCISSORFORBEARD, Tool.SCISSOR, Tool.COMB_1 };

    /// <summary>The tools GameManager does not mark owned, with their price in coins.</summary>
    static readonly Dictionary<Tool, int> prices = new Dictionary<Tool, int>
    {
        [Tool.RAZOR_2] = 100, [Tool.RAZOR_3] = 200, [Tool.TRIMMER_2] = 100, [Tool.TRIMMER_3] = 200,
        [Tool.SCISSOR] = 150, [Tool.TOWEL] = 100, [Tool.PERFUME] = 150,
    };

    /// <summary>The script each tool's object carries, unless the scene says otherwise.</summary>
    static readonly Dictionary<Tool, Type> toolClasses = new Dictionary<Tool, Type>
    {
        [Tool.RAZOR_1] = typeof(Razor), [Tool.RAZOR_2] = typeof(Razor), [Tool.RAZOR_3] = typeof(Razor),
        [Tool.TRIMMER_1] = typeof(Trimmer), [Tool.TRIMMER_2] = typeof(Trimmer), [Tool.TRIMMER_3] = typeof(Trimmer),
        [Tool.SCISSOR] = typeof(Scissor), [Tool.SCISSORFORBEARD] = typeof(ScissorForBeardCut),
        [Tool.COMB_1] = typeof(Comb), [Tool.COLORTOOL] = typeof(ColorBrush),
        [Tool.SHOWER] = typeof(Shower), [Tool.TOWEL] = typeof(Towel), [Tool.PERFUME] = typeof(Perfume), [Tool.SHAVING_LOTION] = typeof(AfterShave_Lotion),
        [Tool.HEMOSTATIC_PENCIL] = typeof(HemostaticPencil), [Tool.FOAM_BRUSH] = typeof(ShavingBrush),
    };

    /// <summary>The parts of a gameplay scene its variants fill in further.</summary>
    sealed class Stage
    {
        public GameManager manager;
        public GamePlay play;
        /// <summary>
        /// This is null unless the scene passes a controller type. Variants cast it back to the
        /// type they asked for.
        /// </summary>
        public MonoBehaviour controller;
        /// <summary>
        /// This is set only when loadsHair is true, so only HairCut may read it.
        /// </summary>
        public LoadHair loader;
        public Transform pivot, canvas, panel, toolButtons;
        public GameObject face;
        /// <summary>
        /// These are filled while GameScene adds the tools, keyed by tool. Tutorial takes the first
        /// value as the tool to demonstrate.
        /// </summary>
        public readonly Dictionary<Tool, Button> buttons = new Dictionary<Tool, Button>();
        /// <summary>
        /// Each tool object's Tools script. GameScene looks up COLORTOOL here to decide whether to
        /// build the colour panel.
        /// </summary>
        public readonly Dictionary<Tool, Tools> tools = new Dictionary<Tool, Tools>();
    }

    /// <summary>
    /// Every registration stores a factory or a ready asset, so this must run before any scene that
    /// loads these paths, such as GameScene's effects or the popups.
    /// </summary>
    static void RegisterGamePlay()
    {
        Resources.Register("Effects/BeardFall", () => Effect("BeardFall"));
        Resources.Register("Effects/SmallBeardFall", () => Effect("SmallBeardFall"));
        // A foreach variable is captured fresh on each pass, so each popup factory keeps its own
        // tool. The same holds for style and customer below.
        foreach (var tool in prices.Keys) Resources.Register("PopUps/" + tool, () => PopUp(tool));
        // The face materials are registered as ready instances rather than factories.
        for (int face = 1; face <= 3; face++) Resources.Register("Material/Face " + face, new Material("Face " + face));
        // Several scene names share the BeardCut factory and differ only in the beard and tools. A
        // Small beard numbers its pieces from 1 and a Medium beard from 0.
        SceneManager.Register("BeardCut", () => BeardCut("Small_Beard", beardTools));
        SceneManager.Register("LongBeardcutWithRazor", () => BeardCut("Medium_Beard", razors));
        SceneManager.Register("LongBeardCutwithScissor", () => BeardCut("Medium_Beard", Tool.SCISSORFORBEARD));
        SceneManager.Register("UpdateBeardCut1", () => BeardCut("Small_Beard", beardTools));
        SceneManager.Register("UpdateBeardCut2", () => BeardCut("Medium_Beard", beardTools));
        Resources.Register("Hair/HairOther", () => Pieces("HairOther", null, hairTopLeft, "Hair", 1, Tags.Hair).gameObject);
        Resources.Register("Hair/HairTask2", () => Pieces("HairTask2", null, hairTopLeft, "Hair", 1, Tags.Hair).gameObject);
        foreach (var style in new[] { "Small_Beard", "Medium_Beard" })
            Resources.Register("BeardStylesWithoutCollider/" + style, () => BeardStyle(style));
        SceneManager.Register("HairCut", HairCut);
        // All three scene names build the same scissor scene.
        foreach (var scene in new[] { "HairCutScissor", "UpdateHairCut4Scissor", "UpdateHairCut5Scissor" }) SceneManager.Register(scene, HairCutScissor);
        foreach (var scene in new[] { "UpdateHairCut1", "UpdateHairCut2", "UpdateHairCut3" }) SceneManager.Register(scene, () => NewHairCut(Tool.SCISSOR, Tool.COLORTOOL));
        SceneManager.Register("UpdateHairCut6Razor", () => NewHairCut(razors));
        foreach (var scene in new[] { "BeardWash", "UpdateBeardWash", "UpdateBeardWash1" }) SceneManager.Register(scene, BeardWash);
        SceneManager.Register(Utility.TASK_COMPLETE, TaskComplete);
        foreach (var customer in new[] { "BeardCutLoad", "BeardCutWidRazor", "BeardCutWidScissor", "HairCut", "HairCutScissor" })
            Resources.Register("FreeMode/" + customer, () => FreeCustomer(customer));
        SceneManager.Register(Utility.FREE_MODE, FreeMode);
        SceneManager.Register(Utility.WELLDONE_SCENE, WellDone);
    }

    /// <summary>
    /// Each effect is a ParticleSystem object that also carries DisableObject.
    /// </summary>
    static GameObject Effect(string name)
    {
        var effect = Build.Add<ParticleSystem>(name).gameObject;
        effect.AddComponent<DisableObject>();
        return effect;
    }

    #region Shared parts
    /// <summary>A grid of pieces from the top left, one unit between columns (or the gap given) and half
    /// a unit between rows, named by column then row from the first number; each Large, with a collider.</summary>
    static Transform Pieces(string name, Transform parent, Vector3 topLeft, string prefix, int first, string tag, int columns = 4, float gap = 1, bool colliders = true)
    {
        // A null parent leaves the grid at the scene root, and topLeft is then a world position.
        var root = Build.Node(name, parent).transform;
        root.localPosition = topLeft;
        for (int c = 0; c < columns; c++)
            for (int r = 0; r < 3; r++)
            {
                // Names run down each column: with first 1 and four columns, column 0 gives 1, 2,
                // 3 and column 3 ends at 12. With first 0 they run from 0 to 11.
                var piece = Build.Add<MeshRenderer>(prefix + (first + c * 3 + r), root);
                // Rows step half a unit down. With gap 3, as ShortHair uses, two columns from x
                // -1.5 sit at world x -1.5 and 1.5, which is pixels 810 and 1110.
                piece.transform.localPosition = new Vector3(c * gap, -0.5f * r, 0);
                // Only the Hair tag selects LongHair, so foam, scratch and water-drop pieces also
                // get the LongBeard material.
                piece.material = new Material(tag == Tags.Hair ? "LongHair" : "LongBeard");
                piece.gameObject.tag = tag;
                // Every piece carries both a Beard and a Hair component, so either script finds
                // it. NewHairCut later lowers only the Beard type.
                piece.gameObject.AddComponent<Beard>().type = BeardType.Large;
                piece.gameObject.AddComponent<Hair>().type = BeardType.Large;
                // Without colliders, as in BeardStyle, the pieces cannot be hit by anything that
                // needs a collider.
                if (colliders) piece.gameObject.AddComponent<SphereCollider>().radius = 0.2f;
            }
        return root;
    }

    /// <summary>
    /// Only the renderers are switched off; the objects stay active, so their colliders and scripts
    /// keep working. The same transform is returned so the call can be chained.
    /// </summary>
    static Transform Hidden(Transform pieces)
    {
        foreach (var piece in pieces.GetComponentsInChildren<MeshRenderer>()) piece.enabled = false;
        return pieces;
    }

    /// <summary>What every gameplay scene holds. A LoadHair comes first, as GameManager's Start reads the
    /// hair it loads; the scene's controller comes right after GameManager, whose Awake it relies on. Only a
    /// level's scene shows Done, Pause and the level tutorial; free mode's tutorial panel stays plain.</summary>
    static Stage GameScene(Tool[] tools, bool loadsHair = false, Type controller = null, Dictionary<Tool, Type> classes = null, bool level = true)
    {
        var s = new Stage();
        if (loadsHair) s.loader = Build.Add<LoadHair>("HairLoader");
        var manager = s.manager = Build.Add<GameManager>("GameManager");
        // The controller gets its own object, named after its type.
        if (controller != null) s.controller = (MonoBehaviour)Build.Node(controller.Name).AddComponent(controller);
        Build.Add<PoolManager>("PoolManager");
        // These loads need RegisterGamePlay to have registered the effects.
        manager.beardFallEffect = Resources.Load<GameObject>("Effects/BeardFall");
        manager.smallBeardFallEffect = Resources.Load<GameObject>("Effects/SmallBeardFall");

        // The pivot becomes the manager's camera position and also the parent of every tool
        // object, so the tools move with it.
        CameraRig(out var pivot);
        s.pivot = pivot.transform;
        manager.cameraPosition = pivot;
        pivot.AddComponent<RotateFace>();
        var dolly = Build.Node("VirtualCamera");
        manager.vCam = dolly.AddComponent<CinemachineVirtualCamera>();
        dolly.AddComponent<CinemachineTrackedDolly>();
        // This must come before the tools are built, because ToolObject hands s.face to each
        // razor.
        Customers(s);

        var canvas = s.canvas = Build.Panel("GamePlayCanvas");
        var play = s.play = canvas.gameObject.AddComponent<GamePlay>();
        play.canvasScaler = canvas.gameObject.AddComponent<CanvasScaler>();
        // The game panel starts inactive, and GamePlay holds it to show it later.
        var panel = s.panel = Build.Panel("GamePlayPanel", canvas, false);
        play.gamePlayPanel = panel.gameObject;
        manager.totalCoinText = Build.Text("Coins", panel);
        play.levelNoText = Build.Text("LevelNo", panel);
        var timer = play.timeScript = Build.Add<Timer>("Timer", panel);
        // The timer's text and time-up animator share the Timer's object.
        timer.timerText = timer.gameObject.AddComponent<Text>();
        timer.timeUpAnim = timer.gameObject.AddComponent<Animator>();
        timer.timeUpPanel = Build.Panel("TimeUpPanel", canvas, false).gameObject;
        Build.Text("TimeUpText", timer.timeUpPanel.transform, "Time's up");
        // Time-up's button calls the same CompleteTask as Done.
        Build.Button("TimeUpDone", timer.timeUpPanel.transform, play, "CompleteTask");

        var left = Build.Panel("LeftPanel", panel);
        var task = Build.Button("TaskPanel", left, play, "TaskPanelClicked");
        play.taskImage = Build.Image("TaskImage", task.transform);
        // The task panel's Animator sits on the task button itself.
        play.taskPanel = task.gameObject.AddComponent<Animator>();
        var relay = task.gameObject.AddComponent<TaskPanel>();
        relay.gamePlayScript = play;
        // The zoom clip ends with its event, TaskPanelAnimComplete.
        play.taskPanel.AddClip("ZoomAmount", 0.5f, value => relay.TaskPanelAnimComplete());
        play.taskPanelOverlay = Build.Panel("TaskPanelOverlay", canvas, false).gameObject;
        // In free mode, level is false, so Done and Pause are created inactive.
        var done = manager.doneButton = Build.Button("Done", panel, play, "CompleteTask", null, level);
        var pause = Build.Button("Pause", panel, play, "PauseButtonClicked", null, level);
        play.pausePanel = Build.Panel("PausePanel", canvas, false).gameObject;
        Build.Button("Resume", play.pausePanel.transform, play, "ResumeButtonClicked");
        Build.Button("Restart", play.pausePanel.transform, play, "RestartButtonClicked");
        Build.Button("Menu", play.pausePanel.transform, play, "MenuButtonClicked");

        // The tool list shows three buttons at a time; its arrows slide it one button.
        var list = Build.Panel("ToolList", panel).gameObject.AddComponent<ScrollController>();
        // Tool buttons go into this inner panel. FreeMode uses its parent, the ToolList, as the
        // viewport.
        s.toolButtons = list.parent = Build.Panel("ToolButtons", list.transform);
        play.toolParentInUI = list.parent;
        // Three buttons show at a time, so n tools give n - 2 scroll positions: seven beard tools
        // give 5. Math.Max keeps the two-tool scissor scene at 1 instead of 0.
        list.noOfItems = Math.Max(1, tools.Length - 2);
        list.gapBetweenChilds = 150;
        list.scrollSpeed = 1500;
        // The arrows pass "Left" or "Right" as the argument to the same method.
        list.LeftArrow = Build.Button("ToolsLeft", panel, list, "ArrowButtonClicked", "Left");
        list.rightArrow = Build.Button("ToolsRight", panel, list, "ArrowButtonClicked", "Right");
        // Both lists get one null slot per Tool value, so they can be indexed by (int)tool. Tools
        // missing from the scene keep null.
        int slots = Enum.GetValues(typeof(Tool)).Length;
        manager.allTools.AddRange(new GameObject[slots]);
        manager.allPopUp.AddRange(new GameObject[slots]);
        foreach (var tool in tools)
        {
            // The button is made without a target, so the click can go to its ToolDetails once
            // that exists.
            var button = s.buttons[tool] = Build.Button(tool.ToString(), s.toolButtons, null, null);
            var details = button.gameObject.AddComponent<ToolDetails>();
            details.toolName = tool;
            details.lockObj = Build.Image("Lock", button.transform).gameObject;
            button.onClick.AddPersistentListener(details, "OnClick");
            manager.alltoolButton.Add(button);
            // Only priced tools get a popup. The others keep their null slot.
            if (prices.ContainsKey(tool)) manager.allPopUp[(int)tool] = Resources.Load<GameObject>("PopUps/" + tool);
            // A scene's classes override the default script, as with ScissorForNewHairCut or
            // TrimmerFreeMode.
            manager.allTools[(int)tool] = ToolObject(s, tool, classes != null && classes.ContainsKey(tool) ? classes[tool] : toolClasses[tool]);
        }
        manager.popUpParent = Build.Panel("PopUps", canvas, false);
        // Only scenes that list COLORTOOL get the colour panel.
        if (s.tools.TryGetValue(Tool.COLORTOOL, out var brush)) ColorPanel(s, (ColorBrush)brush);

        if (level) Tutorial(s, task, left, new[] { done, pause, task });
        else play.tutorialPanel = Build.Panel("TutorialPanel", canvas, false).gameObject;
        // The EventSystem comes last. Game.Click refuses to click while none is active.
        Build.Add<EventSystem>("EventSystem");
        return s;
    }

    static void Customers(Stage s)
    {
        var face = Build.Add<SkinnedMeshRenderer>("Face");
        // The face sits at z 1, in front of the pivot's look direction.
        face.transform.position = new Vector3(0, 0, 1);
        face.material = Resources.Load<Material>("Material/Face 1");
        face.gameObject.AddComponent<Face>().eyeRederer = Build.Add<MeshRenderer>("Eyes", face.transform);
        face.gameObject.AddComponent<EyeAnimation>();
        s.face = face.gameObject;
        var man = Build.Node("NewsPaperMan");
        var manFace = Build.Add<SkinnedMeshRenderer>("NewsPaperManFace", man.transform).gameObject.AddComponent<NewsPaperManFace>();
        manFace.eyeRederer = Build.Add<MeshRenderer>("NewsPaperManEyes", manFace.transform);
        manFace.manNewspaper = man;
        var cloth = Build.Add<Cloth>("Cloth");
        cloth.mat = new Material("Cloth");
        // The cloth has three colours to choose from.
        cloth.allcolor.AddRange(new[] { new Color(0.8f, 0.1f, 0.1f), new Color(0.1f, 0.5f, 0.8f), new Color(0.2f, 0.7f, 0.3f) });
    }

    /// <summary>A tool rests under the pivot: a grip with its body (the collider a press finds, tagged
    /// Tools) and its blade (a trigger that reports what it touches) one unit above.</summary>
    static GameObject ToolObject(Stage s, Tool tool, Type type)
    {
        // Each tool starts inactive under the pivot and is named after the tool with "Tool"
        // appended.
        var go = Build.Node(tool + "Tool", s.pivot, false);
        var t = s.tools[tool] = (Tools)go.AddComponent(type);
        // toolRest is local to the pivot, which sits at z -10, so the rest lands at world z 0.
        t.defaultPos = toolRest;
        var grip = Build.Node("Grip", go.transform);
        var body = Build.Add<SphereCollider>("Body", grip.transform);
        body.gameObject.tag = Tags.tools;
        var blade = Build.Add<SphereCollider>("Blade", grip.transform);
        blade.transform.localPosition = new Vector3(0, 1, 0);
        blade.radius = 0.25f;
        blade.isTrigger = true;
        blade.gameObject.AddComponent<CollisionDetection>();
        // Every tool gets a particle system, but only the shower, perfume and lotion are handed it
        // below.
        var effect = go.AddComponent<ParticleSystem>();
        // These checks are separate ifs, so each sets only the fields of the type it matches.
        if (t is Razor razor) razor.face = s.face;
        if (t is Trimmer trimmer) trimmer.mat = new Material("ShortBeard");
        if (t is ScissorForBeardCut beardScissor) { beardScissor.anim = go.AddComponent<Animator>(); beardScissor.mat = new Material("ShortBeard"); }
        if (t is Scissor scissor) scissor.anim = go.AddComponent<Animator>();
        if (t is ScissorForNewHairCut hairScissor) hairScissor.anim = go.AddComponent<Animator>();
        if (t is TrimmerFreeMode freeTrimmer)
        {
            freeTrimmer.mat = new Material("ShortBeard");
            // Five colour materials are added, numbered 1 to 5.
            for (int i = 1; i <= 5; i++) freeTrimmer.lMat.Add(new Material("ShortColor" + i));
        }
        if (t is ShavingBrush brush) brush.whitemat = new Material("Foam");
        if (t is Shower shower) shower.effect = effect;
        if (t is Perfume perfume) perfume.effect = effect;
        if (t is AfterShave_Lotion lotion) lotion.effect = effect;
        return go;
    }

    /// <summary>The colour brush's panel: five colours, and two ways to close it.</summary>
    static void ColorPanel(Stage s, ColorBrush brush)
    {
        // GamePlay and the brush share the same inactive panel.
        var panel = s.play.colorChoosePanel = brush.colorChoosePanel = Build.Panel("ColorPanel", s.canvas, false).gameObject;
        panel.AddComponent<Animator>();
        // Besides its ToolDetails click, the colour tool's button also opens this panel.
        s.buttons[Tool.COLORTOOL].onClick.AddPersistentListener(panel, "SetActive", true);
        brush.colorportionOfTool = Build.Add<MeshRenderer>("ColorPortion", brush.transform).gameObject;
        // Each material list gets six entries, 0 to 5, but brushes and buttons start at 1. Button
        // i therefore passes i, which matches index i in the material lists.
        for (int i = 0; i <= 5; i++)
        {
            brush.lLongHMat.Add(new Material("HairLong" + i));
            brush.lLongbMat.Add(new Material("BeardLong" + i));
            brush.lShortbMat.Add(new Material("Short" + i));
            if (i > 0) brush.colorbrush.Add(new Material("Brush" + i));
            if (i > 0) Build.Button("Color" + i, panel.transform, brush, "ChooseColor", i);
        }
        // The two close buttons call CloseColorPanel on different scripts: GamePlay and the brush.
        Build.Button("CloseColors", panel.transform, s.play, "CloseColorPanel");
        Build.Button("ColorsDone", panel.transform, brush, "CloseColorPanel");
    }

    /// <summary>The popup that sells a tool: Buy, Close, the shop, and the panel shown when the coins
    /// are short.</summary>
    static GameObject PopUp(Tool tool)
    {
        // prices[tool] exists only for priced tools, which is why RegisterGamePlay registers
        // popups only for prices.Keys.
        var item = ShopItem(tool + "PopUp", null, tool.ToString(), prices[tool], true);
        Build.Button("Close", item.transform, item, "CloseButtonClicked");
        Build.Button("ShopButton", item.transform, item, "ShopButtonClickedFromGamePlay");
        var notEnough = Build.Panel("NotEnoughCoin", item.transform, false);
        item.notEnoughCoinPanel = notEnough.gameObject;
        Build.Text("NotEnoughText", notEnough, "Not enough coins");
        // This Shop button goes through the NotEnoughCoin script on the panel, not through the
        // popup.
        Build.Button("Shop", notEnough, notEnough.gameObject.AddComponent<NotEnoughCoin>(), "ShopButtonClicked");
        return item.gameObject;
    }

    /// <summary>The tutorial of levels 1 and 5, over the game panel.</summary>
    static void Tutorial(Stage s, Button task, Transform left, Button[] others)
    {
        // The tutorial panel starts inactive and replaces the plain panel that free mode gets.
        var panel = Build.Image("TutorialPanel", s.canvas, false);
        s.play.tutorialPanel = panel.gameObject;
        var tutorial = panel.gameObject.AddComponent<TutorialController>();
        tutorial.tutorialText = Build.Text("TutorialText", panel.transform);
        tutorial.handImage = Build.Image("Hand", panel.transform, false).gameObject;
        tutorial.handAnimator = s.play.handAnimator = tutorial.handImage.AddComponent<Animator>();
        // The hand's swipe demonstration ends with an event that moves the tutorial on.
        tutorial.handAnimator.AddClip("tutorialStep", 3, value => { if ((int)value == 1) tutorial.TaskTutorials(); });
        tutorial.leftPanel = left.gameObject;
        tutorial.taskpanel = task.gameObject;
        // The take-tool button below calls this first tool's OnClick, just as tapping the tool
        // would.
        var first = s.buttons.Values.First().GetComponent<ToolDetails>();
        // Positions matter here: 0 is the task, 1 is take-tool, 4 is the arrows and 5 is
        // pick-tool. The two nulls keep slots 2 and 3.
        tutorial.gamePalyButtons.AddRange(new[] { task.gameObject, Build.Button("TutorialTakeTool", panel.transform, first, "OnClick", null, false).gameObject, null, null,
            Build.Image("TutorialArrows", panel.transform, false).gameObject, Build.Image("TutorialPickTool", panel.transform, false).gameObject });
        // Tool buttons come first, then Done, Pause and the task button.
        tutorial.buttons.AddRange(s.buttons.Values.Concat(others));
    }
    #endregion

    #region Beard cut
    static void BeardCut(string beard, params Tool[] tools)
    {
        var s = GameScene(tools);
        // The beard is the manager's beardParent, and a Small beard's pieces are numbered from 1.
        s.manager.beardParent = Pieces(beard, null, beardTopLeft, "", beard.StartsWith("Small") ? 1 : 0, Tags.Beard);
        // The authoring helpers the beard was made with: they write its task file and restyle it.
        var writer = s.manager.beardParent.gameObject.AddComponent<GenerateTextFile>();
        // The task file is named after the beard, for example Small_Beard.txt.
        writer.fileName = beard + ".txt";
        writer.smallBeard = new Material("ShortBeard");
        s.manager.beardParent.gameObject.AddComponent<RenameObject>();
    }
    #endregion

    #region Hair cut
    /// <summary>LoadHair brings the hair by level; it is scored by its task file.</summary>
    static void HairCut()
    {
        var s = GameScene(new[] { Tool.TRIMMER_1, Tool.TRIMMER_2, Tool.TRIMMER_3, Tool.SCISSOR }, loadsHair: true);
        // Both paths point at the hair resources that RegisterGamePlay registers.
        s.loader.pathForTask2 = "Hair/HairTask2";
        s.loader.pathForOtherTask = "Hair/HairOther";
    }

    /// <summary>The scissor cuts the short hair at the sides; past 90% the comb comes for the top.</summary>
    static void HairCutScissor()
    {
        var s = GameScene(new[] { Tool.SCISSOR, Tool.COMB_1 }, controller: typeof(HairToolController));
        var hair = (HairToolController)s.controller;
        hair.uiTools.AddRange(new[] { s.buttons[Tool.SCISSOR].gameObject, s.buttons[Tool.COMB_1].gameObject });
        // Two columns three units apart from (-1.5, 1) put the short hair at pixels 810 and 1110.
        // Its rows sit at 640, 590 and 540.
        hair.allShortHairParent = Pieces("ShortHair", null, new Vector3(-1.5f, 1, 0), "ShortHair", 1, Tags.Hair, 2, 3).gameObject;
        hair.taskAnimator = hair.gameObject.AddComponent<Animator>();
        // Two combed columns at pixels 910 and 1010 are built hidden.
        Hidden(Pieces("CombedHair", null, new Vector3(-0.5f, 2, 0), "CombedHair", 1, Tags.Hair, 2));
    }

    /// <summary>The hair stands in the scene; a short beard on the chin takes the colour brush too.</summary>
    static void NewHairCut(params Tool[] tools)
    {
        // Only the scissor is swapped for the new-haircut script.
        var s = GameScene(tools, classes: new Dictionary<Tool, Type> { [Tool.SCISSOR] = typeof(ScissorForNewHairCut) });
        // Here the hair is the manager's beardParent.
        s.manager.beardParent = Pieces("Hair", null, hairTopLeft, "Hair", 1, Tags.Hair);
        // Three chin pieces in one column at pixel x 960 are made Small as beards only; their Hair
        // type stays Large.
        foreach (var piece in Pieces("Chin", null, new Vector3(0, -1.5f, 0), "Chin", 1, Tags.Beard, 1).GetComponentsInChildren<Beard>())
            piece.type = BeardType.Small;
    }
    #endregion

    #region Beard wash
    /// <summary>Below level 26 the beard kept by the level's beard cut comes back, without colliders.</summary>
    static GameObject BeardStyle(string name)
    {
        // Small beards number from 1 and Medium from 0, matching BeardCut, but these pieces have
        // no colliders.
        var style = Pieces(name, null, beardTopLeft, "", name.StartsWith("Small") ? 1 : 0, Tags.Beard, colliders: false);
        // Every piece starts inactive.
        foreach (Transform piece in style) piece.gameObject.SetActive(false);
        return style.gameObject;
    }

    /// <summary>The wash tools come one at a time over the water drops, two columns at pixels 910 and
    /// 1010 by three rows.</summary>
    static void BeardWash()
    {
        var s = GameScene(washTools, controller: typeof(ToolController));
        var wash = (ToolController)s.controller;
        foreach (var tool in washTools)
        {
            // All wash buttons are handed to the controller and hidden until it shows them.
            wash.uiTools.Add(s.buttons[tool].gameObject);
            s.buttons[tool].gameObject.SetActive(false);
        }
        // "Untagged" is the default tag. The drops are three rows at pixels 440, 390 and 340.
        wash.allbeardparent = Hidden(Pieces("WaterDrops", null, new Vector3(-0.5f, -1, 0), "Drop", 1, "Untagged", 2)).gameObject;
        wash.taskAnimator = wash.gameObject.AddComponent<Animator>();
        wash.smallBeardMat = new Material("SmallBeard");
        wash.mediumBeardMat = new Material("MediumBeard");
    }
    #endregion

    #region Free mode
    /// <summary>A free-mode customer, laid out as GenaratePrefab reads it: foam and scratches over the
    /// beard's places, hidden until a tool shows them, and its beard or hair.</summary>
    static GameObject FreeCustomer(string name)
    {
        // Only Skin, the foam and the scratches are common to all customers. HairCut matches no
        // branch below, so it gets nothing more.
        var root = Build.Node(name).transform;
        var skin = Build.Node("Skin", root).transform;
        Hidden(Pieces("Foam", root, beardTopLeft, "Foam", 1, Tags.Foam));
        Hidden(Pieces("Scratches", root, beardTopLeft, "Scratch", 1, Tags.Scratch));
        // BeardCutLoad renames Skin to Head, gives it a Skin child, and hangs the beard under
        // Head.
        if (name == "BeardCutLoad")
        {
            skin.name = "Head";
            Build.Node("Skin", skin);
            Pieces("Beard", skin, beardTopLeft, "", 1, Tags.Beard);
        }
        else if (name.StartsWith("BeardCutWid")) Pieces("Beard", root, beardTopLeft, "", 1, Tags.Beard);
        else if (name == "HairCutScissor")
        {
            Hidden(Pieces("CombedHair", root, new Vector3(-0.5f, 2, 0), "CombedHair", 1, Tags.Hair, 2));
            Pieces("ShortHair", root, new Vector3(-1.5f, 1, 0), "ShortHair", 1, Tags.Hair, 2, 3);
        }
        return root.gameObject;
    }

    static void FreeMode()
    {
        // The free-mode trimmer uses TrimmerFreeMode, and level false drops the level tutorial and
        // hides Done and Pause.
        var s = GameScene(freeTools, controller: typeof(FreeBarberModeController), classes: new Dictionary<Tool, Type> { [Tool.TRIMMER_1] = typeof(TrimmerFreeMode) }, level: false);
        var free = (FreeBarberModeController)s.controller;
        // These paths match the FreeMode and Hair resources that RegisterGamePlay registers.
        free.BeardCutLoad = "FreeMode/BeardCutLoad";
        free.beardCutWidRazor = "FreeMode/BeardCutWidRazor";
        free.beardCutWidScissor = "FreeMode/BeardCutWidScissor";
        free.hairCut = "FreeMode/HairCut";
        free.hairCutScissor = "FreeMode/HairCutScissor";
        free.pathForTask1 = "Hair/HairOther";
        free.pathForTask2 = "Hair/HairTask2";
        foreach (var tool in freeTools)
        {
            var button = s.buttons[tool].gameObject;
            button.SetActive(false);
            (tool == Tool.SCISSOR || tool == Tool.COMB_1 ? free.uibuttonsForhairToolController : free.alluiButtons).Add(button);
        }
        free.viewport = s.toolButtons.parent.gameObject;
        // The controller moves the same pivot that the tools hang under.
        free.Camera = s.pivot.gameObject;
        s.play.tutorialFreeModePanel = Build.Panel("TutorialFreeModePanel", s.canvas, false).gameObject;
        s.play.tutorialFreeModePanel.AddComponent<TutorialFreeMode>();
        Build.Text("TutorialFreeModeText", s.play.tutorialFreeModePanel.transform, "Slide the tools to find the one you want");
        // Free mode has its own Submit, Restart and Menu buttons on the game panel.
        Build.Button("Submit", s.panel, free, "SubmitFreeMode");
        Build.Button("FreeRestart", s.panel, free, "RestartFreeMode");
        Build.Button("FreeMenu", s.panel, free, "MenuFreeMode");
    }

    static void WellDone()
    {
        // The well-done scene has only a canvas, a text and an EventSystem.
        var canvas = Build.Panel("WellDoneCanvas");
        canvas.gameObject.AddComponent<WellDoneScene>();
        Build.Text("WellDoneText", canvas, "Well done!");
        Build.Add<EventSystem>("EventSystem");
    }
    #endregion

    #region Task complete
    static void TaskComplete()
    {
        var canvas = Build.Panel("TaskCompleteCanvas");
        var result = canvas.gameObject.AddComponent<TaskComplete>();
        result.screenShotImage = Build.Image("ScreenShot", canvas);
        result.taskDefaultFaceImage = Build.Image("DefaultFace", canvas);
        // There are three default faces, in the order beard cut, hair cut, beard wash.
        result.defaultFace = Build.Sprites("BeardCutFace", "HairCutFace", "BeardWashFace");
        result.taskImage = Build.Image("TaskImage", canvas);
        result.levelNoText = Build.Text("LevelNo", canvas);
        result.taskStatusText = Build.Text("TaskStatus", canvas);
        result.totalCoinText = Build.Text("Coins", canvas);
        result.accuracyImage = Build.Image("Accuracy", canvas);
        result.accuracyText = Build.Text("AccuracyText", canvas);
        result.timeTaken = Build.Text("TimeTaken", canvas);
        result.coinEarnedObj = Build.Image("CoinEarned", canvas, false).gameObject;
        result.coinEarned = Build.Text("CoinEarnedText", canvas);
        result.coinearnedButtonText = Build.Text("CoinEarnedLabel", canvas, "Coin earned");
        // The coin flies to the total (60, 40) in a second.
        result.coinAnimation = Build.Image("CoinAnimation", canvas, false).transform;
        // The coin starts speed to the right of (60, 40); with a speed of 500 it starts at (560,
        // 40).
        result.coinAnimation.position = new Vector3(60 + result.speed, 40, 0);
        result.coinlooseAnimation = Build.Image("CoinLooseAnimation", canvas, false).transform;
        result.downPanel = Build.Panel("DownPanel", canvas).gameObject;
        var down = result.downPanel.transform;
        result.downPanelButtons.Add(Build.Button("Menu", down, result, "MenuButtonClicked"));
        result.downPanelButtons.Add(Build.Button("Replay", down, result, "RePlayButtonClicked"));
        result.downPanelButtons.Add(Build.Button("Next", down, result, "NextButtonClicked"));
        result.downPanelButtons.Add(Build.Button("Shop", down, result, "ShopButtonClicked"));
        // Index 2 is the Next button, so the Add order above must stay as it is.
        result.nextButton = result.downPanelButtons[2].gameObject;
        result.congratulationPanel = Build.Panel("CongratulationPanel", canvas, false).gameObject;
        Build.Text("CongratulationText", result.congratulationPanel.transform, "All levels completed!");
        Build.Button("OK", result.congratulationPanel.transform, result, "OkButtonClicked");
        // Without this EventSystem, Game.Click could press none of these buttons.
        Build.Add<EventSystem>("EventSystem");
    }
    #endregion
}
