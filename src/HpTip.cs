/*
 * Floating HP-change label: positive values show red with a minus sign, negative ones green with a
 * plus, and zero shows a fixed message. It then pops in, rises, holds, fades and destroys itself.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

public class HpTip : MonoBehaviour
{
    public TextMeshProUGUI text;
    public CanvasGroup canvasGroup;

    public void SetHpTip(int hp)
    {
        if (hp > 0)
        {
            text.color = Color.red;
            text.text = "-" + hp.ToString();
        }
        else if (hp < 0)
        {
            text.color = Color.green;
            text.text = "+" + Mathf.Abs(hp).ToString();
        }
        else
        {
            text.color = Color.white;
            text.text = "无伤害";
        }
        Anime();
    }

    void Anime()
    {
        // Integer Range excludes the maximum, so the tilt is -15 to 14 degrees.
        transform.Rotate(transform.forward, Random.Range(-15, 15));
        transform.localScale = Vector3.zero;
        var sequence = DOTween.Sequence();
        sequence.Append(transform.DOScale(Vector3.one, 1f));
        sequence.Append(transform.DOLocalMoveY(100f, 0.5f));
        // Scale, rise, this pause and the fade total 3.5 seconds before destruction.
        sequence.AppendInterval(1f);
        sequence.Append(canvasGroup.DOFade(0f, 1f));
        sequence.OnComplete(() =>
        {
            Destroy(gameObject);
        });
    }
}
