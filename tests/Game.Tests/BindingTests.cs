/*
 * Each test builds a context component with binding objects under it, changes the model, and
 * checks the widgets. AddBound sets each binding up on an inactive object and switches it on last.
 * LoadSprite keeps one Sprite per path, so sprite checks can use Assert.Same. The static hooks
 * SpriteLoader, PrefabLoader and I18NModifier outlive a single test, so each test that depends on
 * them assigns them itself. The Engine collection keeps xUnit from running these tests in parallel
 * with others in that collection.
 */
using System.Collections.Generic;
using UIBinding;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // The UGUI bindings of UIBinding on the binding core and the engine stand-in.
    [Collection("Engine")]
    public class BindingTests
    {
        /// <summary>
        /// Public fields let the tests set values directly. The paths Online and Icon are expected
        /// to reach _privateOnlineProperty and _privateIconProperty, and the path Items is expected
        /// to reach the collection.
        /// </summary>
        class Page : MonoBehaviourContext
        {
            public readonly BoolProperty _privateOnlineProperty = new BoolProperty();
            public readonly Property<string> _privateIconProperty = new Property<string>();
            public readonly Collection<Item> _privateItems = new Collection<Item>();
            public Collection<Item> Items { get { return _privateItems; } }
        }

        /// <summary>
        /// Icon wraps the property that each row's image binding follows through the path Icon, so
        /// setting it must change that row's sprite.
        /// </summary>
        class Item : ItemContext
        {
            readonly Property<string> _privateIconProperty = new Property<string>();
            public string Icon { get { return _privateIconProperty.GetValue(); } set { _privateIconProperty.SetValue(value); } }
        }

        /// <summary>
        /// This cache is static, so every test in the class shares it, and each path gets one
        /// Sprite for the whole run.
        /// </summary>
        static readonly Dictionary<string, Sprite> Sprites = new Dictionary<string, Sprite>();

        static Sprite LoadSprite(string path)
        {
            if (!Sprites.TryGetValue(path, out Sprite sprite))
                Sprites[path] = sprite = Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), Vector2.zero);
            return sprite;
        }

        // A child object with a binding set up while inactive, then switched on (as a loaded prefab is).
        static T AddBound<T>(Transform parent, string path, System.Action<T> setUp = null) where T : AbstractBinding
        {
            GameObject go = new GameObject(typeof(T).Name, typeof(RectTransform));
            go.SetActive(false);
            go.transform.SetParent(parent, false);
            T binding = go.AddComponent<T>();
            binding.Path = path;
            // setUp adds the widget the binding drives, such as a Text or Image, and sets its
            // options before activation.
            setUp?.Invoke(binding);
            go.SetActive(true);
            return binding;
        }

        [Fact]
        public void ModelChangesShowOnBoundWidgets()
        {
            UGUIImageBinding.SpriteLoader = LoadSprite;
            // With this left null, the label is expected to show ActiveText and DeactiveText word
            // for word.
            TextBinding.I18NModifier = null;
            Page page = new GameObject("page").AddComponent<Page>();
            // This is set before any binding exists, so the first checks show the value picked up
            // on activation.
            page._privateOnlineProperty.SetValue(true);

            UGUIActiveTextBinding label = AddBound<UGUIActiveTextBinding>(page.transform, "Online", b =>
            {
                b.gameObject.AddComponent<Text>();
                b.ActiveText = "online";
                b.DeactiveText = "offline";
            });
            UGUIInteractableBinding button = AddBound<UGUIInteractableBinding>(page.transform, "Online", b => b.gameObject.AddComponent<Button>());
            UGUIImageBinding image = AddBound<UGUIImageBinding>(page.transform, "Icon", b => b.gameObject.AddComponent<Image>());
            Assert.Equal("online", label.Label.text);
            Assert.True(button.Selectable.interactable);

            // No frame is run after these changes, so all three widgets must update straight away.
            page._privateOnlineProperty.SetValue(false);
            page._privateIconProperty.SetValue("icons/gold");
            Assert.Equal("offline", label.Label.text);
            Assert.False(button.Selectable.interactable);
            // LoadSprite gives back its cached object, so this proves the image got the very
            // sprite the loader made.
            Assert.Same(LoadSprite("icons/gold"), image.Image.sprite);

            // A disabled binding has let go of its property.
            label.enabled = false;
            page._privateOnlineProperty.SetValue(true);
            Assert.Equal("offline", label.Label.text);
            Object.DestroyImmediate(page.gameObject);
        }

        [Fact]
        public void ItemCollectionBindingMakesAndRemovesItemObjects()
        {
            UGUIImageBinding.SpriteLoader = LoadSprite;
            GameObject prefab = new GameObject("itemPrefab");
            prefab.AddComponent<Button>();
            AddBound<UGUIImageBinding>(prefab.transform, "Icon", b => b.gameObject.AddComponent<Image>());
            UGUIItemCollectionBinding.PrefabLoader = path => path == "items/row" ? prefab : null;

            Page page = new GameObject("page").AddComponent<Page>();
            // Item 0 exists before the collection binding is switched on, and item 1 is added
            // after it. A count of two therefore covers both the first build and a later insert.
            UIBindingHelper.GetItem(0, page.Items).Icon = "a";
            Transform grid = AddBound<UGUIItemCollectionBinding>(page.transform, "Items", b => b.PrefabPath = "items/row").transform;
            UIBindingHelper.GetItem(1, page.Items).Icon = "b";
            Assert.Equal(2, grid.childCount);
            Assert.Same(LoadSprite("a"), grid.GetChild(0).GetComponentInChildren<Image>().sprite);
            Assert.Same(LoadSprite("b"), grid.GetChild(1).GetComponentInChildren<Image>().sprite);

            // A tap on an item object selects its item.
            ItemContext selected = null;
            page.Items.OnItemSelect += item => selected = item;
            // Invoking onClick directly skips the active and interactable checks in
            // OnPointerClick.
            grid.GetChild(1).GetComponent<Button>().onClick.Invoke();
            Assert.Same(page.Items.GetItem(1), selected);

            page.Items.Remove(0);
            // The child count is read only after a frame, which leaves room for a removal that
            // happens at frame end.
            EngineLoop.RunFrame();
            Assert.Equal(1, grid.childCount);
            Assert.Same(LoadSprite("b"), grid.GetChild(0).GetComponentInChildren<Image>().sprite);
            // The row that showed b now stands for item 0 and must follow its Icon.
            page.Items.GetItem(0).Icon = "c";
            Assert.Same(LoadSprite("c"), grid.GetChild(0).GetComponentInChildren<Image>().sprite);
            Object.DestroyImmediate(page.gameObject);
            Object.DestroyImmediate(prefab);
        }

        [Fact]
        public void PathThatNamesNothingLeavesBindingUnbound()
        {
            Page page = new GameObject("page").AddComponent<Page>();
            // No member matches this path, so the label must keep its own text even after Online
            // changes.
            UGUIActiveTextBinding label = AddBound<UGUIActiveTextBinding>(page.transform, "Missing.Name", b =>
            {
                b.gameObject.AddComponent<Text>().text = "unchanged";
                b.ActiveText = "on";
            });
            page._privateOnlineProperty.SetValue(true);
            Assert.Equal("unchanged", label.Label.text);
            Object.DestroyImmediate(page.gameObject);
        }

        class ScaleModel : EZData.Context
        {
            readonly EZData.Property<Vector3> _privateScaleProperty = new EZData.Property<Vector3>(Vector3.one);
            /// <summary>
            /// Scale starts at Vector3.one, and the binding reaches it through the path Scale.
            /// </summary>
            public EZData.Property<Vector3> ScaleProperty { get { return _privateScaleProperty; } }
        }

        [Fact]
        public void EZDataBindingFollowsRootContextBothWays()
        {
            EZData.NguiRootContext view = new GameObject("view").AddComponent<EZData.NguiRootContext>();
            ScaleModel model = new ScaleModel();
            view.SetContext(model);
            GameObject icon = new GameObject("icon");
            icon.SetActive(false);
            icon.transform.SetParent(view.transform, false);
            icon.AddComponent<EZData.LocalScaleBinding>().Path = "Scale";
            icon.SetActive(true);
            EngineLoop.RunFrame();
            // This is checked with no frame in between, so the model-to-transform direction must
            // apply at once.
            model.ScaleProperty.SetValue(new Vector3(2, 2, 2));
            Assert.Equal(new Vector3(2, 2, 2), icon.transform.localScale);

            // The binding polls its transform and writes a change back to the model.
            icon.transform.localScale = new Vector3(3, 1, 1);
            EngineLoop.RunFrame();
            Assert.Equal(new Vector3(3, 1, 1), model.ScaleProperty.GetValue());
            Object.DestroyImmediate(view.gameObject);
        }
    }
}
