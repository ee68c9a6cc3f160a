/*
 * Tests the reusable UI components: labels, buttons, input and validation fields, dropdowns, list
 * views, radio panels, window and widget pairs, the video player, animated views and the
 * post-render notifier. The stub subclasses at the top give the generic bases concrete types with
 * minimal overrides that record what they were called with. The static builders Label, Button and
 * List assemble components with the child objects and fields they need; Label is also used by the
 * platform tests' popup prefabs. Each test builds its own objects and steps the engine only where
 * code that runs per frame has to act.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LorreVia.Platform;
using LorreVia.Platform.UI;
using LorreVia.Utils;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

namespace LorreVia.Tests
{
    // The app's side: its list items, list views, radio items, windows, widgets and views.
    public class NameItem : SimpleListItem<string>
    {
        /// <summary>
        /// Assigned by the List builder through Set with the name "_Label"; every rendered item
        /// fills its own copy.
        /// </summary>
        public SimpleLabel _Label;
        protected override void OnRenderData(string data) => _Label.Fill(data);
        public override void OnClickItem() { }
    }

    public class NameList : SimpleListView<string> { }

    public class PickItem : RadioListItem<string>
    {
        public SimpleLabel _Label;
        public bool Selected;
        protected override void OnRenderData(string data) => _Label.Fill(data);
        /// <summary>
        /// Selected records the list's select and unselect notifications so J20 can see which item
        /// the radio list currently treats as chosen.
        /// </summary>
        public override void OnItemSelected() => Selected = true;
        public override void OnItemUnSelected() => Selected = false;
    }

    public class PickList : RadioListView<string> { }

    public class TickItem : MultiSelectListItem<string>
    {
        public SimpleLabel _Label;
        protected override void OnRenderData(string data) => _Label.Fill(data);
        public override void OnItemSelected() { }
        public override void OnItemUnSelected() { }
    }

    public class TickList : MultiSelectListView<string> { }

    public class SizeItem : RadioSelectionItem<string>
    {
        public override void OnFill(string data) { }
    }

    public class SizePanel : RadioSelectionPanel<string>
    {
        public SizeItem[] _Items;
        /// <summary>
        /// The panel works over a fixed set of items; FillItems indexes _Items by data position, so
        /// data must not have more entries than _Items.
        /// </summary>
        protected override RadioSelectionItem<string>[] Options => _Items;
        public override void FillItems(List<string> data)
        {
            for (int i = 0; i < data.Count; i++)
            {
                // Each item gets its datum and the panel, and J21 shows an item's OnSelected then
                // changes the panel's selection.
                _Items[i].Fill(data[i], this);
            }
        }
    }

    public class CartWindow : Window<string, string>
    {
        public string Shown;
        /// <summary>
        /// SetData only stores the value; rendering, which sets Shown, happens when the window is
        /// shown with rendering requested (J23).
        /// </summary>
        public override void SetData(string data) => Data = data;
        public override void RenderData(string data = null) => Shown = data;
        public override void Reset() => Shown = null;
        public void Choose(string action)
        {
            // The action must be stored before triggering; in J23 one Choose reaches both the
            // widget's Init callback and the window's action callback.
            mUserAction = action;
            TriggerUserAction();
        }
    }

    public class CartWidget : WidgetWithWindow<string, string>
    {
        public List<string> Heard = new List<string>();
        public override string GetUserAction() => mUserAction;
        public override void RenderData(string data) => mData = data;
        public override void Reset() { }
        /// <summary>
        /// The data passed here reaches the window's RenderData, and the window calls back
        /// OnWindowShow, which J23 sees as "shown".
        /// </summary>
        public override void OnClickWidget() => ShowWindow(true, true, "3 items");
        public override void OnWindowShow() => Heard.Add("shown");
    }

    public class PageView : AnimatedView
    {
        public List<string> Calls = new List<string>();
        public override void SetViewData(params object[] dataList) { }
        public override void Reset() { }
        public override void OnActivate(object viewData = null) => Calls.Add("on " + viewData);
        public override void OnDeActivate() => Calls.Add("off");
    }

    public class UiTests : EngineTest
    {
        public static SimpleLabel Label(Component parent = null)
        {
            // The Text is made a child of the label object; Text(Component) below relies on a
            // label being an item's first child.
            SimpleLabel label = Make<SimpleLabel>("Label", parent);
            label._Text = Make<Text>("Text", label);
            return label;
        }

        public static SimpleButtonComponent Button(Component parent = null)
        {
            SimpleButtonComponent button = Make<SimpleButtonComponent>("Button", parent);
            // The Button sits on the component's own object while its Text is a child, so
            // SetActive has two objects to hide.
            button._Button = button.gameObject.AddComponent<Button>();
            button._Text = Make<Text>("Text", button);
            return button;
        }

        /// <summary>A list view and its item prefab: a RectTransform, the item and its own label.</summary>
        public static LIST List<LIST, ITEM>() where LIST : SimpleListView<string> where ITEM : SimpleListItem<string>
        {
            // The items panel is a separate object and the prefab item stays outside it, so
            // filling copies the prefab and J20 can check the prefab's own label is never filled.
            LIST list = Make<LIST>();
            list._ItemsPanel = new GameObject("Items");
            list._ScrollRect = list.gameObject.AddComponent<ScrollRect>();
            ITEM item = Make<ITEM>("Item");
            Set(item, "_RectTransform", item.gameObject.AddComponent<RectTransform>());
            Set(item, "_Label", Label(item));
            list._ListItemPrefab = item.gameObject;
            return list;
        }

        /// <summary>
        /// Child index in the items panel matches data position, since items are added in data
        /// order.
        /// </summary>
        public static T Item<T>(SimpleListView<string> list, int index) => list._ItemsPanel.transform.GetChild(index).GetComponent<T>();

        public static string Text(Component item) => item.transform.GetChild(0).GetComponent<SimpleLabel>()._Text.text;

        [Fact]
        public void J17_PlainFieldsFillReadAndReset()
        {
            SimpleInputField field = Make<SimpleInputField>();
            field._Text = field.gameObject.AddComponent<InputField>();
            // After one step editing is still off, so an input field starts read-only until
            // EnableEditing(true).
            EngineHost.Step();
            Assert.False(field._AllowEditing);
            field.EnableEditing(true);
            Assert.True(field._AllowEditing);
            field.Fill("Ann");
            Assert.Equal(("Ann", true), (field.GetText(), field.IsValidInput));
            field.Reset();
            // Reset clears both the text and validity, not just the text.
            Assert.Equal(("", false), (field.GetText(), field.IsValidInput));

            SimpleLabel label = Label();
            label.Fill("Total");
            Assert.Equal("Total", label._Text.text);
            label.Reset();
            label.SetActive(false);
            // Reset empties the label and SetActive(false) hides the Text object itself.
            Assert.Equal(("", false), (label._Text.text, label._Text.gameObject.activeSelf));

            SimpleButtonComponent button = Button();
            button.Fill("Buy");
            Assert.Equal("Buy", button.GetText());
            button.EnableButton(false);
            Assert.False(button._Button.interactable);
            button.SetActive(false);
            Assert.False(button._Button.gameObject.activeSelf || button._Text.gameObject.activeSelf);
            button.Reset();
            Assert.Equal("", button.GetText());

            RadioButtonComponent radio = Make<RadioButtonComponent>();
            radio._HighlightOject = new GameObject("Highlight");
            radio.ComponentSelected(false);
            Assert.False(radio._HighlightOject.activeSelf);

            ErrorText error = Make<ErrorText>();
            error._ErrorText = error.gameObject.AddComponent<Text>();
            error.Fill("Required");
            Assert.Equal("Required", error._ErrorText.text);
            error.Reset();
            Assert.Equal("", error._ErrorText.text);

            // Components with no Text assigned return an empty string and report invalid rather
            // than failing.
            Assert.Equal(("", false), (Make<SimpleInputField>().GetText(), Make<SimpleInputField>().IsValidInput));
            Assert.Equal("", Make<SimpleButtonComponent>().GetText());
        }

        /// <summary>
        /// Builds a validation field with its InputField on the same object and an ErrorText child
        /// that owns its own Text, which AssertInput reads.
        /// </summary>
        private static T Validated<T>() where T : ValidationField
        {
            T field = Make<T>();
            field._Text = field.gameObject.AddComponent<InputField>();
            field._ErrorText = Make<ErrorText>("Error", field);
            field._ErrorText._ErrorText = field._ErrorText.gameObject.AddComponent<Text>();
            return field;
        }

        private static void AssertInput(ValidationField field, string input, bool valid, string error)
        {
            field.Fill(input);
            // Validity and the shown error message are checked together, since each rule sets its
            // own message.
            Assert.Equal((valid, error), (field.IsValidInput, field._ErrorText._ErrorText.text));
        }

        [Fact]
        public void J18_EmailFieldValidatesAndShowsItsMessage()
        {
            EmailInputField email = Validated<EmailInputField>();
            AssertInput(email, "ann@mail.test", true, "");
            Assert.Equal("ann@mail.test", email.GetText());
            // Malformed input gives a different message from empty input, and GetText returns an
            // empty string while the input is invalid.
            AssertInput(email, "ann@", false, "Please Enter Valid Email Id");
            Assert.Equal("", email.GetText());
            AssertInput(email, "", false, "Please Enter Email Id");
            // With no input component the field reports invalid and shows the empty-input message.
            email._Text = null;
            Assert.False(email.IsValidInput);
            Assert.Equal("Please Enter Email Id", email._ErrorText._ErrorText.text);
        }

        [Fact]
        public void J18_MobileAndPasswordFieldsValidate()
        {
            MobieInputField mobile = Validated<MobieInputField>();
            // Bare ten digits, a +91 prefix with a space, and hyphen-separated digits all pass;
            // five digits fail.
            AssertInput(mobile, "9876543210", true, "");
            AssertInput(mobile, "+91 9876543210", true, "");
            AssertInput(mobile, "987-6543-2101", true, "");
            AssertInput(mobile, "98765", false, "Please Enter Valid Mobile No");

            PasswordInputField password = Validated<PasswordInputField>();
            // Seven mixed characters pass while a five-letter and a twenty-character value fail,
            // so the rule bounds length on both sides.
            AssertInput(password, "s3cr3t!", true, "");
            AssertInput(password, "short", false, "Please Enter Valid password");
            AssertInput(password, "much-too-long-secret", false, "Please Enter Valid password");
        }

        [Fact]
        public void J18_ConfirmPasswordMustMatch()
        {
            ConfirmPasswordInputField password = Validated<ConfirmPasswordInputField>();
            password._ConfirmPassword = Make<InputField>();
            AssertInput(password, "abc123", true, "");
            password._ConfirmPassword.text = "abc124";
            // Reading IsValidInput re-checks against the current confirm text and updates the
            // error message, so changing the other box alone is enough to fail.
            Assert.False(password.IsValidInput);
            Assert.Equal("Passwords do not match", password._ErrorText._ErrorText.text);
            // The format message wins over a mismatch, so the format rule is checked before
            // comparing.
            AssertInput(password, "abc-123", false, "Please Enter Valid password");
            password._ConfirmPassword = null;
            // Without a confirm box the field is invalid with the empty-password message.
            Assert.False(password.IsValidInput);
            Assert.Equal("Please Enter password", password._ErrorText._ErrorText.text);
        }

        [Fact]
        public void J19_DropDownsGiveBackThePick()
        {
            StringDropDownField field = Make<StringDropDownField>();
            field._DropDown = field.gameObject.AddComponent<Dropdown>();
            Set(field, "_DefaultText", "Size");
            // A step is needed before the default text becomes the only option.
            EngineHost.Step();
            Assert.Equal(new[] { "Size" }, field._DropDown.options.Select(x => x.text));
            field.FillList("Pick a size", new List<string>() { "S", "M" });
            // The header sits at option 0 and data follows, so option index i maps to data[i - 1]:
            // index 2 picks "M".
            Assert.Equal(new[] { "Pick a size", "S", "M" }, field._DropDown.options.Select(x => x.text));
            Assert.Equal((false, ""), (field.IsValidInput, field.GetSelection()));
            field.OnDropDownItemSelected(2);
            Assert.Equal((true, "M"), (field.IsValidInput, field.GetSelection()));

            MultiSelectWindow window = Make<MultiSelectWindow>();
            window._DropDown = window.gameObject.AddComponent<Dropdown>();
            window.FillList("Colour", new List<string>() { "Red", "Blue" });
            Assert.Equal(new[] { "Colour", "Red", "Blue" }, window._DropDown.options.Select(x => x.text));
            window.OnDropDownItemSelected(1);
            Assert.Equal((true, "Red"), (window.IsValidInput, window.GetSelection()));
            // Going back to the header option clears the selection to empty and invalid.
            window.OnDropDownItemSelected(0);
            Assert.Equal((false, ""), (window.IsValidInput, window.GetSelection()));

            CustomSingleSelectionWindow<int> single = Make<CustomSingleSelectionWindow<int>>();
            single._DropDown = single.gameObject.AddComponent<Dropdown>();
            single.FillList("Quantity", new List<int>() { 10, 20 });
            Assert.Equal(new[] { "Quantity", "10", "20" }, single._DropDown.options.Select(x => x.text));
            // Before any pick the generic window returns default(int), 0; its options are written
            // with each value's text, "10" and "20".
            Assert.Equal((false, 0), (single.IsValidInput, single.GetSelection()));
            single.OnDropDownItemSelected(2);
            Assert.Equal((true, 20), (single.IsValidInput, single.GetSelection()));
        }

        [Fact]
        public void J20_SimpleListViewMakesOneItemPerDatum()
        {
            NameList list = List<NameList, NameItem>();
            list.FillItems(new List<string>() { "Ann", "Bo", "Cy" });
            Assert.Equal(3, list._ItemsPanel.transform.childCount);
            Assert.Equal(new[] { "Ann", "Bo", "Cy" }, Enumerable.Range(0, 3).Select(i => Text(Item<NameItem>(list, i))));
            // Copies are named with a 1-based position, "Item-1" for the first datum.
            Assert.Equal(new[] { "Item-1", "Item-2", "Item-3" }, Enumerable.Range(0, 3).Select(i => Item<NameItem>(list, i).name));
            Assert.Equal("", Text(list._ListItemPrefab.GetComponent<NameItem>()));
            list.Reset();
            // Reset removes every copied item, and filling with an empty list creates none.
            Assert.Equal(0, list._ItemsPanel.transform.childCount);
            list.FillItems(new List<string>());
            Assert.Equal(0, list._ItemsPanel.transform.childCount);
        }

        [Fact]
        public void J20_RadioListViewKeepsOneSelection()
        {
            PickList list = List<PickList, PickItem>();
            var clicked = new List<object>();
            list._OnItemClickCB = new OnListViewItemSelected();
            list._OnItemClickCB.AddListener(clicked.Add);
            list.FillItems(new List<string>() { "Ann", "Bo" });
            Assert.Equal("Bo", Text(Item<PickItem>(list, 1)));
            Assert.False(list.IsValidInput);
            // Toggling on fires the click callback but toggling off does not: three toggles leave
            // two entries, item 0 then item 1, and only item 1 ends selected.
            Item<PickItem>(list, 0).OnToggle(true);
            Item<PickItem>(list, 0).OnToggle(false);
            Item<PickItem>(list, 1).OnToggle(true);
            Assert.Equal((false, true), (Item<PickItem>(list, 0).Selected, Item<PickItem>(list, 1).Selected));
            Assert.Equal(("Bo", true), (list.GetSelectedData(), list.IsValidInput));
            Assert.Same(Item<PickItem>(list, 1), list.GetSelectedItem());
            Assert.Equal(new object[] { Item<PickItem>(list, 0), Item<PickItem>(list, 1) }, clicked);
        }

        [Fact]
        public void J20_MultiSelectListViewKeepsSeveral()
        {
            TickList list = List<TickList, TickItem>();
            // With no items yet GetSelectedItem returns null rather than an empty list.
            Assert.Null(list.GetSelectedItem());
            list.FillItems(new List<string>() { "Ann", "Bo", "Cy" });
            Assert.Equal("Cy", Text(Item<TickItem>(list, 2)));
            Item<TickItem>(list, 0).OnToggle(true);
            Item<TickItem>(list, 2).OnToggle(true);
            Item<TickItem>(list, 0).OnToggle(false);
            // Turning item 0 off drops it and keeps the rest in order; validity needs at least one
            // ticked item.
            Assert.Equal(new[] { "Cy" }, list.GetSelectedItem());
            Assert.True(list.IsValidInput);
            Item<TickItem>(list, 2).OnToggle(false);
            Assert.False(list.IsValidInput);
            Item<TickItem>(list, 1).OnToggle(true);
            // Reset drops item 1's pending tick, so after refilling nothing is selected.
            list.Reset();
            list.FillItems(new List<string>() { "Di" });
            Assert.Null(list.GetSelectedItem());
        }

        [Fact]
        public void J21_RadioSelectionPanelUnselectsTheLastPick()
        {
            SizePanel panel = Make<SizePanel>();
            panel._Items = new[] { Make<SizeItem>("S"), Make<SizeItem>("M") };
            foreach (SizeItem item in panel._Items)
            {
                Set(item, "_Toggle", item.gameObject.AddComponent<Toggle>());
            }
            panel.FillItems(new List<string>() { "small", "medium" });
            Toggle first = panel._Items[0].GetComponent<Toggle>();
            // The toggle is set by hand because the test calls OnSelected directly rather than
            // through the UI.
            first.isOn = true;
            panel._Items[0].OnSelected(true);
            Assert.Equal(("small", true), (panel.GetSelectedData(), panel.IsValidInput));
            panel._Items[1].OnSelected(true);
            // Choosing a second item turns the first item's toggle off, keeping one pick.
            Assert.Equal(("medium", false), (panel.GetSelectedData(), first.isOn));
            // Unselecting the current pick clears the selection to null and makes the panel
            // invalid.
            panel._Items[1].OnSelected(false);
            Assert.Equal((null, false), (panel.GetSelectedData(), panel.IsValidInput));
            panel._Items[1].GetComponent<Toggle>().isOn = true;
            panel._Items[1].OnSelected(true);
            panel.Reset();
            // Reset turns the chosen toggle back off as well as clearing validity.
            Assert.Equal((false, false), (panel.IsValidInput, panel._Items[1].GetComponent<Toggle>().isOn));
        }

        [Fact]
        public void J23_WindowAndWidgetHearEachOther()
        {
            CartWindow window = Make<CartWindow>();
            Set(window, "_PanelObject", new GameObject("Panel"));
            Set(window, "_LoadingObj", new GameObject("Loading"));
            CartWidget widget = Make<CartWidget>();
            // _WindowRef links the widget to its window; Init gives the widget the callback that
            // receives each user action.
            Set(widget, "_WindowRef", window);
            var actions = new List<string>();
            widget.Init(actions.Add);
            var callbacks = new List<string>();
            window.SetCallbacks(() => callbacks.Add("show"), action => callbacks.Add("hide " + action), action => callbacks.Add("act " + action));
            EngineHost.Step();

            widget.OnClickWidget();
            Assert.Equal("3 items", window.Shown);
            Assert.Equal(new[] { "shown" }, widget.Heard);
            window.OnLoadComplete();
            window.Choose("buy");
            window.Hide();
            // The action reaches the widget twice: once when chosen and again when the window
            // hides.
            Assert.Equal(new[] { "buy", "buy" }, actions);
            // The hide callback carries the last chosen action, "hide buy".
            Assert.Equal(new[] { "show", "act buy", "hide buy" }, callbacks);

            window.SetData("2 items");
            // The third argument renders the data stored by SetData, and the window counts as
            // initialised again after the earlier Hide.
            window.Show(false, false, true);
            Assert.Equal(("2 items", true), (window.Shown, window.IsInit));
        }

        [Fact]
        public void J23_WindowShowsItsPanelAndLoading()
        {
            CartWindow window = Make<CartWindow>();
            var panel = new GameObject("Panel");
            var loading = new GameObject("Loading");
            panel.SetActive(false);
            loading.SetActive(false);
            Set(window, "_PanelObject", panel);
            Set(window, "_LoadingObj", loading);
            // These arguments turn on both panel and loading indicator but render nothing, so
            // Shown stays null.
            window.Show(true, false);
            Assert.Equal((true, true, null), (panel.activeSelf, loading.activeSelf, window.Shown));
            window.OnLoadComplete();
            Assert.False(loading.activeSelf);
            window.OnLoadStart();
            Assert.True(loading.activeSelf);
            window.Hide();
            Assert.False(panel.activeSelf);
            // Hide also clears IsInit, so a later Show has to initialise again.
            Assert.False(window.IsInit);
        }

        [Fact]
        public void J24_VideoPlayerPlaysTheLoadedUrl()
        {
            CloudVideoPlayer player = Make<CloudVideoPlayer>();
            player._ImageTexture = player.gameObject.AddComponent<RawImage>();
            player._VideoPlayer = player.gameObject.AddComponent<VideoPlayer>();
            player._PlayButton = Button(player);
            player._PauseButton = Button(player);
            // Playing before any video is loaded does nothing and leaves IsLoaded false.
            player.Play();
            Assert.False(player.IsLoaded);
            player._DefaultRenderTexture = new RenderTexture(320, 180, 0);
            player.LoadVideo("http://cdn.test/intro.mp4");
            // This second load leaves the earlier address in place, as the URL asserted after Play
            // shows.
            player.LoadVideo("intro.mp4");
            // Pausing before playing still shows the play button.
            player.Pause();
            Assert.True(player._PlayButton._Button.gameObject.activeSelf);

            player.Play();
            VideoPlayer video = player._VideoPlayer;
            Assert.Equal(("http://cdn.test/intro.mp4", VideoRenderMode.RenderTexture, true), (video.url, video.renderMode, video.isPlaying));
            // Play renders into a texture sized like the default one (320 wide) and shows it
            // through the raw image.
            Assert.Same(video.targetTexture, player._ImageTexture.texture);
            Assert.Equal(320, video.targetTexture.width);
            Assert.Equal((false, true), (player._PlayButton._Button.gameObject.activeSelf, player._PauseButton._Button.gameObject.activeSelf));
            player.Pause();
            Assert.Equal((false, true, false), (video.isPlaying, player._PlayButton._Button.gameObject.activeSelf, player._PauseButton._Button.gameObject.activeSelf));
            player.LoadVideo("http://cdn.test/outro.mp4");
            player.Play();
            Assert.Equal("http://cdn.test/outro.mp4", video.url);
            RenderTexture texture = video.targetTexture;
            // Destroying the player also destroys that target texture, checked with == so a
            // destroyed object counts as null.
            Object.Destroy(player.gameObject);
            Assert.True(texture == null);
        }

        [Fact]
        public void J29_ViewsSwitchAndAnimatedViewsWaitForTheirAnimation()
        {
            PageView home = Make<PageView>();
            home._PanelObject = new GameObject("Home");
            PageView next = Make<PageView>();
            next._PanelObject = new GameObject("Next");
            next._PanelObject.SetActive(false);
            // With no animator, deactivating swaps panels at once and calls OnDeActivate on this
            // view and OnActivate with the data on the next.
            home.DeActivate(next, "cart");
            Assert.Equal((false, true), (home._PanelObject.activeSelf, next._PanelObject.activeSelf));
            Assert.Equal(new[] { "off" }, home.Calls);
            Assert.Equal(new[] { "on cart" }, next.Calls);

            next._Animator = next.gameObject.AddComponent<Animator>();
            // With an animator the swap waits: this panel stays on and the next view is not
            // activated until OnDisableAnimationCompleted.
            next.DeActivate(home, "back");
            Assert.True(next._PanelObject.activeSelf);
            Assert.Equal(new[] { "off" }, home.Calls);
            next.OnDisableAnimationCompleted();
            Assert.Equal((false, true), (next._PanelObject.activeSelf, home._PanelObject.activeSelf));
            Assert.Equal(new[] { "off", "on back" }, home.Calls);

            next._Animator = null;
            // Removing the animator brings back the immediate swap, so the data arrives at once.
            next.Activate();
            next.DeActivate(home, "again");
            Assert.Equal("on again", home.Calls.Last());
        }

        [Fact]
        public void J30_PostRenderNotifierEnablesItsBehaviourAndLeaves()
        {
            PostRenderNotifier notifier = Make<PostRenderNotifier>("Camera");
            SimpleLabel label = Label();
            label.enabled = false;
            notifier._BehaviourToActivate = label;
            // One step is enough for the notifier to enable its behaviour and remove itself from
            // its object.
            EngineHost.Step();
            Assert.True(label.enabled);
            Assert.True(notifier == null);
            Assert.Null(label.gameObject.GetComponent<PostRenderNotifier>());
        }
    }
}
