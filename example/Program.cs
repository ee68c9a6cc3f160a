// An app started on LorreVia. Unity is the host that would load its scenes, call Start and Update
// and deliver the user's keys; here the stand-in engine (stubs/UnityEngine, not Unity) does that
// host's part, and the app's side is the smallest set of subclasses the framework asks for.
using System;
using System.Reflection;
using LorreVia.Platform;
using LorreVia.Platform.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace LorreVia.Example
{
    // The app's side: its scenes and views, its view controller and scene controller.
    public static class AppIds
    {
        public static readonly SceneId HomeScene = new SceneId(1, "Home");
        public static readonly SceneId ShopScene = new SceneId(2, "Shop");
        public static readonly ViewId Main = new ViewId(1, "Main", HomeScene);
        public static readonly ViewId Cart = new ViewId(2, "Cart", ShopScene);
    }

    public class AppViewController : ViewController
    {
        protected override ViewId DefaultView
        {
            get { return AppIds.Main; }
        }
    }

    public class AppSceneController : SceneController
    {
        protected override void OnStart()
        {
            Console.WriteLine(name + " scene started, screen " + Screen.orientation);
        }

        public override void OnViewUpdate(ViewId currentView, ViewId previousView, object viewData = null)
        {
            Console.WriteLine(name + " scene shows " + currentView.viewName + " (was " + previousView.viewName + ", data: " + viewData + ")");
        }

        public override void OnClickBackListener(ViewId currentView, ViewId previousView)
        {
            Console.WriteLine("Back on " + currentView.viewName + ": going back to " + previousView.viewName);
            ViewController.Instance.LoadPrevoiusView();
        }
    }

    public static class Program
    {
        public static int Main()
        {
            // The host's part: an Android build, the alert prefab in Resources, the scenes by name.
            CompilerDerivatives.Instance.UNITY_ANDROID = true;
            EngineHost.RegisterResource("AlertDialouge", AlertPrefab());
            EngineHost.RegisterScene("Home", () => new GameObject("Home").AddComponent<AppSceneController>());
            EngineHost.RegisterScene("Shop", () => new GameObject("Shop").AddComponent<AppSceneController>());
            SceneManager.LoadScene("Home");
            EngineHost.Step();

            ViewController.Init<AppViewController>(AppIds.Main);
            ViewController.Instance.LoadView(AppIds.Cart, "2 items");
            EngineHost.Step(2);

            Console.WriteLine("User presses Back");
            EngineHost.PressKey(KeyCode.Escape);
            EngineHost.Step(3);

            SceneController.Instance.QuitApp();
            Console.WriteLine("Alert: " + Label(AlertDialouge.Instance, 0) + " - " + Label(AlertDialouge.Instance, 1));
            Console.WriteLine("User clicks OK");
            AlertDialouge.Instance.OnClickOk();
            Console.WriteLine(EngineHost.QuitRequested ? "Application quit" : "Application still running");
            return EngineHost.QuitRequested ? 0 : 1;
        }

        // The alert prefab as the Inspector would wire it: title and message labels, button panels.
        private static GameObject AlertPrefab()
        {
            var go = new GameObject("AlertDialouge");
            AlertDialouge alert = go.AddComponent<AlertDialouge>();
            alert.mRectTransform = go.AddComponent<RectTransform>();
            Set(alert, "_PanelObject", Child(go, "Panel"));
            Set(alert, "_Title", NewLabel(go, "Title"));
            Set(alert, "_Message", NewLabel(go, "Message"));
            Set(alert, "_SinglePanel", Child(go, "Ok"));
            Set(alert, "_DoublePanel", Child(go, "Ok Cancel"));
            return go;
        }

        private static SimpleLabel NewLabel(GameObject parent, string name)
        {
            SimpleLabel label = Child(parent, name).AddComponent<SimpleLabel>();
            label._Text = label.gameObject.AddComponent<Text>();
            return label;
        }

        private static GameObject Child(GameObject parent, string name)
        {
            var child = new GameObject(name);
            child.transform.SetParent(parent.transform);
            return child;
        }

        private static void Set(object target, string field, object value)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo info = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                info?.SetValue(target, value);
            }
        }

        private static string Label(Component popup, int index)
        {
            return popup.transform.GetChild(index + 1).GetComponent<SimpleLabel>()._Text.text;
        }
    }
}
