/*
 * Singleton that plays a dissolve effect on a UI Image with DOTween. A fresh copy of
 * dissolveMaterial has its _Fade value tweened from 0 to endValue. On completion, the image's
 * material is cleared and the copy destroyed. The tween is returned for the caller to chain or
 * wait on.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ShaderPlayer : MonoBehaviour
{
    public static ShaderPlayer Instance;
    public Material dissolveMaterial;

    void Awake()
    {
        Instance = this;
    }
    
    public Tween PlayDissolveShader(Image targetImage,float endValue,float duration)
    {
        // Each call makes its own copy, so several images never share one fade value.
        Material material=Instantiate(dissolveMaterial);
        targetImage.material = material;
        float dissolveFill = 0;
        Tween tween=DOTween.To(() => dissolveFill, x => dissolveFill = x, endValue, duration)
            .OnUpdate(() => material.SetFloat("_Fade", dissolveFill));
        tween.onComplete += () =>
        {
            targetImage.material = null;
            Destroy(material);
        };
        return tween;
    }
}
