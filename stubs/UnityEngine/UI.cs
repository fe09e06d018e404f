// Stand-in for Unity's UI (Graphic, Image, CanvasRenderer), EventSystems' pointer and drag handlers,
// SceneManagement and UnityEngine.Pool's ObjectPool. UnityEngine.Rendering and UnityEngine.Events
// hold one type each only so that the scripts' using lines compile.
using System;
using System.Collections.Generic;
using DG.Tweening;

namespace UnityEngine
{
    public class CanvasRenderer
    {
        float alpha = 1f;
        public float GetAlpha() => alpha;
        public void SetAlpha(float value) => alpha = value;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public Material material;
        CanvasRenderer m_CanvasRenderer;
        Tween crossFade;

        public CanvasRenderer canvasRenderer => m_CanvasRenderer ??= new CanvasRenderer();

        /// <summary>Moves the canvas renderer's alpha to the target over the duration; a new fade replaces the last.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            crossFade?.Kill();
            crossFade = null;
            // ignoreTimeScale is never read, so the fade always runs on DOTween's default time
            // scale; Unity fades on unscaled time when it is true.
            if (duration <= 0) canvasRenderer.SetAlpha(alpha);
            else crossFade = DOTween.To(canvasRenderer.GetAlpha, canvasRenderer.SetAlpha, alpha, duration);
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// LoadSceneAsync returns nothing here, while Unity's returns an AsyncOperation.
    /// </summary>
    public static class SceneManager
    {
        /// <summary>The scene Host registered for the index is built at the end of this frame.</summary>
        public static void LoadSceneAsync(int sceneBuildIndex) => Host.sceneToLoad = sceneBuildIndex;
    }
}

namespace UnityEngine.Pool
{
    public class ObjectPool<T> where T : class
    {
        readonly Stack<T> inactive = new Stack<T>();
        readonly Func<T> createFunc;
        readonly Action<T> actionOnGet, actionOnRelease, actionOnDestroy;
        readonly bool collectionCheck;
        readonly int maxSize;

        public int CountAll { get; private set; }
        public int CountInactive => inactive.Count;
        public int CountActive => CountAll - CountInactive;

        public ObjectPool(Func<T> createFunc, Action<T> actionOnGet = null, Action<T> actionOnRelease = null, Action<T> actionOnDestroy = null,
            bool collectionCheck = true, int defaultCapacity = 10, int maxSize = 10000)
        {
            // No argument checks here; Unity's pool throws for a null createFunc or a maxSize of
            // zero or less.
            this.createFunc = createFunc;
            this.actionOnGet = actionOnGet;
            this.actionOnRelease = actionOnRelease;
            this.actionOnDestroy = actionOnDestroy;
            this.collectionCheck = collectionCheck;
            this.maxSize = maxSize;
        }

        public T Get()
        {
            T item;
            if (inactive.Count == 0) { item = createFunc(); CountAll++; }
            else item = inactive.Pop();
            actionOnGet?.Invoke(item);
            return item;
        }

        public void Release(T element)
        {
            if (collectionCheck && inactive.Contains(element))
                throw new InvalidOperationException("Trying to release an object that has already been released to the pool.");
            actionOnRelease?.Invoke(element);
            if (inactive.Count < maxSize) inactive.Push(element);
            else { CountAll--; actionOnDestroy?.Invoke(element); }
        }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
