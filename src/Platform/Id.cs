/*
 * Plain identifiers for scenes and views. A ViewId pairs a numeric id and a name with the SceneId
 * it belongs to, and ViewController compares sceneId values to decide whether a scene load is
 * needed.
 */
using UnityEngine.Events;

namespace LorreVia.Platform
{
    public class SceneId
    {

        public readonly string sceneName;
        public readonly int sceneId;
        public readonly ViewId DefaultView;

        public SceneId(int id, string name)
        {
            sceneId = id;
            sceneName = name;
        }
    }

    public class ViewId
    {
        public enum Type { Scene, View };

        public readonly string viewName;
        public readonly int viewid;
        public UnityEngine.Object data;
        public SceneId Scene;
        public Type ViewType;

        public ViewId(int viewId, string name,SceneId sceneId, UnityEngine.Object data = null)
        {
            viewid = viewId;
            viewName = name;
            this.data = data;
            Scene = sceneId;
        }
    }
}
