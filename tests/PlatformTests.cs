/*
 * Tests the platform layer's scene and view switching, back-key handling and alert and status
 * popups against small app-side stubs. Ids ties each view to a scene, and AppViews and AppScene
 * supply the default view and write every scene callback into a static Log that the tests compare
 * whole. The constructor clears that log, turns both platform flags off, registers the two scene
 * factories and both popup prefabs, then loads Home and steps once, so every test starts inside a
 * running Home scene. Texts flattens an alert's labels and panel states into one string for
 * assertions.
 */
using System.Collections.Generic;
using LorreVia.Platform;
using LorreVia.Platform.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace LorreVia.Tests
{
    // The app's side: its scenes and views, its scene controller and view controller.
    public static class Ids
    {
        /// <summary>
        /// Each view names its owning scene: Main and Settings share Home, so switching between
        /// them stays in one scene, while Cart belongs to Shop and forces a scene load (see J27).
        /// </summary>
        public static readonly SceneId Home = new SceneId(1, "Home");
        public static readonly SceneId Shop = new SceneId(2, "Shop");
        public static readonly ViewId Main = new ViewId(1, "Main", Home);
        public static readonly ViewId Settings = new ViewId(2, "Settings", Home);
        public static readonly ViewId Cart = new ViewId(3, "Cart", Shop);
    }

    public class AppViews : ViewController
    {
        protected override ViewId DefaultView => Ids.Main;
    }

    public class AppScene : SceneController
    {
        /// <summary>
        /// Static so entries from every AppScene instance land in one list across scene loads; the
        /// test constructor clears it before each test.
        /// </summary>
        public static List<string> Log = new List<string>();
        protected override void OnStart() => Log.Add("start " + name);
        /// <summary>
        /// A null viewData still appends a trailing space, so a call with no data logs e.g. "Home:
        /// Settings after Cart " (J27 compares against exactly that).
        /// </summary>
        public override void OnViewUpdate(ViewId currentView, ViewId previousView, object viewData = null) =>
            Log.Add(name + ": " + currentView.viewName + " after " + previousView.viewName + " " + viewData);
        public override void OnClickBackListener(ViewId currentView, ViewId previousView) =>
            Log.Add("back from " + currentView.viewName);
    }

    public class PlatformTests : EngineTest
    {
        private readonly List<string> mActions = new List<string>();

        public PlatformTests()
        {
            AppScene.Log.Clear();
            // Both flags start false; J28 shows the Escape key is ignored until UNITY_ANDROID or
            // UNITY_EDITOR is turned on.
            CompilerDerivatives.Instance.UNITY_ANDROID = CompilerDerivatives.Instance.UNITY_EDITOR = false;
            EngineHost.RegisterScene("Home", () => Make<AppScene>("Home"));
            EngineHost.RegisterScene("Shop", () => Make<AppScene>("Shop"));
            // Only the alert prefab gets a title label and the single and double button panels;
            // the status prefab has just panel and message.
            EngineHost.RegisterResource("AlertDialouge", Popup<AlertDialouge>(true));
            EngineHost.RegisterResource("StatusDialouge", Popup<StatusDialouge>(false));
            // The log is cleared before this load, so the first entry every test sees is "start
            // Home".
            SceneManager.LoadScene("Home");
            EngineHost.Step();
        }

        /// <summary>A popup prefab: its panel, its labels and, for an alert, the button panels.</summary>
        private static GameObject Popup<T>(bool alert) where T : Component
        {
            // Children are created in a fixed order that Texts and J26 index by: Panel 0, Message
            // 1, then for an alert Title 2, Single 3, Double 4.
            T popup = Make<T>(typeof(T).Name);
            Set(popup, "mRectTransform", popup.gameObject.AddComponent<RectTransform>());
            Set(popup, "_PanelObject", Make<RectTransform>("Panel", popup).gameObject);
            Set(popup, "_Message", UiTests.Label(popup));
            if (alert)
            {
                Set(popup, "_Title", UiTests.Label(popup));
                Set(popup, "_SinglePanel", Make<RectTransform>("Single", popup).gameObject);
                Set(popup, "_DoublePanel", Make<RectTransform>("Double", popup).gameObject);
            }
            return popup.gameObject;
        }

        /// <summary>
        /// Joins title, message and which button panel is active, e.g. an error alert with one
        /// button reads "ERROR|Disk full|single|".
        /// </summary>
        private static string Texts(AlertDialouge alert) =>
            string.Join("|", alert.transform.GetChild(2).GetComponent<SimpleLabel>()._Text.text, alert.transform.GetChild(1).GetComponent<SimpleLabel>()._Text.text,
                alert.transform.GetChild(3).gameObject.activeSelf ? "single" : "", alert.transform.GetChild(4).gameObject.activeSelf ? "double" : "");

        [Fact]
        public void J25_AlertShowsItsLayoutsAndCallsBack()
        {
            // An Error alert shows the ERROR title and the single-button panel, and is parented
            // under the current scene controller.
            AlertDialouge alert = AlertDialouge.Show(new AlertData() { Type = AlertType.Error, Message = "Disk full" },
                action => mActions.Add("ok " + action), action => mActions.Add("cancel " + action));
            Assert.True(AlertDialouge.IsActive);
            Assert.Same(SceneController.Instance.transform, alert.transform.parent);
            Assert.Equal("ERROR|Disk full|single|", Texts(alert));
            // Showing again reuses the same instance (the old reference reflects the new text)
            // and, given no callbacks, keeps the ones from the first Show, so the cancel below
            // still logs "cancel Click_Cancel".
            AlertDialouge.Show(new AlertData() { Type = AlertType.UserAction_Ok_Calcel, Message = "Sure?" });
            Assert.Equal("ALERT|Sure?||double", Texts(alert));
            alert.OnClickCancel();
            Assert.False(AlertDialouge.IsActive);
            Assert.Equal(new[] { "cancel Click_Cancel" }, mActions);

            // An empty message falls back to a default text; ShowError uses the ALERT title with
            // one button, ShowInfo below uses two.
            alert = AlertDialouge.ShowError("", action => mActions.Add("error ok"));
            Assert.Equal("ALERT|Error Processing Please Try Again|single|", Texts(alert));
            alert.OnClickOk();
            alert = AlertDialouge.ShowInfo("", action => mActions.Add("info ok"), action => mActions.Add("info cancel"));
            Assert.Equal("ALERT|Continue / Cancel||double", Texts(alert));
            // Re-showing as Info switches the open alert to the single panel while its cancel
            // callback from ShowInfo stays, giving "info cancel".
            AlertDialouge.Show(new AlertData() { Type = AlertType.Info, Message = "Saved" });
            Assert.Equal("ALERT|Saved|single|", Texts(alert));
            alert.OnClickCancel();
            Assert.Equal(new[] { "cancel Click_Cancel", "error ok", "info cancel" }, mActions);
            // Compared with == so that a destroyed Unity object also counts as null.
            Assert.True(AlertDialouge.Instance == null);
        }

        [Fact]
        public void J26_StatusShowsItsMessageUntilOk()
        {
            // The status message sits at child index 1, the same slot as in the alert prefab.
            StatusDialouge status = StatusDialouge.Show("Saving");
            Assert.Equal("Saving", status.transform.GetChild(1).GetComponent<SimpleLabel>()._Text.text);
            status.OnClickOk();
            // OK clears the instance, and the next Show builds a fresh one showing the new text.
            Assert.True(StatusDialouge.Instance == null);
            status = StatusDialouge.Show("Saved");
            Assert.Equal("Saved", status.transform.GetChild(1).GetComponent<SimpleLabel>()._Text.text);
        }

        [Fact]
        public void J27_ViewControllerSwitchesViewsAndScenes()
        {
            ViewController.Init<AppViews>(Ids.Main);
            // Settings is in the current scene, so the callback is logged at once without
            // stepping.
            ViewController.Instance.LoadView(Ids.Settings, "tab 2");
            Assert.Equal(new[] { "start Home", "Home: Settings after Main tab 2" }, AppScene.Log);

            // Cart needs Shop to load; the Main request made while that load is pending never
            // appears in the log, and two steps let Shop start and receive Cart with data 5.
            ViewController.Instance.LoadView(Ids.Cart, 5);
            ViewController.Instance.LoadView(Ids.Main);
            EngineHost.Step(2);
            Assert.Equal(new[] { "start Home", "Home: Settings after Main tab 2", "start Shop", "Shop: Cart after Settings 5" }, AppScene.Log);
            Assert.Equal("Shop", SceneController.Instance.name);

            // Going back returns to Settings, the view before Cart, which reloads Home; afterwards
            // PreviousView is Cart.
            ViewController.Instance.LoadPrevoiusView();
            EngineHost.Step(2);
            Assert.Equal("Home: Settings after Cart ", AppScene.Log[AppScene.Log.Count - 1]);
            Assert.Same(Ids.Cart, ViewController.Instance.PreviousView);
        }

        [Fact]
        public void J28_BackKeyCallsTheBackListenerOrCancelsTheAlert()
        {
            Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
            ViewController.Init<AppViews>(Ids.Main);
            // With both platform flags false this Escape is ignored; only after UNITY_ANDROID is
            // set does it reach the current view's back listener.
            EngineHost.PressKey(KeyCode.Escape);
            EngineHost.Step();
            CompilerDerivatives.Instance.UNITY_ANDROID = true;
            EngineHost.PressKey(KeyCode.Escape);
            EngineHost.Step();
            Assert.Equal(new[] { "start Home", "back from Main" }, AppScene.Log);

            AlertDialouge.ShowInfo("Leave?", null, action => mActions.Add("cancelled"));
            // While an alert is open, Escape fires the alert's cancel callback and closes it
            // instead of reaching the scene, so the log stays at two entries.
            EngineHost.PressKey(KeyCode.Escape);
            EngineHost.Step();
            Assert.Equal((false, 2), (AlertDialouge.IsActive, AppScene.Log.Count));
            Assert.Equal(new[] { "cancelled" }, mActions);
            StatusDialouge.Show("Saving");
            // An open status popup also keeps Escape from reaching the back listener.
            EngineHost.PressKey(KeyCode.Escape);
            EngineHost.Step();
            Assert.Equal(2, AppScene.Log.Count);
        }

        [Fact]
        public void J28_BackKeyWaitsForTheTouchKeyboardToClose()
        {
            ViewController.Init<AppViews>(Ids.Main);
            CompilerDerivatives.Instance.UNITY_EDITOR = true;
            // While the touch keyboard is visible Escape is ignored, and 10 steps after it closes
            // Escape is still ignored; after 30 more steps it works, so the wait lies between
            // those counts.
            TouchScreenKeyboard.visible = true;
            EngineHost.Step();
            EngineHost.PressKey(KeyCode.Escape);
            EngineHost.Step();
            TouchScreenKeyboard.visible = false;
            EngineHost.Step(10);
            EngineHost.PressKey(KeyCode.Escape);
            EngineHost.Step();
            Assert.Single(AppScene.Log);
            EngineHost.Step(30);
            EngineHost.PressKey(KeyCode.Escape);
            EngineHost.Step();
            Assert.Equal("back from Main", AppScene.Log[1]);
        }

        [Fact]
        public void J28_QuitAppAsksAndOkQuits()
        {
            // QuitApp only asks with a two-button alert; the quit request is made only when OK is
            // clicked.
            SceneController.Instance.QuitApp();
            Assert.Equal("ALERT|Are You Sure You Want To Exit||double", Texts(AlertDialouge.Instance));
            Assert.False(EngineHost.QuitRequested);
            AlertDialouge.Instance.OnClickOk();
            Assert.True(EngineHost.QuitRequested);
        }
    }
}
