/*
 * Base for game scenes. The constructor calls Init, which instantiates the scene prefab under a
 * shared container, looks up named child transforms, the progress bar, the path nodes and the
 * SceneInfo, and then hides the scene. Show reactivates it and places the static equipment
 * sprites, which all scenes share, according to the user's equipment. Path node queries handle
 * occupancy and nearest-node search, and mice come from a pool and move between two distinct spawn
 * nodes. Init is virtual and runs from the base constructor, so overrides and PrefabPath must not
 * rely on anything a derived constructor body sets.
 */
using System.Linq;
using UnityEngine;

namespace Talbedex
{
    public abstract class SceneBase
    {
        /// <summary>
        /// Filled in Init from every CharacterPathNode under the prefab; read by the occupancy,
        /// name and nearest-node queries.
        /// </summary>
        protected CharacterPathNode[] _pathNodes;

        #region Consts

        public const string kPathPrefix = @"Prefabs/Scenes/";

        #endregion

        #region Statics

        private static Transform _sceneContainer;

        /// <summary>
        /// Found lazily as the "SceneContainer" child of the UI camera's parent and cached in a
        /// static shared by all scenes. Unity's null check makes it look the container up again if
        /// it has been destroyed.
        /// </summary>
        public static Transform SceneContainer
        {
            get
            {
                if (_sceneContainer == null)
                    _sceneContainer = UIManager.Instance.UICameraComponent.transform.parent.Find("SceneContainer");

                return _sceneContainer;
            }
        }
        #endregion

        #region Locations

        /// <summary>
        /// These public fields are overwritten by Init from the prefab's children, so values set
        /// beforehand do not last.
        /// </summary>
        public Transform station01;
        public Transform station02;
        public Transform cleaningStation;
        public Transform mashingStation;
        public Transform boilingStation;
        public Transform fermentingStation;
        public Transform packagingStation;
        public Transform idle01;
        public Transform idle02;
        public Transform idle03;
        public Transform idle04;
        public Transform idle05;
        public Transform cleaningEquipmentLocation;
        public Transform mashingEquipmentLocation;
        public Transform boilingEquipmentLocation;
        public Transform fermentingEquipmentLocation;
        public Transform packagingEquipmentLocation;
        public Transform tvLocation;
        private UISprite _progressBar;
        private float _progressMaxScale;
        /// <summary>
        /// These static sprites are shared across all scene instances and created once by the first
        /// Init. Each scene's UpdateEquipment moves them to its own equipment locations.
        /// </summary>
        public static EquipmentSprite cleaningSprite;
        public static EquipmentSprite mashingSprite;
        public static EquipmentSprite boilingSprite;
        public static EquipmentSprite fermentingSprite;
        public static EquipmentSprite packagingSprite;
        public static EquipmentSprite tvSprite;

        #endregion

        public GameObject PrefabGo { get; private set; }

        public SceneInfo info;

        public abstract string PrefabPath { get; }
        public abstract string TvPrefabPath { get; }

        public SceneBase()
        {
            Init();
        }

        public virtual  void Init()
        {
            // Example: PrefabPath "SceneGarage" loads "Prefabs/Scenes/SceneGarage".
            PrefabGo = Utils.InstantiateGameObject(kPathPrefix + PrefabPath, SceneContainer);

            station01 = PrefabGo.transform.Find("station01");
            station02 = PrefabGo.transform.Find("station02");
            // The prefab children station03 to station07 map to the cleaning, mashing, boiling,
            // fermenting and packaging stations, in that order.
            cleaningStation = PrefabGo.transform.Find("station03");
            mashingStation = PrefabGo.transform.Find("station04");
            boilingStation = PrefabGo.transform.Find("station05");
            fermentingStation = PrefabGo.transform.Find("station06");
            packagingStation = PrefabGo.transform.Find("station07");
            idle01 = PrefabGo.transform.Find("idle01");
            idle02 = PrefabGo.transform.Find("idle02");
            idle03 = PrefabGo.transform.Find("idle03");
            idle04 = PrefabGo.transform.Find("idle04");
            idle05 = PrefabGo.transform.Find("idle05");
            // The equipment, tv and progressBar children must exist, because the Find result is
            // dereferenced directly; the station and idle lookups above only leave null when
            // missing.
            cleaningEquipmentLocation = PrefabGo.transform.Find("cleaningEquipment").transform;
            mashingEquipmentLocation = PrefabGo.transform.Find("mashingEquipment").transform;
            boilingEquipmentLocation = PrefabGo.transform.Find("boilingEquipment").transform;
            fermentingEquipmentLocation = PrefabGo.transform.Find("fermentingEquipment").transform;
            packagingEquipmentLocation = PrefabGo.transform.Find("packagingEquipment").transform;
            tvLocation = PrefabGo.transform.Find("tv").transform;

            _progressBar = PrefabGo.transform.Find("progressBar").GetComponent<UISprite>();
            // The full-width x scale is recorded so SetProgress can scale the bar as a fraction of
            // it.
            _progressMaxScale = _progressBar.transform.localScale.x;

            if (cleaningSprite == null)
                cleaningSprite = new EquipmentSprite();

            if (mashingSprite == null)
                mashingSprite = new EquipmentSprite();

            if (boilingSprite == null)
                boilingSprite = new EquipmentSprite();

            if (fermentingSprite == null)
                fermentingSprite = new EquipmentSprite();

            if (packagingSprite == null)
                packagingSprite = new EquipmentSprite();

            if (tvSprite == null)
                tvSprite = new EquipmentSprite();

            _pathNodes = PrefabGo.GetComponentsInChildren<CharacterPathNode>();

            info = PrefabGo.GetComponent<SceneInfo>();

            // Every scene starts inactive until Show is called. Hide works here because the _mice
            // field initializer has already run before this constructor body.
            Hide();
        }

        /// <summary>
        /// The bar is visible only while the scene is active and val is not about 0; its x scale is
        /// the clamped val times the full scale. With a full scale of 200: 0.25 gives 50, 1.5 gives
        /// 200, and -0.3 gives a visible bar of width 0.
        /// </summary>
        public void SetProgress(float val)
        {
            _progressBar.gameObject.active = PrefabGo.active && !Mathf.Approximately(0, val);
            _progressBar.transform.SetLocalScaleX(Mathf.Clamp01(val) * _progressMaxScale);
        }

        public void Show()
        {
            NGUITools.SetActive(PrefabGo, true);
            NGUITools.SetActive(CharacterBase.CharacterContainer.gameObject, true);
            // Equipment is placed after activation, so each Show moves the shared sprites to this
            // scene's locations.
            UpdateEquipment();
        }

        /// <summary>
        /// Ids with no equipment entry are skipped. There is one sprite per station type, so when
        /// the user owns several items of one type, the last one in the list is shown. Types not
        /// handled in the switch are ignored.
        /// </summary>
        public void UpdateEquipment()
        {
            foreach (var equipId in FizMain.User.equipment)
            {
                var metaEquipItem = MetaFiz.MetaEquipmentManager.Instance.Get(equipId);

                if (metaEquipItem == null)
                    continue;

                switch (metaEquipItem.type)
                {
                    case MetaFiz.EWorkStation.Boiling:
                        boilingSprite.Populate(metaEquipItem);
                        boilingSprite.AlignTo(boilingEquipmentLocation);
                        break;
                    case MetaFiz.EWorkStation.Cleaning:
                        cleaningSprite.Populate(metaEquipItem);
                        cleaningSprite.AlignTo(cleaningEquipmentLocation);
                        break;
                    case MetaFiz.EWorkStation.Fermenting:
                        fermentingSprite.Populate(metaEquipItem);
                        fermentingSprite.AlignTo(fermentingEquipmentLocation);
                        break;
                    case MetaFiz.EWorkStation.Mashing:
                        mashingSprite.Populate(metaEquipItem);
                        mashingSprite.AlignTo(mashingEquipmentLocation);
                        break;
                    case MetaFiz.EWorkStation.Packaging:
                        packagingSprite.Populate(metaEquipItem);
                        packagingSprite.AlignTo(packagingEquipmentLocation);
                        break;
                    case MetaFiz.EWorkStation.Tv:
                        tvSprite.Populate(metaEquipItem);
                        tvSprite.AlignTo(tvLocation);
                        break;
                }
            }
        }

        public void Hide()
        {
            // Pooled mice are released before the scene and the character container are
            // deactivated.
            _mice.ReleaseAll();
            NGUITools.SetActive(CharacterBase.CharacterContainer.gameObject, false);
            NGUITools.SetActive(PrefabGo, false);
        }

        public void VacateAllNodes()
        {
            foreach (var node in _pathNodes)
                node.occupied = false;
        }

        /// <summary>
        /// Returns a local position, relative to that transform's parent. Idle, and any station not
        /// listed, including Tv, resolve to station01.
        /// </summary>
        public Vector3 GetPosition(MetaFiz.EWorkStation station)
        {
            switch (station)
            {
                case MetaFiz.EWorkStation.Idle:
                    return station01.localPosition;
                case MetaFiz.EWorkStation.Cleaning:
                    return cleaningEquipmentLocation.localPosition;
                case MetaFiz.EWorkStation.Mashing:
                    return mashingEquipmentLocation.localPosition;
                case MetaFiz.EWorkStation.Boiling:
                    return boilingEquipmentLocation.localPosition;
                case MetaFiz.EWorkStation.Fermenting:
                    return fermentingEquipmentLocation.localPosition;
                case MetaFiz.EWorkStation.Packaging:
                    return packagingEquipmentLocation.localPosition;
            }

            return station01.transform.localPosition;
        }

        /// <summary>
        /// Returns the first node whose GameObject name matches, or null.
        /// </summary>
        public CharacterPathNode GetNodeByName(string name)
        {
            foreach (var node in _pathNodes)
            {
                if (node.gameObject.name == name)
                    return node;
            }
            return null;
        }

        /// <summary>
        /// A linear scan that measures against node localPosition, so pos must be in the same local
        /// space. The strict comparison keeps the earlier node on a tie. Returns null when every
        /// node is filtered out.
        /// </summary>
        public CharacterPathNode GetNearestNode(Vector3 pos, bool ignoreOccupiedNodes, bool allowMouseNodes)
        {
            CharacterPathNode nearest = null;
            var nearestDistance = float.MaxValue;

            foreach (var node in _pathNodes)
            {
                if (ignoreOccupiedNodes && node.occupied)
                    continue;

                // The mouse spawn list is read from FizMain.Instance.CurrentScene.info.
                if (!allowMouseNodes && FizMain.Instance.CurrentScene.info.mouseSpawnLocationNodes.Contains(node))
                    continue;

                var dist = Vector3.Distance(node.transform.localPosition, pos);

                if (dist < nearestDistance)
                {
                    nearest = node;
                    nearestDistance = dist;
                }
            }

            return nearest;
        }

        /// <summary>
        /// Takes a pooled mouse and picks two distinct spawn node indices. It places the mouse at
        /// the first, gives it a random speed between 350 and 500, and sends it to the second with
        /// mouse.Release as the MoveTo callback.
        /// </summary>
        public void SpawnMouse()
        {
            var mouse = _mice.GetItem();

            var minPos = Utils.RandomRange(0, info.mouseSpawnLocationNodes.Length - 1);

            var maxPos = 0;

            // guarantee different values for max vs. min position
            while (true)
            {
                maxPos = Utils.RandomRange(0, info.mouseSpawnLocationNodes.Length - 1);

                if (maxPos != minPos)
                    break;
            }

            mouse.Visible = true;
            mouse.SetInUse();
            mouse.controller.SetMovementCapabilities(Utils.RandomRange(350f, 500f), 5000f);
            mouse.controller.AlignTo(info.mouseSpawnLocationNodes[minPos].transform);
            mouse.controller.MoveTo(info.mouseSpawnLocationNodes[maxPos].transform, false, mouse.Release);
        }

        /// <summary>
        /// Starts from the first spawn node and moves to a later node only when that node's x and y
        /// are both greater. For (0,0), (5,-1), (3,2): (5,-1) is rejected because its y is smaller,
        /// and (3,2) wins. At least one spawn node is required.
        /// </summary>
        public Transform TopRightmostMouseSpawnLocation
        {
            get
            {
                CharacterPathNode result = null;

                foreach (var node in info.mouseSpawnLocationNodes)
                {
                    if (result == null)
                    {
                        result = node;
                        continue;
                    }

                    // if x is bigger, choose this one, otherwise choose old min
                    if (node.transform.localPosition.x > result.transform.localPosition.x)
                    {
                        // if y is bigger, choose this one, otherwise choose old min
                        if (node.transform.localPosition.y > result.transform.localPosition.y)
                            result = node;
                    }
                }

                return result.transform;
            }
        }

        #region Rats

        /// <summary>
        /// Pool of mouse characters used by SpawnMouse and emptied by Hide and
        /// ReleaseMiceInstances.
        /// </summary>
        private InstancePool<CharacterMouse> _mice = new InstancePool<CharacterMouse>();

        #endregion

        public void ReleaseMiceInstances()
        {
            _mice.ReleaseAll();
        }
    }

    /// <summary>
    /// Singleton scene base, for all game scene types, like the garage
    /// and the tutorial garage.
    /// </summary>
    public abstract class SceneBaseSingleton<T> : SceneBase where T : SceneBaseSingleton<T>
    {
        #region Singleton

        protected SceneBaseSingleton()
        {
        }

        /// <summary>
        /// Passes through to Singleton&lt;T&gt;.Instance. The self-referencing constraint ties each
        /// scene type to its own instance.
        /// </summary>
        public static T Instance
        {
            get { return Singleton<T>.Instance; }
        }

        #endregion
    }
}
