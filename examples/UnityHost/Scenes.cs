/*
 * Builds each named scene in code when the engine asks for it (Host.Fresh sets Build as
 * Engine.SceneBuilder). It creates GameObjects, attaches the game's scripts and fills their fields
 * with the child objects, labels, sprites and settings the scripts read. Game is the large case:
 * it builds the "UI Root" hierarchy section by section. It relies on small helpers that each
 * create a named child under a parent and add one component. Names matter because they are what
 * scripts and Program's click and show commands look objects up by.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityHost
{
    /// <summary>
    /// The scenes, built in code with just the objects, components, names, field values and button
    /// wiring that the scripts look up or read. Views the scripts load are prefab files.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// An unknown name logs an error and builds nothing, leaving the scene empty.
        /// </summary>
        public static void Build(string name)
        {
            switch (name)
            {
                case "Loading": Loading(); break;
                case "Game": Game(); break;
                // The lowercase "test" scene uses the class test, which is not the Test class of
                // the Shooting scene.
                case "test": Obj("test").AddComponent<test>(); break;
                case "Shooting": Shooting(); break;
                default: Debug.LogError("No scene " + name); break;
            }
        }

        private static void Loading()
        {
            Obj("Player").AddComponent<Player>();
            var loading = Obj("Loading").AddComponent<global::Loading>();
            loading.Progress = Texture(loading.gameObject, "Progress");
            loading.FaintTime = 1f;
        }

        /// <summary>The shooting test scene: its target, a body with a Rigidbody, and the hero.</summary>
        private static void Shooting()
        {
            var shooting = Obj("Test").AddComponent<Test>();
            shooting.target = Obj("target");
            shooting.RigidObj = Obj("RigidObj");
            shooting.RigidObj.AddComponent<Rigidbody>();
            // RigidObj has no parent, so its local position puts it 5 units above the origin.
            shooting.RigidObj.transform.localPosition = new Vector3(0, 5, 0);
            shooting.Hero = Obj("Hero");
            // The SpriteRenderer makes Program's show command print the Hero's position.
            shooting.Hero.AddComponent<SpriteRenderer>();
        }

        private static void Game()
        {
            var camera = Obj("Camera");
            // Unity's Camera.main finds the camera by the "MainCamera" tag.
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            for (int i = 0; i < 6; i++) camera.AddComponent<AudioSource>();
            Obj("GameDestroy").AddComponent<GameDataSave>();
            Obj("CartoonCtrl").AddComponent<CartoonCtrl>().CartoonUIName = "CartoonUI";
            Obj("TestIAPPlugin").AddComponent<TestIAPPlugin>();
            var iap = Obj("IAP_Game").AddComponent<IAP.IAP_Game>();
            // Buttons Buy_1 to Buy_4 each call IAP_Game.Buy with the pack number as a string
            // parameter, "1" to "4".
            for (int pack = 1; pack <= 4; pack++) Wire(Button(iap.gameObject, "Buy_" + pack), iap, "Buy", pack.ToString());

            // CloseAndOpen below names this object as its ParentName, so the name must stay "UI
            // Root".
            var root = Obj("UI Root");
            var game = root.AddComponent<GameCtrl>();
            var res = root.AddComponent<ResourceCtrl>();
            var hero = root.AddComponent<HeroCtrl>();
            var guide = root.AddComponent<GuideCtrl>();
            var enemy = root.AddComponent<EnemyPosCtrl>();
            var bubble = root.AddComponent<Bubble_Ctrl>();
            root.AddComponent<HUDRoot>();

            // The head-up display: currencies, city, bonuses.
            var hud = Obj("HUD", root);
            res.Money_1 = Label(hud, "Money_1");
            res.Money_2 = Label(hud, "Money_2");
            res.Money_3 = Label(hud, "Money_3");
            game.CityHP = Sprite(hud, "CityHP");
            game.CityName = Label(hud, "CityName");
            game.CityCount = Label(hud, "CityCount");
            game.ReBornCount = Label(hud, "ReBornCount");
            game.Skill_Plus = Label(hud, "Skill_Plus");
            game.Skill_Plus_Icn = Texture(hud, "Skill_Plus_Icn");
            game.Skill_Plus_Icn.gameObject.SetActive(false);
            game.AttackCity_ArmyDamagePlus = Label(hud, "ArmyDamagePlus");
            game.HeroHeadIcn = Sprite(hud, "HeroHeadIcn");
            game.Label_1 = Label(hud, "Label_1");
            game.Particle = Obj("Particle", hud);

            // The supply bars.
            var bars = Obj("Supplies", root);
            res.Progress_Weapon = Bar(bars, "Progress_Weapon");
            res.Progress_Armor = Bar(bars, "Progress_Armor");
            res.Progress_Food = Bar(bars, "Progress_Food");
            res.Progress_Soldier = Bar(bars, "Progress_Soldier");
            res.FillAmount_Weapon = Label(bars, "FillAmount_Weapon");
            res.FillAmount_Armor = Label(bars, "FillAmount_Armor");
            res.FillAmount_Food = Label(bars, "FillAmount_Food");
            res.FillAmount_Soldier = Label(bars, "FillAmount_Soldier");
            res.CurSoliderNum = Label(bars, "CurSoliderNum");
            // The four warning objects start inactive, in the same weapon, armor, food, soldier
            // order as the bars.
            res.WarningPars = new[] { "Warning_Weapon", "Warning_Armor", "Warning_Food", "Warning_Soldier" }
                .Select(n => Obj(n, bars, false)).ToList();

            // The automatic task panel.
            var auto = Obj("AutoTask", root);
            game.AutoTaskName = Label(auto, "AutoTaskName");
            game.AutoTaskImg = Texture(auto, "AutoTaskImg");
            game.CostMoney_1 = Label(auto, "CostMoney_1");
            game.CostMoney_2 = Label(auto, "CostMoney_2");
            // These button objects are named "OptnBtn_D_Active" and "OptnBtn_G_Active", not after
            // the fields they fill.
            game.TriggerAutoBtn_D = Button(auto, "OptnBtn_D_Active");
            game.TriggerAutoBtn_G = Button(auto, "OptnBtn_G_Active");
            game.QuicklyTask = Texture(auto, "QuicklyTask").gameObject;
            game.TriggerTechBtn = Button(root, "TechBtn");

            // The menu tabs and their panels.
            var menus = Obj("Menus", root);
            string[] tabs = { "Task", "Quartermaster", "Soldier", "AttackCity", "Skill", "Technology" };
            // Maps each tab to its panel name: "Task" becomes "Supply_Task", "Soldier" becomes
            // "Supply_Solider", and "AttackCity" becomes "Supply_AttackCity". The list keeps the
            // tab order, so panels[i] belongs to tabs[i].
            var panels = tabs.Select(t => Panel(root, t == "Task" ? "Supply_Task" : t == "Quartermaster" ? "Supply_Quartermaster" : t == "Soldier" ? "Supply_Solider" : "Supply_" + t)).ToList();
            // Only the Task panel starts visible, matching the one toggle that starts on.
            foreach (UIPanel panel in panels.Skip(1)) panel.alpha = 0f;
            game.Supply_Task = panels[0].gameObject;
            game.Supply_Quartermaster = panels[1].gameObject;
            game.Supply_Solider = panels[2].gameObject;
            // Each grid lays out rows 110 high inside its panel.
            game.Detail_Task = Grid(panels[0], "Detail_Task");
            game.Detail_Quartermaster = Grid(panels[1], "Detail_Quartermaster");
            game.Detail_Solider = Grid(panels[2], "Detail_Solider");
            game.Detail_AttackCity = Grid(panels[3], "Detail_AttackCity");
            game.Detail_Skill = Grid(panels[4], "Detail_Skill");
            game.Detail_Technology = Grid(panels[5], "Detail_Technology");
            var toggles = new List<UIToggle>();
            foreach (string tab in tabs)
            {
                GameObject menu = Button(menus, tab);
                var toggle = menu.AddComponent<UIToggle>();
                // All six toggles share group 1, and only Task starts on.
                toggle.group = 1;
                toggle.value = tab == "Task";
                toggles.Add(toggle);
                menu.AddComponent<CheckGuide>();
                var sound = menu.AddComponent<PlayAudio>();
                sound.ClickTrigger = true;
                var alpha = menu.AddComponent<PanelAlpha>();
                // Every PanelAlpha holds the same toggles list, which is still growing here. Once
                // the loop ends, each of the six sees all six toggles.
                alpha.Toggles = toggles;
                alpha.Panels = panels;
                game.Menus.Add(menu);
            }
            game.TaskNum = 5;
            game.QuartermasterNum = 8;
            game.SoldierNum = 6;
            game.ParticleMaskNum = 3;
            game.AudioClipIndexes = new List<int> { 1, 1, 1, 1, 1 };

            // The battlefield: scenery, the hero's move and attack animations, the city.
            var field = Obj("Battlefield", root);
            hero.Scene_Texture = Obj("Scene_Texture", field);
            // The scenery sits 202 units below the battlefield's origin.
            hero.Scene_Texture.transform.localPosition = new Vector3(0, -202, 0);
            game.Scene_Texs = new List<UITexture> { Texture(hero.Scene_Texture, "Tex_1"), Texture(hero.Scene_Texture, "Tex_2") };
            for (int i = 0; i < 8; i++)
            {
                // This builds Hero_00 to Hero_07. Each move clip is 0.5 s long with MoveEvent at
                // 0.25 s; each attack clip is 1 s long with AttackEvent and AudioEvent_HrAtk both
                // at 0.5 s.
                hero.RoleAnim_Moves.Add(Animated(field, "Hero_" + i.ToString("00") + "_move", 0.5f, At(0.25f, "MoveEvent")));
                hero.RoleAnim_Attacks.Add(Animated(field, "Hero_" + i.ToString("00") + "_attack", 1f, At(0.5f, "AttackEvent"), At(0.5f, "AudioEvent_HrAtk")));
            }
            hero.CityInfo = Obj("CityInfo", field);
            // Hero and game hold the same ParticleMask object.
            hero.ParticleMask = game.ParticleMask = Obj("ParticleMask", field);
            hero.ParticleMask.AddComponent<UIGrid>().cellWidth = 110f;
            hero.MaskTexMove = Obj("MaskTexMove", field, false);
            hero.AttackEffect = Obj("AttackEffect", field, false);
            hero.AttackCityObj = Obj("AttackCityObj", field);
            hero.ChangeRole = Texture(field, "ChangeRole");
            // The collider is added just as the Button helper adds one, so ChangeRole can take
            // clicks like the other buttons.
            hero.ChangeRole.gameObject.AddComponent<BoxCollider>();
            Wire(hero.ChangeRole.gameObject, hero, "Loop_Hero_Anima_Index");
            Wire(Button(hud, "RoleBtn"), game, "HidePanel");
            var config = Button(hud, "ConfigBtn").AddComponent<CloseAndOpen>();
            config.IsOpen = true;
            config.EventName = "UI_Config";
            config.ParentName = "UI Root";
            hero.FloatingTxtWall = Obj("FloatingTxtWall", field, false);
            hero.Obstacle = Panel(field, "Obstacle");
            hero.FloatingTxtPanel = Panel(field, "FloatingTxtPanel");
            enemy.Msd_Obj = Obj("Msd_Obj", field);
            bubble.Bubble_Obj = Obj("Bubble_Obj", field);
            // The enum names give the objects "Formation_Move" and "Formation_Attack".
            foreach (FormationType type in new[] { FormationType.Move, FormationType.Attack })
            {
                var formation = Obj("Formation_" + type, field).AddComponent<FormationEdit>();
                formation.FormationType = type;
                formation.Formation_hero = Obj("Formation_hero", formation.gameObject);
                formation.Formation_soldier = Obj("Formation_soldier", formation.gameObject);
            }

            // The siege abilities: a row in the AttackCity panel and a siege unit beside the hero.
            string[] sieges = { "投石车", "火攻", "劫掠", "战鼓", "募兵", "抢粮" };
            // Holds one plus value per siege, indexed by id - 1.
            double[] plus = { 0.5, 0.01, -1, 0.1, -1, -1 };
            for (int id = 1; id <= 6; id++)
            {
                // Each unit's 1 s clip sends AttackCityEvent_<id> at 0.5 s and StopAttackCity at
                // its end. Animated creates it inactive, so it is activated at once.
                GameObject unit = Animated(hero.AttackCityObj, "AttackCity_" + id, 1f, At(0.5f, "AttackCityEvent_" + id), At(1f, "StopAttackCity"));
                unit.SetActive(true);
                var siege = unit.AddComponent<AttackCityCtrl>();
                // Attack_City must already exist on a new AttackCityCtrl, or this line throws.
                siege.Attack_City.ID = id;
                siege.TempObj = Obj("Temp", unit);
                siege.TempObj.AddComponent<SpriteRenderer>();
                var row = Obj("SubUI_AttackCity_" + id, game.Detail_AttackCity).AddComponent<SubUI_AttackCity>();
                row.AttackCity = new Config.AttackCity
                {
                    ID = id, TypeID = id <= 3 ? 0 : 1, MaxLevel = 10, DeltaTime = 5f + 5f * id, TimeReduce = 0.5f,
                    Level_Plus = plus[id - 1], Name = sieges[id - 1], Des = sieges[id - 1], GradeUp_Cost = (10 * id).ToString(),
                };
                row.AttackCityObj = unit;
                // AttackCityObj is set first because FillRow fills only GameObject fields that are
                // still null, so the unit is kept.
                FillRow(row, row.gameObject);
                // Label_sec_LevelPlus has to have been created by FillRow for this to work; it
                // starts hidden.
                row.Label_sec_LevelPlus.SetActive(false);
            }

            // The skills (the rebirth first) and the technology bundles.
            string[] skills = { "转生", "援军", "自动补给", "任务收益", "总攻击", "暴击率", "暴击伤害", "攻击速度", "升级折扣", "减少伤亡", "兵力上限" };
            for (int id = 0; id < skills.Length; id++)
            {
                var row = Obj("SubUI_Skill_" + id, game.Detail_Skill).AddComponent<SubUI_Skill>();
                // Id 0, the rebirth, gets SkillTypeID 0 and cost "0". The others get 10 + id, so
                // id 1 gets 11 and id 10 gets 20, each with cost "100".
                row.Skill = new Config.Skill
                {
                    ID = id, SkillTypeID = id == 0 ? 0 : 10 + id, Level = 0, MaxLevel = 20, GradeUP_Plus = 0.05f, Name = skills[id],
                    Des = skills[id], GradeUp_Cost = id == 0 ? "0" : "100", GradeUp_Cost_Plus = "50",
                };
                FillRow(row, row.gameObject);
                // Only rows 1 and 2 get an extra RestTime label.
                if (id == 1 || id == 2) Label(row.gameObject, "RestTime");
            }
            // The three arrays are parallel and indexed by i. The last id, -1, is the top-up row:
            // its Add_Money_ID is clamped to 0 and it gets its own Des.
            int[] bundles = { 1, 2, 3, 11, 12, 13, -1 };
            string[] amounts = { "10.0A", "100.0A", "1.0B", "100", "500", "2.0A", "0" };
            string[] prices = { "10", "50", "100", "10", "50", "100", "0" };
            for (int i = 0; i < bundles.Length; i++)
            {
                int id = bundles[i];
                var row = Obj("SubUI_Technology_" + id, game.Detail_Technology).AddComponent<SubUI_Technology>();
                row.Technology = new Config.Technology { ID = id, Add_Money_ID = Math.Max(id, 0), Add_Plus = amounts[i], CostRmb = prices[i], Name = "礼包", Des = id == -1 ? "充值" : "礼包" };
                FillRow(row, row.gameObject);
            }

            // The tutorial guide's tip and highlight.
            guide.GuideUI = Obj("GuideUI", root, false);
            guide.Tips = Label(guide.GuideUI, "Tips");
            guide.GuidePar = Obj("GuidePar", root).AddComponent<ParticleSystem>();
        }

        // ---- building blocks ----

        /// <summary>Wires a button to a method, as NGUI's button does.</summary>
        private static void Wire(GameObject button, MonoBehaviour target, string method, string parameter = null)
        {
            // An existing UIButton is reused, so wiring the same object twice adds a second
            // delegate rather than a second component.
            UIButton wiring = button.GetComponent<UIButton>();
            if (wiring == null) wiring = button.AddComponent<UIButton>();
            wiring.onClick.Add(new EventDelegate { target = target, methodName = method, parameter = parameter });
        }

        /// <summary>Gives an option row the labels, icons and button that its fields name.</summary>
        private static void FillRow(MonoBehaviour row, GameObject go)
        {
            // Walks the row's public fields. UILabel and UISprite fields get a child of the same
            // name. TriggerOptnBtn gets a button named "TriOptionBtn" and Bar_Active an inactive
            // object. Any other GameObject field gets a child only while it is still null. The
            // name checks come before the general GameObject case, so Bar_Active starts hidden.
            // Fields of other types are left as they are.
            foreach (var field in row.GetType().GetFields())
            {
                object value = null;
                if (field.FieldType == typeof(UILabel)) value = Label(go, field.Name);
                else if (field.FieldType == typeof(UISprite)) value = Sprite(go, field.Name);
                else if (field.Name == "TriggerOptnBtn") value = Button(go, "TriOptionBtn");
                else if (field.Name == "Bar_Active") value = Obj(field.Name, go, false);
                else if (field.FieldType == typeof(GameObject) && field.GetValue(row) == null) value = Obj(field.Name, go);
                if (value != null) field.SetValue(row, value);
            }
            // A row with a Cost field has its Cost label moved under the TriOptionBtn button. This
            // needs Cost to be the UILabel filled above and the row to have TriggerOptnBtn;
            // otherwise the cast or the lookup throws.
            System.Reflection.FieldInfo cost = row.GetType().GetField("Cost");
            if (cost != null) ((UILabel)cost.GetValue(row)).transform.SetParent(((GameObject)row.GetType().GetField("TriggerOptnBtn").GetValue(row)).transform, false);
        }

        public static GameObject Obj(string name, GameObject parent = null, bool active = true)
        {
            var go = new GameObject(name);
            // Passing false to SetParent keeps the child's local values, so positions set later
            // are relative to the parent.
            if (parent != null) go.transform.SetParent(parent.transform, false);
            // Activity is set after parenting; false is how sections such as the warnings and
            // GuideUI start hidden.
            go.SetActive(active);
            return go;
        }

        private static UILabel Label(GameObject parent, string name) { return Obj(name, parent).AddComponent<UILabel>(); }
        private static UISprite Sprite(GameObject parent, string name) { return Obj(name, parent).AddComponent<UISprite>(); }
        private static UITexture Texture(GameObject parent, string name) { return Obj(name, parent).AddComponent<UITexture>(); }

        private static UIPanel Panel(GameObject parent, string name)
        {
            var panel = Obj(name, parent).AddComponent<UIPanel>();
            // Every panel is also a vertical scroll view.
            panel.gameObject.AddComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;
            return panel;
        }

        private static GameObject Grid(UIPanel panel, string name)
        {
            var grid = Obj(name, panel.gameObject);
            grid.AddComponent<UIGrid>().cellHeight = 110f;
            return grid;
        }

        private static GameObject Button(GameObject parent, string name)
        {
            var button = Obj(name, parent);
            button.AddComponent<BoxCollider>();
            return button;
        }

        private static UISprite Bar(GameObject parent, string name)
        {
            var bar = Sprite(parent, name);
            // The tween grows the bar from scale 1 to 1.2 in 0.1 s and shrinks it back in another
            // 0.1 s.
            var tween = bar.gameObject.AddComponent<TweenScl>();
            tween.IsAwake = false;
            Vector3 big = new Vector3(1.2f, 1.2f, 1f);
            tween.Tweens = new List<Config.Tween>
            {
                new Config.Tween { StartScale = Vector3.one, TargetScale = big, DeltaTime = 0.1f },
                new Config.Tween { StartScale = big, TargetScale = Vector3.one, DeltaTime = 0.1f },
            };
            return bar;
        }

        /// <summary>An event of a clip: at time (seconds into the clip) it sends function.</summary>
        private static AnimationEvent At(float time, string function)
        {
            return new AnimationEvent { time = time, functionName = function };
        }

        /// <summary>An animation object: its looping clip sends the events to AnimaEvent.</summary>
        private static GameObject Animated(GameObject parent, string name, float length, params AnimationEvent[] events)
        {
            // Animated objects start inactive. The SpriteRenderer makes Program's show command
            // print their position.
            var go = Obj(name, parent, false);
            go.AddComponent<SpriteRenderer>();
            go.AddComponent<AnimaEvent>();
            var animator = go.AddComponent<Animator>();
            animator.clipLength = length;
            animator.clipEvents = new List<AnimationEvent>(events);
            return go;
        }
    }
}
