/*
 * Base for a component that renders DATA, can be cleared and reacts to a click.
 */
using UnityEngine;

namespace LorreVia.Platform.UI
{
    [System.Serializable]
    public abstract class Widget<DATA> : MonoBehaviour
    {
        protected DATA mData;

        public abstract void RenderData(DATA data);
        public abstract void Reset();

        public abstract void OnClickWidget();
    }
}
