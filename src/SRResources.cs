/*
 * Holds a fixed catalogue of asset entries as nested static classes, one per folder, each keeping
 * its entries in a read-only list built once when the class is first used. Named properties fetch
 * an entry by a fixed index into that list and cast it to the declared entry type, so the list
 * order and the property indexes must agree. GetContents returns one class's own entries, while
 * GetContentsRecursive joins a class's entries with those of its nested classes, depth first, and
 * caches that list on the first call. Typed lookups and UnloadAll pass these lists on to
 * TypeSafeUtil.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TypeSafe;
using UnityEngine;
using DG.Tweening.Core;

/// <summary>
/// Root of the catalogue. The private constructor prevents instances, so the class is used only
/// through its static members. Each nested class repeats the same layout one folder deeper.
/// </summary>
public sealed class SRResources {
    private const string _tsInternal = "1.2.2-Unity5";
    /// <summary>
    /// Entries stored directly under the root, in the order the static constructor lists them.
    /// Every property below reads this list by a hard-coded index, so inserting, removing or
    /// reordering an entry changes which asset each property returns.
    /// </summary>
    private static IList<IResource> __ts_internal_resources;
    /// <summary>
    /// Null until the first GetContentsRecursive call. After that it holds the combined list for
    /// this class and all nested classes, and every later call returns it without rebuilding.
    /// </summary>
    private static IList<IResource> __ts_internal_recursiveLookupCache;

    private SRResources() {}

    /// <summary>
    /// Because this is an explicit static constructor, C# runs it once, before any static member of
    /// the class is first used. That is why the properties and GetContents can index the list
    /// without a null check.
    /// </summary>
    static SRResources() {
        // Each entry gets a name and a path. At the root the two are equal, while entries in
        // nested classes prefix the path with their folder chain, such as Effects/Snow. Wrapping
        // the array in a ReadOnlyCollection makes any write through the IList returned by
        // GetContents throw NotSupportedException.
        __ts_internal_resources = new ReadOnlyCollection<IResource>(new IResource[] {
            new PrefabResource("UIFakeStoreCanvas", "UIFakeStoreCanvas"),
            new Resource<Sprite>("Open_icon", "Open_icon"),
            new Resource<Font>("default_android", "default_android"),
            new Resource<Sprite>("pu_title", "pu_title"),
            new Resource<Sprite>("pu_fold", "pu_fold"),
            new Resource<Sprite>("pu_i", "pu_i"),
            new Resource<TextAsset>("BillingMode", "BillingMode"),
            new Resource<EveryplaySettings>("EveryplaySettings", "EveryplaySettings"),
            new Resource<Sprite>("pu_q", "pu_q"),
            new Resource<Sprite>("pu_file2", "pu_file2"),
            new Resource<DOTweenSettings>("DOTweenSettings", "DOTweenSettings"),
            new Resource<Sprite>("pu_icon", "pu_icon"),
            new Resource<Font>("debugdisplay", "debugdisplay"),
            new Resource<Sprite>("pu_line", "pu_line")
        });
    }

    /// <summary>
    /// Index 0 matches the first element of the array above. The cast throws InvalidCastException
    /// if the entry at that position is of another type, for instance after the array order
    /// changes.
    /// </summary>
    public static PrefabResource UIFakeStoreCanvas {
        get { return (PrefabResource)__ts_internal_resources[0]; }
    }
    /// <summary>
    /// Same pattern as the property above, with index 1. Both the index and the cast type have to
    /// match the entry's position and class in the constructor's array.
    /// </summary>
    public static Resource<Sprite> Open_icon {
        get { return (Resource<Sprite>)__ts_internal_resources[1]; }
    }
    public static Resource<Font> default_android {
        get { return (Resource<Font>)__ts_internal_resources[2]; }
    }
    public static Resource<Sprite> pu_title {
        get { return (Resource<Sprite>)__ts_internal_resources[3]; }
    }
    public static Resource<Sprite> pu_fold {
        get { return (Resource<Sprite>)__ts_internal_resources[4]; }
    }
    public static Resource<Sprite> pu_i {
        get { return (Resource<Sprite>)__ts_internal_resources[5]; }
    }
    /// <summary>
    /// The root list mixes prefabs, sprites, fonts, this text asset and settings objects, so each
    /// property carries its own cast type rather than one shared type.
    /// </summary>
    public static Resource<TextAsset> BillingMode {
        get { return (Resource<TextAsset>)__ts_internal_resources[6]; }
    }
    /// <summary>
    /// The property has the same name as the type EveryplaySettings. C# reads that name as the type
    /// where a type is expected and as this property in member access, so both uses can coexist in
    /// the class.
    /// </summary>
    public static Resource<EveryplaySettings> EveryplaySettings {
        get { return (Resource<EveryplaySettings>)__ts_internal_resources[7]; }
    }
    public static Resource<Sprite> pu_q {
        get { return (Resource<Sprite>)__ts_internal_resources[8]; }
    }
    public static Resource<Sprite> pu_file2 {
        get { return (Resource<Sprite>)__ts_internal_resources[9]; }
    }
    /// <summary>
    /// Same name-and-type overlap as EveryplaySettings: the generic argument names the
    /// DOTweenSettings type imported from DG.Tweening.Core, not this property.
    /// </summary>
    public static Resource<DOTweenSettings> DOTweenSettings {
        get { return (Resource<DOTweenSettings>)__ts_internal_resources[10]; }
    }
    public static Resource<Sprite> pu_icon {
        get { return (Resource<Sprite>)__ts_internal_resources[11]; }
    }
    public static Resource<Font> debugdisplay {
        get { return (Resource<Font>)__ts_internal_resources[12]; }
    }
    /// <summary>
    /// Index 13 is the last slot of the 14-element array. A fifteenth entry needs both a new array
    /// element and a property that reads index 14.
    /// </summary>
    public static Resource<Sprite> pu_line {
        get { return (Resource<Sprite>)__ts_internal_resources[13]; }
    }

    /// <summary>
    /// Returns the read-only list itself, not a copy. It holds only the 14 root entries and nothing
    /// from the nested classes, and every caller shares the same instance.
    /// </summary>
    public static IList<IResource> GetContents() {
        return __ts_internal_resources;
    }
    /// <summary>
    /// Builds the whole-tree list on the first call and caches it. The root's 14 entries come
    /// first, then each nested class's recursive list in the order Effects, MainCars, SRDebugger,
    /// Powerups, Managers. With the counts here that is 14 + 8 + 11 + 19 + 13 + 1 = 66 entries, so
    /// position 14 is CollisionExplosion and position 22 is the first MainCars entry.
    /// </summary>
    public static IList<IResource> GetContentsRecursive() {
        // A non-null cache means the list is already built. The same List object is returned each
        // time, so any change a caller makes to it is seen by every later caller.
        if(__ts_internal_recursiveLookupCache != null) {
            return __ts_internal_recursiveLookupCache;
        }

        // A new List is needed because each piece is a read-only collection. AddRange copies their
        // elements, so this list is separate from each child's own cached list.
        List<IResource> output = new List<IResource>();
        output.AddRange(GetContents());
        // Each child call fills that child's own cache as a side effect, so later calls on the
        // child classes reuse the work done here.
        output.AddRange(global::SRResources.Effects.GetContentsRecursive());
        output.AddRange(global::SRResources.MainCars.GetContentsRecursive());
        output.AddRange(global::SRResources.SRDebugger.GetContentsRecursive());
        output.AddRange(global::SRResources.Powerups.GetContentsRecursive());
        output.AddRange(global::SRResources.Managers.GetContentsRecursive());

        // The cache is assigned only after every child has been appended, so a finished call never
        // leaves a partly built list stored.
        __ts_internal_recursiveLookupCache = output;
        return __ts_internal_recursiveLookupCache;
    }
    /// <summary>
    /// Hands only this class's own entries to TypeSafeUtil.GetResourcesOfType and returns its
    /// result unchanged. The constraint requires TResource to derive from UnityEngine.Object, so a
    /// non-Unity type fails at compile time.
    /// </summary>
    public static List<Resource<TResource>> GetContents<TResource>() where TResource : UnityEngine.Object {
        return TypeSafeUtil.GetResourcesOfType<TResource>(GetContents());
    }
    /// <summary>
    /// Works like the generic GetContents but over the whole-tree list, so it also builds and
    /// stores the recursive cache if no recursive call has run yet.
    /// </summary>
    public static List<Resource<TResource>> GetContentsRecursive<TResource>() where TResource : UnityEngine.Object {
        return TypeSafeUtil.GetResourcesOfType<TResource>(GetContentsRecursive());
    }
    /// <summary>
    /// Passes only the root's own 14 entries. Assets held by nested classes are not part of this
    /// call and need their own class's UnloadAll.
    /// </summary>
    public static void UnloadAll() {
        TypeSafeUtil.UnloadAll(GetContents());
    }
    private void UnloadAllRecursive() {
        TypeSafeUtil.UnloadAll(GetContentsRecursive());
    }

    /// <summary>
    /// Prefab entries of the Effects folder. Having no nested classes, its recursive list holds
    /// only its own eight entries.
    /// </summary>
    public sealed class Effects {
        /// <summary>
        /// Eight PrefabResource entries in fixed order, read by the properties below at indexes 0
        /// to 7.
        /// </summary>
        private static IList<IResource> __ts_internal_resources;
        private static IList<IResource> __ts_internal_recursiveLookupCache;

        private Effects() {}

        static Effects() {
            // Each path is the name with the Effects/ prefix, for example Confetti stored under
            // Effects/Confetti.
            __ts_internal_resources = new ReadOnlyCollection<IResource>(new IResource[] {
                new PrefabResource("CollisionExplosion", "Effects/CollisionExplosion"),
                new PrefabResource("Confetti", "Effects/Confetti"),
                new PrefabResource("SmokeDark", "Effects/SmokeDark"),
                new PrefabResource("SantaCoinCollect", "Effects/SantaCoinCollect"),
                new PrefabResource("CollisionPunch", "Effects/CollisionPunch"),
                new PrefabResource("CoinCollect", "Effects/CoinCollect"),
                new PrefabResource("InsuranceCoinShower", "Effects/InsuranceCoinShower"),
                new PrefabResource("Snow", "Effects/Snow")
            });
        }

        public static PrefabResource CollisionExplosion {
            get { return (PrefabResource)__ts_internal_resources[0]; }
        }
        public static PrefabResource Confetti {
            get { return (PrefabResource)__ts_internal_resources[1]; }
        }
        public static PrefabResource SmokeDark {
            get { return (PrefabResource)__ts_internal_resources[2]; }
        }
        public static PrefabResource SantaCoinCollect {
            get { return (PrefabResource)__ts_internal_resources[3]; }
        }
        public static PrefabResource CollisionPunch {
            get { return (PrefabResource)__ts_internal_resources[4]; }
        }
        public static PrefabResource CoinCollect {
            get { return (PrefabResource)__ts_internal_resources[5]; }
        }
        public static PrefabResource InsuranceCoinShower {
            get { return (PrefabResource)__ts_internal_resources[6]; }
        }
        /// <summary>
        /// Index 7 is the last of the eight entries. Reading a higher index would make the
        /// ReadOnlyCollection indexer throw ArgumentOutOfRangeException.
        /// </summary>
        public static PrefabResource Snow {
            get { return (PrefabResource)__ts_internal_resources[7]; }
        }

        /// <summary>
        /// Returns the shared read-only list of the eight Effects entries.
        /// </summary>
        public static IList<IResource> GetContents() {
            return __ts_internal_resources;
        }
        /// <summary>
        /// With no nested classes, the cached list has the same eight entries as GetContents, but
        /// as a separate mutable List copied on the first call.
        /// </summary>
        public static IList<IResource> GetContentsRecursive() {
            if(__ts_internal_recursiveLookupCache != null) {
                return __ts_internal_recursiveLookupCache;
            }

            List<IResource> output = new List<IResource>();
            output.AddRange(GetContents());

            __ts_internal_recursiveLookupCache = output;
            return __ts_internal_recursiveLookupCache;
        }
        /// <summary>
        /// Runs the typed lookup over the eight entries, all of which are PrefabResource instances.
        /// </summary>
        public static List<Resource<TResource>> GetContents<TResource>() where TResource : UnityEngine.Object {
            return TypeSafeUtil.GetResourcesOfType<TResource>(GetContents());
        }
        public static List<Resource<TResource>> GetContentsRecursive<TResource>() where TResource : UnityEngine.Object {
            return TypeSafeUtil.GetResourcesOfType<TResource>(GetContentsRecursive());
        }
        /// <summary>
        /// Passes the eight Effects entries to TypeSafeUtil.UnloadAll.
        /// </summary>
        public static void UnloadAll() {
            TypeSafeUtil.UnloadAll(GetContents());
        }
        private void UnloadAllRecursive() {
            TypeSafeUtil.UnloadAll(GetContentsRecursive());
        }
    }

    /// <summary>
    /// Prefab entries for the MainCars folder. Each entry name starts with a digit and contains a
    /// space, which C# identifiers cannot, so each property name gets a leading underscore and an
    /// underscore for the space: 1 IceCreamTruck becomes _1_IceCreamTruck.
    /// </summary>
    public sealed class MainCars {
        private static IList<IResource> __ts_internal_resources;
        private static IList<IResource> __ts_internal_recursiveLookupCache;

        private MainCars() {}

        static MainCars() {
            // The array is not in the order of the name prefixes: 0 NimiCar sits at index 3 and 10
            // UFO at index 9. Checked entry by entry, no prefix equals its index, so the number in
            // a name cannot be used as a list index.
            __ts_internal_resources = new ReadOnlyCollection<IResource>(new IResource[] {
                new PrefabResource("1 IceCreamTruck", "MainCars/1 IceCreamTruck"),
                new PrefabResource("3 PigMobile", "MainCars/3 PigMobile"),
                new PrefabResource("6 MuscleCar", "MainCars/6 MuscleCar"),
                new PrefabResource("0 NimiCar", "MainCars/0 NimiCar"),
                new PrefabResource("5 MilkmanMobile", "MainCars/5 MilkmanMobile"),
                new PrefabResource("8 Ropsche", "MainCars/8 Ropsche"),
                new PrefabResource("7 Piver", "MainCars/7 Piver"),
                new PrefabResource("9 Raffiri", "MainCars/9 Raffiri"),
                new PrefabResource("2 CowboyCar", "MainCars/2 CowboyCar"),
                new PrefabResource("10 UFO", "MainCars/10 UFO"),
                new PrefabResource("4 OffRoadCar", "MainCars/4 OffRoadCar")
            });
        }

        public static PrefabResource _1_IceCreamTruck {
            get { return (PrefabResource)__ts_internal_resources[0]; }
        }
        public static PrefabResource _3_PigMobile {
            get { return (PrefabResource)__ts_internal_resources[1]; }
        }
        public static PrefabResource _6_MuscleCar {
            get { return (PrefabResource)__ts_internal_resources[2]; }
        }
        /// <summary>
        /// Reads index 3, not 0, because 0 NimiCar is the fourth element of the array above.
        /// </summary>
        public static PrefabResource _0_NimiCar {
            get { return (PrefabResource)__ts_internal_resources[3]; }
        }
        public static PrefabResource _5_MilkmanMobile {
            get { return (PrefabResource)__ts_internal_resources[4]; }
        }
        public static PrefabResource _8_Ropsche {
            get { return (PrefabResource)__ts_internal_resources[5]; }
        }
        public static PrefabResource _7_Piver {
            get { return (PrefabResource)__ts_internal_resources[6]; }
        }
        public static PrefabResource _9_Raffiri {
            get { return (PrefabResource)__ts_internal_resources[7]; }
        }
        public static PrefabResource _2_CowboyCar {
            get { return (PrefabResource)__ts_internal_resources[8]; }
        }
        /// <summary>
        /// Index 9 holds 10 UFO, while the last index, 10, holds 4 OffRoadCar.
        /// </summary>
        public static PrefabResource _10_UFO {
            get { return (PrefabResource)__ts_internal_resources[9]; }
        }
        public static PrefabResource _4_OffRoadCar {
            get { return (PrefabResource)__ts_internal_resources[10]; }
        }

        public static IList<IResource> GetContents() {
            return __ts_internal_resources;
        }
        /// <summary>
        /// No nested classes, so the cached list is a one-time copy of the eleven car entries.
        /// </summary>
        public static IList<IResource> GetContentsRecursive() {
            if(__ts_internal_recursiveLookupCache != null) {
                return __ts_internal_recursiveLookupCache;
            }

            List<IResource> output = new List<IResource>();
            output.AddRange(GetContents());

            __ts_internal_recursiveLookupCache = output;
            return __ts_internal_recursiveLookupCache;
        }
        /// <summary>
        /// Typed lookup over the eleven car prefabs only.
        /// </summary>
        public static List<Resource<TResource>> GetContents<TResource>() where TResource : UnityEngine.Object {
            return TypeSafeUtil.GetResourcesOfType<TResource>(GetContents());
        }
        public static List<Resource<TResource>> GetContentsRecursive<TResource>() where TResource : UnityEngine.Object {
            return TypeSafeUtil.GetResourcesOfType<TResource>(GetContentsRecursive());
        }
        /// <summary>
        /// Passes only the eleven car prefabs listed in this class.
        /// </summary>
        public static void UnloadAll() {
            TypeSafeUtil.UnloadAll(GetContents());
        }
        private void UnloadAllRecursive() {
            TypeSafeUtil.UnloadAll(GetContentsRecursive());
        }
    }

    /// <summary>
    /// Mirrors the SRDebugger folder: one settings entry of its own plus a nested UI class, which
    /// itself holds only nested prefab classes.
    /// </summary>
    public sealed class SRDebugger {
        private static IList<IResource> __ts_internal_resources;
        private static IList<IResource> __ts_internal_recursiveLookupCache;

        private SRDebugger() {}

        static SRDebugger() {
            __ts_internal_resources = new ReadOnlyCollection<IResource>(new IResource[] {
                new Resource<global::SRDebugger.Settings>("Settings", "SRDebugger/Settings")
            });
        }

        /// <summary>
        /// Returns the only entry here, at index 0, cast to the same globally qualified Settings
        /// type used in the constructor.
        /// </summary>
        public static Resource<global::SRDebugger.Settings> Settings {
            get { return (Resource<global::SRDebugger.Settings>)__ts_internal_resources[0]; }
        }

        public static IList<IResource> GetContents() {
            return __ts_internal_resources;
        }
        /// <summary>
        /// Settings comes first, then UI's recursive list, which adds 0 + 7 + 6 + 5 = 18 prefabs,
        /// for 19 entries in all.
        /// </summary>
        public static IList<IResource> GetContentsRecursive() {
            if(__ts_internal_recursiveLookupCache != null) {
                return __ts_internal_recursiveLookupCache;
            }

            List<IResource> output = new List<IResource>();
            output.AddRange(GetContents());
            output.AddRange(global::SRResources.SRDebugger.UI.GetContentsRecursive());

            __ts_internal_recursiveLookupCache = output;
            return __ts_internal_recursiveLookupCache;
        }
        /// <summary>
        /// Covers just the Settings entry, so a lookup for any prefab type here goes through
        /// GetContentsRecursive instead.
        /// </summary>
        public static List<Resource<TResource>> GetContents<TResource>() where TResource : UnityEngine.Object {
            return TypeSafeUtil.GetResourcesOfType<TResource>(GetContents());
        }
        public static List<Resource<TResource>> GetContentsRecursive<TResource>() where TResource : UnityEngine.Object {
            return TypeSafeUtil.GetResourcesOfType<TResource>(GetContentsRecursive());
        }
        /// <summary>
        /// Passes only the Settings entry. The 18 prefabs reached through UI are not included.
        /// </summary>
        public static void UnloadAll() {
            TypeSafeUtil.UnloadAll(GetContents());
        }
        private void UnloadAllRecursive() {
            TypeSafeUtil.UnloadAll(GetContentsRecursive());
        }

        /// <summary>
        /// Has no entries of its own and no static constructor. Its empty list comes from a field
        /// initializer, and in recursive lookups it serves as the link from SRDebugger to Prefabs.
        /// </summary>
        public sealed class UI {
            private static IList<IResource> __ts_internal_recursiveLookupCache;
            private UI() {}
            /// <summary>
            /// An empty read-only list, initialized no later than its first read. GetContents
            /// returns zero entries, and the typed lookup and UnloadAll are handed an empty list.
            /// </summary>
            private static IList<IResource> __ts_internal_resources = new ReadOnlyCollection<IResource>(new IResource[0]);
            public static IList<IResource> GetContents() {
                return __ts_internal_resources;
            }
            /// <summary>
            /// Because this class adds nothing of its own, the result is just the 18-entry Prefabs
            /// subtree, copied into a new List.
            /// </summary>
            public static IList<IResource> GetContentsRecursive() {
                if(__ts_internal_recursiveLookupCache != null) {
                    return __ts_internal_recursiveLookupCache;
                }

                List<IResource> output = new List<IResource>();
                output.AddRange(GetContents());
                output.AddRange(global::SRResources.SRDebugger.UI.Prefabs.GetContentsRecursive());

                __ts_internal_recursiveLookupCache = output;
                return __ts_internal_recursiveLookupCache;
            }
            public static List<Resource<TResource>> GetContents<TResource>() where TResource : UnityEngine.Object {
                return TypeSafeUtil.GetResourcesOfType<TResource>(GetContents());
            }
            public static List<Resource<TResource>> GetContentsRecursive<TResource>() where TResource : UnityEngine.Object {
                return TypeSafeUtil.GetResourcesOfType<TResource>(GetContentsRecursive());
            }
            public static void UnloadAll() {
                TypeSafeUtil.UnloadAll(GetContents());
            }
            private void UnloadAllRecursive() {
                TypeSafeUtil.UnloadAll(GetContentsRecursive());
            }

            /// <summary>
            /// Seven UI prefabs of its own plus two nested folders, Options and Tabs.
            /// </summary>
            public sealed class Prefabs {
                private static IList<IResource> __ts_internal_resources;
                private static IList<IResource> __ts_internal_recursiveLookupCache;

                private Prefabs() {}

                static Prefabs() {
                    // Each path carries the full folder chain SRDebugger/UI/Prefabs/ followed by
                    // the name.
                    __ts_internal_resources = new ReadOnlyCollection<IResource>(new IResource[] {
                        new PrefabResource("BugReportPopover", "SRDebugger/UI/Prefabs/BugReportPopover"),
                        new PrefabResource("DebugPanel", "SRDebugger/UI/Prefabs/DebugPanel"),
                        new PrefabResource("PinEntry", "SRDebugger/UI/Prefabs/PinEntry"),
                        new PrefabResource("DockConsole", "SRDebugger/UI/Prefabs/DockConsole"),
                        new PrefabResource("PinnedUI", "SRDebugger/UI/Prefabs/PinnedUI"),
                        new PrefabResource("BugReportSheet", "SRDebugger/UI/Prefabs/BugReportSheet"),
                        new PrefabResource("Trigger", "SRDebugger/UI/Prefabs/Trigger")
                    });
                }

                public static PrefabResource BugReportPopover {
                    get { return (PrefabResource)__ts_internal_resources[0]; }
                }
                public static PrefabResource DebugPanel {
                    get { return (PrefabResource)__ts_internal_resources[1]; }
                }
                public static PrefabResource PinEntry {
                    get { return (PrefabResource)__ts_internal_resources[2]; }
                }
                public static PrefabResource DockConsole {
                    get { return (PrefabResource)__ts_internal_resources[3]; }
                }
                public static PrefabResource PinnedUI {
                    get { return (PrefabResource)__ts_internal_resources[4]; }
                }
                public static PrefabResource BugReportSheet {
                    get { return (PrefabResource)__ts_internal_resources[5]; }
                }
                public static PrefabResource Trigger {
                    get { return (PrefabResource)__ts_internal_resources[6]; }
                }

                public static IList<IResource> GetContents() {
                    return __ts_internal_resources;
                }
                /// <summary>
                /// Options is appended before Tabs, so in this 18-entry list positions 7 to 12 are
                /// the six option prefabs and positions 13 to 17 are the five tab prefabs.
                /// </summary>
                public static IList<IResource> GetContentsRecursive() {
                    if(__ts_internal_recursiveLookupCache != null) {
                        return __ts_internal_recursiveLookupCache;
                    }

                    List<IResource> output = new List<IResource>();
                    output.AddRange(GetContents());
                    output.AddRange(global::SRResources.SRDebugger.UI.Prefabs.Options.GetContentsRecursive());
                    output.AddRange(global::SRResources.SRDebugger.UI.Prefabs.Tabs.GetContentsRecursive());

                    __ts_internal_recursiveLookupCache = output;
                    return __ts_internal_recursiveLookupCache;
                }
                /// <summary>
                /// Typed lookup over the seven prefabs at this level, excluding Options and Tabs.
                /// </summary>
                public static List<Resource<TResource>> GetContents<TResource>() where TResource : UnityEngine.Object {
                    return TypeSafeUtil.GetResourcesOfType<TResource>(GetContents());
                }
                public static List<Resource<TResource>> GetContentsRecursive<TResource>() where TResource : UnityEngine.Object {
                    return TypeSafeUtil.GetResourcesOfType<TResource>(GetContentsRecursive());
                }
                /// <summary>
                /// Passes only the seven prefabs at this level. Options and Tabs need their own
                /// UnloadAll calls.
                /// </summary>
                public static void UnloadAll() {
                    TypeSafeUtil.UnloadAll(GetContents());
                }
                private void UnloadAllRecursive() {
                    TypeSafeUtil.UnloadAll(GetContentsRecursive());
                }

                /// <summary>
                /// Class for the six option prefabs. It shares its name with the Options property
                /// inside Tabs, which is a separate member reached as Tabs.Options.
                /// </summary>
                public sealed class Options {
                    private static IList<IResource> __ts_internal_resources;
                    private static IList<IResource> __ts_internal_recursiveLookupCache;

                    private Options() {}

                    static Options() {
                        // Six entries, read by the properties below at indexes 0 to 5.
                        __ts_internal_resources = new ReadOnlyCollection<IResource>(new IResource[] {
                            new PrefabResource("BoolOption", "SRDebugger/UI/Prefabs/Options/BoolOption"),
                            new PrefabResource("ActionOption", "SRDebugger/UI/Prefabs/Options/ActionOption"),
                            new PrefabResource("ReadOnlyOption", "SRDebugger/UI/Prefabs/Options/ReadOnlyOption"),
                            new PrefabResource("StringOption", "SRDebugger/UI/Prefabs/Options/StringOption"),
                            new PrefabResource("EnumOption", "SRDebugger/UI/Prefabs/Options/EnumOption"),
                            new PrefabResource("NumberOption", "SRDebugger/UI/Prefabs/Options/NumberOption")
                        });
                    }

                    public static PrefabResource BoolOption {
                        get { return (PrefabResource)__ts_internal_resources[0]; }
                    }
                    public static PrefabResource ActionOption {
                        get { return (PrefabResource)__ts_internal_resources[1]; }
                    }
                    public static PrefabResource ReadOnlyOption {
                        get { return (PrefabResource)__ts_internal_resources[2]; }
                    }
                    public static PrefabResource StringOption {
                        get { return (PrefabResource)__ts_internal_resources[3]; }
                    }
                    public static PrefabResource EnumOption {
                        get { return (PrefabResource)__ts_internal_resources[4]; }
                    }
                    public static PrefabResource NumberOption {
                        get { return (PrefabResource)__ts_internal_resources[5]; }
                    }

                    public static IList<IResource> GetContents() {
                        return __ts_internal_resources;
                    }
                    /// <summary>
                    /// Copies the six entries into a new List on the first call and returns that
                    /// same List afterwards.
                    /// </summary>
                    public static IList<IResource> GetContentsRecursive() {
                        if(__ts_internal_recursiveLookupCache != null) {
                            return __ts_internal_recursiveLookupCache;
                        }

                        List<IResource> output = new List<IResource>();
                        output.AddRange(GetContents());

                        __ts_internal_recursiveLookupCache = output;
                        return __ts_internal_recursiveLookupCache;
                    }
                    public static List<Resource<TResource>> GetContents<TResource>() where TResource : UnityEngine.Object {
                        return TypeSafeUtil.GetResourcesOfType<TResource>(GetContents());
                    }
                    public static List<Resource<TResource>> GetContentsRecursive<TResource>() where TResource : UnityEngine.Object {
                        return TypeSafeUtil.GetResourcesOfType<TResource>(GetContentsRecursive());
                    }
                    /// <summary>
                    /// Passes the six option prefabs to TypeSafeUtil.UnloadAll.
                    /// </summary>
                    public static void UnloadAll() {
                        TypeSafeUtil.UnloadAll(GetContents());
                    }
                    private void UnloadAllRecursive() {
                        TypeSafeUtil.UnloadAll(GetContentsRecursive());
                    }
                }

                /// <summary>
                /// Class for five tab prefabs. Inside it, the property names Console and System
                /// take precedence over System.Console and the System namespace, so code added here
                /// would need global::System to reach those.
                /// </summary>
                public sealed class Tabs {
                    private static IList<IResource> __ts_internal_resources;
                    private static IList<IResource> __ts_internal_recursiveLookupCache;

                    private Tabs() {}

                    static Tabs() {
                        // Five entries, read by the properties below at indexes 0 to 4.
                        __ts_internal_resources = new ReadOnlyCollection<IResource>(new IResource[] {
                            new PrefabResource("Console", "SRDebugger/UI/Prefabs/Tabs/Console"),
                            new PrefabResource("BugReporter", "SRDebugger/UI/Prefabs/Tabs/BugReporter"),
                            new PrefabResource("System", "SRDebugger/UI/Prefabs/Tabs/System"),
                            new PrefabResource("Profiler", "SRDebugger/UI/Prefabs/Tabs/Profiler"),
                            new PrefabResource("Options", "SRDebugger/UI/Prefabs/Tabs/Options")
                        });
                    }

                    public static PrefabResource Console {
                        get { return (PrefabResource)__ts_internal_resources[0]; }
                    }
                    public static PrefabResource BugReporter {
                        get { return (PrefabResource)__ts_internal_resources[1]; }
                    }
                    public static PrefabResource System {
                        get { return (PrefabResource)__ts_internal_resources[2]; }
                    }
                    public static PrefabResource Profiler {
                        get { return (PrefabResource)__ts_internal_resources[3]; }
                    }
                    /// <summary>
                    /// This property returns the tab prefab at index 4 and is unrelated to the
                    /// sibling Options class.
                    /// </summary>
                    public static PrefabResource Options {
                        get { return (PrefabResource)__ts_internal_resources[4]; }
                    }

                    public static IList<IResource> GetContents() {
                        return __ts_internal_resources;
                    }
                    /// <summary>
                    /// No nested classes, so the cached list is a one-time copy of the five
                    /// entries.
                    /// </summary>
                    public static IList<IResource> GetContentsRecursive() {
                        if(__ts_internal_recursiveLookupCache != null) {
                            return __ts_internal_recursiveLookupCache;
                        }

                        List<IResource> output = new List<IResource>();
                        output.AddRange(GetContents());

                        __ts_internal_recursiveLookupCache = output;
                        return __ts_internal_recursiveLookupCache;
                    }
                    public static List<Resource<TResource>> GetContents<TResource>() where TResource : UnityEngine.Object {
                        return TypeSafeUtil.GetResourcesOfType<TResource>(GetContents());
                    }
                    public static List<Resource<TResource>> GetContentsRecursive<TResource>() where TResource : UnityEngine.Object {
                        return TypeSafeUtil.GetResourcesOfType<TResource>(GetContentsRecursive());
                    }
                    /// <summary>
                    /// Passes the five tab prefabs to TypeSafeUtil.UnloadAll.
                    /// </summary>
                    public static void UnloadAll() {
                        TypeSafeUtil.UnloadAll(GetContents());
                    }
                    private void UnloadAllRecursive() {
                        TypeSafeUtil.UnloadAll(GetContentsRecursive());
                    }
                }
            }
        }
    }

    /// <summary>
    /// Ten Powerup entries and one PowerupManagerSettings entry share one list, plus a nested
    /// Groups class.
    /// </summary>
    public sealed class Powerups {
        private static IList<IResource> __ts_internal_resources;
        private static IList<IResource> __ts_internal_recursiveLookupCache;

        private Powerups() {}

        static Powerups() {
            // Index 3 holds the PowerupManagerSettings entry between Powerup entries. The
            // properties on either side cast to different types, so its position must stay in step
            // with the getter that reads it.
            __ts_internal_resources = new ReadOnlyCollection<IResource>(new IResource[] {
                new Resource<Powerup>("ReviveGhostPowerup", "Powerups/ReviveGhostPowerup"),
                new Resource<Powerup>("CoinsX7Powerup", "Powerups/CoinsX7Powerup"),
                new Resource<Powerup>("CoinsX2Powerup", "Powerups/CoinsX2Powerup"),
                new Resource<PowerupManagerSettings>("PowerupManagerSettings", "Powerups/PowerupManagerSettings"),
                new Resource<Powerup>("TurboPowerup", "Powerups/TurboPowerup"),
                new Resource<Powerup>("PoliceAlarmPowerup", "Powerups/PoliceAlarmPowerup"),
                new Resource<Powerup>("HealthPowerup", "Powerups/HealthPowerup"),
                new Resource<Powerup>("CoinsX3Powerup", "Powerups/CoinsX3Powerup"),
                new Resource<Powerup>("GhostPowerup", "Powerups/GhostPowerup"),
                new Resource<Powerup>("InsurancePowerup", "Powerups/InsurancePowerup"),
                new Resource<Powerup>("CoinsX5Powerup", "Powerups/CoinsX5Powerup")
            });
        }

        public static Resource<Powerup> ReviveGhostPowerup {
            get { return (Resource<Powerup>)__ts_internal_resources[0]; }
        }
        public static Resource<Powerup> CoinsX7Powerup {
            get { return (Resource<Powerup>)__ts_internal_resources[1]; }
        }
        public static Resource<Powerup> CoinsX2Powerup {
            get { return (Resource<Powerup>)__ts_internal_resources[2]; }
        }
        /// <summary>
        /// The only property in this class whose cast is not Resource&lt;Powerup&gt;. If the
        /// settings entry moves, this getter, or whichever getter now reads index 3, throws
        /// InvalidCastException.
        /// </summary>
        public static Resource<PowerupManagerSettings> PowerupManagerSettings {
            get { return (Resource<PowerupManagerSettings>)__ts_internal_resources[3]; }
        }
        public static Resource<Powerup> TurboPowerup {
            get { return (Resource<Powerup>)__ts_internal_resources[4]; }
        }
        public static Resource<Powerup> PoliceAlarmPowerup {
            get { return (Resource<Powerup>)__ts_internal_resources[5]; }
        }
        public static Resource<Powerup> HealthPowerup {
            get { return (Resource<Powerup>)__ts_internal_resources[6]; }
        }
        public static Resource<Powerup> CoinsX3Powerup {
            get { return (Resource<Powerup>)__ts_internal_resources[7]; }
        }
        public static Resource<Powerup> GhostPowerup {
            get { return (Resource<Powerup>)__ts_internal_resources[8]; }
        }
        public static Resource<Powerup> InsurancePowerup {
            get { return (Resource<Powerup>)__ts_internal_resources[9]; }
        }
        public static Resource<Powerup> CoinsX5Powerup {
            get { return (Resource<Powerup>)__ts_internal_resources[10]; }
        }

        public static IList<IResource> GetContents() {
            return __ts_internal_resources;
        }
        /// <summary>
        /// The two group entries are appended after the eleven own entries, giving 13 entries with
        /// the groups at positions 11 and 12.
        /// </summary>
        public static IList<IResource> GetContentsRecursive() {
            if(__ts_internal_recursiveLookupCache != null) {
                return __ts_internal_recursiveLookupCache;
            }

            List<IResource> output = new List<IResource>();
            output.AddRange(GetContents());
            output.AddRange(global::SRResources.Powerups.Groups.GetContentsRecursive());

            __ts_internal_recursiveLookupCache = output;
            return __ts_internal_recursiveLookupCache;
        }
        /// <summary>
        /// Typed lookup over this level's eleven entries, which hold two distinct asset types.
        /// </summary>
        public static List<Resource<TResource>> GetContents<TResource>() where TResource : UnityEngine.Object {
            return TypeSafeUtil.GetResourcesOfType<TResource>(GetContents());
        }
        public static List<Resource<TResource>> GetContentsRecursive<TResource>() where TResource : UnityEngine.Object {
            return TypeSafeUtil.GetResourcesOfType<TResource>(GetContentsRecursive());
        }
        /// <summary>
        /// Passes the eleven entries at this level. The two groups are not included.
        /// </summary>
        public static void UnloadAll() {
            TypeSafeUtil.UnloadAll(GetContents());
        }
        private void UnloadAllRecursive() {
            TypeSafeUtil.UnloadAll(GetContentsRecursive());
        }

        /// <summary>
        /// Two PowerupGroup entries under the Powerups/Groups path.
        /// </summary>
        public sealed class Groups {
            private static IList<IResource> __ts_internal_resources;
            private static IList<IResource> __ts_internal_recursiveLookupCache;

            private Groups() {}

            static Groups() {
                __ts_internal_resources = new ReadOnlyCollection<IResource>(new IResource[] {
                    new Resource<PowerupGroup>("MainCarPowerupGroup", "Powerups/Groups/MainCarPowerupGroup"),
                    new Resource<PowerupGroup>("CoinsPowerupGroup", "Powerups/Groups/CoinsPowerupGroup")
                });
            }

            public static Resource<PowerupGroup> MainCarPowerupGroup {
                get { return (Resource<PowerupGroup>)__ts_internal_resources[0]; }
            }
            public static Resource<PowerupGroup> CoinsPowerupGroup {
                get { return (Resource<PowerupGroup>)__ts_internal_resources[1]; }
            }

            public static IList<IResource> GetContents() {
                return __ts_internal_resources;
            }
            /// <summary>
            /// The first call copies the two entries into a new List, and later calls return that
            /// copy.
            /// </summary>
            public static IList<IResource> GetContentsRecursive() {
                if(__ts_internal_recursiveLookupCache != null) {
                    return __ts_internal_recursiveLookupCache;
                }

                List<IResource> output = new List<IResource>();
                output.AddRange(GetContents());

                __ts_internal_recursiveLookupCache = output;
                return __ts_internal_recursiveLookupCache;
            }
            public static List<Resource<TResource>> GetContents<TResource>() where TResource : UnityEngine.Object {
                return TypeSafeUtil.GetResourcesOfType<TResource>(GetContents());
            }
            public static List<Resource<TResource>> GetContentsRecursive<TResource>() where TResource : UnityEngine.Object {
                return TypeSafeUtil.GetResourcesOfType<TResource>(GetContentsRecursive());
            }
            /// <summary>
            /// Passes the two group entries to TypeSafeUtil.UnloadAll.
            /// </summary>
            public static void UnloadAll() {
                TypeSafeUtil.UnloadAll(GetContents());
            }
            private void UnloadAllRecursive() {
                TypeSafeUtil.UnloadAll(GetContentsRecursive());
            }
        }
    }

    /// <summary>
    /// A single prefab entry. This is the last subtree the root's recursive lookup appends, so it
    /// lands at position 65 of that 66-entry list.
    /// </summary>
    public sealed class Managers {
        private static IList<IResource> __ts_internal_resources;
        private static IList<IResource> __ts_internal_recursiveLookupCache;

        private Managers() {}

        static Managers() {
            __ts_internal_resources = new ReadOnlyCollection<IResource>(new IResource[] {
                new PrefabResource("DistanceManager", "Managers/DistanceManager")
            });
        }

        /// <summary>
        /// Index 0 is the only valid index in this one-entry list.
        /// </summary>
        public static PrefabResource DistanceManager {
            get { return (PrefabResource)__ts_internal_resources[0]; }
        }

        public static IList<IResource> GetContents() {
            return __ts_internal_resources;
        }
        /// <summary>
        /// Caches a one-entry copy on the first call.
        /// </summary>
        public static IList<IResource> GetContentsRecursive() {
            if(__ts_internal_recursiveLookupCache != null) {
                return __ts_internal_recursiveLookupCache;
            }

            List<IResource> output = new List<IResource>();
            output.AddRange(GetContents());

            __ts_internal_recursiveLookupCache = output;
            return __ts_internal_recursiveLookupCache;
        }
        public static List<Resource<TResource>> GetContents<TResource>() where TResource : UnityEngine.Object {
            return TypeSafeUtil.GetResourcesOfType<TResource>(GetContents());
        }
        public static List<Resource<TResource>> GetContentsRecursive<TResource>() where TResource : UnityEngine.Object {
            return TypeSafeUtil.GetResourcesOfType<TResource>(GetContentsRecursive());
        }
        /// <summary>
        /// Passes the one DistanceManager entry to TypeSafeUtil.UnloadAll.
        /// </summary>
        public static void UnloadAll() {
            TypeSafeUtil.UnloadAll(GetContents());
        }
        private void UnloadAllRecursive() {
            TypeSafeUtil.UnloadAll(GetContentsRecursive());
        }
    }
}
