// Stand-in for the Unity engine's Resources. Under EngineHost.ResourcesRoot a file whose name without
// extension matches the path (.csv .txt .bytes .json) is a TextAsset. Art asked by type (Sprite,
// Texture, Texture2D, AudioClip, Material) is a blank placeholder. Anything else is a blank placeholder
// prefab: a GameObject named as the path's last part, carrying the game's MonoBehaviour of that name
// (if any; a few prefabs carry one of another name, as the game's code shows) with its serialized Unity-object fields filled with blank children
// (a few of them named, hidden, in a panel, carrying a behaviour, wired as a tab, in a row of toggles or with a
// 0..100 slider, as the game's code shows). Assets are cached by
// path; prefabs are not live (Instantiate makes live copies).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Resources
    {
        private const int FillDepth = 3;
        private static readonly string[] TextExtensions = { ".csv", ".txt", ".bytes", ".json" };
        private static readonly Type[] ArtTypes = { typeof(Sprite), typeof(Texture2D), typeof(Texture), typeof(AudioClip), typeof(Material) };

        // Prefabs whose root carries a MonoBehaviour of another name, as the game's code shows (where).
        private static readonly Dictionary<string, string> RootBehaviours = new Dictionary<string, string>
        {
            { "Shop", "ShopTop" }, // ShopTop's back button pushes "Game/Main/Shop/Prefab/Shop" as its own page
            { "Jacket", "JacketEdit" }, { "CardA_Page", "CardPage" }, { "CardB_Page", "CardPage" }, // TutorialMain.cs:895, JacketEdit.cs:253
            { "Scene_Page", "ScenePage" }, { "Logo_Page", "ScenePage" }, { "Effect_Page", "ScenePage" }, // JacketEdit.cs:274
            { "Setting_Page", "SetPage" }, { "Storage_Page", "StoragePage" }, { "JacketSaveDlg", "JacketSaveConfirm" }, // JacketEdit.cs:281, 287, CardPage.cs:582
            { "Event_Card_Page", "EventCardPage" }, { "Event_Scene_Page", "EventScenePage" }, { "Event_Storage_Page", "EventStoragePage" }, // EventJacketEdit.cs:146-166
            { "AlbumDetail", "AlbumDetails" }, { "Jacket_Page", "JacketPage" }, // Album.cs:82, AlbumDetails.cs:131
            { "Music_Page", "MusicPage" }, { "Scenario_Page", "ScenarioPage" }, { "Jacket_SpreadPopup", "JacketSpreadPopup" }, // AlbumDetails.cs:123-127, MyPage.cs:472
            { "LoginBonus", "PlayerLoginBonus" }, { "LoginBonusDlg", "LoginBonusDlgScript" }, { "LoginBonusItem", "LoginBonusItemScript" }, // MyPage.cs:269, 280, LoginBonusDlgScript.cs:75
            { "PresentThumb", "PresentItemScript" }, { "Prologue", "ProloguePage" }, { "LongLoading", "LongDownload" }, // Present.cs:70, StartSplash.cs:135, 274
            { "Movie", "MedaiPlayerSampleGUI" }, { "LivePK", "LiveAnim" }, { "Shop_Person", "ShopPerson" }, { "Shop_Make", "ShopMake" }, // StartBumper.cs:192, LivePK.cs:25, ShopJacketDlg.cs:99-103
            { "Shop_Logo", "ShopLogo" }, { "Shop_Background", "ShopBackground" }, { "Shop_Effect", "ShopEffect" }, // ShopJacketDlg.cs:107-115
            { "SecretDetail_FanFavorSecret", "SecretDetailFanFavorSecret" }, { "SecretDetail_JacketCleard", "SecretDetailJacketCleard" }, // SecretDetailDlg.cs:62, 104
            { "SecretDetail_NoWearJacketSecret", "SecretDetailNoWearJacketSecret" }, { "SecretDetail_NoJacketSecret", "SecretDetailNoJacketSecret" } // SecretDetailDlg.cs:111, 119
        };

        // Parts (a behaviour's serialized field) as the game's code shows them: the behaviour a part
        // carries, the parts kept hidden until the game shows them, and a part's name in the real prefab.
        private static readonly Dictionary<string, string> PartBehaviours = new Dictionary<string, string>
        {
            { "MyPage.jacketImageGameObject", "PlayerJacketImage" } // MyPage.cs:416 copies the jacket that PlayerJacketImage draws there
        };
        // Parts that the game only ever shows, for some results, and never hides: the real prefab keeps them hidden.
        private static readonly string[] HiddenParts =
        {
            "ScenarioContainer.scenarioSelection", // ScenarioContainer.cs:191 shows it in Choose
            "StartBumper.startTop", "ConfirmDlg.CloseBtn", // StartBumper.cs:60, ChangeNameDlg.cs:124, NameEntry.cs:245
            "GachaGet.newGetImage", "GachaGet.rareGetImage", "GachaGet.onlySuitImage", "GachaGet.effectImage", // GachaGet.cs:195, 165, 171, 145, 187
            "GachaCollectionItemDetail.onlySuitImage", "LoginBonusItemScript.bonusGet", // GachaCollectionItemDetail.cs:91, LoginBonusItemScript.cs:84, 126
            "CharacterMessage.taiga", "CharacterMessage.touma", "CharacterMessage.kanato", "CharacterMessage.yu", // CharacterMessage.cs:38-47
            "AlbumDlg.content", "AlbumThumb.icon", "PhotoViewThumb.voice", "SecretScenario.noneSecretText", // AlbumDlg.cs:66, AlbumThumb.cs:89, PhotoView.cs:42, SecretScenario.cs:116
            "JacketAchieveCheckPoint.onlyIcon", "JacketBuyConfirm.onlyIcon", "JacketCheckMaterialThumb.onlyIcon", // JacketAchieveCheckPoint.cs:102, JacketBuyConfirm.cs:123, JacketCheckMaterialThumb.cs:116
            "JacketMakingThumb1.speclialIcon", "ShopPersonThumb.icon_only", "ShopPersonBuyConfirm.onlySuit", // JacketMakingThumb1.cs:267, ShopPersonThumb.cs:91, ShopPersonBuyConfirm.cs:127
            "ShopJacketGachaBuySuccessDlg.goToJacketBtn", "ShopJacketGachaBuySuccessDlg.goToGachaBtn", // ShopPersonThumb.cs:157, TryOnDlg.cs:919, ItemBuyThumb.cs:110, TicketBuyThumb.cs:122
            "TryOnDlg.personAPTAdd", "TryOnDlg.personBPTAdd", "TryOnDlg.notActive", // TryOnDlg.cs:335-659, 142
            "ItemUseCommonDlg.notActive", "TicketRecoverPopup.notActive", "LiveVSConfirm.closeNotActive", // ItemUseCommonDlg.cs:83, 114, TicketRecoverPopup.cs:74, LiveVSConfirm.cs:57
            "Live.MaxIcon", "LiveResult.MaxIcon", "LiveResult.toShop", // Live.cs:405, LiveResult.cs:368, 222
            "EventLive.MaxIcon", "EventLiveResult.MaxIcon", "EventLiveResult.toShop", // EventLive.cs:272, EventLiveResult.cs:235, 155
            "EventNormalCheckPoint.NotAchieve", "EventFinalCheckPoint.readBtn" // EventNormalCheckPoint.cs:68, EventFinalCheckPoint.cs:144, 164
        };
        // Parts that sit in a panel of their own, which the game shows and hides through the part's parent.
        private static readonly Dictionary<string, string> PartPanels = new Dictionary<string, string>
        {
            { "CardPage.package", "PackagePanel" }, { "EventCardPage.package", "PackagePanel" } // CardPage.cs:321-327, EventCardPage.cs:241-246
        };
        // Sliders that the real prefab gives the range 0..100: the AP gauges, filled with 100 minus AP and
        // read back, and the options' saved 0-100 values.
        private static readonly string[] PercentSliders =
        {
            "Live.Ap", "LiveResult.Ap", "EventLive.Ap", "EventLiveResult.Ap", // Live.cs:89, 391-405, LiveResult.cs:134, 355-368, EventLive.cs:88, 257-269, EventLiveResult.cs:117, 221-232
            "LiveVSConfirm.slider", "OptionPopup.SpeedSlider", "OptionPopup.DepthSlider" // LiveVSConfirm.cs:74, 90, OptionPopup.cs:26-27
        };
        private static readonly Dictionary<string, string> PartNames = new Dictionary<string, string>
        {
            { "JacketEdit.tabContainer", "TabContainer" }, { "AlbumDetails.tabContainer", "TabContainer" }, // TutorialMain.cs:727, ItemUseCommonDlg.cs:312
            { "CardPage.grid", "LayoutGroup" }, // TutorialMain.cs:727 takes a thumb from ".../LayoutGroup", CardPage.cs:437 from grid
            { "Live.customerJacketImageParent", "LayOut" }, // TutorialMain.cs:1022 takes a guest's jacket from "Live/Bottom/LayOut", Live.cs:279 puts them there
            { "TryOnDlg.personABtn", "PersonA_Btn" }, { "TryOnDlg.personBBtn", "PersonB_Btn" }, { "TryOnDlg.bothPersonBtn", "BothPerson_Btn" } // TryOnDlg.cs:757, 800, 841
        };

        // Tab toggles that the real prefab hands on to a TabButton: the parts of a tab row (by the
        // row's name) and a behaviour's toggle parts carry one, and their Toggle calls its handler
        // when its value changes.
        private static readonly Dictionary<string, string> TabToggles = new Dictionary<string, string>
        {
            { "TabButtonGroup", "ToggleOnValueChangedHandler" }, // MyPage.cs:462, EventMyPage.cs:320, ShopJacketGachaBuySuccessDlg.cs:142, TutorialMain.cs:848
            { "TryOnDlg.personABtn", "ButtonOnValueChangedHandler" }, { "TryOnDlg.personBBtn", "ButtonOnValueChangedHandler" }, // TryOnDlg.cs:152-179
            { "TryOnDlg.bothPersonBtn", "ButtonOnValueChangedHandler" }
        };

        // Toggles that the real prefab puts in one ToggleGroup, a row among their siblings: the parts
        // of a tab row (by the row's name) and a behaviour's toggle parts. One turned on turns the
        // row's others off, and a tap on the one that is on changes nothing; the game's handlers
        // ignore the false and the tab already current.
        private static readonly Dictionary<string, string> ToggleRows = new Dictionary<string, string>
        {
            { "TabButtonGroup", "tab" }, // JacketEdit.cs:148, AlbumDetails.cs:103, the comment at ShopJacketGachaBuySuccessDlg.cs:145
            { "TryOnDlg.personABtn", "person" }, { "TryOnDlg.personBBtn", "person" }, { "TryOnDlg.bothPersonBtn", "person" }, // TryOnDlg.cs:152-179
            { "CardPage.bodyToggle", "kind" }, { "CardPage.faceToggle", "kind" }, { "CardPage.makingToggle", "kind" }, // CardPage.cs:223-297
            { "ScenePage.effectToggle", "kind" }, { "ScenePage.bgToggle", "kind" }, { "ScenePage.logoToggle", "kind" }, // ScenePage.cs:121-157
            { "EventCardPage.bodyToggle", "kind" }, { "EventCardPage.faceToggle", "kind" }, { "EventCardPage.makingToggle", "kind" }, // EventCardPage.cs:155-191
            { "EventScenePage.effectToggle", "kind" }, { "EventScenePage.bgToggle", "kind" }, { "EventScenePage.logoToggle", "kind" }, // EventScenePage.cs:125-152
            { "CardPage.haveBtn", "sort" }, { "CardPage.jpBtn", "sort" }, { "ScenePage.haveBtn", "sort" }, { "ScenePage.jpBtn", "sort" }, // CardPage.cs:140-170, ScenePage.cs:159-187
            { "StoragePage.haveBtn", "sort" }, { "StoragePage.jpBtn", "sort" }, { "EventCardPage.haveBtn", "sort" }, { "EventCardPage.jpBtn", "sort" }, // StoragePage.cs:88-110, EventCardPage.cs:123-152
            { "EventScenePage.haveBtn", "sort" }, { "EventScenePage.jpBtn", "sort" }, { "EventStoragePage.haveBtn", "sort" }, { "EventStoragePage.jpBtn", "sort" } // EventScenePage.cs:154-179, EventStoragePage.cs:77-95
        };

        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        private static readonly Dictionary<Type, Type> concreteTypes = new Dictionary<Type, Type>();
        private static Dictionary<string, List<Type>> behaviourTypes;
        private static int scannedAssemblies;

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            Type type = systemTypeInstance ?? typeof(Object);
            path = path.Replace('\\', '/').Trim('/');
            string last = path.Substring(path.LastIndexOf('/') + 1);
            foreach (Type art in ArtTypes)
            {
                if (type == art)
                {
                    return Cached(art.Name + ":" + path, () => Placeholder(art, last));
                }
            }
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                string file = FindFile(path);
                if (file != null)
                {
                    return Cached("text:" + path, () => new TextAsset(File.ReadAllBytes(file)) { name = last });
                }
                if (type == typeof(TextAsset))
                {
                    return null;
                }
            }
            if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject prefab = (GameObject)Cached("prefab:" + path, () =>
                {
                    Debug.Log("[Engine] prefab " + path);
                    return Prefab(last);
                });
                return type == typeof(Component) || !typeof(Component).IsAssignableFrom(type) ? prefab : prefab.GetComponent(type);
            }
            return null;
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            lock (cache)
            {
                foreach (string key in new List<string>(cache.Keys))
                {
                    if (ReferenceEquals(cache[key], assetToUnload))
                    {
                        cache.Remove(key);
                    }
                }
            }
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            op.Complete();
            return op;
        }

        internal static void ClearCache()
        {
            lock (cache)
            {
                cache.Clear();
            }
        }

        // The first <dir>/src/Resources found walking up from the program's folder, then from the
        // current directory.
        internal static string FindDefaultRoot()
        {
            foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
            {
                for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                {
                    string candidate = Path.Combine(d.FullName, "src", "Resources");
                    if (Directory.Exists(candidate))
                    {
                        return candidate;
                    }
                }
            }
            return null;
        }

        private static Object Cached(string key, Func<Object> make)
        {
            lock (cache)
            {
                Object asset;
                if (!cache.TryGetValue(key, out asset) || asset == null)
                {
                    asset = make();
                    cache[key] = asset;
                }
                return asset;
            }
        }

        // The text file for a resource path (the last part has no extension), matched exactly or, failing
        // that, ignoring case as Unity does.
        private static string FindFile(string path)
        {
            string root = EngineHost.ResourcesRoot;
            if (root == null || !Directory.Exists(root))
            {
                return null;
            }
            foreach (string ext in TextExtensions)
            {
                string exact = Path.Combine(root, path + ext);
                if (File.Exists(exact))
                {
                    return exact;
                }
            }
            string[] parts = path.Split('/');
            string dir = root;
            for (int i = 0; i < parts.Length - 1 && dir != null; i++)
            {
                dir = Array.Find(Directory.GetDirectories(dir), d => string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase));
            }
            if (dir == null)
            {
                return null;
            }
            foreach (string ext in TextExtensions)
            {
                string name = parts[parts.Length - 1] + ext;
                string match = Array.Find(Directory.GetFiles(dir), f => string.Equals(Path.GetFileName(f), name, StringComparison.OrdinalIgnoreCase));
                if (match != null)
                {
                    return match;
                }
            }
            return null;
        }

        // A blank asset of an art type (or any other UnityEngine.Object type), named as given.
        internal static Object Placeholder(Type type, string name)
        {
            Object asset = typeof(ScriptableObject).IsAssignableFrom(type)
                ? ScriptableObject.CreateInstance(type)
                : (Object)Serialization.NewInstance(type);
            asset.name = name;
            return asset;
        }

        internal static GameObject Prefab(string name)
        {
            GameObject root = new GameObject(name, false);
            root.placeholder = true;
            root.prefabRoot = true;
            string behaviourName;
            Carry(root, RootBehaviours.TryGetValue(name, out behaviourName) ? behaviourName : name, 0);
            return root;
        }

        // The game's behaviour of that name (if any) on a prefab's part, its fields filled. A constructor
        // that throws (e.g. a field initializer reading data not yet loaded) is reported, and the part
        // stays without that component.
        private static void Carry(GameObject part, string behaviourName, int depth)
        {
            Type behaviour = FindBehaviourType(behaviourName);
            if (behaviour != null)
            {
                try
                {
                    Fill(part.AddComponent(behaviour), depth);
                }
                catch (Exception ex)
                {
                    EngineHost.ReportException(ex);
                }
            }
        }

        // Serialized fields of a component: Unity-object fields get blank children (named after the
        // field, or as PartNames says) or blank assets; strings, lists, arrays and [Serializable] classes get empty values.
        private static void Fill(Component component, int depth)
        {
            GameObject host = component.gameObject;
            foreach (FieldInfo f in Serialization.Fields(component.GetType()))
            {
                string part = component.GetType().Name + "." + f.Name;
                string name = PartNames.TryGetValue(part, out string named) ? named : f.Name;
                if (f.GetValue(component) != null)
                {
                    continue;
                }
                // A [HideInInspector] field is set by the game's code, not in the prefab.
                if (f.IsDefined(typeof(HideInInspector), true))
                {
                    continue;
                }
                Type ft = f.FieldType;
                object value = null;
                GameObject parent = PartPanels.TryGetValue(part, out string panel) ? Child(host, panel) : host;
                if (ft == typeof(GameObject))
                {
                    value = Child(parent, name);
                }
                else if (typeof(Transform).IsAssignableFrom(ft))
                {
                    value = Child(parent, name).transform;
                }
                else if (typeof(Component).IsAssignableFrom(ft))
                {
                    Type concrete = Concrete(ft);
                    if (concrete != null)
                    {
                        value = ChildWith(parent, name, concrete, depth + 1);
                    }
                }
                else if (typeof(Object).IsAssignableFrom(ft))
                {
                    Type concrete = Concrete(ft);
                    value = concrete == null ? null : Placeholder(concrete, f.Name);
                }
                else if (ft == typeof(string))
                {
                    value = "";
                }
                else if (ft.IsArray)
                {
                    value = Array.CreateInstance(ft.GetElementType(), 0);
                }
                else if (ft.IsGenericType || Serialization.IsPlainSerializable(ft))
                {
                    value = Serialization.NewInstance(ft);
                }
                if (value != null)
                {
                    f.SetValue(component, value);
                }
                GameObject partObject = value is Component pc ? pc.gameObject : value as GameObject;
                if (partObject != null)
                {
                    if (PartBehaviours.TryGetValue(part, out string behaviourName))
                    {
                        Carry(partObject, behaviourName, depth + 1);
                    }
                    if (TabToggles.TryGetValue(part, out string handler))
                    {
                        TabToggle(partObject, handler, depth + 1);
                    }
                    ToggleRows.TryGetValue(part, out partObject.toggleRow);
                    if (Array.IndexOf(PercentSliders, part) >= 0)
                    {
                        ((UI.Slider)value).maxValue = 100;
                    }
                    if (Array.IndexOf(HiddenParts, part) >= 0)
                    {
                        partObject.SetActiveRaw(false);
                    }
                }
            }
        }

        private static void TabToggle(GameObject part, string handler, int depth)
        {
            Carry(part, "TabButton", depth);
            part.toggleHandler = handler;
        }

        // A child carrying the component; a game behaviour's own fields are filled in turn. A
        // constructor that throws is reported and leaves the field empty.
        private static Component ChildWith(GameObject host, string name, Type type, int depth)
        {
            try
            {
                Component c = Child(host, name).AddComponent(type);
                if (depth < FillDepth && c is MonoBehaviour && c.GetType().Assembly != typeof(Object).Assembly)
                {
                    Fill(c, depth);
                }
                return c;
            }
            catch (Exception ex)
            {
                EngineHost.ReportException(ex);
                return null;
            }
        }

        private static GameObject Child(GameObject parent, string name)
        {
            GameObject child = new GameObject(name, false);
            child.placeholder = true;
            child.transform.parentInternal = parent.transform;
            parent.transform.children.Add(child.transform);
            return child;
        }

        // What a placeholder is asked for and lacks: a concrete component type is added (a game
        // behaviour with its fields filled), a child name gets a blank placeholder child; null for
        // anything else (Transform, interfaces, abstract bases with no subclass).
        internal static Component OnDemand(GameObject host, Type type)
        {
            Type concrete = typeof(Transform).IsAssignableFrom(type) || !typeof(Component).IsAssignableFrom(type) ? null : Concrete(type);
            if (concrete == null || host.destroyed)
            {
                return null;
            }
            // Filled before it wakes, as a prefab's component would be.
            bool active = host.activeSelf;
            host.SetActiveRaw(false);
            Component c = host.AddComponent(concrete);
            host.SetActiveRaw(active);
            if (c is MonoBehaviour && concrete.Assembly != typeof(Object).Assembly)
            {
                Fill(c, 1);
            }
            if (host.live)
            {
                JoinScene(host);
            }
            return c;
        }

        // A part made on demand; one in a tab row carries its TabButton and joins the row, as TabToggles and ToggleRows say.
        internal static Transform OnDemandChild(Transform parent, string name)
        {
            GameObject child = new GameObject(name, false);
            child.placeholder = true;
            child.transform.parentInternal = parent;
            parent.children.Add(child.transform);
            if (TabToggles.TryGetValue(parent.name, out string handler))
            {
                TabToggle(child, handler, 1);
            }
            ToggleRows.TryGetValue(parent.name, out child.toggleRow);
            if (parent.gameObject.live)
            {
                JoinScene(child);
            }
            return child.transform;
        }

        // Parts just made in a live object join the running scene, then their components wake.
        private static void JoinScene(GameObject host)
        {
            foreach (GameObject g in EngineHost.Subtree(host))
            {
                if (!g.live)
                {
                    g.live = true;
                    EngineHost.RegisterLive(g);
                    g.components.ForEach(EngineHost.RegisterComponent);
                }
            }
            EngineHost.SyncHierarchy(host);
        }

        // The type itself when it can be made, else the first non-abstract subclass (engine types
        // first, then by full name); null for the bare Component/Behaviour/MonoBehaviour bases.
        private static Type Concrete(Type type)
        {
            if (type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour) || type == typeof(Object))
            {
                return null;
            }
            if (!type.IsAbstract && !type.IsInterface)
            {
                return type;
            }
            lock (concreteTypes)
            {
                Type found;
                if (concreteTypes.TryGetValue(type, out found))
                {
                    return found;
                }
                List<Type> candidates = new List<Type>();
                foreach (Assembly a in OwnAssemblies())
                {
                    foreach (Type t in TypesOf(a))
                    {
                        if (type.IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface && !t.IsGenericTypeDefinition)
                        {
                            candidates.Add(t);
                        }
                    }
                }
                candidates.Sort((x, y) =>
                {
                    int ex = x.Assembly == typeof(Object).Assembly ? 0 : 1;
                    int ey = y.Assembly == typeof(Object).Assembly ? 0 : 1;
                    return ex != ey ? ex - ey : string.CompareOrdinal(x.FullName, y.FullName);
                });
                found = candidates.Count > 0 ? candidates[0] : null;
                concreteTypes[type] = found;
                return found;
            }
        }

        // A non-abstract MonoBehaviour type of that name in any loaded assembly, one in a "Game"
        // namespace first.
        // The assemblies loaded beside this engine (its own load context), so that a process
        // holding several worlds finds each world's own game types.
        private static Assembly[] OwnAssemblies()
        {
            return new List<Assembly>(System.Runtime.Loader.AssemblyLoadContext.GetLoadContext(typeof(Object).Assembly).Assemblies).ToArray();
        }

        internal static Type FindBehaviourType(string name)
        {
            lock (concreteTypes)
            {
                Assembly[] assemblies = OwnAssemblies();
                if (behaviourTypes == null || assemblies.Length != scannedAssemblies)
                {
                    behaviourTypes = new Dictionary<string, List<Type>>();
                    foreach (Assembly a in assemblies)
                    {
                        foreach (Type t in TypesOf(a))
                        {
                            if (typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition)
                            {
                                List<Type> list;
                                if (!behaviourTypes.TryGetValue(t.Name, out list))
                                {
                                    behaviourTypes[t.Name] = list = new List<Type>();
                                }
                                list.Add(t);
                            }
                        }
                    }
                    scannedAssemblies = assemblies.Length;
                }
                List<Type> found;
                if (!behaviourTypes.TryGetValue(name, out found))
                {
                    return null;
                }
                Type game = found.Find(t => t.Namespace != null && t.Namespace.StartsWith("Game", StringComparison.Ordinal));
                return game ?? found[0];
            }
        }

        private static Type[] TypesOf(Assembly a)
        {
            try
            {
                return a.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                return Array.FindAll(ex.Types, t => t != null);
            }
        }
    }
}
